using System.Collections.Generic;

using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean
{
    /// <summary>
    ///     DTO for serializing one response in response to DELETE /devices.
    /// </summary>
    public class LeanDevicesDeleteResponseDto
    {
        /// <summary>
        ///     Gets or sets the message.
        /// </summary>
        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

        /// <summary>
        ///     Gets or sets the devices deleted.
        /// </summary>
        [JsonProperty(PropertyName = "deleted", DefaultValueHandling = DefaultValueHandling.Populate)]
        public List<LeanDeviceResponseValidAddressDto> DevicesDeleted { get; set; }

        /// <summary>
        ///     Gets or sets the addresses not deleted.
        /// </summary>
        [JsonProperty(PropertyName = "addressesNotDeleted")]
        public List<LeanDeviceResponseInvalidAddressDto> AddressesNotDeleted { get; set; }
    }
}
