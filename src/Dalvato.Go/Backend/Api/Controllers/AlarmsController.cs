/*
 * Serves the alarm history endpoints under api/alarms: default profile values and interval
 * choices, historical alarm data for a profile, a text export, one instance's detail, and saving a
 * note on an instance. Query-string profiles go through MapToModel into a HistoricalAlarmProfile,
 * which then drives both the supervisor's alarm query and the mapper settings. Each mapping
 * endpoint first appends a HistoricalAlarmInstanceMapperSettings to MapperSettings, so the
 * instance mapper gets the culture, the profile and whether to include detail. Results are wrapped
 * in Dto<T>, and on the GET data endpoints the filter attributes then stamp supervisor status and
 * generic settings onto that wrapper.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.IO;
using System.Web.Http;
using Dalvato.Go.Backend.Api.Filters;
using Dalvato.Go.Backend.Api.Mappers;
using Dalvato.Go.Backend.Api.Mappers.Business.Alarms;
using Dalvato.Go.Backend.Api.Mappers.Business.Profiles;
using Dalvato.Go.Backend.Api.Mappers.NetworkGrid;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Business.Alarms;
using Dalvato.Go.Backend.Shared.Dto.Business.Profiles;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Business.Profiles;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Alarms;
using System.Net.Http;
using Dalvato.Go.Backend.Api.Mappers.BusinessObjects.Ids;

namespace Dalvato.Go.Backend.Api.Controllers
{
    [RoutePrefix("api/alarms")]
    public class AlarmsController : BaseApiController
    {
        private readonly NetworkGridSiteDtoMapper _networkGridSiteDtoMapper;
        private readonly HistoricalAlarmProfileMapper _historicalAlarmProfileMapper;
        private readonly HistoricalAlarmInstanceMapper _historicalAlarmInstanceMapper;

        /// <summary>
        /// Builds the mapper graph by hand: the resource and device coordinate mappers feed the
        /// device mapper, which feeds the network mapper, which feeds the site mapper. The instance
        /// mapper also receives the supervisor's alarm computer, so TheSupervisor.Instance must
        /// already exist when a controller is constructed, or this throws.
        /// </summary>
        public AlarmsController()
        {
            var networkGridResourceDtoMapper = new NetworkGridResourceDtoMapper(new ResourceCoordinatesMapper());
            var deviceCoordinatesMapper = new DeviceCoordinatesMapper();
            var networkGridNetworkDtoMapper = new NetworkGridNetworkDtoMapper(new NetworkGridDeviceDtoMapper(networkGridResourceDtoMapper, deviceCoordinatesMapper));
            _networkGridSiteDtoMapper = new NetworkGridSiteDtoMapper(networkGridNetworkDtoMapper);
            _historicalAlarmProfileMapper = new HistoricalAlarmProfileMapper();
            _historicalAlarmInstanceMapper = new HistoricalAlarmInstanceMapper(new HistoricalAlarmInstanceDetailMapper(), TheSupervisor.Instance.AlarmComputer);
        }


        /// <summary>
        /// AlarmsHistoryprofiles.
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("history-profiles")]
        [SupervisorStatusOutputFilter]
        [GenericSettingsOutputFilter]
        public IHttpActionResult AlarmsHistoryProfiles()
        {
            // A new profile supplies the default values the client starts from; nothing from the
            // request is read here.
            var profile = new HistoricalAlarmProfile();
            var profileDto = _historicalAlarmProfileMapper.Map(profile, MapperSettings);
            // Each interval is keyed by its integer value and translated into the request culture,
            // so the client can send that key back as the profile's HistoricalIntervalType.
            var intervals = EnumHelper.GetValues<HistoricalIntervalType>()
                .Where(hit => hit != 0) // Do provide simple intervals, but don't show "app lifetime" interval
                .Select(hit => new KeyValuePair<int, string>((int)hit, Translation.HistoricalIntervalType(Culture, hit)))
                .ToDictionary(x => x.Key, y => y.Value);

            var responseData = new AlarmHistoryProfilesDto
            {
                HistoricalAlarmProfile = profileDto,
                HistoricalIntervalTypes = intervals
            };

            return Ok(new Dto<AlarmHistoryProfilesDto>(responseData));
        }
        /// <summary>
        /// Retrieves historical alarms. If the historical alarm file is missing or
        /// when the interval type is HistoricalIntervalType.None, the method will
        /// return active alarm instances. 
        /// </summary>
        /// <param name="profileDto"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("history-data")]
        [SupervisorStatusOutputFilter]
        [GenericSettingsOutputFilter]
        public IHttpActionResult AlarmsHistoryData([FromUri] HistoricalAlarmProfileDto profileDto)
        {
            // The labels and the supervisor query below all read profile.Interval from this mapped
            // profile.
            HistoricalAlarmProfile profile = MapToModel(profileDto);

            // MapDetail is false for list rows, while the detail endpoints pass true with no
            // profile.
            MapperSettings.Add(new HistoricalAlarmInstanceMapperSettings { Culture = Culture, Profile = profile, MapDetail = false });
            // The CSV name depends on the culture name and is returned to the client as
            // ExportCsvFileName.
            string alarmCsvFfilename = FileNameFormatter.GetHistoricalAlarmCsv(Culture.Name);
            var intervalTypeTranslation = $"{DictionaryConstants.TYPE[Culture]}: {Translation.HistoricalIntervalType(Culture, profile.HistoricalIntervalType)}";
                var dateFromTranslation = $"{DictionaryConstants.FROM[Culture]}: {profile.Interval.Since.ToString(Culture)}";
                // The "to" label reads the resolved interval, like the "from" label.
                var dateToTranslation = $"{DictionaryConstants.TO[Culture]}: {profile.Interval.Until.ToString(Culture)}";
            
            // ShowSuppressedToo widens the query from External to All; InstanceAndStatuses asks
            // for instances together with their statuses.
            var hit = Supervisor.TheSupervisor.Instance.LoadHistoricalAlarms
            (
                profile.Interval,
                profile.ShowSuppressedToo ? HistoricalAlarmQueryType.All : HistoricalAlarmQueryType.External,
                HistoricalAlarmQueryLevel.InstanceAndStatuses,
                null
            );
            // Sorted in place with the element type's default ordering, so the mapped list keeps
            // that order.
            hit.Sort();
            var alarms = hit
                .Select(x => _historicalAlarmInstanceMapper.Map(x, MapperSettings))
                .ToList();

            // The profile is mapped again so the response echoes the profile the data was loaded
            // with.
            var res = new AlarmHistoryDataDto
            {
                TimeIntervalTypeTranslation = intervalTypeTranslation,
                DateFromTranslation = dateFromTranslation,
                DateToTranslation = dateToTranslation,
                ExportCsvFileName = alarmCsvFfilename,
                HistoricalAlarmProfile = _historicalAlarmProfileMapper.Map(profile, MapperSettings),
                Alarms = alarms
            };
            var dto = new Shared.Dto.Dto<AlarmHistoryDataDto>(res);
            return this.Ok(dto);
        }

        /// <summary>
        /// Export HistoricalAlarms into HTML file format. If the historical alarm file is missing or
        /// when the interval type is HistoricalIntervalType.None, the method will
        /// return active alarm instances. 
        /// </summary>
        /// <param name="profileDto"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("history-export")]
        public HttpResponseMessage AlarmsHistoryExport([FromUri] HistoricalAlarmProfileDto profileDto)
        {
            HistoricalAlarmProfile profile = MapToModel(profileDto);

            MapperSettings.Add(new HistoricalAlarmInstanceMapperSettings { Culture = Culture, Profile = profile, MapDetail = false });

            var result = new HttpResponseMessage(HttpStatusCode.OK);

            // The writer is left open on purpose: disposing it would also close memoryStream,
            // which StreamContent still has to read when the response is sent.
            MemoryStream memoryStream = new MemoryStream();
            StreamWriter writer = new StreamWriter(memoryStream, Encoding.UTF8);

            // Generate pushes text pieces through this callback into the UTF-8 writer, so the
            // whole export is buffered in memory before anything is sent.
            HistoricalAlarmExport.Generate((text) =>
            {
                writer.Write(text);
            }, profile, Culture);

            // Flush moves buffered characters into memoryStream and the seek rewinds it to 0;
            // without either step StreamContent would send a truncated or empty body.
            writer.Flush();
            memoryStream.Seek(0, SeekOrigin.Begin);
            result.Content = new StreamContent(memoryStream);

            return result;
        }

        /// <summary>
        /// Profile is null because one instance is looked up by its code rather than by interval,
        /// and MapDetail is true so the mapper includes the detail part.
        /// </summary>
        [HttpGet]
        [Route("history-detail/{aiCode}")]
        [SupervisorStatusOutputFilter]
        [GenericSettingsOutputFilter]
        public IHttpActionResult AlarmsHistoryDetail(int aiCode)
        {
            MapperSettings.Add(new HistoricalAlarmInstanceMapperSettings { Culture = Culture, Profile = null, MapDetail = true });
            var rawHistoricalAlarmInstance = TheSupervisor.Instance.GetAlarmInstance(aiCode);
            var historicalAlarmInstanceDto = _historicalAlarmInstanceMapper.Map(rawHistoricalAlarmInstance, MapperSettings);
            
            return this.Ok(new Dto<HistoricalAlarmInstanceDto>(historicalAlarmInstanceDto));
        }

        [HttpPost]
        [Route("history-detail/{aiCode}/note")]
        public IHttpActionResult AlarmsHistoryDetailNote(int aiCode, DtoReq<string> request)
        {
            // The action runs only if permission 119 is granted; otherwise CheckPermission's
            // prepared response is returned and nothing is changed.
            if (!CheckPermission(119, out IHttpActionResult response))
                return response;

            MapperSettings.Add(new HistoricalAlarmInstanceMapperSettings { Culture = Culture, Profile = null, MapDetail = true });
            Business.Alarms.HistoricalAlarmInstance recentHistoricalAlarmInstance = TheSupervisor.Instance.GetAlarmInstance(aiCode);
            // The note goes on the historical instance and, when that same instance is the current
            // instance of a live alarm in the alarm computer, on the live object too, so both show
            // the new text.
            recentHistoricalAlarmInstance.Instance.Note = request.Data;
            // A null from FirstOrDefault fails the is-pattern, so with no matching live alarm the
            // block is skipped.
            if (TheSupervisor.Instance.AlarmComputer.Alarms.FirstOrDefault((Alarm a) => a.CurrentInstance != null && a.CurrentInstance.PersistenceState.Id == aiCode) is Alarm alarm && alarm.CurrentInstance != null)
            {
                alarm.CurrentInstance.Note = request.Data;
            }
            // Only the historical instance is saved; the live alarm's copy is changed in memory.
            recentHistoricalAlarmInstance.Instance.Save();
            var historicalAlarmInstanceDto = _historicalAlarmInstanceMapper.Map(recentHistoricalAlarmInstance, MapperSettings);
            return this.Ok(new Dto<HistoricalAlarmInstanceDto>(historicalAlarmInstanceDto));
        }

        /// <summary>
        /// The DTO's integer is cast straight to HistoricalIntervalType. Absolute bounds are copied
        /// only when IsAbsolute is true; for example a DTO with IsAbsolute false and
        /// AbsoluteIntervalSince set leaves Absolute as the profile's default.
        /// </summary>
        public HistoricalAlarmProfile MapToModel(HistoricalAlarmProfileDto dto)
        {
            var res = new HistoricalAlarmProfile
            {
                ShowSuppressedToo = dto.ShowSuppressedToo,
                HistoricalIntervalType = (HistoricalIntervalType)dto.HistoricalIntervalType,
                IsAbsolute = dto.IsAbsolute,
            };

            if (dto.IsAbsolute)
            {
                res.Absolute = new Common.DataTypes.TimeInterval(dto.AbsoluteIntervalSince, dto.AbsoluteIntervalUntil);
            }

            return res;
        }
    }
}
