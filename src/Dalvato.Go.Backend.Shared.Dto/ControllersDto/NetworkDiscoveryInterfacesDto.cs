/*
 * Carries the site grid with the default interface settings used by network discovery. These cover
 * the LAN adapter ports, a UDP default address, and a Modbus TCP port and address. It also holds
 * the protocol, port name and fieldbus choices offered for a new interface, and the id of a newly
 * added interface.
 */
using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class NetworkDiscoveryInterfacesDto
    {
        public NetworkGridSiteDto Site { get; set; }

        public int GenericSettingsLanAdapterTelevisPort { get; set; }
        public int GenericSettingsLanAdapterTransparentPort { get; set; }
        /// <summary>
        /// Each address is split into four byte properties numbered 0 to 3, so the byte type limits
        /// every part to 0–255.
        /// </summary>
        public byte UDPSettingsDefaultIpAddress0 { get; set; }
        public byte UDPSettingsDefaultIpAddress1 { get; set; }
        public byte UDPSettingsDefaultIpAddress2 { get; set; }
        public byte UDPSettingsDefaultIpAddress3 { get; set; }
        public int UDPSettingsModbusTcpPort { get; set; }
        public byte UDPSettingsDefaultModbusTcpAddress0 { get; set; }
        public byte UDPSettingsDefaultModbusTcpAddress1 { get; set; }
        public byte UDPSettingsDefaultModbusTcpAddress2 { get; set; }
        public byte UDPSettingsDefaultModbusTcpAddress3 { get; set; }

        public List<IdNameDto<int, string>> Protocols { get; set; }
        public List<string> PortNames { get; set; }
        public List<IdNameDto<int, string>> FieldbusList { get; set; }
        public int NewAddedInterfaceId { get; set; }
    }
}
