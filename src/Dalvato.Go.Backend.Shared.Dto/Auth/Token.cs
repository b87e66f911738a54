/*
 * Holds a token response read with Newtonsoft.Json. Each JsonProperty attribute ties a property to
 * its snake_case JSON key, so renaming a C# property leaves the wire format unchanged.
 */
using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Auth
{
    /// <summary>
    /// Json web token
    /// </summary>
    public class Token
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }
        [JsonProperty("token_type")]
        public string TokenType { get; set; }
        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }
        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }
        [JsonProperty("error")]
        public string Error { get; set; }
    }
}
