using System.Collections.Generic;

using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean
{
    /// <summary>
    ///     DTO for serializing one response in response to POST /devices.
    /// </summary>
    public class LeanDevicesAddResponseDto
    {
        /// <summary>
        ///     Gets or sets the devices added.
        /// </summary>
        [JsonProperty(PropertyName = "added", DefaultValueHandling = DefaultValueHandling.Populate)]
        public List<LeanDeviceResponseValidAddressDto> DevicesAdded { get; set; }

        /// <summary>
        ///     Gets or sets the addresses not added.
        /// </summary>
        [JsonProperty(PropertyName = "addressesNotAdded")]
        public List<LeanDeviceResponseInvalidAddressDto> AddressesNotAdded { get; set; }
    }
}
