using System;

using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean
{
    /// <summary>
    ///     DTO for serializing one object in response to GET /templates.
    /// </summary>
    public class LeanDeviceTemplateDto
    {
        /// <summary>
        ///     Gets or sets the identifier.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public Guid Id { get; set; }

        /// <summary>
        ///     Gets or sets the name.
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        ///     Gets or sets the protocol.
        /// </summary>
        [JsonProperty(PropertyName = "protocol")]
        public string Protocol { get; set; }

        /// <summary>
        ///     Gets or sets the baud rate.
        /// </summary>
        [JsonProperty(PropertyName = "baudRate")]
        public int BaudRate { get; set; }

        /// <summary>
        ///     Gets or sets the transmission setting.
        /// </summary>
        [JsonProperty(PropertyName = "transmission")]
        public string Transmission { get; set; }
    }
}
