/*
 * Renders the single-page app shell. Page_Load gathers the culture, the electable route patterns
 * and the session user's details into props. It takes the React master page's registered routes as
 * initial state and passes both to RenderReact for "Components.App". If the master page is not
 * React, the routes lookup and the render are both skipped.
 */
using System;
using System.Linq;
using System.Web.UI;
using Dalvato.Go.Backend.Shared;

namespace Dalvato.Go.Presentation.Web
{
    public partial class ReactApp : WebPage
    {
        public override string RouteId => "no-route";

        /// <summary>
        /// Navigation for the app shell points at the equipment route.
        /// </summary>
        protected override WebPageNavigationInfo GetNavigationInfo => new WebPageNavigationInfo { Path = "/app/equipment" };

        protected void Page_Load(object sender, EventArgs e)
        {
            // The electable route patterns are collected into a list before they are handed to the
            // client.
            var appProps = new
            {
                initialCulture = SessionHelper.CultureCode,
                electableRoutePatterns = HomeElectableRoutePatterns.GetRegex().ToList(),
            };

            // isLoggedIn falls back to false when there is no user or no session, and the user
            // fields are then null.
            object userProps = new
            {
                userDetails = new
                {
                    userName = SessionHelper.User?.Name,
                    userGroup = SessionHelper.User?.UserGroupName,
                    landingPageXml = SessionHelper.User?.LandingPageXml,
                },
                isLoggedIn = SessionHelper.User?.Session?.IsAutheticated ?? false,
            };

            var props = new
            {
                appProps = (object)appProps,
                userProps,
            };

            // This is a single-page-app, so needs to have client routes registered in case the user
            // typed the URL fresh
            var initialState = new
            {
               initialRoutes = (object)(Master as React)?.GetRoutes()
            };

            (Master as React)?.RenderReact(initialState, props, true, "Components.App");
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
