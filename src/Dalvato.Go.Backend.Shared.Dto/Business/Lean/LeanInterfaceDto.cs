using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean
{
    /// <summary>
    ///     DTO for serializing one object in response to GET /interfaces.
    /// </summary>
    public class LeanInterfaceDto
    {
        /// <summary>
        ///     Gets or sets the identifier.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        /// <summary>
        ///     Gets or sets the name.
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
    }
}
