/*
 * Serves three EWS operations: enumeration lists, the history of one point, and value writes. Each
 * operation unwraps the outer request and keeps a one-line text form of it for logging. It throws
 * a logged fault for missing or bad input, logs the request and the response, and finally wraps
 * the response in its outer type. GetEnums builds its data locally. GetHistory and SetValues call
 * the back-end "ews" controller through BackEndServices, and GetOrThrow turns any returned error
 * into a thrown back-end fault.
 */
using Dalvato.Go.Backend.Shared.Dto.Business.Ews;
using Dalvato.Go.Backend.Shared.Dto.Business.Lean;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Ews.Helpers;
using Dalvato.Go.Ews.Models;
using Dalvato.Go.Ews.Models.Ews;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dalvato.Go.Ews.Helpers;

namespace Dalvato.Go.Ews.Services
{
    public static class GetDataServices
    {
        /// <summary>
        /// The longest span GetHistory accepts between TimeFrom and TimeTo. Exactly 31 days passes;
        /// 31 days and one second is rejected.
        /// </summary>
        static readonly TimeSpan MaximumHistoricalDataQuery = TimeSpan.FromDays(31);

        public static GetEnumsResponse1 GetEnums(GetEnumsRequest1 getEnumsRequest)
        {
            var inner = getEnumsRequest?.GetEnumsRequest;
            // Built before the null check, because the fault raised for a null inner also logs it.
            var requestParams = inner.ToOneLiner();
            if (inner == null)
            {
                throw LogHelper.LogAndGetException(FaultCodes.InvalidRequest, requestParams, null, null, null, MethodBase.GetCurrentMethod().Name);
            }
            GetEnumsResponse getEnumsResponse = new GetEnumsResponse();

            // A missing or empty id list returns a response with no enums rather than a fault.
            if (getEnumsRequest.GetEnumsRequest?.GetEnumIds == null || getEnumsRequest.GetEnumsRequest.GetEnumIds.Length == 0)
            {
                LogHelper.LogRequestAndResponse(requestParams, getEnumsResponse.ToOneLiner(), MethodBase.GetCurrentMethod().Name);
                return new GetEnumsResponse1(getEnumsResponse);
            }
            List<EnumsType> enumsTypes = new List<EnumsType>();
            foreach (var enumId in getEnumsRequest.GetEnumsRequest.GetEnumIds)
            {
                List<EnumType> enumValues = new List<EnumType>();
                // Every requested id gets the same ten fixed values, 1 to 10, with texts "Display
                // Item 1" to "Display Item 10". The ids themselves are not checked.
                for (var i = 1; i <= 10; i++)
                {
                    enumValues.Add(new EnumType()
                    {
                        Value = i.ToString(),
                        Text = $"Display Item {i}"
                    });
                }
                enumsTypes.Add(new EnumsType()
                {
                    Id = enumId,
                    EnumValues = enumValues.ToArray(),
                    Name = "Enum Name"
                });
            }
            getEnumsResponse.GetEnumsEnums = enumsTypes.ToArray();

            LogHelper.LogRequestAndResponse(requestParams, getEnumsResponse.ToOneLiner(), MethodBase.GetCurrentMethod().Name);

            return new GetEnumsResponse1(getEnumsResponse);
        }

        /// <summary>
        /// Validates the time window and the point id, then asks the back-end for the values. It
        /// converts every timestamp to UTC and reports the earliest and latest timestamps actually
        /// returned as the response window.
        /// </summary>
        public static GetHistoryResponse1 GetHistory(GetHistoryRequest1 getHistoryRequest)
        {
            var inner = getHistoryRequest?.GetHistoryRequest;
            var requestParams = inner.ToOneLiner();
            if (inner == null)
            {
                throw LogHelper.LogAndGetException(FaultCodes.InvalidRequest, requestParams, null, null, null, MethodBase.GetCurrentMethod().Name);
            }

            // Both bounds are converted to UTC before the comparisons, so a local-time request and
            // a UTC request for the same instants are checked alike.
            var timeFrom = inner.GetHistoryFilter.TimeFrom.ToUniversalTime();
            var timeTo = inner.GetHistoryFilter.TimeTo.ToUniversalTime();

            // Equal bounds pass this check, so a zero-length span is accepted.
            if (timeTo < timeFrom)
            {
                throw LogHelper.LogAndGetException(FaultCodes.InvalidTime, requestParams,
                    $"Requested time interval ({timeFrom}, {timeTo}) is not valid: 'TimeTo' comes before 'TimeFrom'.", null, null, MethodBase.GetCurrentMethod().Name);
            }

            if (timeTo - timeFrom > MaximumHistoricalDataQuery)
            {
                throw LogHelper.LogAndGetException(FaultCodes.InvalidTime, requestParams,
                    $"Requested time interval ({timeFrom}, {timeTo}) is not valid: it's greater than {MaximumHistoricalDataQuery}.", null, null, MethodBase.GetCurrentMethod().Name);
            }

            GetHistoryResponse getHistoryResponse = new GetHistoryResponse();
            if (string.IsNullOrWhiteSpace(inner.GetHistoryParameter?.Id))
            {
                throw LogHelper.LogAndGetException(FaultCodes.InvalidId, requestParams, $"Requested Id '{inner.GetHistoryParameter?.Id ?? "<null>"}' is not valid)", null, null, MethodBase.GetCurrentMethod().Name);
            }
            // The id must parse as a resource id. Its string form, escaped, becomes the pointId
            // sent to the back-end.
            var coordinates = CoordinateSetModel.TryParseAsResourceId(inner.GetHistoryParameter.Id);
            if (coordinates == null)
            {
                throw LogHelper.LogAndGetException(FaultCodes.InvalidId, requestParams, $"Requested Id '{inner.GetHistoryParameter?.Id ?? "<null>"}' is not valid)", null, null, MethodBase.GetCurrentMethod().Name);
            }

            // On an error result, the lambda turns the back-end exception into a logged fault,
            // which GetOrThrow then throws instead of returning a value.
            var historicalValuesResult = BackEndServices.BackEndGetRequest<LeanResponseSuccess<EwsHistoricalResponseDto>>(
                "ews",
                "history", new EwsHistoricalPointQueryParams
                {
                    from = timeFrom,
                    to = timeTo,
                    pointId = coordinates.ToString().Escape()
                })
                .GetOrThrow(exception =>
                    LogHelper.LogAndGetBackendException(requestParams, exception, nameof(GetHistory)));

            var records = new List<HistoryRecordType>();

            // A reply without a Result body is also treated as a back-end fault.
            if (historicalValuesResult?.Result == null)
            {
                throw LogHelper.LogAndGetBackendException(requestParams, MethodBase.GetCurrentMethod().Name); 
            }

            // The back-end reports an unknown point through the InvalidId flag rather than an HTTP
            // error, so that flag is mapped to an InvalidId fault here.
            if (historicalValuesResult.Result.InvalidId)
            {
                throw LogHelper.LogAndGetException(FaultCodes.InvalidId, requestParams, $"Requested Id '{inner.GetHistoryParameter?.Id ?? "<null>"}' is not present in the system)", null, null, MethodBase.GetCurrentMethod().Name);
            }

            // The trackers start at opposite extremes so that the first record sets both. They are
            // used only when at least one record exists.
            var minUtc = DateTime.MaxValue;
            var maxUtc = DateTime.MinValue;
            // The Select lambda updates minUtc and maxUtc as a side effect. AddRange enumerates it
            // at once, so both values are final before the status is built.
            records.AddRange(historicalValuesResult.Result.Values.Select(item =>
            {
                var itemTimestampUtc = item.Timestamp.ToUniversalTime();
                if (itemTimestampUtc < minUtc)
                {
                    minUtc = itemTimestampUtc;
                }
                if (itemTimestampUtc > maxUtc)
                {
                    maxUtc = itemTimestampUtc;
                }
                // State is sent as the enum's numeric value in text form; for example, a state
                // with value 2 becomes "2".
                return new HistoryRecordType()
                {
                    TimeStamp = itemTimestampUtc,
                    Value = item.Value,
                    State = ((int)item.State).ToString(),
                };
            }));
            getHistoryResponse.GetHistoryHistoryRecords = new HistoryRecordsType()
            {
                List = records.ToArray(),
                ValueItemId = inner.GetHistoryParameter?.Id,
                Unit = historicalValuesResult.Result.Unit
            };
            // costruisco il secondo livello sulla base del primo:
            var timeFromActual = records.Count > 0 ? minUtc : inner.GetHistoryFilter.TimeFrom.ToUniversalTime();
            // With records, the window runs from the earliest to the latest returned timestamp.
            // For example, values at 10:05 and 10:55 in a 10:00–11:00 request give 10:05–10:55.
            // With no records, the requested bounds are echoed in UTC.
            var timeToActual = records.Count > 0 ? maxUtc : inner.GetHistoryFilter.TimeTo.ToUniversalTime();
            // MoreDataAvailable is set to false because all values come back in this single
            // response.
            getHistoryResponse.GetHistoryResponseStatus = new HistoryResponseStatusType()
            {
                MoreDataAvailable = false,
                TimeFrom = timeFromActual,
                TimeTo = timeToActual
            };

            LogHelper.LogRequestAndResponse(requestParams, getHistoryResponse.ToOneLiner(), MethodBase.GetCurrentMethod().Name);

            return new GetHistoryResponse1(getHistoryResponse);
        }


        

        /// <summary>
        /// Converts each item id to element coordinates and sends all pairs to the back-end in one
        /// POST. It then maps each returned pair to a result entry.
        /// </summary>
        public static SetValuesResponse1 SetValues(SetValuesRequest1 setValuesRequest)
        {
            var inner = setValuesRequest?.SetValuesRequest;
            var requestParams = inner.ToOneLiner();
            if (inner == null)
            {
                throw LogHelper.LogAndGetException(FaultCodes.InvalidRequest, requestParams, null, null, null, MethodBase.GetCurrentMethod().Name);
            }
            SetValuesResponse setValuesResponse = new SetValuesResponse();

            var setValuesRequestBackEnd = new EwsSetValuesRequestDto()
            {
                Pairs = setValuesRequest.SetValuesRequest.SetValuesItems.Select
                (v =>
                    {
                        // An id that does not parse gives null coordinates, so that pair is sent
                        // with a null Id rather than being rejected here.
                        var elementCoordinates = CoordinateSetModel.TryParseAsElementId(v.Id);
                        return new EwsSetValueRequestPairDto()
                        {
                            Id = elementCoordinates?.ToString(),
                            Value = v.Value,
                        };
                    }).ToArray()
            };

            var setValuesResponseBackEnd = BackEndServices.BackEndPostRequest<EwsSetValuesRequestDto, LeanResponseSuccess<EwsSetValuesResponseDto>>
                ("ews", "setValues", setValuesRequestBackEnd)
                .GetOrThrow(exception =>
                    LogHelper.LogAndGetBackendException(requestParams, exception, nameof(SetValues)));

            // Results follow the back-end's pairs and carry the ids the back-end returns, which
            // are the parsed coordinate strings rather than the caller's original ids.
            setValuesResponse.SetValuesResults = setValuesResponseBackEnd.Result.Pairs
                .Select(p => new ResultType()
                {
                    Id = p.Id,
                    Message = p.Message,
                    Success = p.Success
                })
                .ToArray();

            LogHelper.LogRequestAndResponse(requestParams, setValuesResponse.ToOneLiner(), MethodBase.GetCurrentMethod().Name);

            return new SetValuesResponse1(setValuesResponse);
        }
    }
}
