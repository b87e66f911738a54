/*
 * Request body that names devices by their coordinates and gives an expiration for their
 * maintenance mode.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean {
	public class LeanDeviceMaintenanceRequestDto {
		[JsonProperty(PropertyName = "coordinates")]
		public List<string> Coordinates { get; set; }

		/// <summary>
		/// Read through SecondsEpochConverter instead of Json.NET's default date parsing. The value
		/// stays null when the JSON leaves it out.
		/// </summary>
		[JsonProperty(PropertyName = "expiration")]
		[JsonConverter(typeof(SecondsEpochConverter))]
		public DateTime? Expiration { get; set; }
	}
}
