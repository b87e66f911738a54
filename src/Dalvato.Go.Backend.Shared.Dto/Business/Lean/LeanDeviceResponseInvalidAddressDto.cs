using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean
{
    /// <summary>
    ///     DTO for serializing one invalid address object in response to POST /devices.
    /// </summary>
    public class LeanDeviceResponseInvalidAddressDto
    {
        /// <summary>
        ///     Gets or sets the message
        /// </summary>
        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

        /// <summary>
        ///     Gets or sets the address.
        /// </summary>
        [JsonProperty(PropertyName = "address")]
        public int Address { get; set; }

        /// <summary>
        ///     Gets or sets the coordinates.
        /// </summary>
        [JsonProperty(PropertyName = "coordinates")]
        public string Coordinates { get; set; }
    }
}
