using Dalvato.Go.Backend.Shared.Serialization;

using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean
{
    /// <summary>
    ///     DTO for serializing one object in response to GET /devices/minimal.
    /// </summary>
    public class LeanDeviceMinimalDto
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
        ///     Gets or sets the appliance state.
        /// </summary>
        [JsonProperty(PropertyName = "appState")]
        public LeanDeviceApplianceStateDto ApplianceState { get; set; }

        /// <summary>
        ///     Gets or sets the device coordinates.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public string Coordinates { get; set; }

        /// <summary>
        ///     Gets or sets the detected device information.
        /// </summary>
        [JsonProperty(PropertyName = "detected")]
        public string DetectedInfo { get; set; }

        /// <summary>
        ///     Gets or sets the detected mask.
        /// </summary>
        [JsonProperty(PropertyName = "detectedMask")]
        public int? DetectedMask { get; set; }

        /// <summary>
        ///     Gets or sets the detected poly.
        /// </summary>
        [JsonProperty(PropertyName = "detectedPoly")]
        public int? DetectedPoly { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether the device has communication problems.
        /// </summary>
        [JsonProperty(PropertyName = "communicationProblems")]
        public bool DeviceCommunicationProblems { get; set; }

        /// <summary>
        ///     Gets or sets the device identification status.
        /// </summary>
        [JsonProperty(PropertyName = "state")]
        public string DeviceIdentificationStatus { get; set; }

        /// <summary>
        ///     Gets or sets the image URL.
        /// </summary>
        [JsonProperty(PropertyName = "imgUrl")]
        public string ImageUrl { get; set; }

        /// <summary>
        ///     Gets or sets the interface identifier.
        /// </summary>
        [JsonProperty(PropertyName = "interfaceId", DefaultValueHandling = DefaultValueHandling.Populate)]
        public string InterfaceId { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether the device is in maintenance.
        /// </summary>
        [JsonProperty(PropertyName = "maintenance")]
        public bool Maintenance { get; set; }

        /// <summary>
        ///     Gets or sets the mask.
        /// </summary>
        [JsonProperty(PropertyName = "mask")]
        public int? Mask { get; set; }

        /// <summary>
        ///     Gets or sets the model name.
        /// </summary>
        [JsonProperty(PropertyName = "modelName")]
        public string ModelName { get; set; }

        /// <summary>
        ///     Gets or sets the poly.
        /// </summary>
        [JsonProperty(PropertyName = "poly")]
        public int? Poly { get; set; }

        /// <summary>
        ///     Gets or sets the protocol.
        /// </summary>
        [JsonProperty(PropertyName = "protocol")]
        public string Protocol { get; set; }

        /// <summary>
        ///     Gets or sets the tags.
        /// </summary>
        [JsonProperty(PropertyName = "tags")]
        public string[] Tags { get; set; }
    }
}
