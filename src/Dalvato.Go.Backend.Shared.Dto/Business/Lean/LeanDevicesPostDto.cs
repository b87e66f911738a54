using System;
using System.Collections.Generic;
using System.ComponentModel;

using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean
{
    /// <summary>
    ///     The body of a request to POST /devices.
    /// </summary>
    public class LeanDevicesPostDto
    {
        /// <summary>
        ///     Gets or sets the template identifier.
        /// </summary>
        [JsonProperty(PropertyName = "templateId")]
        public Guid TemplateId { get; set; }

        /// <summary>
        ///     Gets or sets the interface identifier.
        /// </summary>
        [JsonProperty(PropertyName = "interfaceId")]
        public string InterfaceId { get; set; }

        /// <summary>
        ///     Gets or sets the address ranges.
        /// </summary>
        [JsonProperty(PropertyName = "ranges")]
        public List<LeanVacancyRequestAddressRangeDto> Ranges { get; set; }

        /// <summary>
        ///     The default value for the baud rate.
        /// </summary>
        public const int DefaultBaudRate = 19200;

        /// <summary>
        ///     The default value for the transmission setting.
        /// </summary>
        public const string DefaultTransmission = "8E1";

        /// <summary>
        ///     The default value for the "protocol" setting.
        /// </summary>
        public const string DefaultProtocol = "Modbus";

        /// <summary>
        ///     Gets or sets the protocol.
        /// </summary>
        [JsonProperty(PropertyName = "protocol", DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(DefaultProtocol)]
        public string Protocol { get; set; }

        /// <summary>
        ///     Gets or sets the baud rate.
        /// </summary>
        [JsonProperty(PropertyName = "baudRate", DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(DefaultBaudRate)]
        public int BaudRate { get; set; }

        /// <summary>
        ///     Gets or sets the transmission setting.
        /// </summary>
        [JsonProperty(PropertyName = "transmission", DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(DefaultTransmission)]
        public string Transmission { get; set; }
    }
}
