/*
 * Base of puller-side states, holding the puller they act for, such as its Password and User
 * during authentication.
 */
using Dalvato.Go.Services.DataTransfer.Common;

namespace Dalvato.Go.Services.DataTransfer.Puller
{
    public abstract class PullerState : DataTransferState
    {
        protected AbstractDataPuller Puller { get; }

        protected PullerState(AbstractDataPuller puller)
        {
            Puller = puller;
        }
    }
}
