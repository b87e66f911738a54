using System.Collections.Generic;

using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean
{
    /// <summary>
    ///     DTO for serializing a RS-485 port vacancy.
    /// </summary>
    public class LeanInterfaceVacancyResponseDto
    {
        /// <summary>
        ///     Gets or sets the address range states.
        /// </summary>
        [JsonProperty(PropertyName = "ranges")]
        public List<LeanAddressRangeStateDto> Ranges { get; set; }

        /// <summary>
        ///     Gets or sets the address vacancy states.
        /// </summary>
        [JsonProperty(PropertyName = "addresses")]
        public List<LeanAddressVacancyStateDto> Addresses { get; set; }
    }
}
