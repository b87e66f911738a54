/*
 * Holds an offline interface's settings: id, new flag, type code, IP configuration, serial port
 * and protocol, LAN protocol and scan adapter profile.
 */
namespace Dalvato.Go.Backend.Shared.Dto.Business.Offline
{
	public class OfflineInterfaceDto
	{
		/// <summary>
		/// A marker InterfaceId value for an interface that has not been saved yet.
		/// </summary>
		public const int NEW_INTERFACE_ID_NOT_PERSISTED = -1;

		public int InterfaceId { get; set; }
		public bool IsNew { get; set; }
		public int OfflineInterfaceType { get; set; }
		public OfflineInterfaceIpConfigDto IpConfig { get; set; }
		public string SerialPort { get; set; }
		public string SerialProtocol { get; set; }
		public string LanProtocol { get; set; }
		public string ScanAdapterProfile { get; set; }
	}

	/// <summary>
	/// Keeps the address as four separate text parts, Ip1 to Ip4, plus UpdPort, all as strings.
	/// </summary>
	public class OfflineInterfaceIpConfigDto
	{
		public string Ip1 { get; set; }
		public string Ip2 { get; set; }
		public string Ip3 { get; set; }
		public string Ip4 { get; set; }
		public string UpdPort { get; set; }
	}
}
