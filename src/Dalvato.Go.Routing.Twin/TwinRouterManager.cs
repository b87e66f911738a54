using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Routing.Common;
using System.Net.Sockets;

namespace Dalvato.Go.Routing.Twin
{
    /// <summary>
    /// Provides all network-oriented methods necessary in order to correctly
    /// send a message toward a recipient using the Twin protocol.
    /// </summary>
    public class TwinRouterManager : SocketRouterManager<TwinConfiguration>
    {
        /// <summary>
        /// Size of the receive buffer
        /// </summary>
        private const int ReceiveBufferSize = 2048;

        /// <summary>
        /// Constructor
        /// </summary>
        public TwinRouterManager ( TwinRouter twinRouter ) : base ( twinRouter )
        {}

        /// <summary>
        /// This methods doesn't do exactly what the actual field name suggests;
        /// the message is sent without requiring to receive any kind of response,
        /// at least not the kind of response we could expect from other routers.
        /// </summary>
        /// <remarks>
        /// This specialized router contacts the recipients in sequence, skipping
        /// the blank ones marked with the "0.0.0.0" address; the first recipient
        /// that accepts the connection receives the message and the others are
        /// not contacted.
        /// </remarks>
        public override RoutingReport CommunicationLoop ( Message message )
        {
            // The matching end trace is written in SpecializedThreadClosureActions.
            Router.Tracer.Enqueue ( "Sending to twin start" );

            // This method configures the 3 servers into the configuration.
            if ( !ConfigurationHotFix( message.Recipient ) )
            {
                // Our hot fix could not correctly invoke a fixing algorithm so we return an error
                return RoutingReport.BadAddress;
            }

            // Stays null when every server is blank, which is reported the same way as all
            // connections failing.
            int? connectionResult = null;
            ServerConfiguration activeServerConfiguration = null; 

            // Iterate all 3 servers
            foreach(ServerConfiguration serverConfiguration in Router.Configuration.Configurations)
            {
                // Skip blank configuration
                if ( serverConfiguration.ServerName == "0.0.0.0" )
                    continue;

                // Try to connect
                connectionResult = Connect( null, serverConfiguration.ServerName, serverConfiguration.ServerPort,
                    serverConfiguration.ServerTimeout, false );

                // A null result means the connection failed; the next configured server is then
                // tried in order.
                if(connectionResult.HasValue)
                {
                    // Get out of the for loop because there's no need to try the others servers. It means that we found a server
                    activeServerConfiguration = serverConfiguration;
                    break;
                }
            }

            // No connection has been made
            if (!connectionResult.HasValue)
            {
                // Closes any socket left by failed attempts before reporting a timeout.
                CloseSocket ( );
                return RoutingReport.Timeout;
            }

            // The body is sent as ASCII bytes; any reply read into the buffer is not inspected,
            // only whether the exchange completed.
            byte[] MessageBodyInAscii = StringHelper.CutStringToASCII( message.Body );
            byte[] receiveBuffer = new byte[ TwinRouterManager.ReceiveBufferSize];

            // Now send
            connectionResult = SendAndReceive( MessageBodyInAscii, receiveBuffer, activeServerConfiguration.ServerTimeout);

            // Only a null result counts as failure; the content of the reply does not affect the
            // report.
            RoutingReport mr = connectionResult.HasValue ? RoutingReport.Success : RoutingReport.ReceiveError;

            // Closed here and again in SpecializedThreadClosureActions, so closing must tolerate
            // an already closed socket.
            CloseSocket ( );
            return mr;
        }

        /// <summary>
        /// Traces the outcome of the sending and closes the socket.
        /// </summary>
        public override void SpecializedThreadClosureActions ( RoutingReport report )
        {
            Router.Tracer.Enqueue ( string.Format ( "Failure code: {0}" ,report ) );
            Router.Tracer.Enqueue ( "Sending to twin end" );
            
            // Runs after CommunicationLoop, which may already have closed the socket.
            CloseSocket();
        }

        /// <summary>
        /// Session name for this specialized router
        /// </summary>
        public override string Name
        {
            get { return "Twin"; }
        }
        /// <summary>
        /// Hot fix that corrects Twin recipients list
        /// </summary>
        private bool ConfigurationHotFix ( string recipients )
        {
            string[] addresses;
            int[] ports;

            // Extract the recipients
            if ( !TwinRouter.ExtractRecipients ( recipients, out addresses, out ports ) )
            {
                return false;
            }

            // The shared router configuration is overwritten for every message, so the server list
            // always reflects the current recipient and never earlier ones.
            TwinConfiguration conf = Router.Configuration;

            // Assumes Configurations holds at least three entries, as set by
            // NUMBER_OF_SERVERS_FOR_TWIN in TwinConfiguration.
            for ( int i = 0; i < 3; ++i )
            {
                if(addresses[i]==null)
                {
                    // This marker is the value CommunicationLoop compares against to skip the
                    // slot, so the two must stay identical.
                    addresses[i] = "0.0.0.0"; // blank configuration
                }
                conf.Configurations[ i ].ServerName = addresses[ i ];
                // Blank slots get port 0, which is never used since the address is skipped.
                conf.Configurations[ i ].ServerPort = ports[i];
                // Set default timeout for all 
                conf.Configurations[i].ServerTimeout = 5000; // 5 seconds
            }

            return true;
        }
    }
}
