using System.Net;

using Dalvato.Go.Common.Hardware;

namespace Dalvato.Go.BusinessObjects.Connections
{
	/// <summary>
	/// These values are the method bytes of the SOCKS5 negotiation. 0xFF is the reply meaning the
	/// server accepted none of the offered methods.
	/// </summary>
	public enum ESocks5AuthenticationType
	{
		NoAuthenticationRequired = 0x00,
		GSSApi = 0x01,
		UsernamePassword = 0x02,
        NoAcceptableMethods = 0xFF
	}

	/// <summary>
	/// Builds the raw SOCKS4 or SOCKS4a connect request. It is called only once the proxy socket is
	/// connected.
	/// </summary>
	public delegate byte[] Socks4ConnectRequestProvider();
	public delegate bool Connecteer();

	public interface IConnection
	{
		bool IsConnected { get; }
		bool Connect();
		bool Disconnect(bool isDelayed);

		/* Socks accessors */

		/// <summary>
		/// Use this to DeRoute the connection from the Socks
		/// At integration time, no need to call this method : If the connection is routed according to its type, then just call Connect(). Source Routing is realized
		/// </summary>
		/// <param name="address">Address to be avoid by the Socks routing</param>
		/// <returns>true if ok, false otherwise</returns>
		bool DeRoute(IPAddress address);

		/// <summary>
		/// Use this to Route the connection from the Socks (reverting DeRoute)
		/// </summary>
		/// <param name="address">IP address to be routed through the socks is the connection is also routed</param>
		/// <returns>true if ok, false otherwise</returns>
		bool EnRoute(IPAddress address);

		/// <summary>
		/// The triad of IP addresses associated with this connection.
		/// </summary>
		IPTriad IPs { get; }


        /// <summary>
        /// Probe the physical aspects of the connection, such as a GSM field level or a signal strength
        /// </summary>
        /// <returns>An implementation-dependent positive integer</returns>
        int ProbeFieldStrength();

		/// <summary>
		/// Together with the two Acknowledge methods below, this reports whether recent
		/// communications on this connection failed.
		/// </summary>
		bool IsCorrupted { get; }
		void AcknowledgeAnUnSuccessfulCommunication();
		void AcknowledgeASuccessfulCommunication();

		Medium Medium { get; }
		int Id { get; }
		string EntryName { get; }
		string IpName { get; }
        string PhoneOrAPN { get; }
        string User { get; }
        string Password { get; }
		/// <summary>
		/// Key used by SocksActivator to choose a per-adapter proxy. Null selects the default
		/// proxy.
		/// </summary>
		MACAddress MAC { get; }
		bool IsRadio { get; }
	}
}
