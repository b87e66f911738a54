/*
 * Loads the data overview to fill the plant-name title, logs the session out when the query string
 * carries action=logout, and then redirects to a start page chosen from the session user.
 * GetStartPage sends sessions without a user to the login page, and other users to their landing
 * path or to the data overview. Logout posts a logout request for the session user, signs the
 * session out, and redirects to the login page with any error codes in the query string.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Options;
using Dalvato.Go.Presentation.Web.Helpers.Js;
using System.Linq;
using System.Web.Legacy;
using System.Web.UI.WebControls;


namespace Dalvato.Go.Presentation.Web
{
    public class Index : WebPage
    {
        private Dto<DataOverviewDto> _dto;

        protected Literal litPlantNameTitle2;

        /// <summary>
        /// Fills the out parameter with a User built from userName alone and returns Succeded;
        /// password, session and isPasswordCrypted are never read.
        /// </summary>
        public static AuthenticationResults Sessioneer_Instance_AuthenticateSession(string userName, string password, System.Web.SessionState.HttpSessionState session, bool? isPasswordCrypted, out User user)
        {
            user = new User {  Name = userName, UserGroupName = "TODO", LandingPageXml = "" };
            return AuthenticationResults.Succeded;
        }

        private User AccountsManager_LoadUserByName(string username)
        {
            return new User
            {
                Name = username
            };
        }

        public override string RouteId
        {
            get { return "no-route"; }
        }

        protected override void UpdateNavigationInfo()
        {
        
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            _dto = Get<Dto<DataOverviewDto>>("data", "overview").Data;
            // Uses the fixed fallback text when the overview, its generic settings or the
            // sanitized plant name is null; the plant name is sanitized before it reaches the
            // page.
            litPlantNameTitle2.Text = (_dto?.GenericSettings == null ? null : SanitizationHelper.Sanitize(_dto.GenericSettings.PlantName)) ?? "SERVER NOT RUNNING";


            // actions from query string
            if (Request.QueryString["action"] == "logout")
                Logout(new int[0]);

            Response.Redirect(GetStartPage());
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
        }

        protected override void SetTitle()
        {
        }

        private string GetStartPage()
        {
            User authenticatedUserFromSession = SessionHelper.User;

            if (authenticatedUserFromSession == null)
            {
                return "/Login.aspx";
            }

            // The session user is looked up again by name, and a null result also leads to the
            // login page.
            User user = AccountsManager_LoadUserByName(authenticatedUserFromSession.Name);
            if (user == null)
               return "/Login.aspx";

            // A null LandingPageXml leads to the data overview; any other value is URL-encoded as
            // a path and used as the redirect target.
            return authenticatedUserFromSession.LandingPageXml == null
                    ? "/Data/Overview.aspx"
                    : HttpUtility.ToUrlEncodedPath(authenticatedUserFromSession.LandingPageXml);
        }

        private void Logout(IEnumerable<int> errors)
        {
            // Materialized once because the error codes are both counted and joined below.
            var errorsAsList = errors.ToList();
            var user = SessionHelper.User;

            if (user != null)
            {
                // Request Logout
                var request = new LogoutRequestDto()
                {
                    Name = user.Name,
                    SessionId = user.Session.SessionId,
                    ForceLogout = false
                };

                // Sent only when the session holds a user, with ForceLogout false; the sign-out
                // and redirect below run in either case.
                Post<LogoutRequestDto, BaseDto>(request, "session", "logout");
            }

            SessionHelper.SignOut(true);

            // Error messages
            string queryString;

            var errorsString = string.Join("_", errorsAsList.Select(x => x.ToString()));
            // Example: errors {3, 7} give "?errors=3_7" and a redirect to
            // "/Login.aspx?errors=3_7"; the empty array passed from Page_Load gives plain
            // "/Login.aspx".
            var queryStringArgs = errorsAsList.Count == 0 ? "" : $"?errors={errorsString}";

            queryString = $"/Login.aspx{queryStringArgs}";

            Response.Redirect(queryString);
        }
    }
}
