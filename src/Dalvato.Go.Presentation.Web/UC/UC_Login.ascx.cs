using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.Security;
using Dalvato.Go.Backend.Api;
using Dalvato.Go.Backend.Shared.Dto.Auth;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Helpers;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Business.UserActivityLogging;
using Dalvato.Go.Business.UserActivityLogging.Descriptors;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Common.Users;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.Constants;
using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Trace;
using Newtonsoft.Json;
using SessionHelper = Dalvato.Go.Presentation.Web.Helpers.SessionHelper;

namespace Dalvato.Go.Presentation.Web.UC
{
    // The signed-in user the login keeps in the session (009's Presentation.Web.User is the Web API session's).
    using User = Dalvato.Go.Business.Users.User;

    public partial class UC_Login : WebUserControl
    {
        #region események, metódusok

        /// <summary>
        /// Clicking on the login button tries to authenticate the user, as well as:
        /// -user activity logging
        /// </summary>
        protected void lblLogin_Click(object sender, EventArgs e)
        {
            User user;
            if (ValidateUser(out user))
            {
                UserAction.Instance.Trace(user, UserActivityLoggingType.User, UserActivityLoggingMessages.Login, new LoginInfo(SessionHelper.CultureCode, null));
                UserAction.Instance.Trace(user, new WebLoginUserActivity(SessionHelper.CultureInfo));

                Response.Redirect((bool)Session["IsMobileApplication"] ? "/Mobile/IndexMobile.aspx" : "/Index.aspx");
            }
            else
            {
                // login failed
                loginError.Text = DictionaryConstants.USERNAME_AND_OR_PASSWORD_ARE_WRONG[CultureCode] ?? "";
                Session.Remove("WebUser");
            }
        }

        private void LoadLanguagesList()
        {
            lstLanguages.DataTextField  = "Name";
            lstLanguages.DataValueField = "LanguageId";
            lstLanguages.DataSource     = DictionaryFacade.Languages;
            lstLanguages.DataBind();
        }

        protected void lstLanguages_SelectedIndexChanged(object sender, EventArgs e)
        {
            SessionHelper.LanguageId = int.Parse(lstLanguages.SelectedValue);
            SessionHelper.CultureCode = DictionaryFacade.GetCultureCodeFromLanguageID(SessionHelper.LanguageId.Value);
            string loginMessage = loginError.Text;
            
            SetLabels();

            // The 'loginMessage' should be stored before calling 'SetLabels' since at
            // this point language is changed, and any thing returned from the dictionary
            // will be in new language.
            if (!btnLogin.Enabled)
                loginError.Text = loginMessage;
        }

        protected void Page_Init(object sender, EventArgs e)
        {
            if (!SessionHelper.LanguageId.HasValue)
                SessionHelper.Initialize();

            LoadLanguagesList();
        }

        /// <summary>
        /// Performs the automatic login when it is enabled and the query holds the credentials,
        /// otherwise prepares the login form.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            string[] requestValues = new string[0];
            var queryIsValid       = Equals(Request.QueryString.Count, 3);
            if (queryIsValid)
            {
                requestValues = new string[Request.QueryString.Values.Count];
                Request.QueryString.Values.CopyTo(requestValues, 0);
            }

            // If Automatic login is disabled OR the request is incomplete we
            // have to use the default login approach.
            if (BusinessObjects.Settings.GenericSettings.GenericSettings.EnableUserAutoLogin.Value && queryIsValid)
            {
                // All parameters are available and the automatic login is enabled.
                var autoLoginUser = default(User);

                // If user validation success... try to run the index page.
                if (ValidateUserFromAutoLogin(requestValues, out autoLoginUser))
                {
                    UserAction.Instance.Trace(autoLoginUser, UserActivityLoggingType.Auto, UserActivityLoggingMessages.Login, new LoginInfo(SessionHelper.CultureCode, new string[]{}));
                    if ((bool)Session["IsMobileApplication"])
                        Response.Redirect("/Mobile/IndexMobile.aspx");
                    else 
                    {
                        Response.Redirect("/Index.aspx");
                    }
                }
                else
                {
                    // User validation fails: restart from this page asking
                    // for credentials.
                    loginError.Text = "<strong>" + DictionaryConstants.USERNAME_AND_OR_PASSWORD_ARE_WRONG[CultureCode] + "</strong>";
                    Session.Remove("WebUser");
                }
            }
            else
            {
                if (!BusinessObjects.Settings.GenericSettings.GenericSettings.EnableUserAutoLogin.Value && queryIsValid)
                {
                    UserAction.Instance.Trace(null, UserActivityLoggingType.Auto, UserActivityLoggingMessages.LoginAuto, new LoginInfo("", new[] { requestValues[0], string.Empty, requestValues[2] }));
                }
                // Perform a manual login using the dedicated page: set the labels,
                // restore username (if any) and other thinks.
                if (!IsPostBack)
                {
                    // Restore the previous user info (if any) before
                    // displaying the login mask for the first time.
                    RestoreLayoutFromCookie();

                    // Select the previous language if any...
                    if (SessionHelper.LanguageId != null)
                        lstLanguages.SelectedValue = SessionHelper.LanguageId.Value.ToString(CultureInfo.InvariantCulture);
                    else
                        lstLanguages.SelectedIndex = 0;

                    // Get the error from the query
                    this.SetErrorMessageFromQuery();
                }

                SetLabels();

                SetImages();

                // if the server is not yet communicating it is forbidden to login
                if (TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.None)
                {
                    string translatedError = this.Translate((short)1028);
                    loginError.Text      = "<strong>" + translatedError + "</strong>";
                    btnLogin.Enabled = false;
                }
                else
                {
                    btnLogin.Enabled = true;
                }
            } 
        }

        /// <summary>
        /// Restores the state of the layout based on the user's choices save to cookies
        /// </summary>
        private void RestoreLayoutFromCookie()
        {
            HttpCookie usrcok = Request.Cookies[CookieConstants.WebAccess.Name];

            // If user culture information are not successfully restored from
            // the session... try to restore it from the cookie.
            RestoreSessionCultureIfNotSet(usrcok);

            // Restore web login data ONLY if available
            if (usrcok == null || usrcok.Value == string.Empty)
                return;

            tbUserName.Text = usrcok["UserName"];
            rememberMe.Checked = true;
        }

        private void RestoreSessionCultureIfNotSet(HttpCookie cookie)
        {
            // Session information are not lost: use the current values.
            if (SessionHelper.CultureCode != null)
                return;

            SessionHelper.Initialize();

            // Abort if previous user session information are not available...
            // we don't have seen the user or we are trying to connect for the first time.
            if (SessionHelper.LanguageId == null)
                return;

            LoadLanguagesList();
            lstLanguages.SelectedValue = SessionHelper.LanguageId.Value.ToString();
        }

        /// <summary>
        /// Set remember password cookie 
        /// </summary>
        /// <param name="cookieName">Name of the cookie to set</param>
        /// <param name="loggedUser">Logged in User</param>
        /// <param name="languageId"></param>
        private void SetCookie(string cookieName, User loggedUser, int languageId)
        {
            try
            {
                HttpCookie uCookie = Context.Response.Cookies[cookieName] ?? new HttpCookie(cookieName, CookieConstants.WebAccess.Name);
                uCookie.Expires    = DateTime.Now.AddDays(365);
                uCookie["UserName"] = loggedUser.Name;
                uCookie["LangId"]   = languageId.ToString();
                uCookie["Culture"]  = DictionaryFacade.GetCultureCodeFromLanguageID(languageId);
                Context.Response.Cookies.Add(uCookie);
            }
            catch(Exception ex)
            {
                string errorMessage = string.Format(DictionaryConstants.ERROR_WHILE_SETTING_THE_COOKIE[BusinessObjects.Settings.GenericSettings.GenericSettings.SystemLanguage], ex.Message);
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Web), this, "SetCookie(String cookieName, IUser loggedUser, Int32 languageId)", new object[] { cookieName, loggedUser, languageId }, errorMessage, ex);
            }
        }

        private void SetErrorMessageFromQuery()
        {
            List<string> wrongArguments = new List<string>();
            string errors = Request.QueryString["errors"];
            if (string.IsNullOrEmpty(errors))
                return;

            string[] errorsArray = errors.Split(new char[] { '_' });
            foreach (var error in errorsArray)
            {
                switch (error.TryParse<int>(-1))
                {
                    case 0:
                        wrongArguments.Add(DictionaryConstants.WRONG_ARGUMENTS_FOR_AUTOLOGIN[CultureCode]);
                        break;
                }
            }
            loginError.Text = "<strong>" + wrongArguments.Listing("<br/>") + "</strong>";
        }

        /// <summary>
        /// Imposta le immagini nella pagina di Login e software version.
        /// </summary>
        protected override void SetImages()
        {
            televisLogo.ImageUrl = "/media/img/Common/ProductLogo.gif";

            // Set the images for Status list.
            loginSiteName.ImageURL             = "/media/img/Statusbar/Computer.gif";
            loginDataAcquisitionStatus.ImageURL = SupervisorStatusHelper.DataAcquisitionStatusWebImagePath;
            loginAlarmStatus.ImageURL          = SupervisorStatusHelper.AlarmStatusWebImagePath;
            loginWarningMessage.ImageURL       = SupervisorStatusHelper.WarningMessageImagePath;
            loginConnectedUsers.ImageURL       = SupervisorStatusHelper.CurrentUsersImagePath(Sessioneer.Instance.OpenedSessions.Count);            
        }

        /// <summary>
        /// Imposta i testi delle label della pagina di Login.
        /// </summary>
        protected override void SetLabels()
        {
            // Set software version.
            string devStage = !string.IsNullOrEmpty(VersionInfo.DevelopmentStage) 
                ? " <em>" + VersionInfo.DevelopmentStage + "</em>" : "";
            productVersion.Text = DictionaryConstants.VERSION[CultureCode] + " " + VersionInfo.ApplicationVersion + ((devStage));

            // Set labels.
            username.Text             = Translate((short)1);
            password.Text             = Translate(DictionaryConstants.PASSWORD);
            language.Text             = Translate((short)140);
            rememberMe.Text           = Translate((short)200, 0);
            btnLogin.Text             = Translate(DictionaryConstants.LOGIN);

            // Set resource hints.
            loginSiteName.TxtLabel = Translate(DictionaryConstants.SITE);
            loginSiteName.TxtDesc  = BusinessObjects.Settings.GenericSettings.GenericSettings.PlantName.Value;
            loginDataAcquisitionStatus.TxtLabel = Translate((short)958);
            loginDataAcquisitionStatus.TxtDesc  = Translate(SupervisorStatusHelper.DataAcquisitionStatusDictionaryConstant);
            loginAlarmStatus.TxtLabel           = Translate((short)736);
            loginAlarmStatus.TxtDesc            = Translate(SupervisorStatusHelper.AlarmStatusDictionaryConstant);
            loginWarningMessage.TxtLabel        = Translate(DictionaryConstants.WARNING);
            loginWarningMessage.TxtDesc         = SupervisorStatusHelper.WarningMessage.Translate(CultureCode);
            loginWarningMessage.DivCssClass     += SupervisorStatusHelper.WarningMessageCssClass;
            loginConnectedUsers.TxtLabel        = string.Format("{0}: {1}", DictionaryConstants.LOGGED_USERS[CultureCode], Sessioneer.Instance.OpenedSessions.Count);
        }        
        
        #endregion

        /// <summary>
        /// A naplózott felhasználó tevékenysége során bizonyos okból kifolyólag manuálisan (pl. natív)
        /// lelépteti az illető felhasználó.
        /// </summary>
        /// <param name="sender">A naplózott felhasználó</param>
        /// <param name="e">Esemény áramfolyás.</param>
        private void User_ForcedToLogout(object sender, EventArgs<IActor> e)
        {
            User user = sender as User;
            if (user == null)
                return;

            user.Logout();
            user.ForcedToLogout -= User_ForcedToLogout;
        }

        /// <summary>
        /// Hands the session a Web API token of this same session, which the pages' Web API calls take: the refresh
        /// grant issues it while the session is valid.
        /// </summary>
        private void SignInWebApi()
        {
            var reply = BaseWebPage.RefreshToken(SimpleRefreshTokenProvider.CreateForSession(Session));
            if (reply.IsSuccessful) SessionHelper.SignIn(JsonConvert.DeserializeObject<Token>(reply.Content));
        }

        private bool ValidateUser(out User user)
        {
            var authenticationResult = default(AuthenticationResults);
            var loggedUser = default(UserCore);

            do
            {
                // Attempt to assign any user to the current session: The authentication
                // can fails due to several reasons: check the AuthenticationResults for
                // details.
                try
                {
                    authenticationResult = Sessioneer.Instance.AuthenticateSession(tbUserName.Text, tbPassword.Text, Session, false, ref loggedUser);
                }
                catch(Exception exception)
                {
                    WebHelper.RedirectToErrorPage(new Exception(Translate((short)1030), exception));
                    authenticationResult = AuthenticationResults.AccessDenied;
                }

                // If there is someone else already connected with provided credentials
                // we can force him to logout and retry again the authentication process.
                if (loggedUser != null && authenticationResult.IsFlagSet(AuthenticationResults.AlreadyLoggedOn))
                {
                    loggedUser.ForceLogout(loggedUser as IActor);
                }
            } while (authenticationResult.IsFlagSet(AuthenticationResults.AlreadyLoggedOn));

            // Authentication succeeded: store local session information (password not included)
            if (authenticationResult == AuthenticationResults.Success)
            {
                FormsAuthentication.SetAuthCookie(tbUserName.Text, false);

                // TRACE INFO
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Info, TraceScopes.Web), "Setting authentication cookie.");

                SignInWebApi();

                // store the value in the session
                Session["WebUser"] = loggedUser;

                if(loggedUser != null) loggedUser.ForcedToLogout += User_ForcedToLogout;

                if (rememberMe.Checked)
                {
                    int langId = int.Parse(lstLanguages.SelectedValue);
                    SetCookie(CookieConstants.WebAccess.Name, loggedUser as User, langId); 
                }
                else
                {
                    Context.Request.Cookies.Remove(CookieConstants.WebAccess.Name);
                    // An empty cookie with no lifetime makes the browser drop the one a former login left.
                    Context.Response.Cookies.Add(new HttpCookie(CookieConstants.WebAccess.Name, string.Empty) { MaxAge = 0 });
                }

                user = loggedUser as User;

                return true;
            }
            else
            {
                user = null;

                return false;
            }
        }

        private bool ValidateUserFromAutoLogin(string[] requestValues, out User user)
        {
            var authenticationResult = default(AuthenticationResults);
            var loggedUser           = default(UserCore);

            do
            {
                // Attempt to assign any user to the current session: The authentication
                // can fails due to several reasons: check the AuthenticationResults for
                // details.
                try
                {
                    authenticationResult = Sessioneer.Instance.AuthenticateSession(requestValues[0], requestValues[1], Session, true, ref loggedUser);
                }
                catch(Exception exception)
                {
                    WebHelper.RedirectToErrorPage(new Exception(Translate((short)1030), exception));
                    authenticationResult = AuthenticationResults.AccessDenied;
                }

                // If there is someone else already connected with provided credentials
                // we can force him to logout and retry again the authentication process.
                if (loggedUser != null && authenticationResult.IsFlagSet(AuthenticationResults.AlreadyLoggedOn))
                {
                    loggedUser.ForceLogout(loggedUser as IActor);
                }
            } while (authenticationResult.IsFlagSet(AuthenticationResults.AlreadyLoggedOn));

            if (authenticationResult == AuthenticationResults.Success)
            {
                FormsAuthentication.SetAuthCookie(requestValues[0], false);

                // TRACE INFO
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Info, TraceScopes.Web), "Setting authentication cookie.");

                SignInWebApi();

                // store the value in the session
                Session["WebUser"] = loggedUser;

                if(loggedUser != null) loggedUser.ForcedToLogout += User_ForcedToLogout;

                // Update the language information: set the language in use.
                int languageId        = int.Parse(requestValues[2]);
                SessionHelper.LanguageId   = languageId;
                SessionHelper.CultureCode  = DictionaryFacade.GetCultureCodeFromLanguageID(SessionHelper.LanguageId.Value);

                user = loggedUser as User;

                return true;
            }
            else
            {
                user = null;

                return false;
            }
        }
    }
}
