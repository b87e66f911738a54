using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean
{
	/// <summary>
	/// Holds publicly facing appliance state information for a given device (by ID).
	/// </summary>
	public class LeanDeviceApplianceStateDto
	{
		/// <summary>
		/// States are passed as strings, as given.
		/// </summary>
		[JsonProperty(PropertyName = "alarm")]
		public string Alarm { get; set; }

		[JsonProperty(PropertyName = "compressor")]
		public string Compressor { get; set; }

		[JsonProperty(PropertyName = "defrost")]
		public string Defrost { get; set; }

		[JsonProperty(PropertyName = "door")]
		public string Door { get; set; }

		[JsonProperty(PropertyName = "fan")]
		public string Fan { get; set; }
	}
}
