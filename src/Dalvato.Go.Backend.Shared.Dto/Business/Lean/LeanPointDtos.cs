using System;
using System.Collections.Generic;
using System.ComponentModel;

using Dalvato.Go.Backend.Shared.Serialization;

using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean
{
    /// <summary>
    ///     DTO for serializing an Alarm view specific object in LEAN API responses.
    /// </summary>
    public class LeanAlarmDto : LeanPointDto
    {
        /// <summary>
        ///     Gets or sets the moment since which the alarm is active.
        /// </summary>
        [JsonProperty(PropertyName = "activeSince")]
        [JsonConverter(typeof(SecondsEpochConverter))]
        public DateTime? ActiveSince { get; set; }

        /// <summary>
        ///     Gets or sets the alarm instance identifier.
        /// </summary>
        [JsonProperty(PropertyName = "instanceId")]
        public int? InstanceId { get; set; }

        /// <summary>
        ///     Gets or sets the alarm state.
        /// </summary>
        [JsonProperty(PropertyName = "state")]
        public string State { get; set; }
    }

    /// <summary>
    ///     DTO for serializing an Alarm specific object in LEAN API responses, supporting the GET /alarms call.
    /// </summary>
    public sealed class LeanAlarmExtendedDto : LeanAlarmDto, ILeanPointExtensionDto
    {
        /// <summary>
        ///     Gets or sets the alarm delay.
        /// </summary>
        [JsonProperty(PropertyName = "alarmDelay")]
        public TimeSpan? AlarmDelay { get; set; }

        /// <summary>
        ///     Gets or sets the chart color.
        /// </summary>
        [JsonProperty(PropertyName = "chartColor")]
        public string ChartColor { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether the point is enabled.
        /// </summary>
        [JsonProperty(PropertyName = "enabled")]
        public bool Enabled { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether the point is pinned.
        /// </summary>
        [JsonProperty(PropertyName = "pinned")]
        public bool Pinned { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether the point is starred.
        /// </summary>
        [JsonProperty(PropertyName = "starred")]
        public bool Starred { get; set; }

        /// <summary>
        ///     Gets or sets the tags.
        /// </summary>
        [JsonProperty(PropertyName = "tags")]
        public string[] Tags { get; set; }
    }

    /// <summary>
    ///     DTO for serializing all the LEAN API types of point.
    /// </summary>
    public abstract class LeanPointDto
    {
        /// <summary>
        ///     Gets or sets the description.
        /// </summary>
        [JsonProperty(PropertyName = "description")]
        public LeanDescriptionDto Description { get; set; }

        /// <summary>
        ///     Gets or sets the identifier.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        /// <summary>
        ///     Gets or sets the kind.
        /// </summary>
        [JsonProperty(PropertyName = "kind")]
        public string Kind { get; set; }

        /// <summary>
        ///     Gets or sets the order.
        /// </summary>
        [JsonProperty(PropertyName = "order")]
        public decimal Order { get; set; }

        /// <summary>
        ///     Gets or sets the value.
        /// </summary>
        [JsonProperty(PropertyName = "value")]
        public string Value { get; set; }
    }

    /// <summary>
    ///     DTO for serializing a plain Resource object in LEAN API responses.
    /// </summary>
    public class LeanResourceDto : LeanPointDto
    {
        /// <summary>
        ///     Gets or sets the unit.
        /// </summary>
        [JsonProperty(PropertyName = "unit")]
        public LeanUnitDto Unit { get; set; }

        /// <summary>
        ///     Gets or sets the unit options.
        /// </summary>
        [JsonProperty(PropertyName = "unitOptions")]
        public List<string> UnitOptions { get; set; }
    }

    /// <summary>
    ///     DTO for serializing a Resource specific object in LEAN API responses, supporting the GET /resources call.
    /// </summary>
    public sealed class LeanResourceExtendedDto : LeanResourceDto, ILeanPointExtensionDto
    {
        /// <summary>
        ///     Gets or sets the alarm delay.
        /// </summary>
        [JsonProperty(PropertyName = "alarmDelay")]
        public TimeSpan? AlarmDelay { get; set; }

        /// <summary>
        ///     Gets or sets the chart color.
        /// </summary>
        [JsonProperty(PropertyName = "chartColor")]
        public string ChartColor { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether the point is enabled.
        /// </summary>
        [JsonProperty(PropertyName = "enabled")]
        public bool Enabled { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether the point is an energy point.
        /// </summary>
        [JsonProperty(PropertyName = "energy")]
        public bool Energy { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether the point is an HACCP point.
        /// </summary>
        [JsonProperty(PropertyName = "haccp")]
        public bool Haccp { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether the point is logged historically.
        /// </summary>
        [JsonProperty(PropertyName = "logged")]
        public bool LoggedHistorical { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether the point is logged quickly.
        /// </summary>
        [JsonProperty(PropertyName = "loggedQuick")]
        public bool LoggedQuick { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether the point is pinned.
        /// </summary>
        [JsonProperty(PropertyName = "pinned")]
        public bool Pinned { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether the point is starred.
        /// </summary>
        [JsonProperty(PropertyName = "starred")]
        public bool Starred { get; set; }

        /// <summary>
        ///     Gets or sets the tags.
        /// </summary>
        [JsonProperty(PropertyName = "tags")]
        public string[] Tags { get; set; }

        /// <summary>
        ///     Gets or sets the virtual alarm.
        /// </summary>
        [JsonProperty(PropertyName = "virtualAlarm")]
        public LeanVirtualAlarmDto VirtualAlarm { get; set; }
    }
}
