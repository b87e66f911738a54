/*
 * Holds one alarm limit. JsonProperty gives each property a lowercase JSON name. The nullable
 * decimals let the threshold and the differential be left out.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;
namespace Dalvato.Go.Backend.Shared.Dto.Business.Ews
{
  public sealed class EwsAlarmLimitDto
  {
    [DataMember(Name = "alias")]
    [JsonProperty(PropertyName = "alias")]
    public string Alias { get; set; }
    [DataMember(Name = "category")]
    [JsonProperty(PropertyName = "category")]
    public string Category { get; set; }
    [DataMember(Name = "differential")]
    [JsonProperty(PropertyName = "differential")]
    public decimal? Differential { get; set; }
    [DataMember(Name = "threshold")]
    [JsonProperty(PropertyName = "threshold")]
    public decimal? Threshold { get; set; }
  }
}
