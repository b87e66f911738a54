/*
 * Runs a network command with a filled argument collection and reports completion through
 * OperationComplete.
 */
namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    using System;

    public interface INetCommandOperationHandler
    {
        int OperationID { get; }

        bool Execute(ICommandArgumentCollection args);

        event EventHandler<NetworkCommandExecutionEventArgs> OperationComplete;
    }
}
