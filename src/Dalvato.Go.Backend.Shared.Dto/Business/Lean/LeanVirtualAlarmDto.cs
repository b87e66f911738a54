using System;
using System.Runtime.Serialization;

using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean
{
    /// <summary>
    ///     DTO for serializing a Virtual Alarm sub-property.
    /// </summary>
    public sealed class LeanVirtualAlarmDto
    {
        /// <summary>
        ///     Gets or sets the low limit.
        /// </summary>
        [DataMember(Name = "low")]
        [JsonProperty(PropertyName = "low")]
        public LeanAlarmLimitDto Low { get; set; }

        /// <summary>
        ///     Gets or sets the minimum persistence.
        /// </summary>
        [DataMember(Name = "delay")]
        [JsonProperty(PropertyName = "delay")]
        public TimeSpan? MinimumPersistence { get; set; }

        /// <summary>
        ///     Gets or sets the minimum energy.
        /// </summary>
        [DataMember(Name = "energy")]
        [JsonProperty(PropertyName = "energy")]
        public decimal? MinimumEnergy { get; set; }

        /// <summary>
        ///     Gets or sets the high limit.
        /// </summary>
        [DataMember(Name = "high")]
        [JsonProperty(PropertyName = "high")]
        public LeanAlarmLimitDto High { get; set; }
    }
}
