/*
 * Issues and redeems refresh tokens as random GUID strings. Each token maps to its ticket in a
 * static in-memory dictionary that all instances share. A token is removed when it is redeemed, so
 * each one works only once, and the whole store is lost when the process ends.
 */
using System;
using System.Collections.Concurrent;
using System.Security.Claims;
using System.Threading.Tasks;
using Dalvato.Go.Common.Users;
using Dalvato.Go.Common.Web;
using Dalvato.Go.Constants;
using Microsoft.Owin.Security;
using Microsoft.Owin.Security.Infrastructure;

namespace Dalvato.Go.Backend.Api
{
    public class SimpleRefreshTokenProvider : IAuthenticationTokenProvider
    {
        #region Fields

        private static readonly ConcurrentDictionary<string, AuthenticationTicket> RefreshTokens = new ConcurrentDictionary<string, AuthenticationTicket>();

        #endregion

        #region Public Methods and Operators

        public void Create(AuthenticationTokenCreateContext context)
        {
        }

        public async Task CreateAsync(AuthenticationTokenCreateContext context)
        {
            string guid = Guid.NewGuid().ToString();

            // The ticket's properties are copied and given their own expiry of
            // REFRESH_TOKEN_EXPIRATION from now, while the original IssuedUtc is kept.
            AuthenticationProperties properties = new AuthenticationProperties(context.Ticket.Properties.Dictionary)
            {
                IssuedUtc = context.Ticket.Properties.IssuedUtc,
                ExpiresUtc = DateTime.UtcNow + SupervisorConstants.REFRESH_TOKEN_EXPIRATION
            };

            AuthenticationTicket tickeAccessToken = new AuthenticationTicket(context.Ticket.Identity, properties);

            RefreshTokens.TryAdd(guid, tickeAccessToken);

            context.SetToken(guid);
        }

        /// <summary>
        /// A refresh token for a session that the web pages' own login signed in: the refresh grant gives its access
        /// tokens while that session is valid, so the pages' Web API calls act for the same session and user.
        /// </summary>
        public static string CreateForSession(SessionCore session)
        {
            // The Name and Sid claims match those the password grant sets, so GrantRefreshToken
            // can find this session by its Sid.
            ClaimsIdentity identity = new ClaimsIdentity("Bearer");
            identity.AddClaim(new Claim(ClaimTypes.Name, session.LinkedUser.Name));
            identity.AddClaim(new Claim(ClaimTypes.Sid, session.SessionId));

            string guid = Guid.NewGuid().ToString();
            RefreshTokens.TryAdd(guid, new AuthenticationTicket(identity, new AuthenticationProperties { ExpiresUtc = DateTime.UtcNow + SupervisorConstants.REFRESH_TOKEN_EXPIRATION }));
            return guid;
        }

        public void Receive(AuthenticationTokenReceiveContext context)
        {
        }

        public async Task ReceiveAsync(AuthenticationTokenReceiveContext context)
        {
            // One time acceptance of refresh token
            if (RefreshTokens.TryRemove(context.Token, out AuthenticationTicket ticket))
            {
                context.SetTicket(ticket);
            }
        }

        #endregion
    }
}
