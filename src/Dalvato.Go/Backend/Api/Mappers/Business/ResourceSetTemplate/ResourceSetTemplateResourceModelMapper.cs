/*
 * Converts a ResourceSetTemplateResourceDto into a new ResourceSetTemplateResource, copying its
 * id, description, color, online flag, alarm delay and both user-defined alarm thresholds one
 * field at a time. ResourceSetTemplateModelMapper uses it for each resource.
 */
using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.Business.ResourceSetTemplate;
using Dalvato.Go.Business.ResourceSetTemplate;

namespace Dalvato.Go.Backend.Api.Mappers.Business.ResourceSetTemplate
{
    public class ResourceSetTemplateResourceModelMapper
        : BaseMapper<ResourceSetTemplateResourceDto, ResourceSetTemplateResource, MapperSettings>
    {
        /// <summary>
        /// The model argument and the settings are not read, so every call returns a fresh object
        /// built only from the DTO.
        /// </summary>
        protected override ResourceSetTemplateResource OnMap(ResourceSetTemplateResourceDto input,
            ResourceSetTemplateResource model, MapperSettings settings, List<MapperSettings> settingsList)
        {
            return new ResourceSetTemplateResource()
            {
                ResourceAlarmDelay = input.ResourceAlarmDelay,
                ResourceColor = input.ResourceColor,
                ResourceDescription = input.ResourceDescription,
                ResourceId = input.ResourceId,
                ResourceOnLine = input.ResourceOnLine,
                ResourceUserDefinedAlarmThresholdHigh = input.ResourceUserDefinedAlarmThresholdHigh,
                ResourceUserDefinedAlarmThresholdLow = input.ResourceUserDefinedAlarmThresholdLow,
            };
        }
    }
}
