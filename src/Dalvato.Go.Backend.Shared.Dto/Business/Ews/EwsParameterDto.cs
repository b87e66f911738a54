using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Ews
{
    /// <summary>
    ///     DTO for serializing a Parameter DTO as received from Dalvato.HttpApi GetDeviceInformation call.
    /// </summary>
    public sealed class EwsParameterDto
    {
        /// <summary>
        ///     Gets or sets the description.
        /// </summary>
        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether the parameter is writable.
        /// </summary>
        [JsonProperty(PropertyName = "writable")]
        public bool IsWritable { get; set; }

        /// <summary>
        ///     Gets or sets the label.
        /// </summary>
        [JsonProperty(PropertyName = "label")]
        public string Label { get; set; }

        /// <summary>
        ///     Gets or sets the unit.
        /// </summary>
        [JsonProperty(PropertyName = "unit")]
        public string Unit { get; set; }

        /// <summary>
        ///     Gets or sets the value type.
        /// </summary>
        [JsonProperty(PropertyName = "valueType")]
        public EwsDataValueType ValueType { get; set; }
    }
}
