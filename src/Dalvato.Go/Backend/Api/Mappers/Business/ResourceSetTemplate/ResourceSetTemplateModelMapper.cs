/*
 * Builds a business ResourceSetTemplate from a ResourceSetTemplateDto, the opposite of
 * ResourceSetTemplateDtoMapper, and creates each resource with
 * ResourceSetTemplateResourceModelMapper using the same settings list.
 */
using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.Business.ResourceSetTemplate;
using Dalvato.Go.Business.ResourceSetTemplate;

namespace Dalvato.Go.Backend.Api.Mappers.Business.ResourceSetTemplate
{
    public class ResourceSetTemplateModelMapper
        : BaseMapper<ResourceSetTemplateDto, Go.Business.ResourceSetTemplate.ResourceSetTemplate, MapperSettings>
    {
        private ResourceSetTemplateResourceModelMapper _resourceMapper;

        public ResourceSetTemplateModelMapper(ResourceSetTemplateResourceModelMapper resourceMapper)
        {
            _resourceMapper = resourceMapper;
        }

        protected override Go.Business.ResourceSetTemplate.ResourceSetTemplate OnMap(ResourceSetTemplateDto input, Go.Business.ResourceSetTemplate.ResourceSetTemplate output,
            MapperSettings settings, List<MapperSettings> settingsList)
        {
            // The output argument is ignored and a new template is created every call.
            var templateSet = new Go.Business.ResourceSetTemplate.ResourceSetTemplate()
            {
                FileName = input.FileName,
                TemplateIndex = input.TemplateIndex,
                TemplateName = input.TemplateName,
            };

            // Resources are appended to the ResourceList the new template already holds, so that
            // list has to exist after construction; with no mapper or a null DTO list it is left
            // as constructed.
            if (_resourceMapper != null && input.ResourceList != null)
            {
                foreach (var res in input.ResourceList)
                {
                    templateSet.ResourceList.Add(_resourceMapper.Map(res, settingsList));
                }
            }

            return templateSet;
        }
    }
}
