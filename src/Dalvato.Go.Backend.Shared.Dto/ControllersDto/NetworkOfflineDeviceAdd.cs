using System.Collections.Generic;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    /// <summary>
    /// Data for adding an offline device to an interface.
    /// </summary>
    public class NetworkOfflineDeviceAdd
    {
        public int InterfaceId { get; set; }
        public string ModelName { get; set; }
        public string DeviceName { get; set; }
        public string DriverId { get; set; }

        /// <summary>
        /// List of addresses to select in the device
        /// </summary>
        public List<IdNameDto<int, int>> DeviceAddressList { get; set; }
    }
}
