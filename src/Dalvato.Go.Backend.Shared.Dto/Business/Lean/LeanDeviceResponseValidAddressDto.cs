using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean
{
    /// <summary>
    ///     DTO for serializing one valid address object in response to POST /devices.
    /// </summary>
    public class LeanDeviceResponseValidAddressDto
    {
        /// <summary>
        ///     Gets or sets the coordinates.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public string Coordinates { get; set; }

        /// <summary>
        ///     Gets or sets the address.
        /// </summary>
        [JsonProperty(PropertyName = "address")]
        public int Address { get; set; }
    }
}
