/*
 * Serves the three alarm operations: acknowledging events, reading current events and reading
 * events changed since a time. Each method unwraps and validates the request, calls the backend
 * "ews" endpoint through BackEndServices.BackEndGetRequest, maps each returned DTO with Mapper,
 * logs the request and response through LogHelper and wraps the result. Validation and backend
 * failures are thrown as faults. GetAlarmEvents and GetUpdatedAlarmEvents share the static
 * lastCurrentAlarmRequest: the first records when it last succeeded, and the second compares that
 * time with the refresh window to set NeedsRefresh.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.Business.Ews;
using Dalvato.Go.Ews.Helpers;
using Dalvato.Go.Ews.Models;
using Dalvato.Go.Ews.Models.Ews;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Ews.Services
{
    public static class AlarmServices
    {
        /// <summary>
        /// Shared by all requests in the process and held in local time. It starts at MinValue, so
        /// GetUpdatedAlarmEvents reports NeedsRefresh as true until GetAlarmEvents has succeeded
        /// once.
        /// </summary>
        private static DateTime lastCurrentAlarmRequest = DateTime.MinValue;

        public static AcknowledgeAlarmEventsResponse1  AcknowledgeAlarmEvents(AcknowledgeAlarmEventsRequest1 getAcknowledgeAlarmEventsRequest)
        {
            var request = getAcknowledgeAlarmEventsRequest?.AcknowledgeAlarmEventsRequest;
            // requestParams feeds both the fault logs below and the final request and response
            // log.
            var requestParams = request.ToOneLiner();

            if (request == null)
            {
                throw LogHelper.LogAndGetException(FaultCodes.InvalidRequest, requestParams, methodName: nameof(AcknowledgeAlarmEvents));
            }

            // Every ID must parse as an int; the first one that fails, a null ID included, throws
            // INVALID_ID naming it. An empty list passes this check.
            foreach (var requestId in request.AcknowledgeAlarmEventsIds)
            {
                if (!int.TryParse(requestId, out var _))
                {
                    throw LogHelper.LogAndGetException(
                        FaultCodes.InvalidId, 
                        $"Requested ID '{requestId ?? "<null>"}' is invalid; numeric ID expected.",
                        methodName: nameof(AcknowledgeAlarmEvents)
                    );
                }
            }
            
            // The backend receives all IDs as one string built by StringHelper.Listing with a
            // comma separator.
            var alarmInstanceIds = StringHelper.Listing(request.AcknowledgeAlarmEventsIds, ",");

            // A failed backend call is turned into the exception built by
            // LogHelper.LogAndGetBackendException and thrown by GetOrThrow.
            var dto = BackEndServices
                .BackEndGetRequest<Backend.Shared.Dto.Business.Lean.LeanResponseSuccess<EwsArrayOfAcknowledgedAlarmsDto>>(
                    "ews",
                    "acknowledgeAlarmEvents",
                    new EwsAcknowledgeAlarmEventsQueryParams
                    {
                        alarmInstancesIds = alarmInstanceIds
                    }
                )
                .GetOrThrow(exception => LogHelper.LogAndGetBackendException(requestParams, exception, nameof(AcknowledgeAlarmEvents)));

            // A successful call whose payload or Result is null is also treated as a backend
            // failure, using the overload that takes no exception.
            if (dto?.Result == null)
            {
                throw LogHelper.LogAndGetBackendException(requestParams, nameof(AcknowledgeAlarmEvents));
            }

            var acknowledgeAlarmEventResultsList = new List<ResultType>();
            // Each backend entry yields one ResultType, in the backend's order.
            foreach (var acknowledgeAlarmEvent in dto.Result.Alarms)
            {
                var acknowledgeAlarmEventResult = Mapper.MapAlarmEventAcknowledgeResult(acknowledgeAlarmEvent);
                acknowledgeAlarmEventResultsList.Add(acknowledgeAlarmEventResult);
            }

            var response = new AcknowledgeAlarmEventsResponse
            {
                AcknowledgeAlarmEventsResults = acknowledgeAlarmEventResultsList.ToArray(),
            };

            LogHelper.LogRequestAndResponse(requestParams, response.ToOneLiner(), nameof(AcknowledgeAlarmEvents));

            return new AcknowledgeAlarmEventsResponse1(response);
        }

        public static GetAlarmEventsResponse1 GetAlarmEvents(GetAlarmEventsRequest1 getAlarmEventsRequest)
        {
            var request = getAlarmEventsRequest?.GetAlarmEventsRequest;
            var requestParams = request.ToOneLiner();

            if (request == null)
            {
                throw LogHelper.LogAndGetException(FaultCodes.InvalidRequest, requestParams, methodName: nameof(GetAlarmEvents));
            }

            // A missing filter or bound leaves the value null, which IsPriorityValid accepts as an
            // open end.
            var priorityFrom = request.GetAlarmEventsFilter?.PriorityFrom?.TryParse<short>();
            var priorityTo = request.GetAlarmEventsFilter?.PriorityTo?.TryParse<short>();

            if (!IsPriorityValid(priorityFrom, priorityTo))
            {
                throw LogHelper.LogAndGetException(FaultCodes.InvalidPriority, requestParams, methodName: nameof(GetAlarmEvents));
            }

            var dto = BackEndServices
                .BackEndGetRequest<Backend.Shared.Dto.Business.Lean.LeanResponseSuccess<EwsArrayOfAlarmEventTypeDto>>(
                    "ews",
                    "currentActiveAlarmEvents",
                    new EwsGetCurrentAlarmEventsQueryParams
                    {
                        priorityFrom = priorityFrom,
                        priorityTo = priorityTo,
                    }
                )
                .GetOrThrow(exception => LogHelper.LogAndGetBackendException(requestParams, exception, nameof(GetAlarmEvents)));

            if (dto?.Result == null)
            {
                throw LogHelper.LogAndGetBackendException(requestParams, nameof(GetAlarmEvents));
            }

            var getAlarmEvents = new List<AlarmEventsType>();
            foreach (var alarmEvent in dto.Result.AlarmEvent)
            {
                var currentAlarmEventType = Mapper.MapAlarmEventsType(alarmEvent);
                getAlarmEvents.Add(currentAlarmEventType);
            }

            // MoreDataAvailable is always false, so all events come in one response. LastUpdate is
            // the backend's most recent transition converted to UTC in round-trip "O" format,
            // which DateTime.TryParse in GetUpdatedAlarmEvents accepts back.
            var response = new GetAlarmEventsResponse
            {
                GetAlarmEventsAlarmEvents = new ArrayOfAlarmEventType
                {
                    AlarmEvent = getAlarmEvents.ToArray()
                },
                GetAlarmEventsResponseStatus = new AlarmResponseStatusType
                {
                    MoreDataAvailable = false,
                    LastUpdate = dto.Result.MostRecentTransitionLocal.ToUniversalTime().ToString("O"),
                    NeedsRefresh = false
                }
            };

            // Set only after the backend call and the mapping have succeeded, so a failed request
            // leaves the previous time in place.
            lastCurrentAlarmRequest = DateTime.Now;

            LogHelper.LogRequestAndResponse(requestParams, response.ToOneLiner(), nameof(GetAlarmEvents));

            return new GetAlarmEventsResponse1(response);
        }

        public static GetUpdatedAlarmEventsResponse1 GetUpdatedAlarmEvents(GetUpdatedAlarmEventsRequest1 getUpdatedAlarmEventsRequest)
        {
            var request = getUpdatedAlarmEventsRequest?.GetUpdatedAlarmEventsRequest;
            var requestParams = request.ToOneLiner();

            if (request == null)
            {
                throw LogHelper.LogAndGetException(FaultCodes.InvalidRequest, requestParams, methodName: nameof(GetUpdatedAlarmEvents));
            }

            var priorityFrom = request.GetUpdatedAlarmEventsFilter?.PriorityFrom?.TryParse<short>();
            var priorityTo = request.GetUpdatedAlarmEventsFilter?.PriorityTo?.TryParse<short>();

            if (!IsPriorityValid(priorityFrom, priorityTo))
            {
                throw LogHelper.LogAndGetException(FaultCodes.InvalidPriority, requestParams, methodName: nameof(GetUpdatedAlarmEvents));
            }

            var timeAsString = request.GetUpdatedAlarmEventsParameter?.LastUpdate;

            // A missing or unparsable LastUpdate throws INVALID_REFERENCE with a message that
            // quotes the value. DateTime.TryParse follows the current culture.
            if (!DateTime.TryParse(timeAsString, out var lastUpdate))
            {
                throw LogHelper.LogAndGetException(
                    FaultCodes.InvalidReference,
                    requestParams,
                    publicMessage: $"LastUpdate '{timeAsString ?? "<null>"} is not valid; a date/time is expected",
                    methodName: nameof(GetUpdatedAlarmEvents)
                );
            }

            // Back-end date representations are in UTC time. The Back-end always parse the date string as if the date
            // were expressed on a UTC timezone, so we have to convert to UTC from whatever time (and timezone) EWS uses.
            //
            // From: https://learn.microsoft.com/en-us/dotnet/api/system.datetime.touniversaltime
            //
            // DateTime.ToUniversalTime Method: Converts a DateTime value that represents a date and time value to the
            // equivalent Coordinated Universal Time (UTC).
            //
            // 'A time expressed in the local timezone is converted to UTC by subtracting the current timezone's offset from
            // the local time. Conversely, converting a local time to UTC time involves adding the current timezone's
            // offset to the local time. No conversion is performed for times that have a DateTimeKind.Utc value because
            // they are already in UTC.'

            lastUpdate = lastUpdate.ToUniversalTime();

            // The same priority bounds as GetAlarmEvents, plus the UTC start point of the changes.
            var dto = BackEndServices
                .BackEndGetRequest<Backend.Shared.Dto.Business.Lean.LeanResponseSuccess<EwsArrayOfAlarmEventTypeDto>>(
                    "ews",
                    "recentAlarmEvents",
                    new EwsGetRecentAlarmEventsQueryParams
                    {
                        sinceUtc = lastUpdate,
                        priorityFrom = priorityFrom,
                        priorityTo = priorityTo,
                    }
                )
                .GetOrThrow(exception => LogHelper.LogAndGetBackendException(requestParams, exception, nameof(GetUpdatedAlarmEvents)));

            if (dto?.Result == null)
            {
                throw LogHelper.LogAndGetBackendException(requestParams, nameof(GetUpdatedAlarmEvents));
            }

            var updatedAlarmEvents = new List<AlarmEventsType>();
            foreach (var alarmEvent in dto.Result.AlarmEvent)
            {
                var updatedAlarmEventType = Mapper.MapAlarmEventsType(alarmEvent);
                updatedAlarmEvents.Add(updatedAlarmEventType);
            }

            // True once the refresh window has passed since the last successful GetAlarmEvents.
            // For example, with a 10-minute window and a last full read 15 minutes ago, last + 10
            // minutes is earlier than now, so NeedsRefresh is true. With a last full read 5
            // minutes ago it is false.
            var needsRefreshAlarmEvents = (lastCurrentAlarmRequest + ImplementationSettings.GetUpdatedAlarmEventsRefreshWindow < DateTime.Now);

            var response = new GetUpdatedAlarmEventsResponse
            {
                GetUpdatedAlarmEventsAlarmEvents = new ArrayOfAlarmEventType 
                { 
                    AlarmEvent = updatedAlarmEvents.ToArray() 
                },
                GetUpdatedAlarmEventsResponseStatus = new AlarmResponseStatusType
                {
                    MoreDataAvailable = false,
                    LastUpdate = dto.Result.MostRecentTransitionLocal.ToUniversalTime().ToString("O"),
                    NeedsRefresh = needsRefreshAlarmEvents
                }
            };

            LogHelper.LogRequestAndResponse(requestParams, response.ToOneLiner(), nameof(GetUpdatedAlarmEvents));
            
            return new GetUpdatedAlarmEventsResponse1(response);
        }

        /// <summary>
        /// No bounds is valid. A single bound must lie within 0 to 1000 as InBetween defines it.
        /// Two bounds must both lie in that range and must not be reversed. For example, from 500
        /// with to 200 fails, while from null with to 200 passes.
        /// </summary>
        private static bool IsPriorityValid(short? from, short? to)
        {
            if (!from.HasValue && !to.HasValue)
            {
                return true;
            }

            if (!from.HasValue)
            {
                return to.Value.InBetween<short>(0, 1000);
            }

            if (!to.HasValue)
            {
                return from.Value.InBetween<short>(0, 1000);
            }

            return to.Value.InBetween<short>(0, 1000)
                    && from.Value.InBetween<short>(0, 1000)
                    && from.Value <= to.Value;
        }
    }
}
