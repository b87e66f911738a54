using Dalvato.Go.Backend.Shared.Dto.BusinessObjects.Ids;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using System.Collections.Generic;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    /// <summary>
    /// Site grid together with scan details for each discovered device.
    /// </summary>
    public class NetworkDiscoveryDto
    {
        public NetworkGridSiteDto Site { get; set; }
        
        public List<NetworkDiscoveryDeviceAdditionalInfo> DeviceDiscoveryInfoList { get; set; }
    }

    /// <summary>
    /// Scan status for one device, located by its coordinates.
    /// </summary>
    public class NetworkDiscoveryDeviceAdditionalInfo
    {
        public DeviceCoordinatesDto Coordinates { get; set; }
        public string Tooltip { get; set; }
        public bool ScanRequired { get; set; }

        /// <summary>
        /// Link to network scan discovery info. NetworkId == 0 means that the device is not found by scan,
        /// Otherwise it equals the device Id in the network discovery service, and it is used to skip a device in the next scan.
        /// This is not the same as the device Id in the network, which is based on the device coordinates.
        /// </summary>
        public int NetworkId { get; set; }
    }
}
