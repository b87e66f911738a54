/*
 * PollKey asks for the interface key, which is then reported through InterfaceKeyPinged.
 */
namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    using System;

    using Dalvato.Go.Common.DataTypes;

    public interface IKeyPollingOperationHandler
    {
        event EventHandler<EventArgs<IInterfaceKey>> InterfaceKeyPinged;

        void PollKey();
    }
}
