/*
 * Web API authorization filter that admits a request only when its principal is a ClaimsPrincipal
 * with an authenticated identity. Because IsAuthorized is fully overridden without calling the
 * base, any Users or Roles set on the attribute are not checked.
 */
using System.Security.Claims;
using System.Web.Http;
using System.Web.Http.Controllers;

namespace Dalvato.Go.Backend.Api.Filters
{
    public class AuthorizeUserAttribute : AuthorizeAttribute
    {
        #region **** Fields *****************************************************

        public string CompanyId;

        #endregion **** Fields **************************************************

        #region **** Protected methods ******************************************

        /// <summary>
        /// Returning false makes the base AuthorizeAttribute handle the request as unauthorized
        /// instead of running the action.
        /// </summary>
        protected override bool IsAuthorized(HttpActionContext actionContext)
        {
            // A null principal or one that is not a ClaimsPrincipal fails the pattern match and is
            // rejected.
            if (!(actionContext.RequestContext.Principal is ClaimsPrincipal principal))
            {
                return false;
            }

            bool isAuthenticated = principal.Identity.IsAuthenticated;

            if (!isAuthenticated)
            {
                return false;
            }

            return true;
        }

        #endregion **** Protected methods ***************************************
    }
}
