/*
 * Request with no data whose state, KeepAlive, sends one empty KeepAlive command.
 */
using Dalvato.Go.Services.Common;

namespace Dalvato.Go.Services.DataTransfer.Puller
{
    public class KeepAliveRequest : PullerRequest
    {
        public override ProtocolState GetProtocolState(AbstractDataPuller puller)
        {
            return new KeepAlive(puller, this);
        }
    }
}
