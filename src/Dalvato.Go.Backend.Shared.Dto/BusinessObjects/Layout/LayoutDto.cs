/*
 * Describes a layout with a flag for whether it may be used, a device-scoped flag, and the devices
 * fully or partially compatible with it.
 */
using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.Business.Network;

namespace Dalvato.Go.Backend.Shared.Dto.BusinessObjects.Layout
{
    public class LayoutDto
    {
        public bool MayIUseThisLayout { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsDeviceScoped { get; set; }

        public List<CompactDeviceDto> FullCompatibilityDevices { get; set; }
        public List<CompactDeviceDto> PartialCompatibilityDevices { get; set; }
    }
}
