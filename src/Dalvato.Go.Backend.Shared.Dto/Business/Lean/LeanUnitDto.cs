using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean
{
    /// <summary>
    ///     DTO for serializing a Unit sub-property.
    /// </summary>
    public sealed class LeanUnitDto
    {
        /// <summary>
        ///     Gets or sets the custom unit.
        /// </summary>
        [JsonProperty(PropertyName = "custom")]
        public string Custom { get; set; }

        /// <summary>
        ///     Gets or sets the unit option.
        /// </summary>
        [JsonProperty(PropertyName = "option")]
        public string Option { get; set; }
    }
}
