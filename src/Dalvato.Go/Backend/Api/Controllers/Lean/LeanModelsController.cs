/*
 * Lists the models in the template library and returns the templates of one model. Each listed
 * model gets the id "mask/poly". Templates can be requested with mask and poly as two numeric
 * route segments, or with a single model id string that MaskPolyRegex must split into named groups
 * "mask" and "poly". Both routes then call the same template lookup.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web.Http;
using Dalvato.Go.Backend.Api.Filters;
using Dalvato.Go.Backend.Shared.Dto.Business.Lean;
using Dalvato.Go.Supervisor;

namespace Dalvato.Go.Backend.Api.Controllers.Lean
{
    [RoutePrefix("api/lean/models")]
    public class LeanModelsController : LeanBaseController
    {

        [HttpGet, Route(""), BusinessFunction(-1)]
        [Culture, SupervisorStatusOutputFilter, GenericSettingsOutputFilter]
        public HttpResponseMessage GetLeanModels()
        {
            var leanModelsListDto = GetLeanModelsDto();

            return Success(new List<LeanModelDto>(leanModelsListDto));
        }

        /// <summary>
        /// Because the listed Id contains a slash, using it as a path matches this two-segment
        /// route.
        /// </summary>
        [HttpGet, Route("{maskId}/{polyId}/templates"), BusinessFunction(-1)]
        [Culture, SupervisorStatusOutputFilter, GenericSettingsOutputFilter]
        public HttpResponseMessage GetLeanTemplatesFromModel(ushort maskId, ushort polyId)
        {
            var leanModelsListDto = GetLeanTemplatesDto(maskId, polyId);

            return Success(new List<LeanDeviceTemplateDto>(leanModelsListDto));
        }

        [HttpGet, Route("{modelId}/templates"), BusinessFunction(-1)]
        [Culture, SupervisorStatusOutputFilter, GenericSettingsOutputFilter]
        public HttpResponseMessage GetLeanTemplatesFromModel(string modelId)
        {
            // The pattern must provide groups named "mask" and "poly". A non-matching id is
            // reported as an invalid parameter.
            var match = MaskPolyRegex.Match(modelId);
            if (!match.Success)
            {
                return FailureInvalidParameter("modelId");
            }

            // A group that matches but does not fit a ushort, such as "70000", gives an unexpected
            // error instead of an invalid-parameter failure.
            if (!ushort.TryParse(match.Groups["mask"].Value, out ushort maskId))
            {
                return ErrorUnexpected($"Mask not computable from {modelId}.");
            }
            if (!ushort.TryParse(match.Groups["poly"].Value, out ushort polyId))
            {
                return ErrorUnexpected($"Poly not computable from {modelId}");
            }

            var leanModelsListDto = GetLeanTemplatesDto(maskId, polyId);

            return Success(new List<LeanDeviceTemplateDto>(leanModelsListDto));
        }

        private List<LeanModelDto> GetLeanModelsDto()
        {
            // The Id is built as "{MaskId}/{PolyId}", e.g. mask 3 and poly 12 give "3/12".
            return TheSupervisor.Instance.Lean.TemplateLibrary.GetModels().Select(m => new LeanModelDto
            {
                Id = $"{m.MaskId}/{m.PolyId}",
                Name = m.ModelName
            }).ToList();
        }
    }
}
