/*
 * Request body holding the device coordinate strings to fetch, under the JSON key "coordinates".
 */
using Newtonsoft.Json;

using System.Collections.Generic;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean
{
	public class LeanDeviceListRequestDto
	{
		[JsonProperty(PropertyName = "coordinates")]
		public List<string> Coordinates { get; set; }
	}
}
