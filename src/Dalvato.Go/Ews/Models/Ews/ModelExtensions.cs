using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Ews.Models.Ews
{
    /// <summary>
    /// WCF soap request and response extensions.
    /// </summary>
    public static class ModelExtensions
    {
        /// <summary>
        /// Determines whether the get container item request refers to the special "00/" empty container id.
        /// </summary>
        /// <param name="request">Request to analyze.</param>
        /// <returns><c>true</c> if refers to root, <c>false</c> otherwise.</returns>
        public static bool IsRequestForRoot(this GetContainerItemsRequest request)
        {
            // A null request gives null ids, which counts as a request for root.
            var ids = request?.GetContainerItemsIds;

            // Root is assumed when there are no ids, when any id fails the ContainerId pattern, or
            // when the single id is "" or "00/". The Length check comes first because Any on an
            // empty array is false.
            return ids == null
                   || ids.Length == 0
                   || ids.Any(r => !CoordinateSetModel.ContainerId.IsMatch(r))
                   || ids.Length == 1 && ids[0] == ""
                   || ids.Length == 1 && ids[0] == "00/";
        }

        /// <summary>
        /// Extracts the subscribed id list from the object.
        /// </summary>
        /// <param name="subscribe">The serialized object.</param>
        /// <returns>The textual representation of the content.</returns>
        public static string SubscribedIdList(this Subscribe subscribe)
        {
            // A null at any point in the chain prints as "(null)".
            return Listed(subscribe?.Filter?.Ids?.Id, "id");
        }

        /// <summary>
        /// Extracts the one liner from the object.
        /// </summary>
        /// <param name="request">The serialized object.</param>
        /// <returns>The textual representation of the content.</returns>
        public static string ToOneLiner(this AcknowledgeAlarmEventsRequest request)
        {
            if (request == null)
            {
                return "(null)";
            }

            string acknowledgements = Listed(request.AcknowledgeAlarmEventsIds, "id");

            return "Request for acknowledging alarm events. " + acknowledgements;
        }

        /// <summary>
        /// Extracts the one liner from the object.
        /// </summary>
        /// <param name="response">The serialized object.</param>
        /// <returns>The textual representation of the content.</returns>
        public static string ToOneLiner(this AcknowledgeAlarmEventsResponse response)
        {
            if (response == null)
            {
                return "(null)";
            }

            // Missing results print as "0 results (empty)" instead of "(null)".
            var array = response.AcknowledgeAlarmEventsResults ?? new ResultType[0];

            // The ToOneLiner method group resolves to the private overload for the element type,
            // here ResultType.
            string results = Listed(array, "result", ToOneLiner);

            return results;
        }

        /// <summary>
        /// Extracts the one liner from the object.
        /// </summary>
        /// <param name="request">The serialized object.</param>
        /// <returns>The textual representation of the content.</returns>
        public static string ToOneLiner(this GetAlarmEventsRequest request)
        {
            if (request == null)
            {
                return "(null)";
            }

            string filter;
            if (request.GetAlarmEventsFilter == null)
            {
                filter = "Event filter: (null)";
            }
            else
            {
                string from = request.GetAlarmEventsFilter.PriorityFrom ?? "(undefined)";
                string to = request.GetAlarmEventsFilter.PriorityTo ?? "(undefined)";
                string types = Listed(request.GetAlarmEventsFilter.Types, "type");

                filter = "Event filter: priority " + from + ".." + to + " on " + types;
            }

            // The more-data part is left out entirely when MoreDataRef is null.
            string parameters = request.GetAlarmEventsParameter?.MoreDataRef != null
                                    ? " - More data ref: " + request.GetAlarmEventsParameter.MoreDataRef
                                    : "";

            string result = filter + parameters;
            return result;
        }

        /// <summary>
        /// Extracts the one liner from the object.
        /// </summary>
        /// <param name="response">The serialized object.</param>
        /// <returns>The textual representation of the content.</returns>
        public static string ToOneLiner(this GetAlarmEventsResponse response)
        {
            if (response == null)
            {
                return "(null)";
            }

            string alarmEvents = Listed(response.GetAlarmEventsAlarmEvents?.AlarmEvent, "event", ToOneLiner);
            // A missing status or metadata array counts as zero metadata, so that part is only
            // added when entries exist.
            int metadataCount = response.GetAlarmEventsAlarmEvents?.Metadata?.Length ?? 0;

            if (metadataCount > 0)
            {
                // No noun is passed, so the count prints as a bare number, e.g. "3 [...]".
                alarmEvents += metadataCount + " metadata: " + Listed(response.GetAlarmEventsAlarmEvents.Metadata);
            }

            string lastUpdate = response.GetAlarmEventsResponseStatus?.LastUpdate ?? "(null)";
            // A missing status means no refresh is reported.
            bool needsRefresh = response.GetAlarmEventsResponseStatus?.NeedsRefresh ?? false;

            string status = "status last update: " + lastUpdate + (needsRefresh ? " needs refresh" : "");

            return alarmEvents + " - " + status;
        }

        /// <summary>
        /// Extracts the one liner from the object.
        /// </summary>
        /// <param name="request">The serialized object.</param>
        /// <returns>The textual representation of the content.</returns>
        public static string ToOneLiner(this GetContainerItemsRequest request)
        {
            if (request == null)
            {
                return "(null)";
            }

            string requested = Listed(request.GetContainerItemsIds, "id");

            return request.IsRequestForRoot()
                       ? "Request for root node. " + requested
                       : "Requested: " + requested;
        }

        /// <summary>
        /// Extracts the one liner from the object.
        /// </summary>
        /// <param name="response">The serialized object.</param>
        /// <returns>The textual representation of the content.</returns>
        public static string ToOneLiner(this GetContainerItemsResponse response)
        {
            var items = response.GetContainerItemsItems;

            string description =
                items.Listing(i => i.Description);

            // Each item's children are joined with " | ", since a children description already
            // contains commas.
            string childrenList =
                items.Listing(i => ItemChildrenDescription(i.Items), " | ", " | ");

            return "'" + description + "' with " + childrenList;
        }

        /// <summary>
        /// Extracts the one liner from the object.
        /// </summary>
        /// <param name="request">The serialized object.</param>
        /// <returns>The textual representation of the content.</returns>
        public static string ToOneLiner(this GetEnumsRequest request)
        {
            if (request == null)
            {
                return "(null)";
            }

            string result = Listed(request.GetEnumIds, "id");
            return result;
        }

        /// <summary>
        /// Extracts the one liner from the object.
        /// </summary>
        /// <param name="response">The serialized object.</param>
        /// <returns>The textual representation of the content.</returns>
        public static string ToOneLiner(this GetEnumsResponse response)
        {
            if (response == null)
            {
                return "(null)";
            }

            // Null error results count as none, so no " - " suffix is added.
            bool hasResults = (response.GetEnumsErrorResults?.Length ?? 0) != 0;
            string errors = hasResults ? " - " + Listed(response.GetEnumsErrorResults) : "";
            string result = Listed(response.GetEnumsEnums) + errors;

            return result;
        }

        /// <summary>
        /// Extracts the one liner from the object.
        /// </summary>
        /// <param name="request">The serialized object.</param>
        /// <returns>The textual representation of the content.</returns>
        public static string ToOneLiner(this GetItemsRequest request)
        {
            if (request == null)
            {
                return "(null)";
            }

            string result = Listed(request.GetItemsIds, "id");
            return result;
        }

        /// <summary>
        /// Extracts the one liner from the object.
        /// </summary>
        /// <param name="response">The serialized object.</param>
        /// <returns>The textual representation of the content.</returns>
        public static string ToOneLiner(this GetItemsResponse response)
        {
            if (response == null)
            {
                return "(null)";
            }

            // A null array gives a null int?, and "null > 0" is false, so missing and empty arrays
            // both count as absent.
            bool hasValues = response.GetItemsItems?.ValueItems?.Length > 0;
            bool hasAlarms = response.GetItemsItems?.AlarmItems?.Length > 0;
            bool hasHistory = response.GetItemsItems?.HistoryItems?.Length > 0;
            bool hasResults = response.GetItemsErrorResults?.Length > 0;

            string values = hasValues ? Listed(response.GetItemsItems.ValueItems, "value", ToOneLiner) + " " : "";
            string alarms = hasAlarms ? Listed(response.GetItemsItems.AlarmItems, "alarm", ToOneLiner) + " " : "";
            string history = hasHistory ? Listed(response.GetItemsItems.HistoryItems, "log", ToOneLiner) + " " : "";
            string results = hasResults ? Listed(response.GetItemsErrorResults, "error", ToOneLiner) : "";

            bool hasContent = hasValues || hasAlarms || hasHistory;
            // Each listed part ends with a space; "(no data) " stands in when all three are
            // absent.
            string content = hasContent ? values + alarms + history : "(no data) ";

            // Trim drops the trailing space when there are no error results, e.g. "2 values [...]
            // " becomes "2 values [...]".
            string result = (content + results).Trim();

            return result;
        }

        /// <summary>
        /// Extracts the one liner from the object.
        /// </summary>
        /// <param name="request">The serialized object.</param>
        /// <returns>The textual representation of the content.</returns>
        public static string ToOneLiner(this GetHistoryRequest request)
        {
            if (request == null)
            {
                return "(null)";
            }

            string id = request.GetHistoryParameter.Id ?? "(null)";
            // The null-conditional covers the whole chain, so a null filter prints "(null)" rather
            // than throwing.
            string timeFrom = request.GetHistoryFilter?.TimeFrom.ToString("u") ?? "(null)";
            string timeTo = request.GetHistoryFilter?.TimeTo.ToString("u") ?? "(null)";

            string result = "Requested id = " + id + ", from " + timeFrom + " to " + timeTo;
            return result;
        }

        /// <summary>
        /// Extracts the one liner from the object.
        /// </summary>
        /// <param name="response">The serialized object.</param>
        /// <returns>The textual representation of the content.</returns>
        public static string ToOneLiner(this GetHistoryResponse response)
        {
            if (response == null)
            {
                return "(null)";
            }

            string valueId = response.GetHistoryHistoryRecords.ValueItemId;
            string valueUnit = response.GetHistoryHistoryRecords.Unit;
            string list = Listed(response.GetHistoryHistoryRecords.List, "value", ToOneLiner);

            string result = "Id '" + valueId + "' unit '" + valueUnit + "' " + list;

            return result;
        }

        /// <summary>
        /// Extracts the one liner from the object.
        /// </summary>
        /// <param name="request">The serialized object.</param>
        /// <returns>The textual representation of the content.</returns>
        public static string ToOneLiner(this GetNotificationRequest request)
        {
            if (request == null)
            {
                return "(null)";
            }

            // Null and empty subscription ids both print as "(empty)".
            string ids = string.IsNullOrEmpty(request.SubscriptionId) ? "(empty)" : request.SubscriptionId;
            string notificationId = !string.IsNullOrEmpty(request.NotificationId)
                                        ? " - Notification Id: " + request.NotificationId
                                        : "";

            string result = "Requested Id: " + ids + notificationId;
            return result;
        }

        /// <summary>
        /// Extracts the one liner from the object.
        /// </summary>
        /// <param name="response">The serialized object.</param>
        /// <returns>The textual representation of the content.</returns>
        public static string ToOneLiner(this GetNotificationResponse response)
        {
            if (response == null)
            {
                return "(null)";
            }

            // With no events at all this prints "(null) - (null)".
            string alarmEvents = Listed(response.Events?.AlarmEvents?.AlarmEvent, "alarm event", ToOneLiner);
            string valueEvents = Listed(response.Events?.ValueChangedEvents, "value change", ToOneLiner);

            return alarmEvents + " - " + valueEvents;
        }

        /// <summary>
        /// Extracts the one liner from the object.
        /// </summary>
        /// <param name="request">The serialized object.</param>
        /// <returns>The textual representation of the content.</returns>
        public static string ToOneLiner(this GetUpdatedAlarmEventsRequest request)
        {
            if (request == null)
            {
                return "(null)";
            }

            string filter;
            if (request.GetUpdatedAlarmEventsFilter == null)
            {
                filter = "Event filter: (null)";
            }
            else
            {
                string from = request.GetUpdatedAlarmEventsFilter.PriorityFrom ?? "(undefined)";
                string to = request.GetUpdatedAlarmEventsFilter.PriorityTo ?? "(undefined)";
                // No noun is passed, so the type count prints as a bare number, e.g. "2 ['a',
                // 'b']".
                string types = Listed(request.GetUpdatedAlarmEventsFilter.Types);

                filter = "Event filter: from priority " + from + " to " + to + " on types " + types;
            }

            // The last update part is always present, printing "(null)" when no parameter is
            // given.
            string parameters = " - Last update: " + (request.GetUpdatedAlarmEventsParameter?.LastUpdate ?? "(null)");

            string parameters2 = request.GetUpdatedAlarmEventsParameter?.MoreDataRef != null
                                     ? " - More data ref: " + request.GetUpdatedAlarmEventsParameter.MoreDataRef
                                     : "";

            string result = filter + parameters + parameters2;
            return result;
        }

        /// <summary>
        /// Extracts the one liner from the object.
        /// </summary>
        /// <param name="response">The serialized object.</param>
        /// <returns>The textual representation of the content.</returns>
        public static string ToOneLiner(this GetUpdatedAlarmEventsResponse response)
        {
            if (response == null)
            {
                return "(null)";
            }

            string alarmEvents = Listed(response.GetUpdatedAlarmEventsAlarmEvents?.AlarmEvent, "event", ToOneLiner);
            int metadataCount = response.GetUpdatedAlarmEventsAlarmEvents?.Metadata?.Length ?? 0;

            if (metadataCount > 0)
            {
                alarmEvents += metadataCount + " metadata: " + Listed(response.GetUpdatedAlarmEventsAlarmEvents.Metadata);
            }

            string lastUpdate = response.GetUpdatedAlarmEventsResponseStatus?.LastUpdate ?? "(null)";
            bool needsRefresh = response.GetUpdatedAlarmEventsResponseStatus?.NeedsRefresh ?? false;

            string status = "Status last update: " + lastUpdate + (needsRefresh ? " needs refresh" : "");

            return alarmEvents + " - " + status;
        }

        /// <summary>
        /// Extracts the one liner from the object.
        /// </summary>
        /// <param name="request">The serialized object.</param>
        /// <returns>The textual representation of the content.</returns>
        public static string ToOneLiner(this Renew request)
        {
            if (request == null)
            {
                return "(null)";
            }

            string ids = string.IsNullOrEmpty(request.SubscriptionId) ? "(empty)" : request.SubscriptionId;
            string expires = !string.IsNullOrEmpty(request.Expires)
                                 ? " - Expiration: " + request.Expires
                                 : "";

            string result = "Requested Id: " + ids + expires;
            return result;
        }

        /// <summary>
        /// Extracts the one liner from the object.
        /// </summary>
        /// <param name="response">The serialized object.</param>
        /// <returns>The textual representation of the content.</returns>
        public static string ToOneLiner(this RenewResponse response)
        {
            if (response == null)
            {
                return "(null)";
            }

            string ids = string.IsNullOrEmpty(response.SubscriptionId) ? "(empty)" : response.SubscriptionId;
            string expires = !string.IsNullOrEmpty(response.Expires)
                                 ? " - New expiration: " + response.Expires
                                 : "";

            string result = "Renewed Id: " + ids + expires;
            return result;
        }

        /// <summary>
        /// Extracts the one liner from the object.
        /// </summary>
        /// <param name="request">The serialized object.</param>
        /// <returns>The textual representation of the content.</returns>
        public static string ToOneLiner(this SetValuesRequest request)
        {
            if (request == null)
            {
                return "(null)";
            }

            string result = Listed(request.SetValuesItems, "value", ToOneLiner);
            return result;
        }

        /// <summary>
        /// Extracts the one liner from the object.
        /// </summary>
        /// <param name="result">The serialized object.</param>
        /// <returns>The textual representation of the content.</returns>
        public static string ToOneLiner(this SetValuesResponse result)
        {
            if (result == null)
            {
                return "(null)";
            }

            string output = Listed(result.SetValuesResults, "result", ToOneLiner);
            return output;
        }

        /// <summary>
        /// Extracts the one liner from the object.
        /// </summary>
        /// <param name="request">The serialized object.</param>
        /// <returns>The textual representation of the content.</returns>
        public static string ToOneLiner(this Subscribe request)
        {
            if (request == null)
            {
                return "(null)";
            }

            string mode;
            // A string switch may have a null case. A null mode is reported as pull mode, like
            // "0". Any other value is echoed in quotes.
            switch (request.Mode)
            {
                case "0": mode = "Pull mode (0) "; break;
                case "1": mode = "Normal eventing (1) "; break;
                case  null: mode = "No mode declared, assuming pull mode "; break;
                default: mode = $"Unknown request mode ('{request.Mode}') "; break;
            }

            // With no address the callback stays empty and adds nothing to the line.
            string callback = request.Delivery?.NotifyTo?.Address ?? "";
            if (!string.IsNullOrEmpty(callback))
            {
                callback = "- Notify to: " + callback + " ";
            }

            string expiry = !string.IsNullOrEmpty(request.Expires)
                                 ? "- Expiration: " + request.Expires + " "
                                 : "- No expiration ";

            // The id part is always shown, as "- (null) " when there is no id list.
            string ids = "- " + Listed(request.Filter?.Ids?.Id, "id") + " ";
            string types = (request.Filter?.EventFilter?.Types != null)
                                 ? "- " + Listed(request.Filter.EventFilter.Types, "event type") + " "
                                 : "";

            bool fromFilterDefined = !string.IsNullOrEmpty(request.Filter?.EventFilter?.PriorityFrom);
            bool toFilterDefined = !string.IsNullOrEmpty(request.Filter?.EventFilter?.PriorityTo);
            string from = fromFilterDefined ? request.Filter.EventFilter.PriorityFrom : "(undefined)";
            string to = toFilterDefined ? request.Filter.EventFilter.PriorityTo : "(undefined)";
            // Priority is shown when either bound is set, and the missing side prints
            // "(undefined)", e.g. "- Priority 3..(undefined) ".
            string priority = (fromFilterDefined || toFilterDefined) ? "- Priority " + from + ".." + to + " " : "";

            // Every part ends with a space, so Trim only removes the final one.
            string result = (mode + ids + types + priority + expiry + callback).Trim();
            return result;
        }

        /// <summary>
        /// Extracts the one liner from the object.
        /// </summary>
        /// <param name="response">The serialized object.</param>
        /// <returns>The textual representation of the content.</returns>
        public static string ToOneLiner(this SubscribeResponse response)
        {
            if (response == null)
            {
                return "(null)";
            }

            string subscriptionId = !string.IsNullOrEmpty(response.SubscriptionId) ? response.SubscriptionId : "(empty)";
            string expires = !string.IsNullOrEmpty(response.Expires) ? "- Expiration: " + response.Expires + " " : "";
            // The result list is always appended, as "- (null)" when Results is null.
            string results = "- " + Listed(response.Results, "result", ToOneLiner) + " ";

            string result = ("Subscription " + subscriptionId + " created " + expires + results).Trim();
            return result;
        }

        /// <summary>
        /// Extracts the one liner from the object.
        /// </summary>
        /// <param name="request">The serialized object.</param>
        /// <returns>The textual representation of the content.</returns>
        public static string ToOneLiner(this Unsubscribe request)
        {
            if (request == null)
            {
                return "(null)";
            }

            string id = !string.IsNullOrEmpty(request.SubscriptionId) ? request.SubscriptionId : "(empty)";
            string result = "Requested Id: " + id;
            return result;
        }

        /// <summary>
        /// Extracts the one liner from the object.
        /// </summary>
        /// <param name="response">The serialized object.</param>
        /// <returns>The textual representation of the content.</returns>
        public static string ToOneLiner(this UnsubscribeResponse response)
        {
            if (response == null)
            {
                return "(null)";
            }

            string id = !string.IsNullOrEmpty(response.SubscriptionId) ? response.SubscriptionId : "(empty)";
            string result = "Unsubscribed from Id: " + id;
            return result;
        }

        /// <summary>
        /// Maximum number of items listed individually in the stringified list. Other items are not shown.
        /// </summary>
        private const int MaxListed = 10;

        /// <summary>
        /// Extracts a singular and a plural version from a regular expression couple, with named groups "singular" and "plural"
        /// </summary>
        /// <remarks>
        /// Example: <code>(?&lt;singular&gt;[\w\ ]+) \/ (?&lt;plural&gt;[\w\ ]+)</code> can be matched against
        /// "execution/executions" in order to extract the singular and plural version of counted items.
        /// </remarks>
        private static readonly Regex NameCoupleRegex =
            new Regex(@"^(?<singular>[\w\s]+)\/(?<plural>[\w\s]+)$");

        /// <summary>
        /// Builds a count label. For example, (1, "alarm/alarms") gives "1 alarm", (3, "id") gives
        /// "3 ids", (0, "id") gives "0 ids" and (3, null) gives "3". Zero uses the plural form.
        /// </summary>
        private static string GetCount(int n, string names)
        {
            // A null name becomes "/", which never matches because both sides need at least one
            // character. It then falls through to the bare number.
            Match match = NameCoupleRegex.Match(names ?? "/");

            string singular = "";
            string plural = "";

            if (match.Success)
            {
                singular = match.Groups["singular"].Value;
                plural = match.Groups["plural"].Value;
            }
            else if (!string.IsNullOrEmpty(names))
            {
                // Without a singular/plural pair the plural is formed by appending "s", e.g.
                // "value change" gives "value changes".
                singular = names;
                plural = names + "s";
            }

            singular = singular == "" ? "1" : "1 " + singular;
            plural  = plural  == "" ? $"{n}" : $"{n} {plural}";
            return n == 1 ? singular : plural;
        }

        private static string ItemChildrenDescription(ItemType itemType)
        {
            // -1 marks a null array, so it is kept apart from an empty one (0). An empty array is
            // still listed, as "0 values (empty)".
            int containerCount = itemType.ContainerItems?.Length ?? -1;
            int valueCount = itemType.ValueItems?.Length ?? -1;
            int logCount = itemType.HistoryItems?.Length ?? -1;
            int alarmCount = itemType.AlarmItems?.Length ?? -1;

            // Lengths are never negative, so -4 is reached only when all four arrays are null.
            if (containerCount + valueCount + logCount + alarmCount == -4)
            {
                return "<no children>";
            }

            string container = containerCount < 0
                                   ? ""
                                   : ", " + Listed(itemType.ContainerItems, "container", ToOneLiner);

            string value = valueCount >= 0 ? ", " + Listed(itemType.ValueItems, "value", ToOneLiner) : "";

            string log = logCount >= 0 ? ", " + Listed(itemType.HistoryItems, "log", ToOneLiner) : "";

            string alarm = alarmCount >= 0 ? ", " + Listed(itemType.AlarmItems, "alarm/alarms", ToOneLiner) : "";

            string result = container + value + log + alarm;
            // Every included part starts with ", ", so the first two characters are dropped. The
            // check above ensures at least one part exists, e.g. ", 2 values [...]" becomes "2
            // values [...]".
            result = result.Substring(2, result.Length - 2);
            return result;
        }

        /// <summary>
        /// Formats a collection as "count [items]", e.g. "2 ids ['a', 'b']". A null collection
        /// gives "(null)" and an empty one "0 ids (empty)".
        /// </summary>
        private static string Listed<T>(ICollection<T> c, string names = null, Func<T, string> transform = null)
        {
            if (c == null)
            {
                return "(null)";
            }

            // "" + null would print nothing, so null items are made visible as "(null)".
            transform = transform ?? (t => (t == null ? "(null)" : "" + t));

            string count = GetCount(c.Count, names);

            if (c.Count == 0)
            {
                return count + " (empty)";
            }

            // Only the first MaxListed items are quoted. The count before them still reflects the
            // full size.
            string itemsText = c.Take(MaxListed).Listing(x => "'" + transform(x) + "'");

            if (c.Count > MaxListed)
            {
                // Marks that items were left out; the full count is already shown in front.
                itemsText += ", ...";
            }

            return count + " [" + itemsText + "]";
        }

        private static string ToOneLiner(AlarmItemType t)
        {
            // A missing id prints as an empty string, so the item still shows as ''.
            return t.Id ?? "";
        }

        private static string ToOneLiner(AlarmEventsType t)
        {
            return $"{t.ID},{t.SourceID}: {t.State} {t.TimeStampTransition:u}";
        }

        private static string ToOneLiner(ContainerItemSimpleType t)
        {
            return t.Id ?? "";
        }

        private static string ToOneLiner(ErrorResultType t)
        {
            // Null parts concatenate as empty, so an error with neither id nor message prints as
            // ":".
            return t.Id + ":" + t.Message;
        }

        private static string ToOneLiner(HistoryItemType t)
        {
            return t.Id ?? "";
        }

        private static string ToOneLiner(HistoryRecordType t)
        {
            return t.Value ?? "";
        }

        private static string ToOneLiner(ResultType t)
        {
            if (t == null)
            {
                return "(null)";
            }

            // A null id or message is printed explicitly, e.g. "('x':failed '(no message)')".
            string id = t.Id ?? "(null)";
            string result = t.Success ? "OK" : "failed";
            string exceptionText = t.Message ?? "(no message)";
            return "('" + id + "':" + result + " '" + exceptionText + "')";
        }

        private static string ToOneLiner(ValueItemTypeBase t)
        {
            return t.Id ?? "";
        }

        private static string ToOneLiner(ValueItemType t)
        {
            return t.Id + ":" + t.Value;
        }

        private static string ToOneLiner(ValueChangedEventType t)
        {
            return $"{t.Id}:{t.Value} {t.State} {t.TimeStamp:u}";
        }

        private static string ToOneLiner(ValueTypeStateless t)
        {
            if (t == null)
            {
                return "(null)";
            }

            string id = t.Id ?? "(null)";
            string result = t.Value ?? "(null)";
            // Id and value are both quoted, e.g. "('a':'12')", with "(null)" standing in for a
            // missing part.
            return "('" + id + "':'" + result + "')";
        }
    }
}
