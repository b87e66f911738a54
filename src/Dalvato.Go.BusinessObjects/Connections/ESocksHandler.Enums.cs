namespace Dalvato.Go.BusinessObjects.Connections
{
	public enum ESocksType
	{
		Socks4,
		Socks4a,
		Socks5,
		HTTP
	}

	public enum DomainResolutionPolicy
	{
		/// <summary>
		/// Fastest way :
		/// Resolve locally prior to sending the Connect request
		/// </summary>
		ViaDNS,

		/// <summary>
		/// Delegation of the resolution to the proxy
		/// It means that a client supplies to the proxy the domain name instead of its IP address. 
		/// </summary>
		ViaProxy
	}

	/// <summary>
	/// Version number sent on the wire. SOCKS4 and SOCKS4a share 4.
	/// </summary>
	public enum ESocksTypeEncoded
	{
		Socks4And4a = 4,
		Socks5 = 5
	}


}
