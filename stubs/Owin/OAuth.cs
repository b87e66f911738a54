// Stand-in for Microsoft.Owin.Security.OAuth: the token endpoint (password and refresh_token grants)
// runs through the program's own OAuthAuthorizationServerProvider and refresh-token provider; the
// access tokens it issues are kept in this process (as the machine key keeps them for the real one)
// and the bearer check finds their tickets again until they expire.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Owin;
using Microsoft.Owin.Security;
using Microsoft.Owin.Security.Infrastructure;
using Microsoft.Owin.Security.OAuth;
using Newtonsoft.Json;

namespace Microsoft.Owin.Security.OAuth
{
    public class OAuthAuthorizationServerOptions
    {
        public string AuthenticationType { get; set; } = "Bearer";
        public bool AllowInsecureHttp { get; set; }
        public PathString TokenEndpointPath { get; set; }
        public OAuthAuthorizationServerProvider Provider { get; set; } = new OAuthAuthorizationServerProvider();
        public TimeSpan AccessTokenExpireTimeSpan { get; set; } = TimeSpan.FromMinutes(20);
        public IAuthenticationTokenProvider RefreshTokenProvider { get; set; }
    }

    public class OAuthBearerAuthenticationOptions
    {
        public string AuthenticationType { get; set; } = "Bearer";
        public OAuthBearerAuthenticationProvider Provider { get; set; }
    }

    public class OAuthBearerAuthenticationProvider
    {
    }

    /// <summary>The provider's hooks; by default a client is not validated and no grant is given.</summary>
    public class OAuthAuthorizationServerProvider
    {
        public virtual Task ValidateClientAuthentication(OAuthValidateClientAuthenticationContext context) => Task.CompletedTask;

        public virtual Task GrantResourceOwnerCredentials(OAuthGrantResourceOwnerCredentialsContext context) => Task.CompletedTask;

        public virtual Task GrantRefreshToken(OAuthGrantRefreshTokenContext context)
        {
            context.Validated(context.Ticket);
            return Task.CompletedTask;
        }

        public virtual Task TokenEndpoint(OAuthTokenEndpointContext context) => Task.CompletedTask;
    }

    public abstract class BaseValidatingContext
    {
        protected BaseValidatingContext(OAuthAuthorizationServerOptions options)
        {
            Options = options;
        }

        public OAuthAuthorizationServerOptions Options { get; }
        public bool IsValidated { get; private set; }
        public bool HasError { get; private set; }
        public string Error { get; private set; }
        public string ErrorDescription { get; private set; }

        public bool Validated()
        {
            IsValidated = true;
            HasError = false;
            return true;
        }

        public void Rejected()
        {
            IsValidated = false;
            HasError = false;
        }

        public void SetError(string error, string errorDescription)
        {
            Rejected();
            Error = error;
            ErrorDescription = errorDescription;
            HasError = true;
        }
    }

    public abstract class BaseValidatingTicketContext : BaseValidatingContext
    {
        protected BaseValidatingTicketContext(OAuthAuthorizationServerOptions options, AuthenticationTicket ticket) : base(options)
        {
            Ticket = ticket;
        }

        public AuthenticationTicket Ticket { get; private set; }

        public bool Validated(AuthenticationTicket ticket)
        {
            Ticket = ticket;
            return Validated();
        }
    }

    public class OAuthValidateClientAuthenticationContext : BaseValidatingContext
    {
        internal OAuthValidateClientAuthenticationContext(OAuthAuthorizationServerOptions options, string clientId) : base(options)
        {
            ClientId = clientId;
        }

        public string ClientId { get; }
    }

    public class OAuthGrantResourceOwnerCredentialsContext : BaseValidatingTicketContext
    {
        internal OAuthGrantResourceOwnerCredentialsContext(OwinContext context, OAuthAuthorizationServerOptions options, string clientId, string userName, string password)
            : base(options, null)
        {
            Request = context.Request;
            Response = context.Response;
            ClientId = clientId;
            UserName = userName;
            Password = password;
        }

        public IOwinRequest Request { get; }
        public IOwinResponse Response { get; }
        public string ClientId { get; }
        public string UserName { get; }
        public string Password { get; }
    }

    public class OAuthGrantRefreshTokenContext : BaseValidatingTicketContext
    {
        internal OAuthGrantRefreshTokenContext(OAuthAuthorizationServerOptions options, AuthenticationTicket ticket, string clientId)
            : base(options, ticket)
        {
            ClientId = clientId;
        }

        public string ClientId { get; }
    }

    public class OAuthTokenEndpointContext
    {
        internal OAuthTokenEndpointContext(OAuthAuthorizationServerOptions options, AuthenticationTicket ticket)
        {
            Options = options;
            Identity = ticket.Identity;
            Properties = ticket.Properties;
        }

        public OAuthAuthorizationServerOptions Options { get; }
        public System.Security.Claims.ClaimsIdentity Identity { get; }
        public AuthenticationProperties Properties { get; }
        public IDictionary<string, object> AdditionalResponseParameters { get; } = new Dictionary<string, object>(StringComparer.Ordinal);
    }

    /// <summary>The access tokens issued in this process, each with a copy of its ticket.</summary>
    internal static class AccessTokens
    {
        private static readonly ConcurrentDictionary<string, AuthenticationTicket> Tickets = new ConcurrentDictionary<string, AuthenticationTicket>();

        internal static string Issue(AuthenticationTicket ticket)
        {
            foreach (var expired in Tickets.Where(pair => IsExpired(pair.Value)).ToList())
                Tickets.TryRemove(expired.Key, out _);

            var bytes = new byte[32];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(bytes);
            string token = Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            var copy = new AuthenticationTicket(ticket.Identity.Clone(), new AuthenticationProperties(new Dictionary<string, string>(ticket.Properties.Dictionary)));
            Tickets[token] = copy;
            return token;
        }

        internal static AuthenticationTicket Find(string token)
        {
            return token != null && Tickets.TryGetValue(token, out AuthenticationTicket ticket) && !IsExpired(ticket) ? ticket : null;
        }

        internal static bool IsExpired(AuthenticationTicket ticket)
        {
            return ticket.Properties.ExpiresUtc.HasValue && ticket.Properties.ExpiresUtc.Value < DateTimeOffset.UtcNow;
        }
    }

    internal static class TokenEndpoint
    {
        internal static async Task Invoke(OwinContext context, OAuthAuthorizationServerOptions options)
        {
            IFormCollection form = await context.Request.ReadFormAsync().ConfigureAwait(false);
            string clientId = form["client_id"];
            OAuthAuthorizationServerProvider provider = options.Provider;

            var clientContext = new OAuthValidateClientAuthenticationContext(options, clientId);
            await provider.ValidateClientAuthentication(clientContext).ConfigureAwait(false);
            if (!clientContext.IsValidated)
            {
                WriteError(context, clientContext.Error ?? "invalid_client", clientContext.ErrorDescription);
                return;
            }

            BaseValidatingTicketContext grant;
            switch (form["grant_type"])
            {
                case "password":
                    grant = new OAuthGrantResourceOwnerCredentialsContext(context, options, clientId, form["username"], form["password"]);
                    await provider.GrantResourceOwnerCredentials((OAuthGrantResourceOwnerCredentialsContext)grant).ConfigureAwait(false);
                    break;
                case "refresh_token":
                    var receive = new AuthenticationTokenReceiveContext(form["refresh_token"]);
                    if (options.RefreshTokenProvider != null)
                        await options.RefreshTokenProvider.ReceiveAsync(receive).ConfigureAwait(false);
                    if (receive.Ticket == null || AccessTokens.IsExpired(receive.Ticket))
                    {
                        WriteError(context, "invalid_grant", null);
                        return;
                    }
                    grant = new OAuthGrantRefreshTokenContext(options, receive.Ticket, clientId);
                    await provider.GrantRefreshToken((OAuthGrantRefreshTokenContext)grant).ConfigureAwait(false);
                    break;
                default:
                    WriteError(context, "unsupported_grant_type", null);
                    return;
            }

            if (!grant.IsValidated || grant.Ticket == null)
            {
                WriteError(context, grant.Error ?? "invalid_grant", grant.ErrorDescription);
                return;
            }

            AuthenticationTicket ticket = grant.Ticket;
            DateTimeOffset now = DateTimeOffset.UtcNow;
            ticket.Properties.IssuedUtc = now;
            ticket.Properties.ExpiresUtc = now + options.AccessTokenExpireTimeSpan;

            var endpointContext = new OAuthTokenEndpointContext(options, ticket);
            await provider.TokenEndpoint(endpointContext).ConfigureAwait(false);

            var body = new Dictionary<string, object>
            {
                ["access_token"] = AccessTokens.Issue(ticket),
                ["token_type"] = "bearer",
                ["expires_in"] = (long)options.AccessTokenExpireTimeSpan.TotalSeconds
            };
            if (options.RefreshTokenProvider != null)
            {
                var create = new AuthenticationTokenCreateContext(ticket);
                await options.RefreshTokenProvider.CreateAsync(create).ConfigureAwait(false);
                if (!string.IsNullOrEmpty(create.Token))
                    body["refresh_token"] = create.Token;
            }
            foreach (var parameter in endpointContext.AdditionalResponseParameters)
                body[parameter.Key] = parameter.Value;

            Write(context, 200, body);
        }

        private static void WriteError(OwinContext context, string error, string description)
        {
            var body = new Dictionary<string, object> { ["error"] = error };
            if (!string.IsNullOrEmpty(description))
                body["error_description"] = description;
            Write(context, 400, body);
        }

        private static void Write(OwinContext context, int status, Dictionary<string, object> body)
        {
            var response = context.Response.Inner;
            byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
            response.StatusCode = status;
            response.ContentType = "application/json;charset=UTF-8";
            response.AddHeader("Cache-Control", "no-cache");
            response.AddHeader("Pragma", "no-cache");
            response.AddHeader("Expires", "-1");
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}

namespace Owin
{
    public static class OAuthAuthorizationServerExtensions
    {
        /// <summary>Serves the token endpoint (POST to TokenEndpointPath); other requests go on.</summary>
        public static IAppBuilder UseOAuthAuthorizationServer(this IAppBuilder app, OAuthAuthorizationServerOptions options)
        {
            return app.Use(new Func<AppFunc, AppFunc>(next => context =>
            {
                bool isEndpoint = string.Equals(context.Request.Path.Value, options.TokenEndpointPath.Value, StringComparison.OrdinalIgnoreCase) &&
                                  context.Request.Method == "POST" &&
                                  (options.AllowInsecureHttp || context.Request.Inner.IsSecureConnection);
                return isEndpoint ? TokenEndpoint.Invoke(context, options) : next(context);
            }));
        }
    }

    public static class OAuthBearerAuthenticationExtensions
    {
        /// <summary>Finds the ticket of an "Authorization: Bearer" token that this process issued and that is still valid.</summary>
        public static IAppBuilder UseOAuthBearerAuthentication(this IAppBuilder app, OAuthBearerAuthenticationOptions options)
        {
            return app.Use(new Func<AppFunc, AppFunc>(next => context =>
            {
                string authorization = context.Request.Authorization;
                if (authorization != null && authorization.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
                {
                    AuthenticationTicket ticket = AccessTokens.Find(authorization.Substring(7).Trim());
                    if (ticket != null)
                        context.Tickets[options.AuthenticationType] = ticket;
                }
                return next(context);
            }));
        }
    }
}
