using System.Collections.Generic;

using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean
{
    /// <summary>
    ///     DTO for serializing one response in response to PATCH /devices.
    /// </summary>
    public class LeanDevicesApplyTemplateResponseDto
    {
        /// <summary>
        ///     Gets or sets the message.
        /// </summary>
        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

        /// <summary>
        ///     Gets or sets the devices updated.
        /// </summary>
        [JsonProperty(PropertyName = "updated", DefaultValueHandling = DefaultValueHandling.Populate)]
        public List<LeanDeviceResponseValidAddressDto> DevicesUpdated { get; set; }

        /// <summary>
        ///     Gets or sets the addresses not updated.
        /// </summary>
        [JsonProperty(PropertyName = "addressesNotUpdated")]
        public List<LeanDeviceResponseInvalidAddressDto> AddressesNotUpdated { get; set; }
    }
}
