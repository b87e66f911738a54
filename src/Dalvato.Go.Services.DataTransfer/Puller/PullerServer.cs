/*
 * Listening server for a server-mode puller. Server receives the port, timeout, connection and an
 * initializer that builds PusherModeInit as the starting state.
 */
using Dalvato.Go.BusinessObjects.Connections;
using Dalvato.Go.Services.Common;

namespace Dalvato.Go.Services.DataTransfer.Puller
{
    public class PullerServer : Server
    {
        private readonly DataPullerServerMode _puller;

        public PullerServer(int port, int timeoutInSeconds, IConnection iConn, DataPullerServerMode puller)
            : base(port, timeoutInSeconds, iConn, new StateInitializer(() => new PusherModeInit(puller)))
        {
            _puller = puller;
        }
    }
}
