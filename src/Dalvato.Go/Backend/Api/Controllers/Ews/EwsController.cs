/*
 * Serves an HTTP API under api/ews that returns device headers, device parameters and points,
 * point history, live resource and parameter values, and alarm events, and that acknowledges
 * alarms and writes parameter values. Each public action only delegates to a private
 * implementation, and every one of those first calls IsBusinessFunctionDenied and returns its
 * response when access is denied. Ids from the request are unescaped and resolved against the
 * supervisor's current hierarchy, the lean runtime or FindDevice. Several failed lookups call
 * SignalWrongId. Results are mapped to DTOs through EwsMapper instances and wrapped in Success,
 * including many not-found cases, which are reported as flags in the DTO.
 */
using Dalvato.Go.Backend.Api.Mappers.Ews;
using Dalvato.Go.Supervisor;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web.Http;
using Dalvato.Go.Alarms;
using Dalvato.Go.Backend.Api.Controllers.Lean;
using Dalvato.Go.Backend.Api.Filters;
using Dalvato.Go.Backend.Shared.Dto.Business.Ews;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.Business.Data.Living;
using Dalvato.Go.Business.Helpers;
using Dalvato.Go.Business.Lean;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Lean;
using Dalvato.Go.Business.Parameters;
using static Dalvato.Go.Business.Presentation.Presentation;
using Dalvato.Go.Business.Services;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Localization;
using Dalvato.Go.Presentation.Common;

namespace Dalvato.Go.Backend.Api.Controllers.Ews
{
    /// <summary>
    /// All routes below are relative to api/ews, and these class-level filter attributes apply to
    /// every action.
    /// </summary>
    [RoutePrefix("api/ews")]
    [Culture]
    [BusinessFunction(-1, false)]
    [UserPermission(110)]
    public class EwsController : LeanBaseController
    {
        /// <summary>
        /// Accepts an optional run of digits followed by a slash, then an optional word-character
        /// prefix followed by a hyphen, then the coordinates up to the end. For example,
        /// "12/abc-X.Y" gives prefix "abc" and coordinates "X.Y". Any leading run of word
        /// characters followed by a hyphen is taken as the prefix. An empty string never matches,
        /// because the coordinates need at least one character.
        /// </summary>
        private static readonly Regex CoordinatesRegex = new Regex(@"^(?:\d+\/)?(?<full>(?:(?<prefix>\w+)-)?(?<coordinates>.+?))$");
        /// <summary>
        /// Shared by the alarm-event and live-value paths. Its culture provider reads the EWS
        /// language on every call, whereas the other actions create a plain EwsMapper per request.
        /// </summary>
        private readonly EwsMapper _mapper = new EwsMapper
            {
                CultureProvider = () => GenericSettings.EwsLanguage.Culture
            };

        /// <summary>
        /// alarmInstancesIds is a comma-separated list. Each entry is matched against the
        /// persistence ids of alarm statuses, not against alarm ids (see AcknowledgeInstance).
        /// </summary>
        [HttpGet]
        [Route("acknowledgeAlarmEvents")]
        public HttpResponseMessage GetAcknowledgeAlarmEvents(string alarmInstancesIds)
        {
            return PrivateGetAcknowledgeAlarmEvents(alarmInstancesIds);
        }

        /// <summary>
        /// Null priorities mean the whole 0 to 1000 range, and a reversed range is swapped (see
        /// AddAlarmEventItems).
        /// </summary>
        [HttpGet]
        [Route("currentActiveAlarmEvents")]
        public HttpResponseMessage GetCurrentActiveAlarmEvents(short? priorityFrom, short? priorityTo)
        {
            return PrivateGetCurrentActiveAlarmEvents(priorityFrom, priorityTo);
        }

        [HttpGet]
        [Route("equipment")]
        public HttpResponseMessage GetCurrentEquipmentDevicesHeader()
        {
            return PrivateGetCurrentEquipmentDevicesHeader();
        }

        /// <summary>
        /// pointId is parsed directly as resource coordinates, so the digit and prefix forms
        /// accepted by CoordinatesRegex are not stripped here.
        /// </summary>
        [HttpGet]
        [Route("history")]
        public HttpResponseMessage GetEwsHistoryOfPoint(string pointId, DateTime from, DateTime to)
        {
            return PrivateGetEwsHistoryOfPoint(pointId, from, to);
        }

        [HttpGet]
        [Route("equipment/parameters")]
        public HttpResponseMessage GetEwsParametersOfDevices(string deviceIds)
        {
            return PrivateGetEwsParametersOfDevices(deviceIds);
        }

        /// <summary>
        /// kind and flags are turned into predicates by LeanPointQueryParamsHelper. When either
        /// cannot be turned into a predicate, the request fails before any device is looked up.
        /// </summary>
        [HttpGet]
        [Route("equipment/points")]
        public HttpResponseMessage GetEwsPointsOfDevices(string deviceIds, string kind = "", string flags = "")
        {
            return PrivateGetEwsPointsOfDevices(deviceIds, kind, flags);
        }

        [HttpGet]
        [Route("equipment/{deviceId}")]
        public HttpResponseMessage GetLeanDeviceFromId(string deviceId)
        {
            return PrivateGetLeanDeviceFromId(deviceId);
        }

        /// <summary>
        /// elementIds is a comma-separated list that may mix resource and parameter coordinates,
        /// each optionally carrying the digit and prefix forms of CoordinatesRegex.
        /// </summary>
        [HttpGet]
        [Route("notifications")]
        public HttpResponseMessage GetNotificationsOfDevices(string elementIds)
        {
            return PrivateGetNotificationsOfDevices(elementIds);
        }

        [HttpGet]
        [Route("recentAlarmEvents")]
        public HttpResponseMessage GetRecentAlarmEvents(DateTime sinceUtc, short? priorityFrom, short? priorityTo)
        {
            return PrivateGetRecentAlarmEvents(sinceUtc, priorityFrom, priorityTo);
        }

        [HttpPost]
        [Route("setValues")]
        public HttpResponseMessage SetValues(EwsSetValuesRequestDto request)
        {
            return PrivateSetValues(request);
        }

        /// <summary>
        /// Read on each access, so a change to the EWS language setting affects every later call
        /// that uses Culture.
        /// </summary>
        protected override CultureInfo Culture => GenericSettings.EwsLanguage.Culture;

        /// <summary>
        /// Extracts the parameter coordinates from the ews coordinates, which may be preceded by a numeric segment and a prefix.
        /// Returns null if there is no match or if the coordinates are resource coordinates.
        /// </summary>
        private static ParameterCoordinates? ExtractParameterCoordinates(string ewsCoordinates)
        {
            var match = CoordinatesRegex.Match(ewsCoordinates);

            if (!match.Success)
            {
                return null;
            }

            var coordinates = match.Groups["coordinates"]?.Value;
            // Resource coordinates are tried first, so a string that parses as both kinds is never
            // treated as a parameter.
            var resourceCoordinates = ResourceCoordinates.TryParse(coordinates);

            if (resourceCoordinates is { })
            {
                // no parameter coordinates
                return null;
            }

            return ParameterCoordinates.Parse(coordinates);
        }

        /// <summary>
        /// Returns null when the regex fails or the coordinates do not parse as a resource.
        /// Together with ExtractParameterCoordinates, each input string yields at most one non-null
        /// result.
        /// </summary>
        private static ResourceCoordinates? ExtractResourceCoordinates(string ewsCoordinates)
        {
            var match = CoordinatesRegex.Match(ewsCoordinates);

            if (!match.Success)
            {
                return null;
            }

            var coordinates = match.Groups["coordinates"]?.Value;
            return coordinates == null ? null : ResourceCoordinates.TryParse(coordinates);
              
        }

        /// <summary>
        /// Stamps the supervisor singleton with the local time of the latest request whose id could
        /// not be resolved. Each call overwrites the previous value.
        /// </summary>
        private void SignalWrongId()
        {
            TheSupervisor.Instance.EwsLastWrongIdRequest = DateTime.Now;
        }

        #region Operation implementation

        private HttpResponseMessage PrivateGetEwsHistoryOfPoint(string pointId, DateTime from, DateTime to)
        {
            if (IsBusinessFunctionDenied(out HttpResponseMessage response, null))
            {
                return response;
            }

            var pointCoordinates = ResourceCoordinates.Parse(UnEscape(pointId));
            var mapper = new EwsMapper();

            //* parse * convert * load hierarchy * get resource from coordinates * null checks *
            //* request data * assemble results * map results *
            var resource = TheSupervisor.Instance.GetCurrentHierarchy()[pointCoordinates];

            var dto = new EwsHistoricalResponseDto();

            if (resource == null)
            {
                SignalWrongId();
                dto.InvalidId = true;
                return Success(dto);
            }

            // The interval is passed as the caller gave it, with no check that from precedes to.
            var v = TheSupervisor.Instance.Lean.Persistence.GetHistoricalData(resource, new TimeInterval(from, to), true);

            dto.Unit = Facade.ResourceMeasurementUnit(GenericSettings.EwsLanguage.Culture, resource);
            // One DTO is added per historical value, in the order the persistence layer returns
            // them.
            foreach( HistoricalResourceValueTimed h in v )
            {
                dto.Values.Add(mapper.Map(h));
            }

            return Success(dto);
        }

        /// <summary>
        /// An empty or missing template alias becomes null. ModelName is null when the template or
        /// its model is missing.
        /// </summary>
        private EwsDeviceHeaderDto GetEwsDeviceHeaderDto(LeanDevice d)
        {
            return new EwsDeviceHeaderDto
            {
                InterfaceId = d.Coordinates.InterfaceCoordinates.Id,
                Address = d.Coordinates.DeviceId.Address,
                Coordinates = d.Coordinates.ToString(),
                Alias = string.IsNullOrEmpty(d.Template?.Alias) ? null : d.Template?.Alias,
                ModelName = d.Template?.Model?.ModelName
            };
        }

        /// <summary>
        /// Lists every device the lean runtime reports as recognized, mapped in the order returned.
        /// </summary>
        private List<EwsDeviceHeaderDto> GetLeanEquipmentDevicesHeaderDto()
        {
            return TheSupervisor.Instance.Lean.Runtime.GetRecognizedDevices().Select(GetEwsDeviceHeaderDto).ToList();
        }

        private HttpResponseMessage PrivateGetCurrentEquipmentDevicesHeader()
        {
            if (IsBusinessFunctionDenied(out HttpResponseMessage response,null))
            {
                return response;
            }

            var dto = GetLeanEquipmentDevicesHeaderDto();

            return Success(dto);
        }
        private HttpResponseMessage PrivateGetEwsParametersOfDevices(string deviceIds)
        {
            if (IsBusinessFunctionDenied(out HttpResponseMessage response,null))
            {
                return response;
            }

            //* Verify that devices are acknowledged and built *

            List<LeanDevice> devices = new List<LeanDevice>();
            
            foreach (var deviceCoordinates in LeanPointQueryParamsHelper.GetCoordinates(deviceIds))
            {
                var deviceIdUnescaped = UnEscape(deviceCoordinates);
                
                // FindDevice returns the device, or null together with an error response whose
                // status code drives the switch below.
                var device = FindDevice(deviceIdUnescaped, out var errorResponse);

                // A BadRequest aborts the whole request. NotFound and any other error status only
                // skip that id, and a null status means the device was found.
                switch (errorResponse?.StatusCode)
                {
                    case HttpStatusCode.BadRequest:
                        return Failure(ResFailure.InvalidParameter, $"Device {deviceIdUnescaped} in parameter {deviceIds} is not valid");
                    case HttpStatusCode.NotFound:
                        continue;
                    case null:
                        break;
                    default:
                        continue;
                }
                
                // When NormalizeOrder returns true, the device's editing state records the current
                // business user before the device is used.
                if (device.Template.NormalizeOrder())
                {
                    device.EditingState.EditedBy(BusinessUserId);
                }

                devices.Add(device);
            }

            // A 404 is returned only when no id survived, including when the list was empty or
            // every id was skipped.
            if (devices.Count == 0)
            {
                return NotFoundMessage(ResFailure.DeviceLeanNotFound, "No device found at any of the given coordinates.");
            }

            var hierarchy = TheSupervisor.Instance.GetCurrentHierarchy();
            var result = new List<EwsDeviceContainerDto>();
            var mapper = new EwsMapper();

            foreach (var leanDevice in devices)
            {
                // The lean device's coordinates are looked up in the live hierarchy. A device
                // missing there is dropped silently, so the result can hold fewer entries than the
                // devices found.
                var genericDevice = (IGeneralDevice)hierarchy[leanDevice.Coordinates];

                if (genericDevice != null)
                {
                    // Algorithm parameters are excluded. The query is lazy and runs when ToArray
                    // builds the container.
                    var parameters = genericDevice
                        .GetAllParameters()
                        .Where(p => !(p is AlgorithmParameter))
                        .Select(p => mapper.Map(p, Culture));

                    // The parameters and points endpoints share the container DTO, and each fills
                    // only its own array and leaves the other empty.
                    EwsDeviceContainerDto d = new EwsDeviceContainerDto
                        {
                            Coordinates = leanDevice.Coordinates.ToString(),
                            Parameters = parameters.ToArray(),
                            Points = Array.Empty<EwsPointDto>()
                        };

                    result.Add(d);
                }
            }
            
            return Success(result);
        }

        private HttpResponseMessage PrivateGetEwsPointsOfDevices(string deviceIds, string kind = "", string flags = "")
        {
            if (IsBusinessFunctionDenied(out HttpResponseMessage denialResponse, null))
            {
                return denialResponse;
            }

            // Both predicates are validated before any device lookup, so a bad flags or kind value
            // fails the request even when the ids are valid.
            var flagsPredicate = LeanPointQueryParamsHelper.ComputeFlags(flags);
            if (flagsPredicate == null)
            {
                return FailureInvalidParameter(nameof(flags));
            }

            var kindPredicate = LeanPointQueryParamsHelper.ComputeResourceType(kind);
            if (kindPredicate == null)
            {
                return FailureInvalidParameter(nameof(kind));
            }

            // Verify that devices are acknowledged and built
            var devices = new List<LeanDevice>();
            foreach (var deviceCoordinates in LeanPointQueryParamsHelper.GetCoordinates(deviceIds))
            {
                var deviceIdUnescaped = UnEscape(deviceCoordinates);
                var device = FindDevice(deviceIdUnescaped, out var errorResponse);
                switch (errorResponse?.StatusCode)
                {
                    case HttpStatusCode.BadRequest:
                        return Failure(ResFailure.InvalidParameter, $"Device {deviceIdUnescaped} in parameter {deviceIds} is not valid");
                    case HttpStatusCode.NotFound:
                        continue;
                    case null:
                        break;
                    default:
                        continue;
                }

                if (device.Template.NormalizeOrder())
                {
                    device.EditingState.EditedBy(BusinessUserId);
                }

                devices.Add(device);
            }

            if (devices.Count == 0)
            {
                return NotFoundMessage(ResFailure.DeviceLeanNotFound, "No device found at any of the given coordinates.");
            }

            var result = new List<EwsDeviceContainerDto>();
            var mapper = new EwsMapper();
            foreach (var device in devices)
            {
                // Points come from the device template, not from the live hierarchy, and must
                // satisfy both the flags and kind predicates.
                var resources = device.Template.GetResources()
                    .Where(r => flagsPredicate(r) && kindPredicate(r))
                    .Select(r => mapper.Map(r, device.Coordinates, Culture));

                var containerDto = new EwsDeviceContainerDto
                    {
                        Coordinates = device.Coordinates.ToString(),
                        Points = resources.ToArray(),
                        Parameters = Array.Empty<EwsParameterDto>()
                    };

                result.Add(containerDto);
            }

            return Success(result);
        }

        private HttpResponseMessage PrivateGetLeanDeviceFromId(string deviceId)
        {
            if (IsBusinessFunctionDenied(out HttpResponseMessage response,null))
            {
                return response;
            }

            //* Parse coordinates *
            deviceId = UnEscape(deviceId);

            //* Verify that device is acknowledged and built *
            var device = FindDevice(deviceId, out var errorResponse);

            // Every null device signals a wrong id, whatever status FindDevice's error response
            // carries, and that response is returned unchanged.
            if (device == null)
            {
                SignalWrongId();
            }

            return device != null
                ? Success(GetEwsDeviceHeaderDto(device))
                : errorResponse;
        }

        /// <summary>
        /// Builds the per-id result. A non-numeric id is marked invalid without signalling a wrong
        /// id, while every later failed lookup does signal one.
        /// </summary>
        private EwsAcknowledgedAlarmDto AcknowledgeInstance(string id)
        {
            var result = new EwsAcknowledgedAlarmDto { Id = id };
            var numericId = id.TryParse<int>();
            if (!numericId.HasValue)
            {
                result.InvalidId = true;
                return result;
            }

            // The numeric id is compared with the persistence ids of the current instance's
            // statuses, and the first alarm with a matching status wins.
            var alarm = TheSupervisor.Instance.AlarmComputer.Alarms
                .Where(a => a.CurrentInstance != null)
                .FirstOrDefault(a =>
                {
                    var ai = a?.CurrentInstance;

                    return ai != null && ai.Statuses.Any(s => s.PersistenceState.Id == numericId.Value);
                });

            if (alarm == null)
            {
                SignalWrongId();
                result.InvalidId = true;
                return result;
            }

            // An instance with any acknowledged status is reported as already acknowledged, and no
            // acknowledgement is attempted.
            if (alarm.CurrentInstance.Statuses.Any(s => s.Value.Internal == AlarmInternalState.Acknowledged))
            {
                result.AlreadyAcknowledged = true;
                return result;
            }

            var resourceCoordinates = AlarmCoordinatesHelper.ToResource(alarm.AlarmCoordinates);
            if (resourceCoordinates == null)
            {
                SignalWrongId();
                result.InvalidId = true;
                return result;
            }

            var resource = TheSupervisor.Instance.GetCurrentHierarchy()[resourceCoordinates];
            if (resource == null)
            {
                SignalWrongId();
                result.InvalidId = true;
                return result;
            }

            // When the resource's current value is not an alarm state, the result carries neither
            // InvalidId nor a success from acknowledging.
            var value = resource.CurrentValue as AlarmStateResourceValue;
            if (value == null)
            {
                result.AlreadyAcknowledged = false;
                return result;
            }

            // Success carries the supervisor's acknowledgement result directly.
            var requestResult = TheSupervisor.Instance.AcknowledgeAlarmState(value, null);

            result.Success = requestResult;

            return result;
        }

        /// <summary>
        /// Lazily yields alarm-event DTOs, so nothing is loaded until the caller enumerates, and
        /// both callers do so with ToArray. DateTime.Now has Kind Local, so ToLocalTime leaves the
        /// default unchanged, while a sinceUtc of Kind Unspecified is treated as UTC.
        /// </summary>
        private IEnumerable<EwsAlarmEventsTypeDto> AddAlarmEventItems(LeanEquipment equipment,
            short? priorityFrom, short? priorityTo, DateTime? sinceUtc)
        {
            // A null sinceUtc selects the current-events mode, used by currentActiveAlarmEvents;
            // recentAlarmEvents always passes a value.
            var currentOnly = !sinceUtc.HasValue;
            // With no sinceUtc the window starts one second before now, and every active status of
            // an ongoing instance counts as a current event. With sinceUtc the value is
            // converted from UTC to local time, because the alarm store and status timestamps are
            // compared in local time.
            var sinceLocal = sinceUtc.GetValueOrDefault(DateTime.Now - TimeSpan.FromSeconds(1.0)).ToLocalTime();
            // Null bounds default to 0 and 1000, and given bounds go through Between with 0 and
            // 1000. When from ends up above to they are swapped, so from 500 and to 100 become the
            // range 100 to 500.
            var from = priorityFrom == null ? (short)0 : priorityFrom.GetValueOrDefault().Between((short)0, (short)1000);
            var to = priorityTo == null ? (short)1000 : priorityTo.GetValueOrDefault().Between((short)0, (short)1000);
            if (from > to)
            {
                var oldFrom = from;
                var oldTo = to;
                to = oldFrom;
                from = oldTo;
            }

            // The interval is open-ended from sinceLocal, and instances and their statuses are
            // loaded together, so the status filter below needs no further query.
            var results = TheSupervisor.Instance.LoadHistoricalAlarms(new TimeInterval(sinceLocal, null), HistoricalAlarmQueryType.All, HistoricalAlarmQueryLevel.InstanceAndStatuses);

            foreach (var historicalInstance in results)
            {
                if (currentOnly && historicalInstance.Instance.End != null)
                {
                    // Every filter failure skips only that instance, and the scan goes on with
                    // the next one.
                    continue;
                }

                // Instances without a priority are always excluded, even when the range is the
                // full 0 to 1000.
                if (historicalInstance.Instance.Priority == null ||
                    !historicalInstance.Instance.Priority.InBetween(from, to))
                {
                    continue;
                }

                var resource = historicalInstance.Resource;
                if (resource == null)
                {
                    continue;
                }

                var rc = resource.Coordinates;
                // When the equipment has no descriptor for the resource, a temporary one is built
                // from the resource's own data, and it is not added to the equipment.
                LeanResourceDescriptor lrd = equipment[rc];
                if (lrd == null)
                {
                    lrd = new LeanResourceDescriptor
                    {
                        Id = resource.Id,
                        Acquired = true,
                        AlarmDelay = resource.ComputedAlarmDelay,
                        Alias = resource.LongAlias,
                        Online = resource.IsOnline,
                        Unit = Facade.MeasurementUnit(GenericSettings.EwsLanguage.Culture, resource.MeasurementUnit, resource.MeasurementUnitCode)
                    };
                }

                var resourceDescriptor = lrd;

                var aes = GetAlarmEventsForInstance(historicalInstance, currentOnly, sinceLocal);

                foreach (var alarmStatus in aes)
                {
                    // One DTO is yielded per qualifying status. The direct cast to
                    // ElementCoordinates supplies the device coordinates.
                    var dto = _mapper.GetAlarmEventsType(historicalInstance, alarmStatus, resourceDescriptor, ((ElementCoordinates)rc).DeviceCoordinates);
                    yield return dto;
                }
            }
        }

        /// <summary>
        /// Keeps only active statuses. In current mode every active status counts; otherwise a
        /// status must be strictly later than sinceLocal, so one stamped exactly at sinceLocal is
        /// excluded. The result is ordered by timestamp, oldest first.
        /// </summary>
        private IEnumerable<AlarmStatus> GetAlarmEventsForInstance(HistoricalAlarmInstance historicalInstance, bool currentOnly, DateTime sinceLocal)
        {
            return historicalInstance.Instance.Statuses
                .Where(status => AlarmHelper.IsActive(status.Value.Internal))
                .Where(status => currentOnly || status.Timestamp > sinceLocal)
                .OrderBy(status => status.Timestamp);
        }

        private HttpResponseMessage PrivateGetAcknowledgeAlarmEvents(string alarmInstancesIds)
        {
            if (IsBusinessFunctionDenied(out HttpResponseMessage response,null))
            {
                return response;
            }

            var dto = new EwsArrayOfAcknowledgedAlarmsDto();

            // Empty entries are dropped, so "1,,2" acknowledges 1 and then 2, and the response
            // array keeps the order of the input ids.
            var ids = alarmInstancesIds.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            List<EwsAcknowledgedAlarmDto> res = new List<EwsAcknowledgedAlarmDto>();
            foreach (var s in ids)
            {
                res.Add(AcknowledgeInstance(s));
            }

            dto.Alarms = res.ToArray();

            return Success(dto);
        }

        private HttpResponseMessage PrivateGetCurrentActiveAlarmEvents(short? priorityFrom, short? priorityTo)
        {
            // Captured before the work starts, and used as MostRecentTransitionLocal only when no
            // event is returned.
            var now = DateTime.Now;

            if (IsBusinessFunctionDenied(out HttpResponseMessage response,null))
            {
                return response;
            }

            var dto = new EwsArrayOfAlarmEventTypeDto();

            //* load alarms from database and evaluate their state *  
            var equipment = TheSupervisor.Instance.Lean.Runtime.Equipment;
            var alarmEvents = AddAlarmEventItems(equipment, priorityFrom, priorityTo, null).ToArray();

            dto.AlarmEvent = alarmEvents;
            // With events present this is the latest transition time among them; otherwise it
            // falls back to the request time captured above.
            dto.MostRecentTransitionLocal = alarmEvents.Length > 0 ? alarmEvents.Max(x => x.TimeStampTransitionLocal) : now;

            return Success(dto);
        }

        private HttpResponseMessage PrivateGetRecentAlarmEvents(DateTime sinceUtc, short? priorityFrom, short? priorityTo)
        {
            var now = DateTime.Now;

            if (IsBusinessFunctionDenied(out HttpResponseMessage response,null))
            {
                return response;
            }

            var dto = new EwsArrayOfAlarmEventTypeDto();

            var equipment = TheSupervisor.Instance.Lean.Runtime.Equipment;
            var alarmEvents = AddAlarmEventItems(equipment, priorityFrom, priorityTo, sinceUtc).ToArray();

            dto.AlarmEvent = alarmEvents;
            dto.MostRecentTransitionLocal = alarmEvents.Length > 0 ? alarmEvents.Max(x => x.TimeStampTransitionLocal) : now;

            return Success(dto);
        }

        /// <summary>
        /// Lazily yields one value DTO per resolvable resource. Null entries, which are the ids
        /// that were parameter coordinates or did not match, are skipped silently.
        /// </summary>
        private IEnumerable<EwsValueChangedEventTypeDto> AddCurrentValueItems(IEnumerable<ResourceCoordinates> resourceCoordinates)
        {
            foreach (var resourcePointCoordinates in resourceCoordinates)
            {
                if (resourcePointCoordinates == null)
                {
                    continue;
                }

                var resource = TheSupervisor.Instance.GetCurrentHierarchy()[resourcePointCoordinates];
                // An unknown resource signals a wrong id. A known resource with no current value
                // is skipped without signalling.
                if (resource == null)
                {
                    SignalWrongId();
                }

                if (resource?.CurrentValue == null)
                {
                    continue;
                }

                // A value the formatter cannot render is sent as an empty string.
                var v = ResourceFormatter.Value(resource.CurrentValue, _mapper.EwsPresentationOptions(Culture)) ?? "";

                // TimeStamp is the UTC time of this response, not the time the value was acquired.
                yield return new EwsValueChangedEventTypeDto
                {
                    Id = $"{resource.Coordinates}",
                    TimeStamp = DateTime.UtcNow,
                    TimeStampSpecified = true,
                    Value = v,
                    State = _mapper.Map(resource.CurrentValue.DataAcquisitionStatus)
                };
            }
        }
        /// <summary>
        /// Grouping by device coordinates opens one parameter session and issues one Read per
        /// device, however many of its parameters are requested.
        /// </summary>
        private IEnumerable<EwsValueChangedEventTypeDto> AddParameterItems(IEnumerable<ParameterCoordinates> parameterCoordinates)
        {
            // group by device coords
            var groups = parameterCoordinates.Where(pc => pc != null).GroupBy(pc => pc.DeviceCoordinates);
            foreach (var deviceParameters in groups)
            {
                var device = TheSupervisor.Instance.GetCurrentHierarchy()[deviceParameters.Key];
                if (device == null)
                {
                    SignalWrongId();
                }
                // A missing device signals a wrong id and is skipped. A device without a parameter
                // session is skipped without signalling.
                var session = device?.GetParameterSession();
                if (session == null)
                {
                    continue;
                }

                var parameters = session.GetParameters(deviceParameters);
                var reads = session.Read(parameters.Values.ToList());

                foreach (var read in reads)
                {
                    // Parameter values are formatted as codes only, and their State is left at the
                    // enum default.
                    yield return new EwsValueChangedEventTypeDto
                    {
                        Id = $"{read.Coordinates}",
                        TimeStamp = DateTime.UtcNow,
                        TimeStampSpecified = true,
                        Value = ParameterFormatter.Value(Culture, read, read.AbstractLastReadValue, ParameterFormatter.TranscodeFormat.CodeOnly),
                        State = default(EwsValueStatusEnum),
                        IsParameter = true,
                    };
                }
            }
        }

        private HttpResponseMessage PrivateGetNotificationsOfDevices(string elementIds)
        {
            var now = DateTime.Now;

            if (IsBusinessFunctionDenied(out HttpResponseMessage response,null))
            {
                return response;
            }

            var dto = new EwsGetNotificationResponseDto();
            //* retrieve list of resources and map into event objects *

            var resourceCoordinates = elementIds
                .Split(new[] { ',' })
                .Select(UnEscape)
                .Select(ExtractResourceCoordinates)
                .ToList();

            var parameterCoordinates = elementIds
                .Split(new[] { ',' })
                .Select(UnEscape)
                .Select(ExtractParameterCoordinates)
                .ToList();
            
            // Resource values come before parameter values. Union drops items that compare equal
            // under the DTO's equality, and both lazy producers run here when ToArray enumerates.
            dto.Events.ValueChangedEvents = AddCurrentValueItems(resourceCoordinates)
                .Union(AddParameterItems(parameterCoordinates))
                .ToArray();
            
            return Success(dto);
        }
        #endregion

        #region Set Values

        /// <summary>
        /// The checks run in a fixed order, so a missing device is reported before missing
        /// parameter support or labels. A successful write yields a null message.
        /// </summary>
        private static string GetParameterWriteArgumentsMessage(ParameterWriteArguments<EwsSetValueRequestPairDto> arguments)
        {
            if (arguments.DeviceNotFound)
            {
                return $"Device at {arguments.DeviceCoordinates} does not exist";
            }

            if (arguments.DeviceDoesNotSupportParameters)
            {
                return $"Device at {arguments.DeviceCoordinates} does not support parameters";
            }

            if (arguments.ParameterDoesNotExist)
            {
                return $"Device at {arguments.DeviceCoordinates} has no parameter with label '{arguments.Label}'";
            }

            return arguments.WritingResult == ParameterWritingResult.Successful
                ? null
                : $"Error while writing: {arguments.WritingResult}";
        }

        private static ParameterWriteArguments<EwsSetValueRequestPairDto> ToParameterWriteArguments(EwsSetValueRequestPairDto p)
        {
            // When the id is missing, has resource coordinates or does not match, there are no
            // parameter coordinates: the pair is not written and reports NotSupported.
            var pc = p.Id == null ? null : ExtractParameterCoordinates(p.Id);
            // Pairs without parameter coordinates start as NotSupported. The others start at the
            // default result and are updated by WriteParameters.
            return new ParameterWriteArguments<EwsSetValueRequestPairDto>(pc?.DeviceCoordinates, pc?.ParameterLabel, p.Value, p)
                { WritingResult = pc == null ? ParameterWritingResult.NotSupported : default };
        }

        private HttpResponseMessage PrivateSetValues(EwsSetValuesRequestDto request)
        {
            if (IsBusinessFunctionDenied(out HttpResponseMessage denialResponse, null))
            {
                return denialResponse;
            }

            // ToList keeps a single set of argument objects, so the results written into them by
            // WriteParameters are the ones read back when building the response. A lazy Select
            // would create fresh objects on each pass.
            var arguments = request.Pairs.Select(ToParameterWriteArguments).ToList();
            // Only pairs with device coordinates are sent for writing. The rest keep their preset
            // NotSupported result and still appear in the response.
            TheSupervisor.Instance.WriteParameters(arguments.Where(a => a.DeviceCoordinates != null), Culture);

            // The response holds one pair per request pair, in request order.
            EwsSetValuesResponseDto response = new EwsSetValuesResponseDto
            {
                Pairs = arguments.Select(ToEwsSetValueResponsePair).ToArray()
            };

            // One wrong-id signal is raised per request, however many devices were not found.
            if (arguments.Any(a => a.DeviceNotFound))
            {
                SignalWrongId();
            }

            return Success(response);
        }

        private EwsSetValueResponsePairDto ToEwsSetValueResponsePair(ParameterWriteArguments<EwsSetValueRequestPairDto> argument)
        {
            // Id echoes the request pair, Success is the inverse of the argument's Error flag, and
            // Message explains the failure or is null.
            return new EwsSetValueResponsePairDto
            {
                Id = argument.Source.Id,
                Success = !argument.Error,
                Message = GetParameterWriteArgumentsMessage(argument)
            };
        }

        #endregion
    }
}
