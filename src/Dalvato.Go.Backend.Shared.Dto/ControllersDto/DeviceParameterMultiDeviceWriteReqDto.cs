/*
 * Requests a parameter write from one source device to many target devices; SourceDeviceId, All
 * and Labels are plain fields, not properties.
 */
using System.Collections.Generic;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class DeviceParameterMultiDeviceWriteReqDto
    {
        public string SourceDeviceId;

        public List<string> TargetDeviceIds { get; set; }

        public bool All;

        public List<string> Labels;
    }
}
