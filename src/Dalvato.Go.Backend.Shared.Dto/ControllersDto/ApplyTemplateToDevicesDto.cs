/*
 * Pairs a whole resource set template with the string ids of the devices it targets.
 */
using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.Business.ResourceSetTemplate;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class ApplyTemplateToDevicesDto
    {
        public ResourceSetTemplateDto SourceTemplate { get; set; }
        public List<string> TargetDeviceIds { get; set; }
    }
}
