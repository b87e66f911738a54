/*
 * Describes how one bus address is used: a state string, a description, and flags for whether the
 * address is reserved or outside the allowed range.
 */
using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean
{
	public class LeanAddressVacancyStateDto
	{
		/// <summary>
		/// The allowed values for State. They are plain strings, so nothing here stops other text
		/// from being assigned.
		/// </summary>
		public const string AddressStateSupervisor = "supervisor";		public const string AddressStateFree = "free";		public const string AddressStateOccupiedLean = "occupiedLean";		public const string AddressStateOccupiedOld = "occupiedOld";
		/// <summary>
		/// With Populate, a JSON input that omits "address" deserializes to 0.
		/// </summary>
		[JsonProperty(PropertyName = "address", DefaultValueHandling = DefaultValueHandling.Populate)]
		public int Address { get; set; }

		[JsonProperty(PropertyName = "state")]
		public string State { get; set; }

		[JsonProperty(PropertyName = "description")]
		public string Description { get; set; }

		[JsonProperty(PropertyName = "isReserved")]
		public bool IsReserved { get; set; }

		[JsonProperty(PropertyName = "isOutOfRange")]
		public bool IsOutOfRange { get; set; }
	}
}
