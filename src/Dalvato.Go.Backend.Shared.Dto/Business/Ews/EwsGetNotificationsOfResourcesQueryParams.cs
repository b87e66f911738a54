using System;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Ews
{
    /// <summary>
    ///     The query parameters for accessing the AcknowledgeAlarmEvents call.
    /// </summary>
    public sealed class EwsAcknowledgeAlarmEventsQueryParams
    {
        /// <summary>
        ///     Gets or sets the alarm instance identifiers comma-separated list.
        /// </summary>
        public string alarmInstancesIds { get; set; }
    }

    /// <summary>
    ///     The query parameters for accessing the GetNotificationsOfResources call.
    /// </summary>
    public sealed class EwsGetNotificationsOfResourcesQueryParams
    {
        /// <summary>
        ///     Gets or sets the resource identifiers comma-separated list.
        /// </summary>
        public string elementIds { get; set; }

        /// <summary>
        ///     Gets or sets the notification date and time containing the cut-off point from date.
        /// </summary>
        public DateTime sinceUtc { get; set; }
    }

    /// <summary>
    ///     The query parameters for accessing the GetRecentAlarmEvents call.
    /// </summary>
    public sealed class EwsGetRecentAlarmEventsQueryParams
    {
        /// <summary>
        ///     Gets or sets the priority from.
        /// </summary>
        public short? priorityFrom { get; set; }

        /// <summary>
        ///     Gets or sets the priority to.
        /// </summary>
        public short? priorityTo { get; set; }

        /// <summary>
        ///     Gets or sets the minimum date and time of occurrence.
        /// </summary>
        public DateTime sinceUtc { get; set; }
    }

    /// <summary>
    ///     The query parameters for accessing the GetCurrentAlarmEvents call.
    /// </summary>
    public sealed class EwsGetCurrentAlarmEventsQueryParams
    {
        /// <summary>
        ///     Gets or sets the priority from.
        /// </summary>
        public short? priorityFrom { get; set; }

        /// <summary>
        ///     Gets or sets the priority to.
        /// </summary>
        public short? priorityTo { get; set; }
    }
}
