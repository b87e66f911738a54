/*
 * Base of puller requests; each one builds the state that carries it out.
 */
using Dalvato.Go.Services.Common;

namespace Dalvato.Go.Services.DataTransfer.Puller
{
    public abstract class PullerRequest
    {
        public abstract ProtocolState GetProtocolState(AbstractDataPuller puller);
    }
}
