using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean
{
	/// <summary>
	/// Holds the alias and the original description of the model
	/// </summary>
	public sealed class LeanDescriptionDto
	{
		/// <summary>
		/// The user's alias beside the model's own description.
		/// </summary>
		[JsonProperty(PropertyName = "alias")]
		public string Alias { get; set; }

		[JsonProperty(PropertyName = "original")]
		public string Original { get; set; }
	}
}
