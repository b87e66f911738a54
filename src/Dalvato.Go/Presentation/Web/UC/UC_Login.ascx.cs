/*
 * Drives the login page. Each request first asks the backend for its pre-login state
 * (session/pre-login) and keeps the result in _dto, and every later step branches on whether the
 * supervisor is ready. When it is ready, the page binds the language list, handles auto-login from
 * a three-value query string, restores the remembered user name and language from a cookie, and
 * fills translated labels and status rows in the SySmartElement controls. When it is not ready,
 * the page hides the form, disables login, shows the last boot messages and registers a timer
 * script. Successful logins set the forms authentication cookie, sign the user into SessionHelper
 * and redirect to /Index.aspx.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Presentation.Web.Constants;
using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Trace;
using RestSharp;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class UC_Login : WebUserControl
    {
        /// <summary>
        /// This field holds the pre-login response fetched in every Page_Load; it is null when the
        /// request fails or returns no data.
        /// </summary>
        private Dto<PreLoginResponseDto> _dto;
        /// <summary>
        /// This is true when _dto is null or reports the supervisor as not ready. SetLabels,
        /// SetImages and lblInfo_Click all read it, so it must be set before they run.
        /// </summary>
        private bool _serviceNotStartedOrNotReady;

        protected System.Web.UI.WebControls.ImageButton televisLogo;
        protected System.Web.UI.WebControls.Label productVersion;
        protected System.Web.UI.HtmlControls.HtmlTable statusTable;
        protected SySmartElement loginSiteName;
        protected SySmartElement loginDataAcquisitionStatus;
        protected SySmartElement loginAlarmStatus;
        protected SySmartElement loginWarningMessage;
        protected SySmartElement loginConnectedUsers;
        protected System.Web.UI.WebControls.Label username;
        protected System.Web.UI.WebControls.TextBox tbUserName;
        protected System.Web.UI.WebControls.Label password;
        protected System.Web.UI.WebControls.TextBox tbPassword;
        protected System.Web.UI.WebControls.Label language;
        protected System.Web.UI.WebControls.DropDownList lstLanguages;
        protected System.Web.UI.WebControls.CheckBox rememberMe;
        protected System.Web.UI.WebControls.Label loginError;
        protected System.Web.UI.WebControls.Button btnLogin;

        /*******************************************************************/
        /// <summary>
        /// Handle the UC init
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Init(object sender, EventArgs e)
        {
            // The language list is bound only when a default language exists; SessionHelper is
            // initialized first so a language id is available on the first request.
            if (DictionaryFacade.GetDefaultLanguage() != null)
            {
                var languageId = 44;
                if (!SessionHelper.LanguageId.HasValue) SessionHelper.Initialize();
                LoadLanguagesListAndSelect(languageId);
            }
        }

        /// <summary>
        /// Handle the UC load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // On a first load any WebUser left in the session is removed. If the request is
                // not authenticated but a user was found, a non-forced logout is posted for that
                // stale backend session.
                var oldUser = Session["WebUser"] as User;
                Session.Remove("WebUser");
                if (!Request.IsAuthenticated && oldUser != null) // server has restarted with a WebUser in session
                    try
                    {
                        var logout = new LogoutRequestDto
                        {
                            Name = oldUser.Name,
                            SessionId = oldUser.Session.SessionId,
                            ForceLogout = false
                        };
                        ((BaseWebPage)Page).Post<LogoutRequestDto, BaseDto>(logout, "session",
                            "logout");
                    }
                    catch (Exception ex)
                    {
                        // Failures are only written to the console and never stop the page from
                        // loading.
                        Console.WriteLine(ex);
                        /*Fails when the shared session is not valid any longer*/
                    }
            }


            // The pre-login call runs on every request, post backs included, with a 500 ms read
            // timeout, so a slow backend falls through to the not-ready branch.
            _dto = ((BaseWebPage)Page).GetWithoutChecks<Dto<PreLoginResponseDto>>("session",
                "pre-login",
                readTimeoutMs: 500).Data;
            // A null response counts as not ready, which keeps the later code from reading _dto.
            _serviceNotStartedOrNotReady = _dto?.SupervisorNotReady ?? true;

            if (!_serviceNotStartedOrNotReady)
            {
                if (!IsPostBack)
                {
                    lstLanguages.DataTextField = "Name";
                    lstLanguages.DataValueField = "LanguageId";
                    lstLanguages.DataSource = DictionaryFacade.Languages;
                    lstLanguages.DataBind();
                }

                // activation of the autologin with this case
                var requestValues = new string[0];
                // Auto-login is recognised only when the query string has exactly three keys.
                // Values are copied by position: index 0 is the user name, 1 the password and 2
                // the language id.
                var isAutoLogeinQueryPassed = Request.QueryString != null &&
                                              Request.QueryString.Count.Equals(3 /*SmartFrame add an extra dummy parameter to query*/);
                if (isAutoLogeinQueryPassed)
                {
                    requestValues = new string[Request.QueryString.AllKeys.Length];
                    for (var i = 0; i < requestValues.Length; i++)
                        requestValues[i] = Request.QueryString[i];
                }

                // Auto-login runs only when the backend setting enables it. On success
                // Response.Redirect ends the request; on failure the error is shown, the session
                // is signed out, and the cookie restore and query error handling are skipped.
                if (_dto?.Data?.GenericSettingsEnableUserAutoLogin == true && isAutoLogeinQueryPassed)
                {
                    if (ValidateUserFromAutoLogin(requestValues, out _))
                    {
                        Response.Redirect("/Index.aspx");
                        return;
                    }

                    SetLoginErrorMessage(DictionaryConstants.USERNAME_AND_OR_PASSWORD_ARE_WRONG[CultureCode]);
                    SessionHelper.SignOut();
                    return;
                }
                else if (!IsPostBack)
                { 
                    // The cookie restore runs only on the first load, so a post back keeps what
                    // the user typed or selected.
                    RestoreUserChoicesForLoginPageFromCookie();

                    if (SessionHelper.LanguageId.HasValue)
                        lstLanguages.SelectedValue =
                            SessionHelper.LanguageId.Value.ToString(CultureInfo.InvariantCulture);
                    else
                        lstLanguages.SelectedIndex = 0;

                    // Messages from the errors query parameter are applied last, so they are what
                    // the user sees on first load.
                    SetErrorMessageFromQuery();
                }
            }

            // Labels and images run after _serviceNotStartedOrNotReady is known, since both either
            // hide the status area or read _dto.
            SetLabels();
            SetImages();


            var steps = new List<SupervisorBootStepDto>();
            // When boot info exists, its steps are shown, or a generic starting message if the
            // list is empty. When only the flag is set (for example _dto is null), a rebooting
            // message is shown instead.
            if (_dto?.SupervisorBootInfo != null && _dto.SupervisorNotReady)
            {
                if (_dto.SupervisorBootInfo.Steps?.Any() ?? false)
                    steps = _dto.SupervisorBootInfo.Steps;
                else
                    steps.Add(new SupervisorBootStepDto("TGOWebServer", "Televis Go is starting"));
            }
            else if (_serviceNotStartedOrNotReady)
            {
                steps.Add(new SupervisorBootStepDto("TGOWebServer", "Televis Service is rebooting"));
            }

            if (steps != null && steps.Any())
            {
                btnLogin.Enabled = false;
                // Each step's messages are joined with commas. Only the last three steps are kept:
                // with 5 steps, Skip(2) leaves steps 3 to 5.
                var allMessages = steps.Select(x => string.Join(",", x.Messages)).ToList();
                var lastMessage = allMessages.Skip(Math.Max(0, allMessages.Count() - 3)); //only last three message 
                loginError.Text = "<strong class='serverStarting'>" + string.Join("<br/>", lastMessage) + "</strong>";
                // The startup script registered under the key "Timer" makes the page post back,
                // and each post back repeats the pre-login request until the supervisor reports
                // ready.
                var timer = WebHelper.PostBackWithTimer(800);
                Page.ClientScript.RegisterStartupScript(GetType(), "Timer", timer);
            }
        }

        /*******************************************************************/
        /// <summary>
        /// Evento sulla selezione dell'immagine
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void imgLogo_Click(object sender, EventArgs e)
        {
        }

        /*******************************************************************/
        /// <summary>
        /// Evento di login
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lblLogin_Click(object sender, EventArgs e)
        {
            // A post back that arrives while the supervisor is not ready does nothing; the message
            // from Page_Load stays on screen.
            if (_serviceNotStartedOrNotReady) return;

            var result = ValidateUser(out var user);
            // Success is tested as a flag with a bitwise AND rather than by equality.
            if ((result & AuthenticationResults.Succeded) > 0)
            {
                Response.Redirect("/Index.aspx");
            }
            else
            {
                // Every failure signs the session out before the result is mapped to a message.
                // Unlisted results fall to the generic default entry.
                SessionHelper.SignOut();
                switch (result)
                {
                    case AuthenticationResults.AlreadyLoggedIn:
                        SetLoginErrorMessage("User Already Logged In");
                        break;
                    case AuthenticationResults.WrongUsername:
                    case AuthenticationResults.WrongPassword:
                        SetLoginErrorMessage(DictionaryConstants.USERNAME_AND_OR_PASSWORD_ARE_WRONG[CultureCode]);
                        break;
                    case AuthenticationResults.DisabledUser:
                        SetLoginErrorMessage(Translate(55, 10));
                        break;
                    case AuthenticationResults.LoginTemporaryDisabled:
                        // The dictionary text is used as a format string, with the translated
                        // login label as its argument.
                        var errorLabelMessage = Translate(368, 10);
                        var label = Translate(DictionaryConstants.LOGIN);

                        SetLoginErrorMessage(string.Format(errorLabelMessage, label));
                        break;
                    case AuthenticationResults.NoSessionAvailable:
                        SetLoginErrorMessage(Translate(57, 10));
                        break;
                    default:
                        SetLoginErrorMessage(Translate(1030, 1));
                        break;
                }
            }
        }

        /*******************************************************************/
        /// <summary>
        /// Language changed in code
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lstLanguages_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Page_Load has already set the labels with the old culture by the time this event
            // fires, so they are set again here after the session language and culture change.
            SessionHelper.LanguageId = int.Parse(lstLanguages.SelectedValue);
            SessionHelper.CultureCode = DictionaryFacade.GetCultureCodeFromLanguageID(SessionHelper.LanguageId.Value);

            SetLabels();
        }

        #region  *** Private Methods ***

        /// <summary>
        /// Imposta il messaggio di errore 
        /// </summary>
        /// <param name="errorLabelMessage"></param>
        private void SetLoginErrorMessage(string errorLabelMessage)
        {
            // The message is wrapped in strong tags and inserted as markup into the label.
            loginError.Text = "<strong>" + errorLabelMessage + "</strong>";
        }

        /*******************************************************************/
        /// <summary>
        /// Imposta i valori della combo delle lingue
        /// </summary>
        private void LoadLanguagesListAndSelect(int languageId)
        {
            // The list is rebound from DictionaryFacade.Languages; selection is left to the
            // caller.
            lstLanguages.DataTextField = "Name";
            lstLanguages.DataValueField = "LanguageId";
            lstLanguages.DataSource = DictionaryFacade.Languages;
            lstLanguages.DataBind();
        }

        /*******************************************************************/
        private void RestoreUserChoicesForLoginPageFromCookie()
        {
            var objCookie = Request.Cookies[CookieConstants.WebAccess.Name];

            // Session culture is restored before the null check, so it happens even when no cookie
            // was sent.
            restoreSessionCultureIfNotSet(objCookie);

            // A missing or empty cookie leaves the user name box and the remember-me box
            // unchanged.
            if (objCookie == null || objCookie.Value == string.Empty) return;

            tbUserName.Text = objCookie["UserName"];
            rememberMe.Checked = true;
        }

        /// <summary>
        /// This acts only when the session has no culture yet. After Initialize, if a language id
        /// is known, the list is rebound and that language is selected.
        /// </summary>
        private void restoreSessionCultureIfNotSet(HttpCookie objCookie)
        {
            if (SessionHelper.CultureCode == null)
            {
                SessionHelper.Initialize();

                if (!SessionHelper.LanguageId.HasValue) return;

                LoadLanguagesListAndSelect(SessionHelper.LanguageId.Value);
                lstLanguages.SelectedValue = SessionHelper.LanguageId.Value.ToString();
            }
        }

        /*******************************************************************/
        private void SetUserChoicesForLoginPageCookie(string cookieName, User loggedUser, int languageId)
        {
            try
            {
                var context = Context.Response;
                // An existing response cookie with this name is reused; otherwise a new one is
                // created. It is HttpOnly and expires one year from now.
                var objCookie = context.Cookies[cookieName] ??
                                new HttpCookie(cookieName, CookieConstants.WebAccess.Name);
                objCookie.HttpOnly = true;
                objCookie.Expires = DateTime.Now.AddDays(365);

                objCookie["UserName"] = loggedUser.Name;
                objCookie["LangId"] = languageId.ToString();
                // The cookie stores the user name, the language id and the matching culture code,
                // which RestoreUserChoicesForLoginPageFromCookie reads back for the user name.
                objCookie["Culture"] =
                    DictionaryFacade.GetCultureCodeFromLanguageID(Convert.ToInt32(languageId));

                context.Cookies.Add(objCookie);
            }
            catch (Exception ex)
            {
                // Failures are traced with an en-GB message and are not rethrown, so login still
                // completes when the cookie cannot be written.
                var cultureCode = "en-GB";
                var errorMessage = string.Format(DictionaryConstants.ERROR_WHILE_SETTING_THE_COOKIE.Translate(cultureCode), ex.Message);
                Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Web), this, "SetCookie(String cookieName, IUser loggedUser, Int32 languageId)",
                    new object[] {cookieName, loggedUser, languageId}, errorMessage, ex);
            }
        }

        /******************************************************************/
        /// <summary>
        /// Set Error Message From Query string
        /// </summary>
        private void SetErrorMessageFromQuery()
        {
            var errorStrings = new List<string>();
            // The errors parameter holds ids separated by underscores. Unparsable ids become -1,
            // and only id 0 maps to a message: "0_7_x" shows one line.
            var errorString = Request.QueryString["errors"];

            if (string.IsNullOrEmpty(errorString)) return;

            foreach (var error in errorString.Split('_'))
            {
                int errorId;
                if (!int.TryParse(error, out errorId)) errorId = -1;

                switch (errorId)
                {
                    case 0:
                        errorStrings.Add(DictionaryConstants.WRONG_ARGUMENTS_FOR_AUTOLOGIN[CultureCode]);
                        break;
                }
            }

            // This runs whenever the parameter is present, so ids that match nothing produce an
            // empty strong element.
            SetLoginErrorMessage(string.Join("<br/>", errorStrings));
        }

        /*******************************************************************/
        /// <summary>
        /// Validate the User
        /// </summary>
        /// <returns></returns>
        private AuthenticationResults ValidateUser(out User user)
        {
            // The password is sent as typed, flagged as not encrypted, together with the ASP.NET
            // session id.
            var dto = new SessionAuthenticateRequestDto
            {
                UserName = tbUserName.Text,
                Password = tbPassword.Text,
                SessionId = Session.SessionID,
                IsPasswordCrypted = false
            };

            var response = ((BaseWebPage)Page).Post<SessionAuthenticateRequestDto, SessionAuthenticateResponseDto>(dto,
                "session", "login");

            // All three checks must pass: the HTTP call, the DTO error flag and the authentication
            // result equal to Succeded.
            if (response.IsSuccessful && !response.Data.IsError && response.Data.Data.AuthenticationResult == (int)AuthenticationResults.Succeded)
            {
                Tracer.Trace(TraceLevel.Info, "Setting authentication cookie for user " + tbUserName.Text);
                // The forms cookie is not persistent, so it lasts only for the browser session.
                System.Web.Security.FormsAuthentication.SetAuthCookie(tbUserName.Text, false); //Needed for GET request! Don't Remove or removed ONLY IF all get request are forbidden please!
                user = User.CreateUser(response.Data.Data.SessionCore);
                SessionHelper.SignIn(user);

                // Cookie di Login 
                if (rememberMe.Checked)
                {
                    var languageId = int.Parse(lstLanguages.SelectedValue);
                    SetUserChoicesForLoginPageCookie(CookieConstants.WebAccess.Name, user, languageId);
                }
                else
                {
                    Context.Request.Cookies.Remove(CookieConstants.WebAccess.Name);
                    Context.Response.Cookies.Add(new HttpCookie(CookieConstants.WebAccess.Name)
                    {
                        HttpOnly = true,
                        Expires = DateTime.Now.AddDays(-1)
                    });
                }

                return AuthenticationResults.Succeded;
            }

            user = null;
            // On failure the server's result code is passed through. If the response, its data or
            // the result is missing, Error is returned, which reaches the default branch in
            // lblLogin_Click.
            var validationResult = response?.Data?.Data?.AuthenticationResult;

            if (!validationResult.HasValue)
                return AuthenticationResults.Error;

            return (AuthenticationResults)validationResult.GetValueOrDefault();
        }

        /*******************************************************************/
        /// <summary>
        /// Validate the User
        /// </summary>
        /// <returns></returns>
        private bool ValidateUserFromAutoLogin(string[] requestValues, out User user)
        {
            // The password comes from the query string and is flagged as already encrypted.
            var dto = new SessionAuthenticateRequestDto
            {
                UserName = requestValues[0],
                Password = requestValues[1],
                SessionId = Session.SessionID,
                IsPasswordCrypted = true
            };

            var response = ((BaseWebPage)Page).Post<SessionAuthenticateRequestDto, SessionAuthenticateResponseDto>(dto,
                "session", "login");

            if (response.IsSuccessful && !response.Data.IsError && response.Data.Data.AuthenticationResult == (int)AuthenticationResults.Succeded)
            {
                System.Web.Security.FormsAuthentication.SetAuthCookie(requestValues[0], false); //Needed for GET request! Don't Remove or removed ONLY IF all get request are forbidden please!

                Tracer.Trace(TraceLevel.Info, "Setting authentication cookie.");
                // Serializziamo la risposta in un oggetto tgsharedtype.Session con questo modo lasceremo intatto il codice presente!
                // serialization -> deserialize to User specific type
                user = Newtonsoft.Json.JsonConvert.DeserializeObject<User>(Newtonsoft.Json.JsonConvert.SerializeObject(response.Data.Data.SessionCore.LinkedUser));
                user.Session = response.Data.Data.SessionCore;
                SessionHelper.SignIn(user);

                // The third query value must parse as an integer; it sets the session language and
                // culture for the auto-logged-in user.
                var languageId = int.Parse(requestValues[2]);
                SessionHelper.LanguageId = languageId;
                SessionHelper.CultureCode = DictionaryFacade.GetCultureCodeFromLanguageID(SessionHelper.LanguageId.Value);

                return true;
            }

            user = null;
            return false;
        }

        /*******************************************************************/
        /// <summary>
        /// Imposta le immagini della form
        /// </summary>
        protected override void SetImages()
        {
            televisLogo.ImageUrl = "/media/img/Common/" + "ProductLogo.gif";
            loginSiteName.ImageURL = "/media/img/Statusbar/" + "Computer.gif";
            // When the supervisor is not ready, the status images are cleared and the method
            // returns before _dto is read, since _dto may be null.
            if (_serviceNotStartedOrNotReady)
            {
                loginDataAcquisitionStatus.ImageURL = null;
                loginAlarmStatus.ImageURL = null;
                loginWarningMessage.ImageURL = null;
                loginConnectedUsers.ImageURL = null;
                return;
            }

            // Each status row's image is chosen from the supervisor status codes, cast to their
            // enums, and from the persistence flag.
            var status = _dto.SupervisorStatus;
            loginDataAcquisitionStatus.ImageURL =
                Presentation.Common.SupervisorStatusHelper.DataAcquisitionStatusWebImagePath((DataAcquisitionStatus)status
                    .DataAcquisitionStatus);
            loginAlarmStatus.ImageURL =
                Presentation.Common.SupervisorStatusHelper.AlarmStatusWebImagePath((DataAcquisitionStatus)status.DataAcquisitionStatus,
                    (AlarmsStatus)status.AlarmStatus);
            loginWarningMessage.ImageURL =
                Presentation.Common.SupervisorStatusHelper.WarningMessageImagePath(_dto.Data.PersistenceIsDummy);
            loginConnectedUsers.ImageURL =
                Presentation.Common.SupervisorStatusHelper.CurrentUsersImagePath(status.OpenedSessionCount);
        }


        /// <summary>
        /// FR_Setta la traduzione delle Label della form FR_
        /// </summary>
        protected override void SetLabels()
        {
            // When the supervisor is not ready, the inputs and the status table are hidden and
            // their texts cleared before any access to _dto. The login button stays visible but is
            // disabled in Page_Load.
            if (_serviceNotStartedOrNotReady)
            {
                statusTable.Visible = false;
                lstLanguages.Visible = false;
                tbUserName.Visible = false;
                tbPassword.Visible = false;
                rememberMe.Visible = false;

                username.Text = null;
                password.Text = null;
                language.Text = null;
                rememberMe.Text = null;
                btnLogin.Text = null;

                loginSiteName.TxtLabel = null;
                productVersion.Text = null;
                loginSiteName.TxtDesc = null;
                return;
            }

            statusTable.Visible = true;
            lstLanguages.Visible = true;
            tbUserName.Visible = true;
            tbPassword.Visible = true;
            rememberMe.Visible = true;

            username.Text = Translate(1);
            password.Text = Translate(DictionaryConstants.PASSWORD);
            language.Text = Translate(140);
            rememberMe.Text = Translate(200, 0);
            btnLogin.Text = Translate(DictionaryConstants.LOGIN);

            loginSiteName.TxtLabel = Translate(DictionaryConstants.SITE);

            var status = _dto.SupervisorStatus;

            // A development stage, if present, is appended in em tags; a stage value "beta" adds "
            // <em>beta</em>" after the version number.
            var developmentStage = string.IsNullOrEmpty(_dto.Data.VersionInfo.DevelopmentStage)
                ? ""
                : " <em>" + _dto.Data.VersionInfo.DevelopmentStage + "</em>";
            productVersion.Text = $"{DictionaryConstants.VERSION[CultureCode]} {_dto.Data.VersionInfo.ApplicationVersion}{developmentStage}";

            loginSiteName.TxtDesc = _dto.Data.GenericSettingsPlantName;

            loginDataAcquisitionStatus.TxtLabel = Translate(958);
            loginDataAcquisitionStatus.TxtDesc =
                Translate(Presentation.Common.SupervisorStatusHelper.DataAcquisitionStatusDictionaryConstant((DataAcquisitionStatus)status
                    .DataAcquisitionStatus));

            loginAlarmStatus.TxtLabel = Translate(736);
            loginAlarmStatus.TxtDesc = Translate(Presentation.Common.SupervisorStatusHelper.AlarmStatusDictionaryConstant(
                (DataAcquisitionStatus)status.DataAcquisitionStatus, (AlarmsStatus)status.AlarmStatus));

            loginWarningMessage.TxtLabel = Translate(DictionaryConstants.WARNING);
            loginWarningMessage.TxtDesc = Presentation.Common.SupervisorStatusHelper
                .WarningMessage(_dto.Data.PersistenceIsDummy, status.NetworkDetectionNeeded).Translate(CultureCode);
            // The warning CSS class is appended to the row's existing class, not assigned in its
            // place.
            loginWarningMessage.DivCssClass += Presentation.Common.SupervisorStatusHelper.WarningMessageCssClass(
                _dto.Data.PersistenceIsDummy, status.NetworkDetectionNeeded);

            // The user count is written straight into the label text; this row is given no
            // description.
            loginConnectedUsers.TxtLabel =
                $"{DictionaryConstants.LOGGED_USERS[CultureCode]}: {status.OpenedSessionCount}";
        }
        #endregion
    }
}
