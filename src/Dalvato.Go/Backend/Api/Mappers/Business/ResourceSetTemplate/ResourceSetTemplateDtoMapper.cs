/*
 * Maps a business ResourceSetTemplate to a ResourceSetTemplateDto by copying the file name, index
 * and name and converting each resource through ResourceSetTemplateResourceDtoMapper with the same
 * settings list. ResourceSetTemplateModelMapper performs the opposite conversion.
 */
using Dalvato.Go.Backend.Shared.Dto.Business.ResourceSetTemplate;
using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.Business;
using Dalvato.Go.Business.ResourceSetTemplate;

namespace Dalvato.Go.Backend.Api.Mappers.Business.ResourceSetTemplate
{
    public class ResourceSetTemplateDtoMapper :
      BaseMapper<Dalvato.Go.Business.ResourceSetTemplate.ResourceSetTemplate, ResourceSetTemplateDto, MapperSettings>
    {

        private ResourceSetTemplateResourceDtoMapper _resourceMapper;

        public ResourceSetTemplateDtoMapper(ResourceSetTemplateResourceDtoMapper resourceMapper)
        {
            _resourceMapper = resourceMapper;
        }

        /// <summary>
        /// initialDto is ignored and a new DTO is built each time.
        /// </summary>
        protected override ResourceSetTemplateDto OnMap(Dalvato.Go.Business.ResourceSetTemplate.ResourceSetTemplate input, ResourceSetTemplateDto initialDto, MapperSettings settings, List<MapperSettings> settingsList)
        {
            var dto = new ResourceSetTemplateDto()
            {
                FileName = input.FileName,
                TemplateIndex = input.TemplateIndex,
                TemplateName = input.TemplateName,
            };

            // ResourceList stays null when the source has no list or no resource mapper was
            // injected; otherwise it keeps the source order, and an empty source list gives an
            // empty DTO list.
            if (_resourceMapper != null && input.ResourceList != null)
            {
                dto.ResourceList = new List<ResourceSetTemplateResourceDto>();
                foreach (var res in input.ResourceList)
                {
                    dto.ResourceList.Add(_resourceMapper.Map(res, settingsList));
                }
            }

            return dto;
        }
    }
}
