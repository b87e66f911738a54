/*
 * Copies ResourceSetTemplate business objects into plain DTOs, one template at a time or a whole
 * list, so the popup page can serialise them to JSON as startup data. Each template's resources
 * are converted in order by ResourceSetTemplateResourceDTO.CreateDTO.
 */
using Dalvato.Go.Business.ResourceSetTemplate;
using System.Collections.Generic;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public class ResourceSetTemplateDTO
    {
        /// <summary>
        /// Starting with an empty list lets CreateDTO add resources directly, and keeps
        /// ResourceList from serialising as null.
        /// </summary>
        public ResourceSetTemplateDTO()
        {
            ResourceList = new List<ResourceSetTemplateResourceDTO>();
        }

        public int TemplateIndex { get; set; }
        public string FileName { get; set; }
        public string TemplateName { get; set; }
        public List<ResourceSetTemplateResourceDTO> ResourceList { get; set; }

        /// <summary>
        /// Keeps the input order and returns exactly one DTO per template; an empty input gives an
        /// empty list.
        /// </summary>
        public static List<ResourceSetTemplateDTO> CreateDTO(List<ResourceSetTemplate> originalList)
        {
            var retList = new List<ResourceSetTemplateDTO>();

            foreach (var original in originalList)
            {
                var element = ResourceSetTemplateDTO.CreateDTO(original);

                retList.Add(element);
            }

            return retList;
        }

        /// <summary>
        /// Copies the name, file name and index, then converts each resource, keeping its position
        /// in the list.
        /// </summary>
        public static ResourceSetTemplateDTO CreateDTO(ResourceSetTemplate original)
        {
            var dto = new ResourceSetTemplateDTO()
            {
                FileName = original.FileName,
                TemplateIndex = original.TemplateIndex,
                TemplateName = original.TemplateName,
            };

            foreach (var originalResource in original.ResourceList)
            {
                var resourceDto = ResourceSetTemplateResourceDTO.CreateDTO(originalResource);
                dto.ResourceList.Add(resourceDto);
            }

            return dto;
        }
    }
}
