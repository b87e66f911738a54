using System;

using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Ews
{
    /// <summary>
    ///     DTO for serializing a device payload list as received from Dalvato.HttpApi GetDeviceInformation call.
    /// </summary>
    public sealed class EwsDeviceContainerDto
    {
        /// <summary>
        ///     Gets or sets the device coordinates.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public string Coordinates { get; set; }

        /// <summary>
        ///     Gets or sets the parameters.
        /// </summary>
        [JsonProperty(PropertyName = "parameters")]
        public EwsParameterDto[] Parameters { get; set; } = Array.Empty<EwsParameterDto>();

        /// <summary>
        ///     Gets or sets the points.
        /// </summary>
        [JsonProperty(PropertyName = "points")]
        public EwsPointDto[] Points { get; set; } = Array.Empty<EwsPointDto>();
    }
}
