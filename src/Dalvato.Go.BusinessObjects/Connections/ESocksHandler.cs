/*
 * Defines the base for handlers that tunnel a socket through a proxy. Each instance keeps the
 * proxy endpoint and optional credentials, which are fixed at construction. Subclasses implement
 * connecting to an IP endpoint, connecting to a name and port, and framing UDP datagrams. Tables
 * of reply texts for SOCKS5 and SOCKS4 are static and shared by every subclass.
 */
namespace Dalvato.Go.BusinessObjects.Connections {
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Sockets;

    /// <summary>
    ///     SocksX client library.
    ///     More documentation for the Socks protocol:
    ///     ---------------------------------------------
    ///     http://www.openssh.com/txt/socks4.protocol
    ///     http://www.openssh.com/txt/socks4a.protocol
    ///     http://socks.permeo.com/protocol/socks4.protocol
    ///     http://socks.permeo.com/protocol/socks4a.protocol
    ///     http://www.faqs.org/rfcs/rfc1928.html ( Socks5 - pdf version - http://www.ietf.org/rfc/rfc1928.txt )
    ///     http://tools.ietf.org/html/rfc1929 ( password )
    ///     http://tools.ietf.org/html/rfc1961 ( gss-api )
    /// </summary>
    public abstract class ESocksHandler {
        #region Class - Private consts

        /// <summary>
        /// Entries follow SOCKS5 reply codes 0 through 8 in order, with a final catch-all text, so
        /// a code below 9 can serve directly as the index.
        /// </summary>
        protected static string[]                  errorMsgSocks5 = new string[] {
                                                                                     "Operation completed successfully. Request granted",
                                                                                     "General SOCKS server failure.",
                                                                                     "Connection not allowed by ruleset.",
                                                                                     "Network unreachable.",
                                                                                     "Host unreachable.",
                                                                                     "Connection refused by destination host.",
                                                                                     "TTL (time-to-live) expired.",
                                                                                     "Command not supported / protocol error.",
                                                                                     "Address type not supported.",
                                                                                     "Unknown error."
                                                                                 };

        /// <summary>
        /// Keyed by the SOCKS4 reply codes 90 to 93, because those codes do not start at zero. The
        /// dictionary is static and mutable, so adding a key that is already present throws
        /// ArgumentException.
        /// </summary>
        protected static Dictionary<short, string> errorMsgSocks4 = new Dictionary<short, string>();

        #endregion

        #region Class - Constructor

        /// <summary>
        /// Runs once, before the type is first used, so the SOCKS4 table is complete before any
        /// subclass reads it.
        /// </summary>
        static ESocksHandler() {
            errorMsgSocks4.Add( 90, "Connected with SUCCESS to Socks4, returning socket" );
            errorMsgSocks4.Add( 91, "Connection FAILED, request rejected or failed" );
            errorMsgSocks4.Add( 92, "Connection FAILED, request failed because client is not running identId (or not reachable from the server)" );
            errorMsgSocks4.Add( 93, "Connection FAILED, request failed because client's identId could not confirm the user ID string in the request" );
        }

        #endregion

        #region Instance Properties

        public IPEndPoint ProxyEP { get; private set; }

        /// <summary>
        ///     Username can be up to 255 bytes (see docs)
        /// </summary>
        public string Username { get; private set; }

        /// <summary>
        ///     Password can be up to 255 bytes (see docs)
        /// </summary>
        public string Password { get; private set; }

        #endregion

        #region Extending points

        /// <summary>
        /// Scope tag for trace output, which subclasses can override. A new array is built on each
        /// read.
        /// </summary>
        protected virtual string[] TagSocksHandler => new string[] {"SocksHandler"};

        #endregion

        #region Instance constructors

        /// <summary>
        /// Stores the values as given, without checks; HTTPProxyHandler passes null for both
        /// credentials.
        /// </summary>
        public ESocksHandler(IPEndPoint proxyEP, string username, string password) {
            ProxyEP = proxyEP;
            Username = username;
            Password = password;
        }

        #endregion

        #region Abstract

        /// <summary>
        /// In HTTPProxyHandler the same socket is first connected to ProxyEP and then carries the
        /// tunnel, and failure is reported as false rather than as an exception.
        /// </summary>
        public abstract bool ConnectToSocksXProxy(Socket socket, IPEndPoint destinationEP);

        /// <summary>
        /// Variant for a destination given by name and port; HTTPProxyHandler always returns false
        /// here.
        /// </summary>
        public abstract bool ConnectToSocksXProxy(Socket socket, string destinationDomain, int destinationport);

        /// <summary>
        /// HTTPProxyHandler returns null here.
        /// </summary>
        public abstract byte[] PrepareSocks5UDPDatagrams(IPEndPoint destination, byte[] data, ushort fragmentNumber);

        #endregion
    }
}
