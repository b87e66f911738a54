using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean
{
    /// <summary>
    ///     DTO for serializing a URL + label pair of the LEAN API.
    /// </summary>
    public class LeanLinkLabelPairDto
    {
        /// <summary>
        ///     Gets or sets the label.
        /// </summary>
        [JsonProperty(PropertyName = "label", NullValueHandling = NullValueHandling.Include)]
        public string Label { get; set; }

        /// <summary>
        ///     Gets or sets the URL.
        /// </summary>
        [JsonProperty(PropertyName = "url", NullValueHandling = NullValueHandling.Include)]
        public string Url { get; set; }
    }
}
