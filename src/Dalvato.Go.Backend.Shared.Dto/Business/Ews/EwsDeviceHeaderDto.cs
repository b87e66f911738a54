using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Ews
{
    /// <summary>
    ///     DTO for serializing a device header as received from Dalvato.HttpApi GetDeviceInformation call.
    /// </summary>
    public class EwsDeviceHeaderDto
    {
        /// <summary>
        ///     Gets or sets the device address.
        /// </summary>
        [JsonProperty(PropertyName = "address")]
        public int Address { get; set; }

        /// <summary>
        ///     Gets or sets the device alias.
        /// </summary>
        [JsonProperty(PropertyName = "alias")]
        public string Alias { get; set; }

        /// <summary>
        ///     Gets or sets the device coordinates.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public string Coordinates { get; set; }

        /// <summary>
        ///     Gets or sets the interface identifier.
        /// </summary>
        [JsonProperty(PropertyName = "interfaceId",
            DefaultValueHandling = DefaultValueHandling.Populate)]
        public int InterfaceId { get; set; }

        /// <summary>
        ///     Gets or sets the model name.
        /// </summary>
        [JsonProperty(PropertyName = "modelName")]
        public string ModelName { get; set; }
    }
}
