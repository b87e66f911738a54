/*
 * Serves the OAuth token endpoint for the API. A password grant logs the user into a brand-new
 * ApiSession and issues a ticket whose Sid claim holds that session's id. A refresh grant reissues
 * the ticket only while the session named by that Sid is still valid. Every token response also
 * gets extra fields with creation and expiry times.
 */
using System;
using System.Security.Claims;
using System.Threading.Tasks;
using Dalvato.Go.Common.Users;
using Dalvato.Go.Common.Web;
using Dalvato.Go.Constants;
using Microsoft.Owin.Security;
using Microsoft.Owin.Security.OAuth;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Backend.Api
{

    public class AuthorizationServerProvider : OAuthAuthorizationServerProvider
    {
        public override async Task GrantRefreshToken(OAuthGrantRefreshTokenContext context)
        {
            // The Sid claim comes from the password grant below or from
            // SimpleRefreshTokenProvider.CreateForSession. It ties the whole chain of refreshed
            // tokens to one server session.
            string sessionId = context.Ticket.Identity.FindFirst(ClaimTypes.Sid).Value;

            SessionCore session = Sessioneer.Instance.GetSession<SessionCore>(sessionId);

            // The refresh is rejected when no session has that id or when its state is anything
            // other than Valid. So logging out or expiring the session ends refreshing for all of
            // its tokens.
            if (session?.State == SessionState.Valid)
            {
                // An existing session is still valid,
                // Issue a new token.
                AuthenticationTicket ticket = new AuthenticationTicket(new ClaimsIdentity(context.Ticket.Identity), context.Ticket.Properties);
                context.Validated(ticket);
            }
            else
            {
                context.Rejected();
            }
        }
        public override async Task GrantResourceOwnerCredentials(OAuthGrantResourceOwnerCredentialsContext context)
        {
            // Prevent remote users from logging in with account that can't be accessed from remote.
            if (!IsLocal(context.Request) &&
                ReservedUserNames.IsLocalOnly(context.UserName))
            {
                // The error code is the enum's numeric value as text, so clients can tell this
                // refusal apart from a bad password.
                context.SetError($"{(int)AuthenticationResults.IpAddressMismatch}", $"Cannot log in with user '{context.UserName}' from outside the machine.");
                return;
            }

            try
            {
                UserCore user;
                AuthenticationResults authenticationResult = AuthenticateUserInNewSession(
                    context.UserName, 
                    context.Password, 
                    false,
                    SupervisorConstants.USER_CORE_SESSION_SLIDING_EXPIRATION, 
                    out user);

                if (authenticationResult == AuthenticationResults.Success)
                {
                    ClaimsIdentity identity = new ClaimsIdentity(context.Options.AuthenticationType);
                    identity.AddClaim(new Claim(ClaimTypes.Name, context.UserName));
                   

                    try
                    {
                        // Sniff the culture code that might be provided by calling client.
                        var formData = await context.Request.ReadFormAsync();
                        string cultureCode = formData["culture"];
                        if (!string.IsNullOrWhiteSpace(cultureCode))
                        {
                            identity.AddClaim(new Claim("culture", cultureCode));
                            SetCultureCookie(cultureCode, context);
                        }
                    }
                    catch (Exception)
                    {
                        identity.AddClaim(new Claim("culture", "en-GB"));
                       
                    }

                    AuthenticationProperties properties = new AuthenticationProperties();
                    // After a successful login, LinkedSession is the new ApiSession.
                    // GrantRefreshToken later looks up this id to decide whether refreshing is
                    // allowed.
                    identity.AddClaim(new Claim(ClaimTypes.Sid, user.LinkedSession.SessionId));
                   

                        AuthenticationTicket ticket = new AuthenticationTicket(identity, properties);
                    context.Validated(ticket);
                }
                else
                {
                    // Other login results are returned with the enum's number as the error and its
                    // name as the description.
                    context.SetError($"{(int)authenticationResult}", authenticationResult.ToString());
                }
            }
            catch (Exception exception)
            {
                // Any exception during login, form reading or ticket building is reported as
                // InternalError, carrying the exception message.
                context.SetError($"{(int)AuthenticationResults.InternalError}", exception.Message);
            }
        }

        /// <summary>
        /// Adds six fields to each token response: creation time, access-token expiry and
        /// refresh-token expiry, each in local and UTC form. The expiries are computed here from
        /// the same constants the server options and the refresh provider use; they are not read
        /// from the issued tickets.
        /// </summary>
        public override Task TokenEndpoint(OAuthTokenEndpointContext context)
        {
            // The format has no zone marker, so a _loc value and its _utc value differ only in the
            // field name.
            const string dateTimeFormat = "yyyy MM dd HH:mm:ss";

            context.AdditionalResponseParameters.Add("tgo_token_created_time_loc", DateTime.Now.ToString(dateTimeFormat));
            context.AdditionalResponseParameters.Add("tgo_token_created_time_utc", DateTime.UtcNow.ToString(dateTimeFormat));

            context.AdditionalResponseParameters.Add("tgo_token_expires_time_loc", (DateTime.Now+SupervisorConstants.TOKEN_EXPIRATION).ToString(dateTimeFormat));
            context.AdditionalResponseParameters.Add("tgo_token_expires_time_utc", (DateTime.UtcNow + SupervisorConstants.TOKEN_EXPIRATION).ToString(dateTimeFormat));

            context.AdditionalResponseParameters.Add("tgo_refresh_token_exp_time_loc", (DateTime.Now + SupervisorConstants.REFRESH_TOKEN_EXPIRATION).ToString(dateTimeFormat));
            context.AdditionalResponseParameters.Add("tgo_refresh_token_exp_time_utc", (DateTime.UtcNow + SupervisorConstants.REFRESH_TOKEN_EXPIRATION).ToString(dateTimeFormat));

            return Task.FromResult<object>(null);
        }

        public override async Task ValidateClientAuthentication(OAuthValidateClientAuthenticationContext context)
        {
            context.Validated();
        }

        /// <summary>
        /// The loop repeats while the result carries the UserIsAlreadyLoggedIn flag. Each time, the
        /// user is forced out of the other session and the same new session tries again. Results
        /// are flags, so the test masks that one bit instead of comparing for equality.
        /// </summary>
        private static AuthenticationResults AuthenticateUserInNewSession(string userName, string password, bool isPasswordEncrypted, TimeSpan sessionCoreSlidingExpirationTimeout, out UserCore userCore)
        {
            // Always create a new WebApiSession.
            ApiSession newApiSession = new ApiSession(Guid.NewGuid().ToString(), sessionCoreSlidingExpirationTimeout);

            AuthenticationResults result;
            do
            {
                result = Sessioneer.Instance.AuthenticateSession(userName, password, newApiSession, isPasswordEncrypted, out userCore);

                if (userCore != null && ((result & AuthenticationResults.UserIsAlreadyLoggedIn) == AuthenticationResults.UserIsAlreadyLoggedIn))
                {
                    // Previous session is still active.
                    // Force logout, which means attempt to force timeout of existing session.
                    userCore.ForceLogout(userCore);
                }
            } while ((result & AuthenticationResults.UserIsAlreadyLoggedIn) == AuthenticationResults.UserIsAlreadyLoggedIn);

            return result;
        }

        private bool IsLocal(Microsoft.Owin.IOwinRequest request)
        {
            string ip = request.RemoteIpAddress;
            return ip == "::1" || ip == "127.0.0.1" || ip == "localhost";
        }

        private void SetCultureCookie(string cultureCode, OAuthGrantResourceOwnerCredentialsContext context)
        {
            context.Response.Cookies.Append("culture-code", cultureCode);
        }
    }

}
