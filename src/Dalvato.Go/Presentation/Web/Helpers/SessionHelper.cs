/*
 * Gives typed access to ASP.NET session values and cookies for the HttpContext it is built with:
 * culture and language, the alarm profile, offline-network state, the historical data session, and
 * the Web API token and user. Authentication is shared with client script through the JSON
 * "tgo-token" cookie. SignIn writes that cookie, asks the Web API "me" call through
 * BaseWebPage.GetMe for the user, and sets the forms-authentication cookie.
 * GetTokenReceivingUpdatesFromRequest picks up a different token the client put in the cookie and
 * fetches the user again. Language comes from a "culture-code" cookie, then the browser's first
 * language, then the fixed value 44. Initialize resolves it only while no culture code is stored,
 * while the token method resolves it on every call.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Web;
using System.Web.Security;

using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Backend.Shared.Dto.Auth;
using Dalvato.Go.Backend.Shared.Dto.Business.Profiles;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Presentation.Web.Data;
using Newtonsoft.Json;

namespace Dalvato.Go.Presentation.Web.Helpers
{
    public sealed class SessionHelper
    {
        #region Constants

        /// <summary>
        /// HttpOnly is false wherever this cookie is written, so page script can read and replace
        /// the token.
        /// </summary>
        private const string COOKIE_NAME_TGOTOKEN = "tgo-token";

        #endregion Constants

        #region Fields

        private readonly HttpContext _context;

        /// <summary>
        /// Caches the culture built from CultureCode. The CultureCode setter clears it.
        /// </summary>
        private CultureInfo _cultureInfo;

        #endregion Fields

        #region Constructors and Destructors

        public SessionHelper(HttpContext context)
        {
            _context = context;
        }

        #endregion Constructors and Destructors

        #region Public Properties

        public string CultureCode
        {
            // Returns the trimmed text, or null when nothing is stored.
            get { return Session["UserCultureCode"]?.ToString().Trim(); }
            set
            {
                Session["UserCultureCode"] = value;
                _cultureInfo = null;
            }
        }

        /// <summary>
        /// CultureCode must already be set, by Initialize or the token method, because
        /// CreateSpecificCulture does not accept null.
        /// </summary>
        public CultureInfo CultureInfo => _cultureInfo ?? (_cultureInfo = System.Globalization.CultureInfo.CreateSpecificCulture(CultureCode));

        public Dalvato.Go.Business.Profiles.HistoricalAlarmProfile CurrentAlarmProfile
        {
            get { return Session["CurrentAlarmProfile"] as Dalvato.Go.Business.Profiles.HistoricalAlarmProfile; }
            set { Session["CurrentAlarmProfile"] = value; }
        }

        public int? CurrentOfflineNetworkId
        {
            get
            {
                var v = Session["CurrentOfflineNetworkId"];
                // The value is stored boxed and converted back. A missing entry gives null.
                return v != null ? Convert.ToInt32(v) : (int?)null;
            }
            set { Session["CurrentOfflineNetworkId"] = value; }
        }

        /// <summary>
        /// Traces the session's historical data session (its id, step, mode and request) after the caller's prefix.
        /// </summary>
        public void TraceDataSessionState(string prefix)
        {
            // Concatenating calls DataSession's ToString. Because the getter creates missing data,
            // tracing also stores a new default data session when none exists.
            Dalvato.Go.Trace.Tracer.Trace(Trace.TraceLevel.Verbose, prefix + DataSession);
        }

        public HistoricalDataSession DataSession
        {
            get
            {
                // Never returns null. A missing entry is replaced with a new session at step 1 in
                // table mode, so ClearHistorical in effect resets it to those defaults on the next
                // read.
                var v = Session["CurrentDataSession"] as HistoricalDataSession;
                if (v == null)
                {
                    v = new HistoricalDataSession(Session, 1, HistoricalDataDisplayMode.Table);
                    Session["CurrentDataSession"] = v;
                }
                return v;
            }
            set { Session["CurrentDataSession"] = value; }
        }

        public bool IsInOfflineNetworkMode
        {
            get
            {
                // The bool is stored and read back through its text, "True" or "False". A missing
                // entry reads as false.
                var v = (Session["IsInOfflineNetworkMode"] ?? "").ToString();
                return !string.IsNullOrEmpty(v) && bool.Parse(v);
            }
            set { Session["IsInOfflineNetworkMode"] = value; }
        }

        public int? LanguageId
        {
            get
            {
                var v = Session["UserLanguageID"];
                return v != null ? Convert.ToInt32(v) : (int?)null;
            }
            set { Session["UserLanguageID"] = value; }
        }

        public Token Token => Session["WebUserToken"] as Token;

        /// <summary>
        /// The Web API session's user; where the web session itself holds the business user (the product's login
        /// links it there), that user as the Web API's "me" describes its session.
        /// </summary>
        public User User => Session["WebUser"] as User ?? (Session["WebUser"] is Dalvato.Go.Business.Users.User
            ? Presentation.Web.User.CreateUser(new Backend.Api.Mappers.Common.Users.SessionCoreMapper(new Backend.Api.Mappers.Business.Users.UserMapper()).MapToDto(Session))
            : null);

        public string WebRequestPage
        {
            get
            {
                // Reads the context session directly, which is the same object the Session
                // property returns.
                var v = _context.Session["WebRequestPage"];
                return v != null ? v.ToString().Trim() : null;
            }
            set { _context.Session["WebRequestPage"] = value; }
        }

        #endregion Public Properties

        #region Properties

        /// <summary>
        /// Every accessor except WebRequestPage goes through this, so all of them share the session
        /// of the context passed to the constructor.
        /// </summary>
        private HttpSession Session => _context.Session;

        #endregion Properties

        public void ClearHistorical()
        {
            DataSession = null;
        }

        /// <param name="value">Token value to be used.</param>
        /// <returns> instance </returns>
        public User FetchUserSendingUpdatesToResponse(Token value)
        {
            // The cookie is written before the user is fetched, so it reaches the client even when
            // the Web API rejects the token and null is returned.
            SendTokenCookieToClientApp(HttpContext.Current.Response, value);

            var user = FetchUserInfo(value);

            // The token is stored even when user is null. Only the WebUser entry depends on the
            // session's current content.
            Session["WebUserToken"] = value;
            // Where the web session holds the business user (the product's login links it, and the token names that same
            // session), it stays for the pages that read it; User gives its Web API view.
            if (!(Session["WebUser"] is Dalvato.Go.Business.Users.User))
                Session["WebUser"] = user;
            return user;
        }

        public Token GetTokenReceivingUpdatesFromRequest()
        {
            // The previous access token is remembered so that a cookie carrying the same token is
            // ignored and the Web API is not queried again.
            var oldKnownAccessToken = (Session["WebUserToken"] as Token)?.AccessToken;

            var newToken = Session["WebUserToken"] as Token;
            if (TryReceiveNewTokenCookieFromClientApp(HttpContext.Current.Request, oldKnownAccessToken, out var token))
            {
                newToken = token;

                User user = null;
                // When the Web API rejects the new token, both session entries are set to null.
                // The new token is still returned to the caller.
                if (newToken != null)
                    user = FetchUserInfo(newToken);

                Session["WebUserToken"] = user != null ? newToken : null;
                Session["WebUser"] = user;
            }

            // Language and culture are recomputed on every call, and CultureCode's setter drops
            // the cached CultureInfo.
            LanguageId = GetLanguageId();
            CultureCode = DictionaryFacade.GetCultureCodeFromLanguageID(LanguageId.Value);

            return newToken;
        }

        /// <summary>
        /// A missing user, a missing permission map, an absent key or a false entry all give false.
        /// </summary>
        public bool HasPermission(int permission)
        {
            if (User?.Permissions == null)
                return false;

            return User.Permissions.ContainsKey(permission) && User.Permissions[permission];
        }

        /// <summary>
        /// Returns early once a culture code exists, so the language is chosen only once per
        /// session.
        /// </summary>
        public void Initialize()
        {
            if (CultureCode != null)
            {
                return;
            }

            LanguageId = GetLanguageId();
            CultureCode = DictionaryFacade.GetCultureCodeFromLanguageID(LanguageId.Value);
        }

        /// <summary>
        /// An empty cookie that has already expired makes the browser drop tgo-token. Apart from
        /// the user and token, session values are left in place.
        /// </summary>
        public void SignOut(bool removeAuthenticationCookie = true)
        {
            if (removeAuthenticationCookie)
            {
                FormsAuthentication.SignOut();
            }

            Session.Remove("WebUser");
            Session.Remove("WebUserToken");
            _context.Response.Cookies.Add(new HttpCookie(COOKIE_NAME_TGOTOKEN)
            {
                Value = string.Empty,
                HttpOnly = false,
                Expires = DateTime.UtcNow.AddDays(-1)
            });
        }

        #region Methods

        /// <summary>
        /// Success means only that the Web API returned a user for the token.
        /// </summary>
        internal bool SignIn(Token token)
        {
            var user = FetchUserSendingUpdatesToResponse(token);
            return user != null;
        }

        #endregion Methods

        /// <summary>
        /// The whole token object is serialized to JSON, and the cookie lasts ten days whether or
        /// not the token does.
        /// </summary>
        private static void SendTokenCookieToClientApp(HttpResponse response, Token token)
        {
            var cookie = new HttpCookie(COOKIE_NAME_TGOTOKEN)
            {
                Value = JsonConvert.SerializeObject(token),
                // http cookie, accessible from javascript
                HttpOnly = false,
                // set expire to 10 days, to be checked in the future if needed
                Expires = DateTime.UtcNow.AddDays(10)
            };
            response.Cookies.Add(cookie);
        }

        /// <summary>
        /// Returns true only when the cookie exists, has a value, deserializes, carries a non-empty
        /// access token, and that token differs from the one already in session.
        /// </summary>
        private static bool TryReceiveNewTokenCookieFromClientApp(HttpRequest request, string oldKnownAccessToken, out Token newToken)
        {
            newToken = null;

            if (!request.Cookies.ContainsKey(COOKIE_NAME_TGOTOKEN))
            {
                // not set
                return false;
            }

            var cookie = request.Cookies[COOKIE_NAME_TGOTOKEN];
            if (cookie == null || string.IsNullOrEmpty(cookie.Value))
            {
                // not set properly
                return false;
            }

            // remove cookie anyway
            request.Cookies.Remove(COOKIE_NAME_TGOTOKEN);

            Token token;
            try
            {
                token = JsonConvert.DeserializeObject<Token>(cookie.Value);
            }
            catch (Exception)
            {
                // deserialization error
                return false;
            }

            if (string.IsNullOrEmpty(token.AccessToken) || oldKnownAccessToken == token.AccessToken)
            {
                // not set or equal to the new one
                return false;
            }

            newToken = token;
            return true;
        }

        /// <summary>
        ///     C'è una sessione attiva verso la web API?
        ///     Se non c'è nessun token web, ritorna null.
        /// </summary>
        private User FetchUserInfo(Token token)
        {
            // The forms-authentication cookie is set only on a successful, non-error answer. It is
            // a session cookie because the persistent flag is false.
            var response = BaseWebPage.GetMe(token.AccessToken);
            if (response.IsSuccessful && !response.Data.IsError)
            {
                var userName = response.Data.Data.LinkedUser.Name;

                Dalvato.Go.Trace.Tracer.Trace(Trace.TraceLevel.Info, "Setting authentication cookie for user " + userName);
                FormsAuthentication.SetAuthCookie(userName, false);
                return Presentation.Web.User.CreateUser(response.Data.Data);
            }

            // sessione non autenticata
            return null;
        }

        private int GetLanguageId()
        {
            int? languageId = null;
            var culture = _context.Request.Cookies["culture-code"];

            // An empty cookie value is treated as no cookie, and the browser languages are tried
            // instead.
            if (culture != null && culture.Value != string.Empty)
            {
                languageId = DictionaryFacade.GetLanguageIDFromCulture(culture.Value);
            }

            if (!languageId.HasValue && _context.Request.UserLanguages != null && _context.Request.UserLanguages.Count > 0)
            {
                // Only the first browser language is used, passed as sent.
                var language = _context.Request.UserLanguages[0];
                if (language != null && language.Trim() != string.Empty)
                {
                    languageId = DictionaryFacade.GetLanguageIDFromCulture(language);
                }
            }

            return languageId ?? 44;
        }
    }
}
