/*
 * Carries a password-reset request whose expiration travels in JSON as Unix seconds and is offered
 * to code as a UTC DateTime, which JsonIgnore keeps out of the serialised form.
 */
using System;
using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Api.Controllers.Users
{
    public class ResetPasswordDto
    {
        public string oldPassword { get; set; }
        public string newPassword { get; set; }
        public string confirmPassword { get; set; }
        public long? passwordExpiration { get; set; }

        [JsonIgnore]
        public DateTime? PasswordExpirationUtcDateTime
        {
            get => passwordExpiration.HasValue
                ? (DateTime?)DateTimeOffset.FromUnixTimeSeconds(passwordExpiration.Value).UtcDateTime
                : null;
            // DateTimeOffset reads a non-UTC DateTime as local time, and ToUnixTimeSeconds drops
            // any sub-second part.
            set => passwordExpiration = value.HasValue
                ? new DateTimeOffset(value.Value).ToUnixTimeSeconds()
                : (long?)null;
        }
    }
}
