/*
 * Before each action, rejects a user whose password has expired with a Forbidden response tagged
 * PasswordExpired.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace Dalvato.Go.Backend.Api.Filters
{
    public class UserPasswordAliveAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            // Any exception, including a failed session lookup, becomes an error response with
            // code 1, the exception message and its Data, so the action does not run in that case
            // either.
            try
            {
                var user = AuthorizeSessionAttribute
                .GetOrSetSessionInfoFromRequestProperties(actionContext)
                .User;

                if (user.IsPasswordExpired)
                {
                    actionContext.Response = ResponseMessageComposer.ForbiddenMessage(Go.Constants.Enums.ApiNotAllowedReasonType.PasswordExpired, "PasswordExpired");
                }
            }
            catch (Exception e)
            {
                actionContext.Response = ResponseMessageComposer.Error<IDictionary>(1, e.Message, e.Data);
            }
        }
    }
}
