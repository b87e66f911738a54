/*
 * Returns the site grid after a multi-device parameter write, with a flag set when the write timed
 * out.
 */
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class DeviceParameterMultiDeviceWriteRespDto
    {
        public NetworkGridSiteDto Site { get; set; }
        public bool TimedOut { get; set; }
    }
}
