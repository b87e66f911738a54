/*
 * Serves the signed-in user's profile and lets users read and change landing pages and passwords
 * under api/lean/users. Each "me" route reads the caller's id from BusinessUser and forwards it to
 * the overload that takes an id. The POST overloads that take an id let a caller act on their own
 * record freely, and on another user's record only when permission 105 is not denied. The
 * constructor builds the mappers; persistence and accounts come from the supervisor singleton.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.Remoting.Contexts;
using System.Web.Http;
using Dalvato.Go.Backend.Api.Controllers.Users;
using Dalvato.Go.Backend.Api.Filters;
using Dalvato.Go.Backend.Api.Mappers.Business.Helpers;
using Dalvato.Go.Backend.Api.Mappers.Business.Users;
using Dalvato.Go.Backend.Api.Mappers.Common.Users;
using Dalvato.Go.Backend.Api.Mappers.Dictionary;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Business.Lean;
using Dalvato.Go.Backend.Shared.Dto.Business.Users;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Persistence.Manager;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Supervisor.Collections;
using Dalvato.Go.Business.Network;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Supervisor;
namespace Dalvato.Go.Backend.Api.Controllers.Lean
{
    [RoutePrefix("api/lean/users")]
    public class LeanUserController : LeanBaseController
    {
        private readonly IGlobalPersistence _persistence;
        private readonly Accounts _accounts;
        private readonly SessionCoreMapper _sessionCoreMapper;
        private readonly UserMapper _userCoreMapper;
        private readonly LanguageMapper _languageMapper;
        private readonly VersionInfoMapper _versionInfoMapper;
        private Dictionary<int, string> _userPermissionsMap = null;

        public LeanUserController() : base()
        {
            _userCoreMapper = new UserMapper();
            // The session mapper is given the user mapper so the session DTO it produces carries a
            // mapped LinkedUser, which Me reads.
            _sessionCoreMapper = new SessionCoreMapper(_userCoreMapper);
            _languageMapper = new LanguageMapper();
            _versionInfoMapper = new VersionInfoMapper();
            // The null-conditional access leaves _persistence and _accounts null when no
            // supervisor instance exists yet. Both fields are readonly, so a controller built at
            // that moment keeps them null.
            _persistence = TheSupervisor.Instance?.Persistence;
            _accounts = TheSupervisor.Instance?.Accounts;
        }


        #region --- Actions ---

        /// <summary>
        /// OverrideActionFilters drops action filters inherited from higher scopes, so only the
        /// filters listed here run for this route.
        /// </summary>
        [HttpGet, Route("me"), OverrideActionFilters,
         SupervisorAvailableAttribute, CultureAttribute, AuthorizeUserAttribute, AuthorizeSessionAttribute, SessionKeepAliveFilterAttribute]
        public HttpResponseMessage Me()
        {
            // Reads the session of the current request from the request properties, through the
            // same attribute type that authorizes the session.
            FilterSessionInfo sessionInfo = AuthorizeSessionAttribute.GetOrSetSessionInfoFromRequestProperties(ActionContext);
            var sessionCoreDto = _sessionCoreMapper.MapToDto(sessionInfo.Session);
            var linkedUser = sessionCoreDto.LinkedUser;
            // The response is an anonymous object. UserName and DisplayName both take
            // linkedUser.Name. Scope is "admin" for administrators and "user" for everyone else.
            var dto = new
            {
                UserId = linkedUser.Id,
                UserName = linkedUser.Name,
                DisplayName = linkedUser.Name,
                UserGroup = linkedUser.UserGroupName,
                LandingPage = linkedUser.LandingPageXml,
                Scope = linkedUser.IsAdministrator ? "admin" : "user",
                Permissions = GetUserPermissionDto().ToList(),
            };
            return Success(dto);
        }

        [HttpGet, Route("me/landing-page")]
        public HttpResponseMessage GetLandingPage()
        {
            // The caller's own id is resolved here and passed on, so the "me" route and the id
            // route share one code path.
            var currentUserId = BusinessUser.PersistenceState.Id;
            return GetLandingPage(currentUserId);
        }

        [HttpGet, Route("{id}/landing-page")]
        public HttpResponseMessage GetLandingPage(int id)
        {
            var user = _accounts.GetUser(id);
            return Success(user.LandingPageXml);
        }

        [HttpPost, Route("me/landing-page")]
        public HttpResponseMessage SetLandingPage(UserLandingPageDto dto)
        {
            var currentUserId = BusinessUser.PersistenceState.Id;
            return SetLandingPage(currentUserId, dto);
        }

        [HttpPost, Route("{id}/landing-page")]
        public HttpResponseMessage SetLandingPage(int id, UserLandingPageDto dto)
        {
            // The comparison is made on strings because BusinessUserId is compared to
            // id.ToString(). Because && short-circuits, the check for permission 105 runs only for
            // a foreign id. Example: a caller with id "7" posting to 7 skips the check, while
            // posting to 8 runs it.
            if (id.ToString() != BusinessUserId &&
               IsPermissionDenied(out var errResponse, 105))
            {
                return errResponse;
            }

            var user = _accounts.GetUser(id);
            // The new XML is stored on the user and saved, and the response echoes the value read
            // back from the user object.
            user.LandingPageXml = dto.LandingPageXml;
            _persistence.SaveUser(user);
            return Success(new UserLandingPageDto{ UserId =  id, LandingPageXml = user.LandingPageXml });
        }

        /// <summary>
        /// Uses the same filter set as Me, replacing the inherited filters, because this route is
        /// reached as "me".
        /// </summary>
        [HttpPost, Route("me/change-password"), OverrideActionFilters,
         SupervisorAvailableAttribute, CultureAttribute, AuthorizeUserAttribute, AuthorizeSessionAttribute, SessionKeepAliveFilter]
         public HttpResponseMessage ChangePassword(LeanRequest<ResetPasswordDto> dto)
        {
            var currentUserId = BusinessUser.PersistenceState.Id;
            return ChangePassword(currentUserId, dto);
        }

        [HttpPost, Route("{id}/change-password")]
        public HttpResponseMessage ChangePassword(int id, LeanRequest<ResetPasswordDto> dto)
        {
            // Follows the same rule as SetLandingPage: the caller's own id passes, and any other
            // id needs permission 105.
            if (id.ToString() != BusinessUserId &&
               IsPermissionDenied(out var errResponse, 105))
            {
                return errResponse;
            }
       
            var user = _accounts.GetUser(id);
            var d = dto.Data;
            // The old, new and confirmation passwords plus an expiration time all go to the user
            // object, and its PasswordChangeResult decides the response.
            var result = user.ChangePassword(d.oldPassword, d.newPassword, d.confirmPassword, d.PasswordExpirationUtcDateTime);

            // The user is saved only when the change succeeded. A persistence exception becomes a
            // generic failure instead of propagating out of the action.
            if (result == PasswordChangeResult.Succeeded)
            {
                try
                {
                    _persistence.SaveUser(user);
                    return Success();
                }
                catch (Exception)
                {
                    return Failure(UndefinedFailureErrorCode, "Error saving user data");
                }
            }
            else
            {
                // Each known failure result gets its own message, but all of them share
                // UndefinedFailureErrorCode, so clients can tell them apart only by the text.
                if(result == PasswordChangeResult.WrongPreviousPassword)
                {
                    return Failure(UndefinedFailureErrorCode, "Wrong Previous Password");
                }
                else if (result == PasswordChangeResult.NewPasswordMistyping)
                {
                    return Failure(UndefinedFailureErrorCode, "New Password Mistyping");
                }
                else if (result == PasswordChangeResult.NewPasswordOldPasswordAreEquals)
                {
                    return Failure(UndefinedFailureErrorCode, "New Password Equals Old Password");
                }
                // Any other PasswordChangeResult value ends up here.
                return Failure(UndefinedFailureErrorCode, "Cannot change password.");
            }
        }

    #endregion

    #region --- Private functions ---

    /// <summary>
    /// Returns a deferred sequence with the names of the entries in UserPermissionsMap whose key
    /// IsPermissionDenied does not reject for the current caller.
    /// </summary>
    private IEnumerable<string> GetUserPermissionDto()
    {
        return UserPermissionsMap
            .Where(pair => !IsPermissionDenied(out _, pair.Key))
            .Select(pair => pair.Value);
    }



    #endregion
    }
}
