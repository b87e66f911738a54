/*
 * Holds one resource set template as plain data: an index, a file name, a template name and its
 * resources.
 */
namespace Dalvato.Go.Business.ResourceSetTemplate {

    using System.Collections.Generic;

    public class ResourceSetTemplate {
        /// <summary>
        /// The resource list starts out empty rather than null.
        /// </summary>
        public ResourceSetTemplate() {
            ResourceList = new List<ResourceSetTemplateResource>();
        }

        public int TemplateIndex { get; set; }

        public string FileName { get; set; }

        public string TemplateName { get; set; }

        public List<ResourceSetTemplateResource> ResourceList { get; set; }

    }

}
