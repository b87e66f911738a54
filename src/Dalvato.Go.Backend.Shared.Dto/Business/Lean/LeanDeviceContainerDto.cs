/*
 * Groups a device's points under the device's coordinates.
 */
using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean
{
	public sealed class LeanDeviceContainerDto
	{
		/// <summary>
		/// The JSON key is "id", although the value is a coordinates string.
		/// </summary>
		[JsonProperty(PropertyName = "id")]
		public string Coordinates { get; set; }

		[JsonProperty(PropertyName = "points")]
		public LeanPointDto[] Points { get; set; }
	}
}
