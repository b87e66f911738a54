/*
 * Describes a virtual alarm through an optional high limit and low limit, each an
 * EwsAlarmLimitDto, plus an optional minimum energy and persistence. Their JSON names are energy
 * and delay.
 */
using System;
using Newtonsoft.Json;
using System.Runtime.Serialization;
namespace Dalvato.Go.Backend.Shared.Dto.Business.Ews
{
  public sealed class EwsVirtualAlarmDto
  {
    [DataMember(Name = "high")]
    [JsonProperty(PropertyName = "high")]
    public EwsAlarmLimitDto High { get; set; }
    [DataMember(Name = "low")]
    [JsonProperty(PropertyName = "low")]
    public EwsAlarmLimitDto Low { get; set; }
    [DataMember(Name = "energy")]
    [JsonProperty(PropertyName = "energy")]
    public decimal? MinimumEnergy { get; set; }
    /// <summary>
    /// Newtonsoft writes a TimeSpan as text, so five minutes becomes "00:05:00".
    /// </summary>
    [DataMember(Name = "delay")]
    [JsonProperty(PropertyName = "delay")]
    public TimeSpan? MinimumPersistence { get; set; }
  }
}
