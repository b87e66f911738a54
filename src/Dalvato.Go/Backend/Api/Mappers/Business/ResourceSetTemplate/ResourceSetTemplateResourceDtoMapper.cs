/*
 * Builds the web-facing DTO for one resource of a resource set template by copying its fields one
 * to one and adding a single derived identifier.
 */
using Dalvato.Go.Backend.Shared.Dto.Business.ResourceSetTemplate;
using Dalvato.Go.Business.ResourceSetTemplate;
using System.Collections.Generic;

namespace Dalvato.Go.Backend.Api.Mappers.Business.ResourceSetTemplate
{
    public class ResourceSetTemplateResourceDtoMapper : BaseMapper<ResourceSetTemplateResource, ResourceSetTemplateResourceDto, MapperSettings>
    {
        protected override ResourceSetTemplateResourceDto OnMap(ResourceSetTemplateResource input, ResourceSetTemplateResourceDto initialDto, MapperSettings settings, List<MapperSettings> settingsList)
        {
            return new ResourceSetTemplateResourceDto
            {
                ResourceAlarmDelay = input.ResourceAlarmDelay,
                ResourceColor = input.ResourceColor,
                ResourceDescription = input.ResourceDescription,
                ResourceId = input.ResourceId,
                ResourceIdForWeb = input.ResourceId.Replace(':', '_'),
                ResourceOnLine = input.ResourceOnLine,
                ResourceUserDefinedAlarmThresholdHigh = input.ResourceUserDefinedAlarmThresholdHigh,
                ResourceUserDefinedAlarmThresholdLow = input.ResourceUserDefinedAlarmThresholdLow
            };
        }
    }
}
