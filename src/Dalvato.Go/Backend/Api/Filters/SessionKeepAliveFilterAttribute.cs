/*
 * Before each action, records user activity on the request's session when one exists and is not
 * expired, keeping it alive; an expired session is left as it is.
 */
using System;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace Dalvato.Go.Backend.Api.Filters
{
    class SessionKeepAliveFilterAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            // Any failure, including a failed session lookup, is swallowed, so this filter never
            // stops a request.
            try
            {
                var filterSessionInfo = AuthorizeSessionAttribute.GetOrSetSessionInfoFromRequestProperties(actionContext);
                if (filterSessionInfo?.Session != null && !filterSessionInfo.Session.IsExpired)
                {
                    filterSessionInfo.Session.UserActivityDetected();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
