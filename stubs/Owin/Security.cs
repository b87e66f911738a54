// Stand-in for Microsoft.Owin.Security: the ticket (identity and its properties) that the token
// endpoint issues and the bearer check finds again, and the refresh-token provider's contexts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Claims;
using System.Threading.Tasks;

namespace Microsoft.Owin.Security
{
    public class AuthenticationProperties
    {
        private const string IssuedKey = ".issued";
        private const string ExpiresKey = ".expires";

        public AuthenticationProperties() : this(null)
        {
        }

        public AuthenticationProperties(IDictionary<string, string> dictionary)
        {
            Dictionary = dictionary ?? new Dictionary<string, string>(StringComparer.Ordinal);
        }

        public IDictionary<string, string> Dictionary { get; }

        public DateTimeOffset? IssuedUtc
        {
            get => Get(IssuedKey);
            set => Set(IssuedKey, value);
        }

        public DateTimeOffset? ExpiresUtc
        {
            get => Get(ExpiresKey);
            set => Set(ExpiresKey, value);
        }

        private DateTimeOffset? Get(string key)
        {
            return Dictionary.TryGetValue(key, out string text) &&
                   DateTimeOffset.TryParseExact(text, "r", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out DateTimeOffset value)
                ? value
                : (DateTimeOffset?)null;
        }

        private void Set(string key, DateTimeOffset? value)
        {
            if (value.HasValue)
                Dictionary[key] = value.Value.ToString("r", CultureInfo.InvariantCulture);
            else
                Dictionary.Remove(key);
        }
    }

    public class AuthenticationTicket
    {
        public AuthenticationTicket(ClaimsIdentity identity, AuthenticationProperties properties)
        {
            Identity = identity;
            Properties = properties ?? new AuthenticationProperties();
        }

        public ClaimsIdentity Identity { get; }

        public AuthenticationProperties Properties { get; }
    }
}

namespace Microsoft.Owin.Security.Infrastructure
{
    public interface IAuthenticationTokenProvider
    {
        void Create(AuthenticationTokenCreateContext context);
        Task CreateAsync(AuthenticationTokenCreateContext context);
        void Receive(AuthenticationTokenReceiveContext context);
        Task ReceiveAsync(AuthenticationTokenReceiveContext context);
    }

    public class AuthenticationTokenCreateContext
    {
        internal AuthenticationTokenCreateContext(AuthenticationTicket ticket)
        {
            Ticket = ticket;
        }

        public AuthenticationTicket Ticket { get; }

        public string Token { get; private set; }

        public void SetToken(string tokenValue) => Token = tokenValue;
    }

    public class AuthenticationTokenReceiveContext
    {
        internal AuthenticationTokenReceiveContext(string token)
        {
            Token = token;
        }

        public string Token { get; }

        public AuthenticationTicket Ticket { get; private set; }

        public void SetTicket(AuthenticationTicket ticket) => Ticket = ticket;
    }
}
