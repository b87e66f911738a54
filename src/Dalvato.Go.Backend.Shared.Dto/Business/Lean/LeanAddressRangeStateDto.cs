/*
 * Reports whether a requested address range is usable: State holds one of three codes, and a
 * readable description of that code is added to the JSON output.
 */
using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean
{
	public class LeanAddressRangeStateDto
	{
		public const int ValidRange = 0;	public const int InvalidRangeContainsSupervisor = 1;	public const int InvalidRangeContainsNonProtocolAddress = 2;

		/// <summary>
		/// With Populate, a JSON input that omits "state" deserializes to 0, which reads as
		/// ValidRange.
		/// </summary>
		[JsonProperty(PropertyName = "state", DefaultValueHandling = DefaultValueHandling.Populate)]
		public int State { get; set; }

		/// <summary>
		/// Computed from State on each read and never stored; any code other than the three
		/// constants gives an empty string.
		/// </summary>
		[JsonProperty(PropertyName = "description")]
		public string StateDescription => GetDescription(State);

		private static string GetDescription(int code)
		{
			switch (code)
			{
				case ValidRange:
					return "Range is valid.";
				case InvalidRangeContainsSupervisor:
					return "Range contains the supervisor address 238 (14:14)";
				case InvalidRangeContainsNonProtocolAddress:
					return "Range contains invalid addresses for the chosen protocol";
				default:
					return "";
			}
		}
	}
}
