using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean
{
    /// <summary>
    ///     Common class for LEAN API requests to /setResourcesValues and /setParametersValues.
    /// </summary>
    /// <typeparam name="T">The type of request payload.</typeparam>
    public class LeanRequest<T>
    {
        /// <summary>
        ///     Gets or sets the request data.
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        public T Data { get; set; }
    }
}
