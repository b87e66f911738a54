/*
 * Renders the change-password screen as a React component, passing the session's culture code and
 * current user details as props with an empty initial state.
 */
using System;

namespace Dalvato.Go.Presentation.Web
{
    public partial class ChangePassword : WebPage
    {
        public string RouteId => "no-route";

        protected void Page_Load(object sender, EventArgs e)
        {
            var cultureProps = new
            {
                initialCulture = SessionHelper.CultureCode,
            };

            // Each user field is read through ?., so with no session user the details are null and
            // isLoggedIn is false; == true turns the nullable result into a bool.
            object userProps = new
            {
                userDetails = new
                {
                    userName = SessionHelper.User?.Name,
                    userGroup = SessionHelper.User?.UserGroupName,
                    landingPageXml = SessionHelper.User?.LandingPageXml,
                },
                isLoggedIn = SessionHelper.User?.IsLoggedIn == true,
            };

            // If the master page is not a React master, the as-cast gives null and nothing is
            // rendered.
            var props = new
            {
                cultureProps = (object)cultureProps,
                userProps,
            };

            // This is a static page, so no client routes are needed
            var initialState = new { };

            (Master as React)?.RenderReact(initialState, props, false, "Components.ChangePassword");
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
    }
}
