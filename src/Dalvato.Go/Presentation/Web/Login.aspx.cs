/*
 * Login page code-behind that builds the client's initial state and hands it to the React master
 * page, which renders the Components.Login component. Page_Load runs the authentication check
 * first and only then reads the session user into the state, because the check can sign the
 * session out. The version property caches the executing assembly's product version in a static
 * field shared by all requests, and falls back to "n.a." when no version can be read.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace Dalvato.Go.Presentation.Web
{
    public class Login : WebPage
    {

        private const string NOT_AVAILABLE_INFORMATION = "n.a.";

        private static string _trueApplicationVersion;

        public override string RouteId => "no-route";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Must run before the user fields below are read, since a failed check signs the
            // session out.
            var isUserLoggedIn = CheckUserAuthenticationStatus();
            object settings = new
            {
                culture = SessionHelper.CultureCode
            };
            object session = new
            {
                user = new
                {
                    name        = SessionHelper.User?.Name,
                    groupName   = SessionHelper.User?.UserGroupName,
                    landingPage = SessionHelper.User?.LandingPageXml
                },
                isLoggedIn = isUserLoggedIn
            };
            var initialState = new
            {
                settings,
                session
            };
            
            (Master as React)?.RenderReact(
                initialState,
                new
                {
                },
                false,
                "Components.Login");
        }

        /// <summary>
        /// Used to verify that user is authenticated
        /// </summary>
        private bool CheckUserAuthenticationStatus()
        {
            // if previously logged in
            var userIsLoggedIn = SessionHelper.User?.IsLoggedIn ?? false;
            
            // A missing token becomes an empty string, which skips the remote check below.
            var token = SessionHelper.Token?.AccessToken ?? "";
            var success = false;

            if (userIsLoggedIn && !string.IsNullOrEmpty(token))
            {

                // Inquire about the session with core to check if still valid
                try
                {
                    var response = GetMe(token);
                    // Both the HTTP call and the returned payload must report success; any
                    // exception leaves success false.
                    success = response.IsSuccessful && !response.Data.IsError;
                }

                catch (Exception)
                {
                    // pass
                }
                
                // Reached only for a previously logged-in user with a token, so anonymous visitors
                // are never signed out here.
                if (!success)
                {
                    // if session is invalid, call log out to remove the authentication cookie and redirect to login page
                    SessionHelper.SignOut(true);
                }
            }
            
            // False both for anonymous visitors and for sessions the remote check rejected.
            return success;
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

        /// <summary>
        /// Cached value of true application version
        /// </summary>
        public static string VersionInfo_TrueApplicationVersion
        {
            get
            {
                // An empty cache triggers a new read on every access until a non-empty version has
                // been obtained.
                if (string.IsNullOrEmpty(_trueApplicationVersion))
                {
                    _trueApplicationVersion = GetAssemblyVersion(Assembly.GetExecutingAssembly());
                }

                if (!string.IsNullOrEmpty(_trueApplicationVersion))
                {
                    return _trueApplicationVersion;
                }

                return NOT_AVAILABLE_INFORMATION;
            }
        }

        /// <summary>
        /// Gets the product version of the file the assembly was loaded from
        /// </summary>
        public static string GetAssemblyVersion(Assembly assembly)
        {
            // Reads the version resource of the file at the assembly's load path; an empty result
            // makes the property above report "n.a.".
            var t = FileVersionInfo.GetVersionInfo(assembly.Location);
            return t.ProductVersion;
        }
    }
}
