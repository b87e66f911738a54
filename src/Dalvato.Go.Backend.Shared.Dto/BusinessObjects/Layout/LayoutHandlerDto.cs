using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.Business.Network;
using Dalvato.Go.Backend.Shared.Dto.BusinessObjects.Ids;

namespace Dalvato.Go.Backend.Shared.Dto.BusinessObjects.Layout
{
    /// <summary>
    /// Result of resolving a layout for display. LayoutNotFound and
    /// EvaluatePermissionOnUserGroupFailed report failures that stop instantiation.
    /// </summary>
    public class LayoutHandlerDto
    {
        public bool LayoutNotFound { get; set; }
        public bool EvaluatePermissionOnUserGroupFailed { get; set; }

        public bool IsDeviceScoped { get; set; }

        // the above is true when the layout that is being instantiated is device-scoped, i.e. the user in the url is visualizing it by addressing some device with a udi.
        // This flag discriminates the next block of properties.
        public DeviceCoordinatesDto ScopedDevice_DeviceCoordinates { get; set; }

        /// <summary>
        /// Meaningful only when IsDeviceScoped is true.
        /// </summary>
        public bool ScopedDevice_DeviceExists { get; set; }

        public bool ScopedDevice_IsDeviceNotCompatible { get; set; }

        /// <summary>
        /// Set when the scoped device exists but is not compatible with the layout.
        /// </summary>
        public CompactDeviceDto ScopedDevice_NotCompatibleDevice { get; set; }

        public List<CompactDeviceDto> FullCompatibilityDevices { get; set; }
        public List<CompactDeviceDto> PartialCompatibilityDevices { get; set; }
    }
}
