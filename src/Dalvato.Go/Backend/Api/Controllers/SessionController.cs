/*
 * Serves the session endpoints under api/session: pre-login data for anonymous clients, the
 * caller's current session, and logout. Each action sets its own filter attributes in place of the
 * inherited ones. The mappers are created once per controller instance, and the session mapper
 * reuses the user mapper. Logout logs the action first, then resolves the session, refreshes
 * generic settings and applies them before logging the user out.
 */
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using Dalvato.Go.Backend.Api.Filters;
using Dalvato.Go.Backend.Api.Mappers.Business.Helpers;
using Dalvato.Go.Backend.Api.Mappers.Business.Users;
using Dalvato.Go.Backend.Api.Mappers.Common.Users;
using Dalvato.Go.Backend.Api.Mappers.Dictionary;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Business.Helpers;
using Dalvato.Go.Backend.Shared.Dto.Dictionary;
using Dalvato.Go.Business.UserActivityLogging;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Common.Users;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Persistence.Manager;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Backend.Api.Controllers
{
    [RoutePrefix("api/session")]
    public class SessionController : BaseApiController
    {
        readonly SessionCoreMapper _sessionCoreMapper;
        readonly UserMapper _userCoreMapper;
        readonly LanguageMapper _languageMapper;
        readonly VersionInfoMapper _versionInfoMapper;

        /// <summary>
        /// Initializes a new instance of the <see cref="SessionController" /> class.
        /// </summary>
        public SessionController()
        {
            _userCoreMapper = new UserMapper();

            // The session mapper gets the same UserMapper instance, so any user data it maps goes
            // through that shared mapper.
            _sessionCoreMapper = new SessionCoreMapper(_userCoreMapper);
            _languageMapper = new LanguageMapper();
            _versionInfoMapper = new VersionInfoMapper();
        }

        /// <summary>
        /// Provides labels and informations for login conception.
        /// </summary>
        /// <returns>PreLoginResponseDto (Available languages, version informations, persistence state, plant name and auto login setting)</returns>
        [HttpGet]
        [Route("pre-login")]
        [OverrideActionFilters]
        [Culture]
        [SupervisorAvailable]
        [SupervisorStatusOutputFilter]
        [AllowAnonymous]
        public IHttpActionResult PreLogin()
        {
            // Each dictionary language is mapped with the controller's MapperSettings, and ToList
            // builds the full list before the response DTO is created.
            var languages = DictionaryFacade.Languages
                .Select(x => _languageMapper.Map(x, MapperSettings))
                .ToList();

            VersionInfoDto versionInfoDto = _versionInfoMapper.MapToDto();

            // The Persistence object is cast directly to IPersistenceManager, so an object that
            // does not implement it throws InvalidCastException instead of yielding null.
            var preLoginResponse = new PreLoginResponseDto
            {
                Languages = languages,
                VersionInfo = versionInfoDto,
                PersistenceIsDummy = ((IPersistenceManager)TheSupervisor.Instance.Persistence).IsDummy,
                GenericSettingsPlantName = GenericSettings.PlantName.Value,
                GenericSettingsEnableUserAutoLogin = GenericSettings.EnableUserAutoLogin.Value
            };


            return Ok(new Dto<PreLoginResponseDto>(preLoginResponse));
        }

        [HttpGet]
        [Route("me")]
        [OverrideActionFilters]
        [SupervisorAvailable]
        [Culture]
        [AuthorizeUser]
        [AuthorizeSession]
        [SessionKeepAliveFilter]
        public HttpResponseMessage Me()
        {
            // The session info is read from the action context's request properties through the
            // AuthorizeSessionAttribute helper, not from the request body.
            var sessionInfo = AuthorizeSessionAttribute.GetOrSetSessionInfoFromRequestProperties(ActionContext);
            var dto = _sessionCoreMapper.MapToDto(sessionInfo.Session);
            return Success(dto);
        }

        [HttpPost]
        [Route("logout")]
        [OverrideActionFilters]
        [Culture]
        [SupervisorAvailable]
        public IHttpActionResult Logout(DtoReq<LogoutRequestDto> dto)
        {
            var info = new LoginInfo(CultureCode);
            // The trace runs before the session lookup, so a logout attempt is logged even when it
            // ends in BadRequest; with a null dto or Data, the user name is null.
            UserAction.Instance.Trace(
                new Business.Users.User(dto?.Data?.Name),
                UserActivityLoggingType.Logout,
                "{{{0}}} {1}", info);

            // A null dto or Data passes a null session id, and a session that cannot be found
            // returns 400 without touching settings or the user.
            var session = Sessioneer.Instance.GetSession<SessionCore>(dto?.Data?.SessionId);
            if (session == null)
                return BadRequest();

            // Settings are reloaded first so the cache-clear flag and the trace-debug value read
            // below reflect the reloaded values.
            GenericSettings.Reload();

            if (GenericSettings.LeanClearTemplateCacheOnLogout)
            {
                TheSupervisor.Instance.Lean.TemplateLibrary.ClearCache();
            }

            Tracer.SetDebugEnabling(GenericSettings.TraceDebug);

            UserCore user = session.LinkedUser;
            // The comparison with true treats a null flag (missing dto or Data) as false, so the
            // normal Logout path runs.
            if (dto?.Data?.ForceLogout == true)
            {
                // The user passes itself as the actor; the as cast gives null if UserCore does not
                // implement IActor.
                user.ForceLogout(user as IActor);
            }
            else
            {
                user.Logout();
            }

            return Ok(new BaseDto());
        }
    }
}
