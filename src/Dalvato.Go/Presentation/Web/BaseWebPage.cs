/*
 * Serves as the base for pages that call the backend REST API through ApiClient, adding culture,
 * bearer-token and offline-network headers to each request. Most request methods run their call
 * inside RefreshingTokenRequest or RefreshingTokenRequestBase. On a 401 these use the session's
 * refresh token to get a new token, store it through SessionHelper and repeat the call once. Many
 * methods then pass the reply to BrowserPageRedirect_OnBackendResponseCheckFailed, which sends the
 * browser to login or to a message page. The typed Get and Post methods also record the returned
 * DTO in LastDto.
 */
using Dalvato.Go.Presentation.Web.Helpers;
using NLog;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Web;
using System.Web.Helpers;
using System.Web.UI;
using Dalvato.Go.Backend.Shared;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Auth;
using Dalvato.Go.Backend.Shared.Dto.Business.Lean;
using Dalvato.Go.Backend.Shared.Dto.Business.Parameters;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Trace;
using Newtonsoft.Json;
using Tracer = Dalvato.Go.Trace.Tracer;
using TraceLevel = Dalvato.Go.Trace.TraceLevel;

namespace Dalvato.Go.Presentation.Web
{
    public abstract class BaseWebPage : Page
    {
        private BaseDto _lastDto;

        private SessionHelper _sessionHelper;

        private WebHelper _webHelper;

        /// <summary>
        /// Access token picked by the latest BuildRequestHeaders call; PrintJwtToken reads it from
        /// here because it takes no arguments.
        /// </summary>
        private string _lastJwtToken;

        /// <summary>
        /// Called from OnLoad after base.OnLoad on every load, post-backs included.
        /// </summary>
        protected abstract void SetTitle();

        protected virtual WebPageNavigationInfo? GetNavigationInfo => null;

        public BaseDto? LastDto
        {
            get
            {
                return _lastDto;
            }
            // An earlier successful DTO is never replaced by an error DTO. Success then error
            // keeps the success; error then success stores the success. Null is always stored.
            private set
            {
                if (_lastDto != null && !_lastDto.IsError && value != null && value.IsError)
                {
                    return;
                }

                _lastDto = value;
            }
        }

        /// <summary>
        /// Pages that do not override this report -1 through GetBusinessFunctionId.
        /// </summary>
        protected virtual int BusinessFunctionId => -1;

        public int GetBusinessFunctionId()
        {
            return BusinessFunctionId;
        }

        internal string CultureCode => SessionHelper.CultureCode;

        /// <summary>
        /// Looked up again on each access from the session's culture code; an unknown code makes
        /// GetCultureInfo throw CultureNotFoundException.
        /// </summary>
        internal CultureInfo CultureInfo => CultureInfo.GetCultureInfo(CultureCode);

        /// <summary>
        /// Created lazily once per page instance from the page's Context and shared by every
        /// request and logging method below.
        /// </summary>
        protected SessionHelper SessionHelper => _sessionHelper ?? (_sessionHelper = new SessionHelper(base.Context));

        internal WebHelper WebHelper => _webHelper ?? (_webHelper = new WebHelper(base.Context));

        public void Log(string message, TraceLevel traceLevel = TraceLevel.Info, [CallerFilePath] string callerFilePath = null,
            [CallerMemberName] string callerMemberName = null)
        {
            // The session user and the caller's file and member, filled in by the compiler
            // attributes, go to the trace with the message.
            Tracer.Trace(traceLevel, message, SessionHelper.User, callerFilePath, callerMemberName);
        }

        public void Log(string message, Exception ex, [CallerFilePath] string callerFilePath = null,
            [CallerMemberName] string callerMemberName = null)
        {
            Tracer.Trace(message, ex, SessionHelper.User, callerFilePath, callerMemberName);
        }

        protected internal override void OnLoad(EventArgs e)
        {
            // Post-backs must carry a valid anti-forgery token. Validate throws otherwise, before
            // base.OnLoad, so the page's Load handlers do not run.
            if (base.IsPostBack)
            {
                AntiForgery.Validate();
            }

            base.OnLoad(e);
            SetTitle();
        }

        public RestResponse<UResp?> Get<UResp, TQueryStringParams>(TQueryStringParams queryStringData, string controller, string action = null,
            string param1 = null, string param2 = null, string param3 = null) where UResp : BaseDto
        {
            RestResponse<UResp> reply = RefreshingTokenRequest(() =>
            {
                // Headers are built inside the lambda, so a retry after a token refresh picks up
                // the newly stored access token.
                var sw = ApiClient.InitStats();
                var request = ApiClient.BuildRestRequest(BuildRequestHeaders(), controller, action, queryStringData, param1, param2, param3);
                var packet = ApiClient.Get<UResp>(request);
                ApiClient.CollectStats(sw, request, packet);
                return packet;
            });

            // The checks run before LastDto is set; a redirect there ends the response, so the
            // assignment is not reached.
            BrowserPageRedirect_OnBackendResponseCheckFailed(reply);

            LastDto = reply.Data;

            return reply;
        }

        /// <summary>
        /// A non-empty forceThisToken replaces the session token in the Authorization header, on
        /// the first attempt and on the retry alike.
        /// </summary>
        public RestResponse<UResp?> Get<UResp>(string controller, string action = null, string param1 = null, string param2 = null,
            string param3 = null, string? forceThisToken = null) where UResp : BaseDto
        {
            RestResponse<UResp> reply = RefreshingTokenRequest(() =>
            {
                var sw = ApiClient.InitStats();
                var request = ApiClient.BuildRestRequest(BuildRequestHeaders(forceThisToken), controller, action, null, param1, param2, param3);
                var packet = ApiClient.Get<UResp>(request);
                ApiClient.CollectStats(sw, request, packet);
                return packet;
            });

            BrowserPageRedirect_OnBackendResponseCheckFailed(reply);

            LastDto = reply.Data;

            return reply;
        }

        /// <summary>
        /// Skips the redirect checks and leaves LastDto untouched, so the caller must inspect
        /// StatusCode itself. The timeout, 500 by default, goes straight to ApiClient.Get.
        /// </summary>
        public RestResponse<UResp?> GetWithoutChecks<UResp>(string controller, string action, string param1 = null, string param2 = null,
            string param3 = null, int timeout = 500) where UResp : BaseDto
        {
            RestResponse<UResp> reply = RefreshingTokenRequest(() =>
            {
                var sw = ApiClient.InitStats();
                var request = ApiClient.BuildRestRequest(BuildRequestHeaders(), controller, action, null, param1, param2, param3);
                var packet = ApiClient.Get<UResp>(request, timeout);
                ApiClient.CollectStats(sw, request, packet);
                return packet;
            });

            return reply;
        }

        public RestResponse<Dto<UResp?>> Post<TReq, UResp>(TReq? data, string controller, string action = null,
            string param1 = null, string param2 = null, string param3 = null)
        {
            // Uses the default options from ApiClientOptions.GetDefault.
            return Post(ApiClientOptions<UResp>.GetDefault(), data, controller, action, param1, param2, param3);
        }

        public RestResponse<Dto<UResp?>> Post<TReq, UResp>(ApiClientOptions<UResp?> options, TReq? data, string controller,
            string action = null, string param1 = null, string param2 = null, string param3 = null)
        {
            // The stopwatch starts outside the retry lambda, so the stats for a retried call
            // include the time of the first attempt and the refresh.
            var sw = ApiClient.InitStats();
            // The request envelope carries the page culture and is built once, then reused
            // unchanged if the call is retried.
            var req = new DtoReq<TReq>
            {
                Data = data,
                Culture = CultureCode
            };

            var reply = RefreshingTokenRequest(() =>
            {
                var request = ApiClient.BuildPostRestRequest(BuildRequestHeaders(), controller, action, param1, param2, param3);
                // An unset Timeout is passed as 0.
                var packet = ApiClient.Post<DtoReq<TReq>, Dto<UResp?>>(req, request, options.Timeout.GetValueOrDefault());
                ApiClient.CollectStats(sw, request, packet);
                return packet;
            });

            // RestSharp reports StatusCode 0 when no HTTP response arrived. If the options supply
            // a fallback, the reply gets a fabricated Dto and the checks are skipped, so the user
            // is not signed out for a timeout.
            if (options.ResponseIfTimeout != null && reply.StatusCode == 0)
            {
                reply.Data = new Dto<UResp?>(options.ResponseIfTimeout());
            }
            else
            {
                BrowserPageRedirect_OnBackendResponseCheckFailed(reply);
            }

            LastDto = reply.Data;

            return reply;
        }

        /// <summary>
        /// In offline network mode the header carries the current offline network id, or 1 when
        /// none is set; otherwise it is an empty string.
        /// </summary>
        private List<KeyValuePair<string, string>> BuildRequestHeaders(string? forceThisToken = null)
        {
            int? offlineNetworkId = null;
            if (SessionHelper.IsInOfflineNetworkMode)
            {
                offlineNetworkId = SessionHelper.CurrentOfflineNetworkId ?? 1;
            }

            if (!string.IsNullOrEmpty(forceThisToken))
            {
                _lastJwtToken = forceThisToken;
            }
            else
            {
                // When the session has no token, the Authorization header becomes just "Bearer ".
                _lastJwtToken = SessionHelper.GetTokenReceivingUpdatesFromRequest()?.AccessToken ?? "";
            }

            List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("culture", SessionHelper.CultureCode),
                new KeyValuePair<string, string>("Authorization", "Bearer " + _lastJwtToken),
                new KeyValuePair<string, string>("offlineNetworkId", offlineNetworkId?.ToString() ?? "")
            };

            // Marked Conditional("DEBUG"), so this call is compiled only in builds that define
            // DEBUG.
            PrintJwtToken();

            return headers;
        }

        [Conditional("DEBUG")]
        private void PrintJwtToken()
        {
            if (string.IsNullOrEmpty(_lastJwtToken))
            {
                return;
            }

            try
            {
                // Writes to a _scrap folder beside the application base directory's parent,
                // overwriting the file on each request; the empty catch lets no write error reach
                // the request.
                string folderToWrite = Path.Combine(new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory)?.Parent?.FullName, "_scrap");

                if (!Directory.Exists(folderToWrite))
                {
                    Directory.CreateDirectory(folderToWrite);
                }

                File.WriteAllText(Path.Combine(folderToWrite, "LastJwtToken.txt"), _lastJwtToken);
            }
            catch
            {
            }
        }

        private RestResponse<T> RefreshingTokenRequest<T>(Func<RestResponse<T>> call)
        {
            // The typed response is passed through the untyped wrapper and cast back. This holds
            // because RestResponse<T> derives from RestResponse and the same object comes back
            // from the wrapper.
            return (RestResponse<T>)(object)RefreshingTokenRequestBase(() => (RestResponse)call());
        }

        private RestResponse RefreshingTokenRequestBase(Func<RestResponse> call)
        {
            // At most one retry. If the refresh fails, or the retried call still returns 401, that
            // reply is returned and the caller's session check signs the user out.
            RestResponse reply = call();

            // Verifico se si è scaduto il token => aggiorno il token e rieseguo la richiesta
            if (reply.StatusCode == HttpStatusCode.Unauthorized)
            {
                RestResponse refreshTokenReply = RefreshToken(SessionHelper.GetTokenReceivingUpdatesFromRequest()?.RefreshToken);
                if (refreshTokenReply.IsSuccessful)
                {
                    // Refresh del token riuscito. Aggiorno il token
                    Token newToken = JsonConvert.DeserializeObject<Token>(refreshTokenReply.Content)!;
                    // The refreshed token is stored in the session before the retry, so the header
                    // built during the second call uses it.
                    SessionHelper.FetchUserSendingUpdatesToResponse(newToken);

                    reply = call();
                }
            }

            return reply;
        }

        /// <summary>
        /// Password grant: user name, password and culture are escaped into a form-encoded body,
        /// with nulls sent as empty values. No bearer header, refresh or redirect checks apply.
        /// </summary>
        public static RestResponse GetToken(string userName, string password, string defaultCulture)
        {
            var sw = ApiClient.InitStats();
            const string grant_type = "password";
            var username = Uri.EscapeDataString(userName ?? "");
            var pwd = Uri.EscapeDataString(password ?? "");
            var defaultCult = Uri.EscapeDataString(defaultCulture ?? "");
            var request = new RestRequest("token", Method.Get);
            request.AddHeader("content-type", "application/x-www-form-urlencoded");
            request.AddParameter("application/x-www-form-urlencoded",
                $"grant_type={grant_type}&Username={username}&Password={pwd}&culture={defaultCult}",
                ParameterType.RequestBody);
            var reply = ApiClient.RawRequest(request, true);
            ApiClient.CollectStats(sw, request, reply);
            return reply;
        }

        /// <summary>
        /// Sends only the given token, with no culture header, no refresh retry and no checks; a
        /// null token yields "Bearer ".
        /// </summary>
        public static RestResponse<Dto<SessionCoreDto?>?> GetMe(string? token)
        {
            var headers = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("Authorization", $"Bearer {token}")
            };

            return ApiClient.Get<Dto<SessionCoreDto?>>(ApiClient.BuildRestRequest(headers, "session", "me"));
        }

        /// <summary>
        /// Refresh-token grant used by RefreshingTokenRequestBase; a null refresh token is sent as
        /// an empty value.
        /// </summary>
        public static RestResponse RefreshToken(string? refreshToken)
        {
            var sw = ApiClient.InitStats();
            const string grant_type = "refresh_token";
            var request = new RestRequest("token", Method.Get);
            request.AddHeader("content-type", "application/x-www-form-urlencoded");
            request.AddParameter("application/x-www-form-urlencoded", $"grant_type={grant_type}&refresh_token={Uri.EscapeDataString(refreshToken ?? "")}",
                ParameterType.RequestBody);
            var reply = ApiClient.RawRequest(request, true);
            ApiClient.CollectStats(sw, request, reply);
            return reply;
        }

        /// <summary>
        /// One argument serves two roles. On a post, queryStringData becomes the JSON body;
        /// otherwise it is turned into query-string parameters. The raw reply is checked but not
        /// stored in LastDto.
        /// </summary>
        public RestResponse RawRequest<TQueryStringParamsOrPostData>(string controller, string action, bool isPost,
            TQueryStringParamsOrPostData? queryStringData, string param1 = null, string param2 = null, string param3 = null)
        {
            RestResponse reply = RefreshingTokenRequestBase(() =>
            {
                var sw = ApiClient.InitStats();

                RestRequest request;
                List<KeyValuePair<string, string>> headers = BuildRequestHeaders();
                if (isPost)
                {
                    request = ApiClient.BuildPostRestRequest(headers, controller, action, param1, param2, param3);
                    request.AddJsonBody<object>(queryStringData);
                }
                else
                {
                    request = ApiClient.BuildRestRequest(headers, controller, action, queryStringData, param1, param2, param3);
                }

                var packet = ApiClient.RawRequest(request, isPost);
                ApiClient.CollectStats(sw, request, packet);
                return packet;
            });

            BrowserPageRedirect_OnBackendResponseCheckFailed(reply);

            return reply;
        }

        public RestResponse<UResp?> UploadFile<UResp>(FileUploadDto fileUploadDto, string controller, string action,
            string param1 = null, string param2 = null, string param3 = null)
        {
            // Unlike the Get methods, no redirect checks run here; any unsuccessful reply,
            // including one still 401 after the retry, is thrown as an Exception with RestSharp's
            // ErrorMessage.
            RestResponse<UResp> reply = RefreshingTokenRequest<UResp>(() =>
            {
                var sw = ApiClient.InitStats();
                var request = ApiClient.BuildRestRequest(BuildRequestHeaders(), controller, action, null, param1, param2, param3);
                request.Method = Method.Post;
                request.AddHeader("Content-Type", "multipart/form-data");
                var fileUploadRequest = new DtoReq<FileUploadDto>
                {
                    Data = fileUploadDto
                };

                fileUploadRequest.Culture = CultureCode;
                // The multipart file part is named after FileName and read from FullSourceFilePath
                // on each attempt.
                request.AddFile(fileUploadRequest.Data.FileName,
                    fileUploadDto.FullSourceFilePath);

                var packet = ApiClient.Upload<UResp>(request);
                ApiClient.CollectStats(sw, request, packet);
                return packet;
            });

            if (!reply.IsSuccessful)
            {
                throw new Exception(reply.ErrorMessage);
            }

            return reply;
        }

        public RestResponse<UResp?> UploadStream<UResp>(object dataToJsonSerialize, Stream fileStream, string fileName, long contentLength,
            string controller, string action, string param1 = null, string param2 = null, string param3 = null)
        {
            // A single attempt with no token-refresh retry and no redirect checks; failure is
            // thrown as an Exception with the ErrorMessage.
            var sw = ApiClient.InitStats();
            var request = ApiClient.BuildRestRequest(BuildRequestHeaders(), controller, action, null, param1, param2, param3);
            request.Method = Method.Post;
            request.AddHeader("Content-Type", "multipart/form-data");
            // The stream is handed over through a factory lambda together with a JSON body in the
            // same request.
            request.AddFile("file", () => fileStream, fileName, "multipart/form-data");

            request.AddJsonBody(dataToJsonSerialize);

            var packet = ApiClient.Upload<UResp>(request);
            ApiClient.CollectStats(sw, request, packet);

            if (!packet.IsSuccessful)
            {
                throw new Exception(packet.ErrorMessage);
            }

            return packet;
        }

        public void RemoteInvocation<TReq>(string controller, string action, TReq? data, string param1 = null, string param2 = null, string param3 = null)
        {
            // Uses default options whose timeout fallback type is string.
            RemoteInvocation(ApiClientOptions<string>.GetDefault(), controller, action, data, param1, param2, param3);
        }

        public void RemoteInvocation<TReq>(ApiClientOptions<string?> options, string controller, string action, TReq? data,
            string param1 = null, string param2 = null, string param3 = null)
        {
            var req = new DtoReq<TReq>
            {
                Data = data,
                Culture = CultureCode
            };

            RestResponse reply = RefreshingTokenRequestBase(() =>
            {
                var sw = ApiClient.InitStats();
                var request = ApiClient.BuildPostRestRequest(BuildRequestHeaders(), controller, action, param1, param2, param3);
                var packet = ApiClient.PostRemoteInvocation(req, request, options.Timeout.GetValueOrDefault());
                ApiClient.CollectStats(sw, request, packet);
                return packet;
            });

            // Kept apart from reply.StatusCode so a timeout fallback can be reported to the
            // browser as 200 while the reply itself still says 0.
            HttpStatusCode statusCode = reply.StatusCode;

            if (reply.StatusCode == 0 && options.ResponseIfTimeout != null)
            {
                reply.Content = options.ResponseIfTimeout();
                statusCode = HttpStatusCode.OK;
            }
            else
            {
                BrowserPageRedirect_OnBackendResponseCheckFailed(reply);
            }

            // The backend body, status and description are copied to this page's response.
            // Response.End then stops page processing, so nothing after this call runs.
            Response.Write(reply.Content);
            Response.ResponseNumber = (int)statusCode;
            Response.StatusDescription = reply.StatusDescription;
            Response.End();
        }

        /// <summary>
        /// Checks run in order: status 0 and 401 sign out and go to login, 403 shows the backend's
        /// error message, and a "denied" business-function header shows its message.
        /// Response.Redirect(string) ends the response, so later checks do not run after a login
        /// redirect.
        /// </summary>
        private void BrowserPageRedirect_OnBackendResponseCheckFailed(RestResponse response, bool availabilityCheck = true,
            bool sessionCheck = true, bool userPermissionCheck = true, bool businessFunctionCheck = true)
        {
            if (availabilityCheck && response.StatusCode == 0)
            {
                SessionHelper.SignOut(true);
                var retUrl = "";
                Response.Redirect("/Login.aspx" + retUrl);
            }

            if (sessionCheck && response.StatusCode == HttpStatusCode.Unauthorized)
            {
                SessionHelper.SignOut(true);
                var retUrl = "";
                Response.Redirect("/Login.aspx" + retUrl);
            }

            if (userPermissionCheck && response.StatusCode == HttpStatusCode.Forbidden)
            {
                // A 403 body must deserialize as LeanResponseError with an Error, whose Message
                // becomes the text shown.
                var leanError = JsonHelper.Deserialize<LeanResponseError<object>>(response.Content).Error;
                WebHelper.RedirectToMessagePage(new Exception(leanError.Message));
            }

            if (businessFunctionCheck)
            {
                // Header names are matched exactly, case included. The status value must equal
                // "denied"; a missing message header leaves an empty message.
                var bfMessageStatusIsDenied = response.Headers.FirstOrDefault(x => x.Name == "business-function-status");

                if (bfMessageStatusIsDenied != null && bfMessageStatusIsDenied.Value.ToString() == "denied")
                {
                    var bfMessageStatus = response.Headers.FirstOrDefault(x => x.Name == "business-function-message");

                    string messageToShow = "";

                    if (bfMessageStatus != null)
                    {
                        messageToShow = bfMessageStatus.Value.ToString();
                    }

                    WebHelper.RedirectToMessagePage(new Exception(messageToShow));
                }
            }
        }
    }
}
