using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean
{
    /// <summary>
    ///     Response DTO for simple LEAN responses.
    /// </summary>
    public class LeanSimpleResponseDto
    {
        /// <summary>
        ///     Gets or sets the error token that identifies the problem, if any.
        /// </summary>
        [JsonProperty(PropertyName = "error")]
        public string Error { get; set; }

        /// <summary>
        ///     Gets or sets the flag indicating if the request succeeded or failed.
        /// </summary>
        [JsonProperty(PropertyName = "ok", DefaultValueHandling = DefaultValueHandling.Populate)]
        public bool Ok { get; set; }

        /// <summary>
        ///     Create a DTO for a successful outcome.
        /// </summary>
        /// <returns>The response to use.</returns>
        public static LeanSimpleResponseDto Good()
        {
            // Error is left null here, so a successful reply carries no error token; "ok" is
            // filled with false when missing on read.
            return new LeanSimpleResponseDto()
            {
                Ok = true
            };
        }

        /// <summary>
        ///     Create a DTO for the error.
        /// </summary>
        /// <param name="error">The error token.</param>
        /// <returns>The error to use.</returns>
        public static LeanSimpleResponseDto Bad(string error)
        {
            // Ok is set explicitly to false so the reply states the failure even though false is
            // also the default, and the caller supplies the token.
            return new LeanSimpleResponseDto()
            {
                Ok = false,
                Error = error
            };
        }
    }
}
