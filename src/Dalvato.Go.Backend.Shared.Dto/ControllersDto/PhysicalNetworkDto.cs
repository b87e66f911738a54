/*
 * Carries resource set templates with a site grid and implements INetworkGridSiteDto, so it can be
 * passed wherever that interface is expected.
 */
using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.Business.ResourceSetTemplate;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class PhysicalNetworkDto : INetworkGridSiteDto
    {
        public List<ResourceSetTemplateDto> Templates { get; set; }

        public NetworkGridSiteDto Site { get; set; }
    }
}
