/*
 * Sends authenticated GET and POST calls to the back-end through ApiClient and returns each
 * outcome as a Result that holds either the response data or an exception, so callers get errors
 * as values rather than as thrown exceptions. A bearer token is fetched lazily through
 * TokenManager and cached in a static field shared by all threads, and both reading and clearing
 * it take the same lock. When the back-end answers 401, the cached token is dropped so that the
 * next call fetches a new one; the failing call itself is not retried.
 */
using Dalvato.Go.Backend.Shared;
using Dalvato.Go.Backend.Shared.Dto.Auth;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Ews.Helpers;
using Dalvato.Go.Ews.Helpers;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Net;

namespace Dalvato.Go.Ews.Services
{
    public static class BackEndServices
    {
        #region Inner classes

        /// <summary>
        /// Marks a 403 reply. Because the type is private, code outside this class can only treat
        /// it as a plain Exception.
        /// </summary>
        private class ForbiddenAccessException : Exception { }

        #endregion

        #region Fields

        /// <summary>
        /// Cached back-end token shared by every caller. Null means no token is held, and the next
        /// read of Token fetches one.
        /// </summary>
        static Token token = null;
        static readonly Object TokenLock = new object();

        #endregion

        #region Properties

        // ReSharper disable once InconsistentlySynchronizedField
        static Token Token
        {
            get
            {
                // The lock makes concurrent first callers wait for a single fetch instead of each
                // requesting its own token.
                lock (TokenLock)
                {
                    if (token != null)
                    {
                        return token;
                    }

                    // Reached only when the cache is empty. The arguments are passed as they
                    // stand.
                    var tokenResponse = TokenManager.GetToken("EWS Service", string.Empty, string.Empty);

                    // check unsuccessful response
                    if (tokenResponse?.Content == null || !tokenResponse.IsSuccessful)
                    {
                        // A failed fetch leaves token null, so the next read tries again. Inside
                        // the request methods, this exception is caught and returned as the error.
                        throw new UnauthorizedAccessException("Auth error");
                    }

                    // response is OK 
                    token = JsonConvert.DeserializeObject<Token>(tokenResponse.Content);
                    return token;
                }
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Builds the request with the bearer header, the optional query-string object and the
        /// extra parts, and times the call. It then maps the status: 401 clears the token, 403
        /// gives ForbiddenAccessException, any other failure gives an exception, and success gives
        /// Data.
        /// </summary>
        public static Result<T, Exception> BackEndGetRequest<T>(string controller, string action,
            object queryStringData = null, params string[] extras)
        {
            try
            {
                var stopwatch = ApiClient.InitStats();

                var request = ApiClient.BuildRestRequest(BuildRequestHeaders(Token.AccessToken), controller, action, queryStringData,
                    extras);

                var restResponse = ApiClient.Get<T>(request, 0);
                // Stats are collected before the status checks, so failed calls are recorded too.
                ApiClient.CollectStats(stopwatch, request, restResponse);

                if (restResponse.StatusCode == HttpStatusCode.Unauthorized)
                {
                    // Clearing the token makes the next call re-authenticate, but this call still
                    // returns an error without retrying.
                    InvalidateToken();
                    return new UnauthorizedAccessException();
                }

                if(restResponse.StatusCode == HttpStatusCode.Forbidden)
                {
                    return new ForbiddenAccessException();
                }

                // Any other unsuccessful status, including 5xx, or a transport failure is returned
                // as an error.
                if (!restResponse.IsSuccessful)
                {
                    // ErrorException carries transport failures. When it is null, as for a plain
                    // HTTP error reply, a generic exception naming the status is built instead.
                    return restResponse.ErrorException ?? new Exception($"Request failed with status {restResponse.StatusCode}");
                }

                return restResponse.Data;

            }
            catch (Exception e)
            {
                // Catches token fetch failures and anything thrown while building or sending the
                // request, so nothing escapes as a throw.
                return e;
            }
        }

        /// <summary>
        /// Follows the same flow and status mapping as BackEndGetRequest, but sends data as the
        /// request body and passes no query-string object.
        /// </summary>
        public static Result<TResponse, Exception> BackEndPostRequest<TRequest, TResponse>(string controller,
            string action,
            TRequest data, params string[] extras)
        {
            try
            {
                var stopwatch = ApiClient.InitStats();

                var request = ApiClient.BuildRestRequest(BuildRequestHeaders(Token.AccessToken), controller, action, null,
                    extras);

                var restResponse = ApiClient.Post<TRequest, TResponse>(data, request, 0);
                ApiClient.CollectStats(stopwatch, request, restResponse);

                switch (restResponse.StatusCode)
                {
                    case HttpStatusCode.Unauthorized:
                        InvalidateToken();
                        return new UnauthorizedAccessException();
                    case HttpStatusCode.Forbidden:
                        return new ForbiddenAccessException();
                    default:
                        if (!restResponse.IsSuccessful)
                        {
                            return restResponse.ErrorException ?? new Exception($"Request failed with status {restResponse.StatusCode}");
                        }

                        return restResponse.Data;
                }
            }
            catch (Exception e)
            {
                return e;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Produces the single Authorization header in Bearer form that both request methods pass
        /// to ApiClient.BuildRestRequest.
        /// </summary>
        static List<KeyValuePair<string, string>> BuildRequestHeaders(string jwtToken)
        {
            var headers = new List<KeyValuePair<string, string>>() { new KeyValuePair<string, string>("Authorization", $"Bearer {jwtToken}") };
            return headers;
        }

        // ReSharper disable once InconsistentlySynchronizedField
        static void InvalidateToken()
        {
            // Takes the same lock as the Token getter, so a clear happens wholly before or after a
            // fetch in progress, never during it.
            lock (TokenLock)
            {
                token = null;
            }
        }

        #endregion
    }
}
