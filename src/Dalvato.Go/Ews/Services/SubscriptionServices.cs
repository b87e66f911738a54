using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Xml;
using Dalvato.Go.Backend.Shared.Dto.Business.Ews;
using Dalvato.Go.Backend.Shared.Dto.Business.Lean;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Ews.Helpers;
using Dalvato.Go.Ews.Models;
using Dalvato.Go.Ews.Models.Ews;
using Newtonsoft.Json;

namespace Dalvato.Go.Ews.Services
{
    /// <summary>
    /// Subscriptions live as one JSON file per subscription identifier in the configured
    /// subscriptions folder; every operation here reads or rewrites that file, so the file's
    /// presence is the only record that a subscription exists.
    /// </summary>
    public static class SubscriptionServices
    {
        /// <summary>
        /// Gets any updates of values, log, alarms or other events, subscribed by the caller with the <see cref="Subscribe"/> method.
        /// </summary>
        /// <param name="getNotificationRequest">The subscription identifier and the notification identifier to notify as received.</param>
        /// <returns>Notifications for the given subscription.</returns>
        /// <exception cref="InvalidRequestFault">The request does not contains an XML serialization of an event subscription.</exception>
        /// <exception cref="InvalidSubscriptionFault">The subscription identifier is null, empty or otherwise invalid.</exception>
        /// <exception cref="SubscriptionTerminatedFault">The subscription has ended, perhaps because it was expired or the client requested to get the last notifications.</exception> 
        /// <exception cref="OperationFailedFault">A internal error occurred while processing his request.</exception>
        public static GetNotificationResponse1 GetNotification(GetNotificationRequest1 getNotificationRequest)
        {
            var request = getNotificationRequest.GetNotificationRequest;
            // The one-liner is built before the null check, so it has to cope with a null request;
            // every fault raised below reuses this text for logging.
            var requestParams = request.ToOneLiner();
            if (request == null)
            {
                throw LogHelper.LogAndGetException(FaultCodes.InvalidRequest, requestParams, null, null, null, nameof(GetNotification));
            }

            var subscriptionId = request.SubscriptionId;
            if (string.IsNullOrWhiteSpace(subscriptionId))
            {
                throw LogHelper.LogAndGetException(FaultCodes.InvalidSubscription,
                    requestParams,
                    $"The subscription identifier '{subscriptionId ?? "<null>"}' is not valid");
            }

            // GetFilePath returns null when the identifier holds characters invalid in a file
            // name, and File.Exists is false for null, so such identifiers end up reported as
            // terminated.
            var filePath = GetFilePath(subscriptionId);
            var terminatedSubscriptionFaultText = $"The subscription with identifier '{subscriptionId}' is no longer present in the system";
            if (!File.Exists(filePath))
            {
                throw LogHelper.LogAndGetException(FaultCodes.SubscriptionTerminated, requestParams, terminatedSubscriptionFaultText);
            }

            var fileText = File.ReadAllText(filePath);
            var subscriptionRecord = JsonConvert.DeserializeObject<SubscriptionStorageModel>(fileText);
            if (subscriptionRecord == null)
            {
                throw LogHelper.LogAndGetException(FaultCodes.OperationFailed, requestParams, null, "Error while deserializing the subscription information");
            }

            // The stored Expires text is bounded again on each call, so a change to the configured
            // bounds also affects subscriptions that already exist.
            var boundedTimeSpan = ImplementationSettings.ExtractSubscriptionBoundedExpiration(subscriptionRecord.Subscribe.Expires).GetOrThrow(fault => {
                throw LogHelper.LogAndGetFault(fault, requestParams);
            });
            // Expiry is counted from the last subscribe or renew time, not from the last
            // notification request; for example, a request at 10:00 with a 30 minute bound is
            // terminated for any call after 10:30.
            if (subscriptionRecord.RequestDateUtc + boundedTimeSpan < DateTime.UtcNow)
            {
                throw LogHelper.LogAndGetException(FaultCodes.SubscriptionTerminated, requestParams);
            }

            var response = new GetNotificationResponse
            {
                SubscriptionId = request.SubscriptionId,
                NotificationId = request.NotificationId,
                Events = new ItemChangedEvents
                {
                    ValueChangedEvents = Array.Empty<ValueChangedEventType>(),
                    AlarmEvents = new ArrayOfAlarmEventType { AlarmEvent = Array.Empty<AlarmEventsType>() }
                }
            };

            // Every stored id is parsed again into element coordinates and joined with commas for
            // the backend query; an id that no longer parses makes TryParseAsElementId throw here.
            var eventTypesToRequest = StringHelper.Listing(
                subscriptionRecord.Subscribe.Filter.Ids.Id
                    .Select(CoordinateSetModel.TryParseAsElementId)
                    .ToList()
                , ",");
            var eventsFromBackEnd = BackEndServices.BackEndGetRequest<LeanResponseSuccess<EwsGetNotificationResponseDto>>("ews", "notifications", new EwsGetNotificationsOfResourcesQueryParams
            {
                elementIds = eventTypesToRequest
            }).GetOrThrow(inner => {
                return LogHelper.LogAndGetBackendException(requestParams, inner);
            });
            // A backend reply without a result is treated as a backend failure rather than as "no
            // events".
            if (eventsFromBackEnd?.Result == null)
            {
                throw LogHelper.LogAndGetBackendException(requestParams);
            }
            // This replaces the empty event set built above, so the response never carries the
            // placeholder arrays once the backend has answered.
            response.Events = Mapper.MapItemChangedEvents(eventsFromBackEnd.Result.Events);
            LogHelper.LogRequestAndResponse($"{requestParams} - Requested: {subscriptionRecord.Subscribe.SubscribedIdList()}", response.ToOneLiner());

            // The last notification time is written back only after a successful fetch; it does
            // not move the expiry, which depends only on RequestDateUtc.
            subscriptionRecord.LastNotificationRequestDateUtc = DateTime.UtcNow;
            var updatedFileText = JsonConvert.SerializeObject(subscriptionRecord);
            File.WriteAllText(filePath, updatedFileText);

            return new GetNotificationResponse1(response);
        }

        /// <summary>
        /// Renews the lifetime of a given subscription.
        /// </summary>
        /// <param name="renewRequest">The subscription identifier to renew, and the time span to add.</param>
        /// <returns>The subscription identifier and the new UTC expiration date.</returns>
        /// <exception cref="InvalidRequestFault">The request does not contains an XML serialization of a change of renewal of an event subscription.</exception>
        /// <exception cref="InvalidSubscriptionFault">The subscription identifier is null, empty or otherwise invalid.</exception>
        /// <exception cref="InvalidExpiresFault">The request has invalid expiration time span.</exception>
        public static RenewResponse1 Renew(RenewRequest renewRequest)
        {
            var request = renewRequest.Renew;
            var requestParams = request.ToOneLiner();
            if (request == null)
            {
                throw LogHelper.LogAndGetException(FaultCodes.InvalidRequest, requestParams, null, null, null, nameof(Renew));
            }

            var subscriptionId = request.SubscriptionId;
            if (string.IsNullOrWhiteSpace(subscriptionId))
            {
                throw LogHelper.LogAndGetException(FaultCodes.InvalidSubscription, requestParams, $"The subscription identifier '{subscriptionId ?? "<null>"}' is not valid", null, null, nameof(Renew));
            }

            var filePath = GetFilePath(request.SubscriptionId);
            if (!File.Exists(filePath))
            {
                // Renew reports a missing file as an invalid subscription, while GetNotification
                // reports the same case as terminated.
                throw LogHelper.LogAndGetException(FaultCodes.InvalidSubscription, requestParams, $"The subscription with identifier '{subscriptionId}' is no longer present in the system", null, null, nameof(Renew));
            }

            // The expiration is validated before the file is read, so an invalid Expires leaves
            // the stored subscription untouched.
            var boundedTimeSpan = ImplementationSettings.ExtractSubscriptionBoundedExpiration(request.Expires).GetOrThrow(fault =>
            {
                return LogHelper.LogAndGetFault(fault, requestParams);
            });

            var fileText = File.ReadAllText(filePath);
            var subscriptionRecord = JsonConvert.DeserializeObject<SubscriptionStorageModel>(fileText);
            // The stored Expires is replaced with the bounded span in XML duration form, so later
            // reads see the clamped value, not what the client asked for.
            var renewedExpiration = XmlConvert.ToString(boundedTimeSpan);
            subscriptionRecord.Subscribe.Expires = renewedExpiration;
            // Resetting the request date restarts the lifetime from now; it is not added to the
            // remaining time.
            subscriptionRecord.RequestDateUtc = DateTime.UtcNow;
            var updatedFileText = JsonConvert.SerializeObject(subscriptionRecord);
            File.WriteAllText(filePath, updatedFileText);
            var response = new RenewResponse
            {
                SubscriptionId = request.SubscriptionId,
                Expires = renewedExpiration,
            };
            LogHelper.LogRequestAndResponse($"{requestParams} - Requested: {subscriptionRecord.Subscribe.SubscribedIdList()}", response.ToOneLiner());
            return new RenewResponse1(response);
        }

        /// <summary>
        /// Asks for notifications of updates of values, log, alarms or other events.
        /// </summary>
        /// <param name="subscribeRequest">The event subscription.</param>
        /// <returns>The subscription identifier and a collection of results of the subscription server.</returns>
        /// <exception cref="InvalidRequestFault">The request does not contains an XML serialization of a subscription.</exception>
        /// <exception cref="InvalidEventModeFault">The request specifies an event acknowledge mode not supported.</exception>
        /// <exception cref="InvalidExpiresFault">The request has invalid expiration time span.</exception>
        public static SubscribeResponse1 Subscribe(SubscribeRequest subscribeRequest)
        {
            var request = subscribeRequest.Subscribe;
            var requestParams = request.ToOneLiner();
            if (request == null)
            {
                throw LogHelper.LogAndGetException(FaultCodes.InvalidRequest, requestParams, null, null, null, nameof(Subscribe));
            }

            // Only mode "0" is accepted; a missing mode is treated as acceptable.
            var supportedModes = new[] { "0" };
            if (request.Mode != null && !supportedModes.Contains(request.Mode))
            {
                throw LogHelper.LogAndGetException(FaultCodes.InvalidEventMode, $"Unsupported operating mode {request.Mode ?? "<null>"}.", requestParams, null, null, nameof(Subscribe));
            }

            var response = new SubscribeResponse();
            var subscriptionGuid = Guid.NewGuid();
            var boundedTimeSpan = ImplementationSettings.ExtractSubscriptionBoundedExpiration(request.Expires).GetOrThrow(fault =>
            {
                throw LogHelper.LogAndGetFault(fault, requestParams);
            });

            // The check runs after the expiration is bounded, so an invalid Expires is reported
            // before an empty id list.
            if (request.Filter?.Ids?.Id == null || request.Filter.Ids.Id.Length == 0)
            {
                throw LogHelper.LogAndGetException(FaultCodes.InvalidRequest, $"No IDs have been requested.", requestParams);
            }
            var results = new System.Collections.Generic.List<ResultType>();
            // Invalid ids do not reject the subscription; each one gets a failed result and is
            // still stored with the rest.
            foreach (var idString in request.Filter.Ids.Id)
            {
                var pathResource = CoordinateSetModel.TryParseAsElementId(idString);
                var isValid = pathResource != null;
                var message = isValid ? "" : $"Id '{idString}' is not valid.";
                results.Add(new ResultType
                {
                    Id = idString,
                    Success = isValid,
                    Message = message,
                });
            }

            // The whole request is stored as given, including ids that failed to parse, and its
            // Expires keeps the client text rather than the bounded span.
            var storedData = JsonConvert.SerializeObject(new SubscriptionStorageModel
            {
                Subscribe = request,
                RequestDateUtc = DateTime.UtcNow
            });
            File.WriteAllText(GetFilePath(subscriptionGuid.ToString()), storedData);

            // The response gives the bounded span, which can differ from the Expires kept in the
            // file.
            response.Expires = XmlConvert.ToString(boundedTimeSpan);
            response.SubscriptionId = subscriptionGuid.ToString();
            response.Results = results.ToArray();

            LogHelper.LogRequestAndResponse(requestParams, response.ToOneLiner());
            return new SubscribeResponse1(response);
        }

        /// <summary>
        /// Closes a subscription and free allocated resources.
        /// </summary>
        /// <param name="unsubscribeRequest">The subscription identifier to close.</param>
        /// <returns>The subscription identifier.</returns>
        /// <exception cref="InvalidRequestFault">The request does not contains an XML serialization of an unsubscription request.</exception>
        public static UnsubscribeResponse1 Unsubscribe(UnsubscribeRequest unsubscribeRequest)
        {
            var request = unsubscribeRequest.Unsubscribe;
            var requestParams = request.ToOneLiner();
            if (request == null)
            {
                throw LogHelper.LogAndGetException(FaultCodes.InvalidRequest, requestParams, null, null, null, nameof(Unsubscribe));
            }

            var subscriptionId = request.SubscriptionId;
            var response = new UnsubscribeResponse
            {
                SubscriptionId = request.SubscriptionId,
            };

            // A missing or blank identifier only logs a warning and returns success, because no
            // fault is defined for this case.
            if (string.IsNullOrWhiteSpace(subscriptionId))
            {
                LogHelper.WarningRequestAndResponse(requestParams, $"Empty or null subscription identifier - {response.ToOneLiner()}");  // Not an error specified
                return new UnsubscribeResponse1(response);
            }

            var filePath = GetFilePath(request.SubscriptionId);
            // Unsubscribing an identifier with no file succeeds as well, so repeating the call is
            // harmless.
            if (!File.Exists(filePath))
            {
                LogHelper.WarningRequestAndResponse(requestParams, $"The subscription with identifier '{subscriptionId}' is no longer present in the system - {response.ToOneLiner()}");  // Not an error specified
                return new UnsubscribeResponse1(response);
            }

            // The file is read only to log the subscribed ids before it is deleted.
            var subscriptionRecord = JsonConvert.DeserializeObject<SubscriptionStorageModel>(File.ReadAllText(filePath));
            LogHelper.LogRequestAndResponse($"{requestParams} - Requested: {subscriptionRecord.Subscribe.SubscribedIdList()}", response.ToOneLiner());

            File.Delete(filePath);

            return new UnsubscribeResponse1(response);
        }

        /// <summary>
        /// Builds "&lt;id&gt;.json" inside the subscriptions folder, and returns null when the name
        /// holds characters invalid in a file name.
        /// </summary>
        private static string GetFilePath(string subscriptionId)
        {
            var fileName = $"{subscriptionId}.json";
            if (fileName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                return null;
            }

            return Path.Combine(ImplementationSettings.SubscriptionsFolder, fileName);
        }
    }
}
