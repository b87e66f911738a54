/*
 * Execute returns a bool, and the outcome arrives later through GotReply as an ICompletable.
 */
namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    using System;

    using Dalvato.Go.Common.DataTypes;

    public interface IDeviceReadResourcesOperationHandler
    {
        int OperationID { get; }
        bool Execute();

        event EventHandler<EventArgs<ICompletable>> GotReply;
    }
}
