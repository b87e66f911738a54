/*
 * Stops actions while the supervisor is not ready by answering 503 ServiceUnavailable with a
 * Dto<int> that carries the boot info and SupervisorNotReady set to true.
 */
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using Dalvato.Go.Backend.Shared.Dto;

namespace Dalvato.Go.Backend.Api.Filters
{
    public class SupervisorAvailableAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            // Assigning Response in OnActionExecuting short-circuits the pipeline, so the action
            // body never runs; IsError is false and Message empty.
            if (WebApiManager.IsSupervisorNotReady)
            {
                var bootInfo = WebApiManager.GetBootInfo();
                var responseBody = new Shared.Dto.Dto<int>
                {
                    IsError = false,
                    Message = "",
                    SupervisorBootInfo = bootInfo,
                    SupervisorNotReady = true
                };
                actionContext.Response = actionContext.Request.CreateResponse(System.Net.HttpStatusCode.ServiceUnavailable, responseBody);
            }
            // Wenn bereit, mache nix.
        }
    }
}
