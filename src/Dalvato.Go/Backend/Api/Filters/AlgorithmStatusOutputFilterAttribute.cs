using System.Web.Http.Filters;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Business.Permissions;

namespace Dalvato.Go.Backend.Api.Filters
{
    /// <summary>
    /// Attaches to any BaseDto response whether the licence enables the algorithms (the soft logic),
    /// as the algorithm manager reads it.
    /// </summary>
    public class AlgorithmStatusOutputFilterAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuted(HttpActionExecutedContext context)
        {
            var content = context.Response?.Content as System.Net.Http.ObjectContent;
            if (content?.Value is BaseDto dto)
            {
                dto.AlgorithmStatus = new AlgorithmStatusDto
                {
                    IsAlgorithmEnabledByLicence = LicensePermissions.Instance.IsSoftLogicEnabled()
                };
            }
        }
    }
}
