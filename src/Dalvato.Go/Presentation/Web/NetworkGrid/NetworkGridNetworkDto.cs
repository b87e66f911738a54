namespace Dalvato.Go.Presentation.Web.NetworkGrid
{
    using System.Collections.Generic;

    using Dalvato.Go.BusinessObjects.Ids;
    using Dalvato.Go.Common;
    using Dalvato.Go.Common.DataTypes;
    using Dalvato.Go.Constants.Enums;

    /// <summary>
    /// This class represents a communication interface defined in the application settings.
    /// </summary>
    public sealed class NetworkGridNetworkDto
    {
        /// <summary>
        /// Devices is created once and has no setter, so the list is never null and keeps the same
        /// instance.
        /// </summary>
        public IList<NetworkGridDeviceDTO> Devices { get; } = new List<NetworkGridDeviceDTO>();

        public string Address { get; set; }

        /// <summary>
        /// Gets or sets the available range for scan.
        /// </summary>
        /// <value>The available range for scan.</value>
        public RangeSet<DeviceId> AvailableScanRange { get; set; }

        /// <summary>
        /// Gets or sets the name of the communication interface port.
        /// </summary>
        /// <value>The communication interface port.</value>
        public string ComName { get; set; }

        public string DeviceType { get; set; }

        public NetworkInterfaceHardwareType HardwareType { get; set; }

        /// <summary>
        /// This is the prefix that device hierarchical ids build on, for example "ifc2" for Id "2".
        /// </summary>
        public string HierarchicalId
        {
            get { return @"ifc" + this.Id; }
        }

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <value>The Id.</value>
        public string Id { get; set; }

        public int InterfacePort { get; set; }

        public ushort ModbusTcpPort { get; set; }

        public bool PreCheck { get; set; }

        public string Protocol { get; set; }

        public FieldBusCommunicationSettings ScanAdapterProfile { get; set; }

        public PhysicalNetworkStatus Status { get; set; }

        public ushort UdpPort { get; set; }

        public ushort UdpPortTransparent { get; set; }
    }
}
