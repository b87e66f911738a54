/*
 * Holds one scan choice for network discovery: three hardware type flags, a LAN and a Modbus TCP
 * address each as four bytes, a protocol per channel, the scan adapter profile and a record id.
 */
namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    /// <summary>
    /// Scan choice, defining type, settings, ect.
    /// </summary>
    public class NetworkDiscoveryNetworkSettingsDto
    {
        public bool HardwareType1 { get; set; }
        public bool HardwareType2 { get; set; }
        public bool HardwareType3 { get; set; }
        public byte IP1 { get; set; }
        public byte IP2 { get; set; }
        public byte IP3 { get; set; }
        public byte IP4 { get; set; }
        public byte IPmb1 { get; set; }
        public byte IPmb2 { get; set; }
        public byte IPmb3 { get; set; }
        public byte IPmb4 { get; set; }
        /// <summary>
        /// Ports here are strings while protocols are ints, so this type does not check that a port
        /// value is a number.
        /// </summary>
        public string MbTcpPort { get; set; }
        public int ProtocolLAN { get; set; }
        public int ProtocolMbTcp { get; set; }
        public int ProtocolSerial { get; set; }
        public int ScanAdapterProfile { get; set; }
        public string SerialPort { get; set; }
        public string UDPPort { get; set; }
        public string RecordId { get; set; }
    }
}
