using System.Collections.Generic;

using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean
{
    /// <summary>
    ///     DTO for serializing the body of a LEAN API request for changing one point's order.
    /// </summary>
    public class LeanPointOrderDto
    {
        /// <summary>
        ///     Gets or sets the point identifiers to reorder.
        /// </summary>
        [JsonProperty(PropertyName = "ids", DefaultValueHandling = DefaultValueHandling.Populate)]
        public List<string> ResourceIds { get; set; }

        /// <summary>
        ///     Gets or sets the new position.
        /// </summary>
        [JsonProperty(PropertyName = "position")]
        public int Position { get; set; }
    }
}
