/*
 * Holds one alarm limit, with both JSON and data-member attributes mapped to the same lower-case
 * names. Differential and Threshold are nullable, so an unset limit stays distinct from zero.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean
{
	public sealed class LeanAlarmLimitDto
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
