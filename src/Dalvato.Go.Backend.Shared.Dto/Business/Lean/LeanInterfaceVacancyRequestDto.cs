using System.Collections.Generic;

using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean
{
    /// <summary>
    ///     DTO for serializing a request for a specified RS-485 port vacancy.
    /// </summary>
    public class LeanInterfaceVacancyRequestDto
    {
        /// <summary>
        ///     Gets or sets the protocol.
        /// </summary>
        [JsonProperty(PropertyName = "protocol")]
        public string Protocol { get; set; }

        /// <summary>
        ///     Gets or sets the address ranges.
        /// </summary>
        [JsonProperty(PropertyName = "ranges")]
        public List<LeanVacancyRequestAddressRangeDto> Ranges { get; set; }
    }
}
