/*
 * Returns the system status to anonymous callers. The response holds the languages, version info,
 * plant name, the auto-login setting, the supervisor status and the permissions the caller is not
 * denied. When WebApiManager reports the supervisor as not ready, the status carries only boot
 * info and the NotReady flag. Otherwise it is filled from the supervisor and from the session
 * counts. The fields take the singleton instances when the controller is created.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using Dalvato.Go.Backend.Api.Filters;
using Dalvato.Go.Backend.Api.Mappers.Business.Helpers;
using Dalvato.Go.Backend.Api.Mappers.Dictionary;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Business.Helpers;
using Dalvato.Go.Backend.Shared.Dto.Dictionary;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Users;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Supervisor;

namespace Dalvato.Go.Backend.Api.Controllers.Lean
{
    [RoutePrefix("api/lean/sys-status")]
    public class LeanSysStatusController : LeanBaseController
    {
        private readonly LanguageMapper _languageMapper = new LanguageMapper();
        private readonly Sessioneer _sessioneer = Sessioneer.Instance;
        private readonly TheSupervisor _supervisor = TheSupervisor.Instance;
        private readonly VersionInfoMapper _versionInfoMapper = new VersionInfoMapper();

        /// <summary>
        /// OverrideActionFilters drops the action filters from outer scopes, so only the filters
        /// listed here run on this action.
        /// </summary>
        [HttpGet, Route(""), AllowAnonymous, OverrideActionFilters, Culture, SupervisorStatusOutputFilter, SessionKeepAliveFilter]
        public HttpResponseMessage SystemStatus()
        {
            var langs = DictionaryFacade.Languages.Select(x => _languageMapper.Map(x, MapperSettings)).ToList();
            var versioInfoDto = _versionInfoMapper.MapToDto();

            var notReady = WebApiManager.IsSupervisorNotReady;
            // Boot info is fetched only in the not-ready case, the only branch that uses it.
            var bootInfo = notReady ? WebApiManager.GetBootInfo() : null;

            // If _supervisor is null while ready, the second branch is taken, giving NotReady
            // false and BootInfo null.
            var supStatus = _supervisor != null && !notReady ? new SupervisorStatusDto
            {
                RestartNeeded = TheSupervisor.RestartNeeded,
                NetworkDetectionNeeded = TheSupervisor.NetworkDetectionNeeded,
                PersistenceIsDummy = _supervisor.Persistence.IsDummy,
                DataAcquisitionStatus = (int) _supervisor.LeanDataAcquisitionStatus,
                AlarmStatus = (int) _supervisor.AlarmStatus,
                RestartAcquisitionTime = _supervisor.GetRestartAcquisitionTime(),
                OpenedSessionCount = _sessioneer.OpenedNonServiceSessions > 0 ? _sessioneer.OpenedNonServiceSessions.ToString() : null,
                OpenedServiceSessionCount = _sessioneer.OpenedServiceSessions > 0 ? _sessioneer.OpenedServiceSessions.ToString() : null
            } : new SupervisorStatusDto
            {
                BootInfo = bootInfo,
                NotReady = notReady
            };

            return Success(
                new
                {
                    langs,
                    versionInfo = versioInfoDto,
                    plantName = GenericSettings.PlantName.Value,
                    userAutoLogin = GenericSettings.EnableUserAutoLogin.Value,
                    supervisorStatus = supStatus,
                    userPermissions = GetUserPermissionDto().ToList()
                });
        }

        private IEnumerable<string> GetUserPermissionDto()
        {
            // A permission is listed when IsPermissionDenied returns false for its key. Its out
            // value is discarded, and the map's values are returned.
            return UserPermissionsMap.Where(pair => !IsPermissionDenied(out var _, pair.Key)).Select(pair => pair.Value);
        }
    }
}
