using System.Collections.Generic;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Presentation.Web.NetworkGrid
{
    /// <summary>
    /// This object represents a lightweight version of the network.
    /// </summary>
    public sealed class NetworkGridNetworkDto
    {
        /// <summary>
        /// Max TCP address for network used for boot scan on interface 8
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// Read-only and created with the object, so devices are added to this list and it is never
        /// swapped.
        /// </summary>
        public IList<NetworkGridDeviceDTO> Devices { get; } = new List<NetworkGridDeviceDTO>();

        /// <summary>
        /// Available scan range. 
        /// This value change with some parameters. 
        /// For protocols based on primiary+secondary/dipswitch (W..C..) the range is composed by couples primary+secondary that can be calculate 
        /// from dipswitches.
        /// For others protocol (e.g. Modbus,Jbus) the available range is configured by user.
        /// </summary>
        public RangeSet<DeviceId> AvailableScanRange { get; set; }
        
        public string ComName { get; set; }
        public string DeviceType { get; set; }
        public NetworkInterfaceHardwareType HardwareType { get; set; }

        /// <summary>
        /// The hierarchical identifier for the network.
        /// </summary>
        public string HierarchicalId => "ifc"+Id;

        public string Id { get; set; }

        /// <summary>
        /// This value is a proxy found starting form a hardware network represented in Network class. For serial type given its com, for ethernet given its TCP address and so on.
        /// Begin at 0 on first interface at startup of application.
        /// For W..C.. this value is 0..7.
        /// This port could change on model adn model could share same physical network.
        /// </summary>
        public int InterfacePort { get; set; }
        /// <summary>
        /// Unsigned 16-bit, so it holds any TCP port from 0 to 65535.
        /// </summary>
        public ushort ModbusTcpPort { get; set; }
        public bool PreCheck { get; set; }

        /// <summary>
        /// Type of Network interface. 
        /// value set at evinet object.
        /// </summary>
        public string Protocol { get; set; }

        /// <summary>
        /// The current adapter profile used for the scan.
        /// </summary>
        public FieldBusCommunicationSettings ScanAdapterProfile { get; set; }

        public PhysicalNetworkStatus Status { get; set; }
        /// <summary>
        /// Max UDP port for network used for boot scan on interface 8
        /// </summary>
        public ushort UdpPort { get; set; }
        /// <summary>
        /// Max Udp port for "transparent" devices.
        /// </summary>
        public ushort UdpPortTransparent { get; set; }
    }
}
