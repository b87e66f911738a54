using System;
using Dalvato.Go.BusinessObjects.Recipients;
using Dalvato.Go.Constants;
using Dalvato.Go.Routing.Common;
using Dalvato.Go.BusinessObjects;

namespace Dalvato.Go.Routing.Twin
{
    /// <summary>
    /// Routes all messages by delegating to a client sockets manager which
    /// effectively manages all activities concerning network activity with the
    /// recipient.
    /// </summary>
    public class TwinRouter : SocketRouter<TwinConfiguration>
    {
        /// <summary>
        /// Unique ID
        /// </summary>
        private static readonly Guid Guid = new Guid( "12345678-9ABC-DEF0-1234-56789ABCDEF0" );

        /// <summary>
        /// This methods extract all the addresses and ports from the string
        /// stored in StorageProductsRecipients and puts them in the correspondent
        /// arrays.
        /// </summary>
        /// <returns>
        /// True iff the recipients string is valid and, if it is, addresses and
        /// ports out variables are stuffed with the actual addresses and the 
        /// actual ports.
        /// </returns>
        internal static bool ExtractRecipients ( string recipients, out string[] addresses, out int[] ports )
        {
            // A null recipients string throws here rather than returning false.
            string [ ] sa = recipients.Split('|');

            // Arrays are allocated before validation so the out parameters are always assigned,
            // even when false is returned.
            addresses = new string [ 3 ];
            ports = new int [ 3 ];

            // Exactly three fields are required, so a valid entry has two separators; blank fields
            // are allowed, as in "host:port||", but "a|b" or four fields fail.
            if ( sa.Length != 3 )
            {
                return false;
            }

            for ( int i = 0; i < 3; ++i )
            {
                string addr;
                int port;

                TwinAddress.UriAndPortResult res = TwinAddress.GetUriAndPort( sa[i],out addr, out port );

                // One invalid field rejects the whole entry, even if the other servers are well
                // formed.
                if ( res == TwinAddress.UriAndPortResult.Invalid )
                {
                    return false;
                }

                // Blank fields leave a null address and port 0 at that slot; callers rely on the
                // null to spot unused servers.
                if ( res != TwinAddress.UriAndPortResult.Empty )
                {
                    addresses[i] = addr;
                    ports[i] = port;
                }
            }

            return true;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public TwinRouter () : this ( new TwinConfiguration() )
        {}

        /// <summary>
        /// Constructor with specified configuration
        /// </summary>
        public TwinRouter ( TwinConfiguration configuration ) : base ( configuration )
        {}

        /// <summary>
        /// Checks if the address format is correct.
        /// </summary>
        public override bool ValidateAddresses ( string addresses )
        {
            string[ ] addrs;
            int[] ports;

            // The extracted values are discarded; only the format check matters here.
            return ExtractRecipients( addresses, out addrs, out ports );
        }

        /// <summary>
        /// This empty method is required because for the TWIN router does not exist the concept
        /// of a valid message body.
        /// </summary>
        public override bool ValidateMessageBody   ( string message )
        {
            return true;
        }

        /// <summary>
        /// Unique ID for this router.
        /// </summary>
        public override Guid Id
        {
            get { return Guid; }
        }

        /// <summary>
        /// Dictionary key of the router name
        /// </summary>
        public override short NameKey
        {
            get { return ( short ) DictionaryConstants.TELEVIS_TWIN.Key; }
        }

        /// <summary>
        /// Route type for this router
        /// </summary>
        public override EnumeratedRouteType RouteType
        {
            get { return EnumeratedRouteType.Twin; }
        }

        /// <summary>
        /// For every specialized router must override this property.
        /// </summary>
        protected override RouterManager[] RouterManagersInitialization
        {
            get 
            {
                return new RouterManager[]
                         {
                             new TwinRouterManager( this )
                         };
            }
        }
    }
}
