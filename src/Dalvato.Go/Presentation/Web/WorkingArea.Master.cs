/*
 * Master page for legacy working-area pages. On load it builds the React initial state from
 * session settings and user, mounts the AppLegacy menu component through RenderReact, writes a
 * localized last-update time, and adds layout CSS classes to the wrapper for each content region
 * that is filled. Content pages can hide the React menu through MenuVisible, and the general menu
 * area follows that visibility.
 */
using Dalvato.Go.Frontend.Web;
using System;
using System.Linq;
using System.Web.Script.Serialization;

namespace Dalvato.Go.Presentation.Web
{
    public class WorkingArea : BaseMasterPage
    {
        /// <summary>
        /// Dictionary label placed before the date and time line.
        /// </summary>
        private const short LastUpdateDateLabelCode = 1016;

        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.WebControls.Literal litPlantNameTitle;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder MootoolsReactWorkaroundPre;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder MootoolsReactWorkaroundPost;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder ScriptArea;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder CssArea;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Literal ReactPreloadedState;
        protected global::System.Web.UI.WebControls.Literal ReactScriptPaths;
        protected global::System.Web.UI.WebControls.Literal ReactStylePaths;
        protected global::System.Web.UI.WebControls.Literal ReactAppLegacy;
        protected global::System.Web.UI.WebControls.Literal ReactRender;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder TopForm;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder PageTitleArea;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder SubtabsArea;
        protected global::System.Web.UI.WebControls.Panel WkaWrapperArea;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ReactContent;
        protected global::System.Web.UI.WebControls.Panel WkaToolbarArea;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ToolbarArea;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder SliderArea;
        protected global::System.Web.UI.WebControls.Panel WkaFilterArea;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder FilterArea;
        protected global::System.Web.UI.WebControls.Panel WkaContentArea;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentArea;
        protected global::Dalvato.Go.Frontend.Web.UC.WebApiStats WebApiStats;
        protected global::System.Web.UI.WebControls.Panel WkaUpdatedArea;
        protected global::System.Web.UI.WebControls.Label currentDateTime;
        internal override void MenuVisible(bool isVisible)
        {
            // Page_Load copies this visibility onto MenuGeneralArea through the &= below.
            ReactAppLegacy.Visible = isVisible;
        }
        
        internal static readonly JavaScriptSerializer JsSerializer = new JavaScriptSerializer();


        protected void Page_Init(object sender, EventArgs e)
        {
            ClearSession();
        }
        
        protected void Page_Load(object sender, EventArgs e)
        {
            litPlantNameTitle.Text = SetTitle();
            object settings = new
            {
                culture = SessionHelper.CultureCode,
                homeElectableRoutePatterns = Dalvato.Go.Backend.Shared.HomeElectableRoutePatterns.GetRegex().ToList(),
            };
            object session = new
            {
                user = new
                {
                    name        = SessionHelper.User?.Name,
                    groupName   = SessionHelper.User?.UserGroupName,
                    landingPage = SessionHelper.User?.LandingPageXml
                },
                isLoggedIn  = SessionHelper.User?.Session?.IsAutheticated ?? false,
            };
            var initialState = new
            {
                settings,
                session
            };
            
            RenderReact(initialState, new { });
            // A page that hides the menu (MenuVisible, or ReactAppLegacy itself) hides the general menu as well.
            FindControl("MenuGeneralArea").Visible &= ReactAppLegacy.Visible;
            
            #region Current date and time
            
            // Any failure, such as an unknown culture code, leaves the label empty instead of
            // failing the page.
            try
            {
                // Paths or queries containing "LOGIN" in any letter case get no date line; other
                // pages get the label, the long date ("D") and the long time ("T") in the user's
                // culture.
                var dateTimeText = !(Request.Url).PathAndQuery.ToUpper().Contains("LOGIN")
                    ? Translate(LastUpdateDateLabelCode) + ": " + DateTime.Now.ToString("D", CultureInfo) + " - " + DateTime.Now.ToString("T", CultureInfo)
                    : string.Empty;
                currentDateTime.Text = SanitizationHelper.Sanitize(dateTimeText);
            }
            catch (Exception)
            {
                currentDateTime.Text = string.Empty;
            }
            
            #endregion
            
            // ContentTemplates has an entry only for regions a content page supplies; filter and
            // toolbar also require a visible panel, e.g. filled subtabs and filter append "
            // showSubtabs showFilter".
            if (ContentTemplates["SubtabsArea"] != null)
                WkaWrapperArea.CssClass += " showSubtabs";
            if (ContentTemplates["FilterArea"] != null && WkaFilterArea.Visible)
                WkaWrapperArea.CssClass += " showFilter";
            if (ContentTemplates["ToolbarArea"] != null && WkaToolbarArea.Visible)
                WkaWrapperArea.CssClass += " showToolbar";
        }

        /// <summary>
        /// Every literal is overwritten, so repeated calls leave one copy of each. ReactWithInit
        /// emits the "menuGeneral" container together with its own initialization script, so
        /// ReactRender is left untouched here.
        /// </summary>
        public void RenderReact(object initialState, object props)
        {
            // Render paths for React
            ReactScriptPaths.Text  = global::React.Web.Mvc.HtmlHelperExtensions.ReactGetScriptPaths(null).ToString();
            // Render initial state
            ReactPreloadedState.Text = "<script>window.__PRELOADED_STATE__ = " + JsSerializer.Serialize(initialState) + "</script>";
            // Render react root
            ReactAppLegacy.Text = global::React.Web.Mvc.HtmlHelperExtensions.ReactWithInit(null, "Components.AppLegacy", new { routes = GetRoutes(), snglA = true }, "div", "menuGeneral", true).ToString();
            ReactStylePaths.Text = global::React.Web.Mvc.HtmlHelperExtensions.ReactGetStylePaths(null).ToString();
        }
    }
}
