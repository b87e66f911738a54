/*
 * Holds one network interface's settings, status and devices as a plain data object for the
 * network grid, with no logic beyond a derived id and a pre-created device list.
 */
using System.Collections.Generic;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Presentation.Web.NetworkGrid
{
    public sealed class NetworkGridNetworkDTO
    {
        /// <summary>
        /// Devices starts as an empty list and has a private setter, so callers add to it rather
        /// than replace it.
        /// </summary>
        public NetworkGridNetworkDTO() { this.Devices = new List<NetworkGridDeviceDTO>(); }
        public string Address { get; set; }
        public RangeSet<DeviceId> AvailableScanRange { get; set; }
        public string ComName { get; set; }
        public string DeviceType { get; set; }
        public IList<NetworkGridDeviceDTO> Devices { get; private set; }
        public NetworkInterfaceHardwareType HardwareType { get; set; }
        /// <summary>
        /// Computed on each read: Id "7" gives "ifc7", and a null Id gives "ifc".
        /// </summary>
        public string HierarchicalId { get { return "ifc" + Id; } }
        public string Id { get; set; }
        public int InterfacePort { get; set; }
        public bool PreCheck { get; set; }
        public string Protocol { get; set; }
        public FieldBusCommunicationSettings ScanAdapterProfile { get; set; }
        public PhysicalNetworkStatus Status { get; set; }
        public ushort UdpPort { get; set; }
        public ushort UdpPortTransparent { get; set; }
        public ushort ModbusTcpPort { get; set; }
    }
}
