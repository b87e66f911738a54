/*
 * Names one source device and a list of target devices, all by string id.
 */
using System.Collections.Generic;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class CopyDeviceToDevices
    {
        public string SourceDeviceId { get; set; }
        public List<string> TargetDeviceIds { get; set; }
    }
}
