using System.Linq;
using System.Security.Claims;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Common.Users;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Backend.Api.Filters
{
    /// <summary>
    /// Lets a request through only when the session named by its token's Sid claim is still
    /// valid; the session, its id and its user are kept in the request for the other filters.
    /// Actions and controllers marked AllowAnonymous are not checked.
    /// </summary>
    public class AuthorizeSessionAttribute : AuthorizationFilterAttribute
    {
        private const string KEY_SESSION_INFO = "SESSION_INFO";

        public override void OnAuthorization(HttpActionContext actionContext)
        {
            if (actionContext.ActionDescriptor.GetCustomAttributes<AllowAnonymousAttribute>().Any() ||
                actionContext.ControllerContext.ControllerDescriptor.GetCustomAttributes<AllowAnonymousAttribute>().Any())
                return;

            FilterSessionInfo sessionInfo = GetOrSetSessionInfoFromRequestProperties(actionContext);
            if (sessionInfo.Session?.State != SessionState.Valid)
                actionContext.Response = ResponseMessageComposer.UnauthorizedMessage();
        }

        public static FilterSessionInfo GetOrSetSessionInfoFromRequestProperties(HttpActionContext context)
        {
            if (context.Request.Properties.TryGetValue(KEY_SESSION_INFO, out object cached))
                return (FilterSessionInfo)cached;

            string sessionId = (context.RequestContext.Principal?.Identity as ClaimsIdentity)?.FindFirst(ClaimTypes.Sid)?.Value;
            SessionCore session = Sessioneer.Instance.GetSession<SessionCore>(sessionId);
            var sessionInfo = new FilterSessionInfo
            {
                SessionId = sessionId,
                Session = session,
                User = session?.LinkedUser as User
            };
            context.Request.Properties[KEY_SESSION_INFO] = sessionInfo;
            return sessionInfo;
        }
    }
}
