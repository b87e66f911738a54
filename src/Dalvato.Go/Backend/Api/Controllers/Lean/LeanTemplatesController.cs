/*
 * Returns one template by its Guid. An empty Guid is rejected before any lookup, and the template
 * library is then searched in order. A missing template gives failure code 6.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using Dalvato.Go.Backend.Api.Filters;
using Dalvato.Go.Backend.Shared.Dto.Business.Lean;
using Dalvato.Go.Supervisor;

namespace Dalvato.Go.Backend.Api.Controllers.Lean
{
    [RoutePrefix("api/lean/templates")]
    public class LeanTemplatesController : LeanBaseController
    {
        [HttpGet, Route("{templateId}"), BusinessFunction(-1)]
        [Culture, SupervisorStatusOutputFilter, GenericSettingsOutputFilter]
        public HttpResponseMessage GetLeanTemplateFromId(Guid templateId)
        {
            if (templateId == Guid.Empty)
            {
                return FailureInvalidParameter(nameof(templateId));
            }

            // If several templates share the id, the first one in library order is returned.
            var template = TheSupervisor.Instance.Lean.TemplateLibrary.GetAllTemplates().FirstOrDefault(t => t.Id == templateId);
            if (template == null)
            {
                return Failure(6, "No template found with the given id.");
            }

            return Success(GetLeanTemplateDto(template));
        }
    }
}
