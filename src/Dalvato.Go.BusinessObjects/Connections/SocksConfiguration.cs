/*
 * Describes one proxy: its endpoint, held by the base class from a domain or address and a port,
 * plus credentials, protocol type, name-resolution policy and an optional MAC binding, all set
 * only in the constructor; GetHandler builds the matching protocol handler.
 */
using System.Net;

using Dalvato.Go.Common.Hardware;

namespace Dalvato.Go.BusinessObjects.Connections
{
	public class SocksConfiguration : IPEndPointShapeshifter
	{
		public string Username { get; private set; }
		public string Password { get; private set; }
		public ESocksType Type { get; private set; }
		public DomainResolutionPolicy DomainSurfingPolicy { get; private set; }
		public bool IgnoreProxyForLocalDomains { get; private set; }
		public MACAddress MACBinding { get; private set; }

		public SocksConfiguration(ESocksType type, string domainOrAddress, int port, string username, string password, DomainResolutionPolicy domainSurfingpolicy, bool ignoreProxyForLocalDomains, MACAddress macBinding) : base(domainOrAddress, port)
		{
			Username = username;
			Password = password;
			Type = type;
			DomainSurfingPolicy = domainSurfingpolicy;
			IgnoreProxyForLocalDomains = ignoreProxyForLocalDomains;
			MACBinding = macBinding;
		}

		/// <summary>
		/// The handler receives the endpoint passed in here, and an HTTP proxy handler gets no
		/// username or password; a Type outside the four listed values yields null.
		/// </summary>
		public ESocksHandler GetHandler(IPEndPoint proxyEP)
		{
			switch (Type)
			{
				case ESocksType.Socks4:
					return new ESocks4Handler(proxyEP, Username, Password);
				case ESocksType.Socks4a:
					return new ESocks4aHandler(proxyEP, Username, Password);
				case ESocksType.Socks5:
					return new ESocks5Handler(proxyEP, Username, Password);
				case ESocksType.HTTP:
					return new HTTPProxyHandler(proxyEP);
				default:
					return null;
			}
		}
	}
}
