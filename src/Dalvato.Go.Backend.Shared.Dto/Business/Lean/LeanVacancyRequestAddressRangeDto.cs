using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean
{
    /// <summary>
    ///     DTO for serializing a "ranges" object for one of the endpoints supporting the available addresses.
    /// </summary>
    public class LeanVacancyRequestAddressRangeDto
    {
        /// <summary>
        ///     Gets or sets the first address of the range.
        /// </summary>
        [JsonProperty(PropertyName = "from", DefaultValueHandling = DefaultValueHandling.Populate)]
        public int From { get; set; }

        /// <summary>
        ///     Gets or sets the last address of the range.
        /// </summary>
        [JsonProperty(PropertyName = "to", DefaultValueHandling = DefaultValueHandling.Populate)]
        public int To { get; set; }
    }
}
