/*
 * Carries the resource set templates together with a site grid that is meant to hold a single
 * device.
 */
using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.Business.ResourceSetTemplate;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class PhysicalNetworkDeviceDto
    {
        public List<ResourceSetTemplateDto> Templates { get; set; }

        public NetworkGridSiteDto SingleDeviceSite { get; set; }
    }
}
