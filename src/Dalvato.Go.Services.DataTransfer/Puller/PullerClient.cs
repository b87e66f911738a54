/*
 * Client for a DataPuller whose sessions start in AuthenticationRequest, so the puller
 * authenticates before anything else. The puller is kept only to build that first state.
 */
using Dalvato.Go.BusinessObjects.Connections;
using Dalvato.Go.Services.Common;

namespace Dalvato.Go.Services.DataTransfer.Puller
{
    public class PullerClient : Client
    {
        private readonly DataPuller _puller;

        public PullerClient (Protocol protocol, int timeoutInSeconds, IConnection iConn, DataPuller puller)
            : base(protocol, timeoutInSeconds, iConn)
        {
            _puller = puller;
        }

        protected override ProtocolState GetClientInitialState()
        {
            return new AuthenticationRequest(_puller);
        }
    }
}
