/*
 * Holds a process-wide table of SOCKS configurations keyed by MAC address, where an all-0xFF MAC
 * marks the default entry; the static constructor seeds that default from the generic settings
 * when SOCKS authentication is enabled, EnableSocks adds or replaces entries, and GetSocks looks
 * up a connection's MAC and falls back to the default.
 */
using System.Collections.Generic;

using Dalvato.Go.Common.Hardware;

namespace Dalvato.Go.BusinessObjects.Connections
{
	public static class SocksActivator
	{
		private static Dictionary<MACAddress, SocksConfiguration> _socks;
		private static MACAddress ANY_MAC;

		static SocksActivator()
		{
			_socks = new Dictionary<MACAddress, SocksConfiguration>();
			// This MAC is the key for configurations bound to no particular adapter.
			ANY_MAC = new MACAddress(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF }, 6);

			// Installs/enable default Socks configuration (if any specific option is specified in Settings) : 
			if (Dalvato.Go.BusinessObjects.Settings.GenericSettings.GenericSettings.EnableSocksAuthentication)
			{
				EnableSocks(new SocksConfiguration(
					(ESocksType) Dalvato.Go.BusinessObjects.Settings.GenericSettings.GenericSettings.SocksVersion,
					Dalvato.Go.BusinessObjects.Settings.GenericSettings.GenericSettings.SocksServerAddress,
					Dalvato.Go.BusinessObjects.Settings.GenericSettings.GenericSettings.SocksServerPort,
					Dalvato.Go.BusinessObjects.Settings.GenericSettings.GenericSettings.SocksServerUser,
					Dalvato.Go.BusinessObjects.Settings.GenericSettings.GenericSettings.SocksServerPassword,
					Dalvato.Go.BusinessObjects.Settings.GenericSettings.GenericSettings.DomainResolutionPolicySetting,
					Dalvato.Go.BusinessObjects.Settings.GenericSettings.GenericSettings.IgnoreProxyForLocalAddresses,
					null
				));
			}

		}

		public static void EnableSocks(SocksConfiguration configuration)
		{
			MACAddress identity = configuration.MACBinding ?? ANY_MAC;

			// Removing first lets a second EnableSocks for the same MAC replace the earlier
			// configuration instead of throwing on Add.
			if (_socks.ContainsKey(identity)) _socks.Remove(identity);

			_socks.Add(identity, configuration);
		}

		public static SocksConfiguration GetSocks(IConnection iConn)
		{
			if (iConn == null) return GetSocks((MACAddress) null);

			return GetSocks(iConn.MAC);
		}

		public static SocksConfiguration GetSocks(MACAddress mac)
		{
			// Example: an unregistered MAC gets the default configuration when one exists; with no
			// default registered, the result is null.
			if (mac == null) mac = ANY_MAC;

			// It is the desired socks
			if (_socks.ContainsKey(mac)) return _socks[mac];

			// None desired : the default Socks if any
			if (_socks.ContainsKey(ANY_MAC)) return _socks[ANY_MAC];

			// No Socks at all
			return null;

		}

	}
}
