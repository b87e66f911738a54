/*
 * After an action, fills GenericSettings on any BaseDto carried in ObjectContent; a null response
 * or other content, such as the stream of an export, passes through untouched. The mapper is
 * created once per attribute instance and reused across requests.
 */
using System.Web.Http;
using System.Web.Http.Filters;
using Dalvato.Go.Backend.Api.Mappers.BusinessObjects.Settings;
using Dalvato.Go.Backend.Shared.Dto;

namespace Dalvato.Go.Backend.Api.Filters
{
    public class GenericSettingsOutputFilterAttribute : ActionFilterAttribute
    {
        private readonly GenericSettingsMapper _genericSettingsMapper = new GenericSettingsMapper();

        public override void OnActionExecuted(HttpActionExecutedContext context)
        {
            var content = context.Response?.Content as System.Net.Http.ObjectContent;
            if (content?.Value is BaseDto dto)
            {
                dto.GenericSettings = _genericSettingsMapper.MapToDto();
            }
        }
    }
}
