/*
 * Request body listing the resource coordinates whose alarms are to be acknowledged, with optional
 * notes.
 */
using Newtonsoft.Json;

using System.Collections.Generic;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean
{
	/// <summary>
	/// Use for deserialization of request
	/// </summary>
	public class LeanAlarmsAcknowledgeRequestDto
	{
		/// <summary>
		/// Bound to the JSON key "coordinates", not to the property name.
		/// </summary>
		[JsonProperty(PropertyName = "coordinates")]
		public List<string> ResourceCoordinates { get; set; }

		[JsonProperty(PropertyName = "notes")]
		public string Notes { get; set; }
	}
}
