using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Ews
{
    /// <summary>
    ///     The device appliance state, as received from GetDeviceInformation call.
    /// </summary>
    public sealed class EwsDeviceApplianceStateDto
    {
        /// <summary>
        ///     Gets or sets the device appliance state alarm property value.
        /// </summary>
        [JsonProperty(PropertyName = "alarm")]
        public string Alarm{ get; set; }

        /// <summary>
        ///     Gets or sets the device appliance state compressor property value.
        /// </summary>
        [JsonProperty(PropertyName = "compressor")]
        public string Compressor{ get; set; }

        /// <summary>
        ///     Gets or sets the device appliance state defrost property value.
        /// </summary>
        [JsonProperty(PropertyName = "defrost")]
        public string Defrost{ get; set; }

        /// <summary>
        ///     Gets or sets the device appliance state door property value.
        /// </summary>
        [JsonProperty(PropertyName = "door")]
        public string Door{ get; set; }

        /// <summary>
        ///     Gets or sets the device appliance state fan property value.
        /// </summary>
        [JsonProperty(PropertyName = "fan")]
        public string Fan{ get; set; }
    }
}
