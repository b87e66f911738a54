using Dalvato.Go.Backend.Shared.Dto;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using Dalvato.Go.Business.Permissions;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Backend.Api.Filters
{
    /// <summary>
    /// UserPermissionAttribute checks whether user group is allowed to use controller action.
    /// It returns Unauthorized (401, if session invalid) or Forbidden (403, if permission denied)
    /// </summary>
    public class UserPermissionAttribute : ActionFilterAttribute
    {
        /// <summary>
        /// Filter attribute instances may be shared between requests, so these per-request fields
        /// are only set and read while holding _syncRoot.
        /// </summary>
        private readonly object _syncRoot = new object();
        private int? _permissionId;
        private CultureInfo _culture;
        private User _user;

        public UserPermissionAttribute()
        {
        }
        
        public UserPermissionAttribute(int permissionId)
        {
            _permissionId = permissionId;
        }

        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            try
            {
                var filterSessionInfo = AuthorizeSessionAttribute.GetOrSetSessionInfoFromRequestProperties(actionContext);
                lock (_syncRoot)
                {
                    _user = filterSessionInfo.User;
                    // The culture is read from the headers directly, bypassing the per-request cache
                    // in CultureAttribute.
                    _culture = CultureAttribute.GetCultureFromRequestHeaders(actionContext);

                    HttpResponseMessage response;
                    // Without a permission id, only a valid user is required.
                    if (IsPermissionDenied(out response,_permissionId))
                    {
                        actionContext.Response = response;
                    }
                }
            }
            catch (Exception e)
            {
                actionContext.Response = ResponseMessageComposer.Error<IDictionary>(1, e.Message, e.Data);
            }
        }

        protected bool IsPermissionDenied(out HttpResponseMessage response, int? permissionId = null)
        {
            if (_user == null)
            {
                response = ResponseMessageComposer.UnauthorizedMessage();
                return true;
            }

            if (!permissionId.HasValue)
            {
                response = null;
                return false;
            }

            // User permissions are searched first, then license permissions.
            var searchedPermission =
                UserPermissions.Instance.GetPermission(permissionId.Value) ??
                LicensePermissions.Instance.GetPermission(permissionId.Value);

            // An unknown id is answered as invalid data rather than as forbidden.
            if (searchedPermission == null)
            {
                // It isn't an error, but this permission is not usable (and never used)
                // in this FW version.
                // If we return an error, we also stop the FTP transaction.
                // So, we can't manage this issue on the server side, but, eventually,
                // on the client side.
                response = ResponseMessageComposer.FailureInvalidData(_culture);
                return true;
            }
            
            // Access requires the user's group to reach the permission's best level exactly. Any
            // lower level counts as denied.
            bool isPermitted = searchedPermission.EvaluateOn(_user.Group).Equals(searchedPermission.BestLevel);
            if (!isPermitted)
            { 
                string feature = searchedPermission.Translator(_culture);
                string sep = ". ";
                // Example: the feature's name, then ". ", then the localized "no permission" text.
                string msg = $"{feature}{sep}{DictionaryConstants.YOU_DONT_POSSESS_PERMISSION_TO_ACCESS_THIS_PAGE[_culture]}";
                response = ResponseMessageComposer.ForbiddenMessage(ApiNotAllowedReasonType.FeaturePermission, msg);
                return true;
            }

            response = null;
            return false;
        }
    }
}
