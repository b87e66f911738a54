/*
 * Master page for stand-alone React pages such as the login page: it calls ClearSession on init,
 * sets the title literal on load, and lets content pages inject React markup through RenderReact.
 * RenderReact fills five literal placeholders with script paths, a serialized preloaded state, the
 * component root div, style paths and the client initialization script.
 */
using Dalvato.Go.Frontend.Web;
using Dalvato.Go.Frontend.Web.React.AspNet;
using System;
using System.Web.Script.Serialization;

namespace Dalvato.Go.Presentation.Web
{
    public class React : BaseMasterPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.WebControls.Literal litPlantNameTitle;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder ScriptArea;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder CssArea;
        internal override void MenuVisible(bool isVisible)
        {
        }
        
        /// <summary>
        /// A single serializer instance shared by every page and request.
        /// </summary>
        internal static readonly JavaScriptSerializer JsSerializer = new JavaScriptSerializer();

        protected void Page_Init()
        {
            ClearSession();
        }
        
        protected void Page_Load(object sender, EventArgs e)
        {
            litPlantNameTitle.Text = SetTitle();
        }

        protected global::System.Web.UI.WebControls.Literal ReactPreloadedState;
        protected global::System.Web.UI.WebControls.Literal ReactScriptPaths;
        protected global::System.Web.UI.WebControls.Literal ReactStylePaths;

        protected global::System.Web.UI.WebControls.Literal ReactRoot;
        
        protected global::System.Web.UI.WebControls.Literal ReactRender;

        /// <summary>
        /// Similar to the <see cref="RenderReact"/> method of a workingarea master page but
        /// - renders <see cref="ReactRoot"/> unconditionally
        /// - the <c>renderHeadebar</c> parameter is added
        /// - renders <see cref="ReactPreloadedState"/> unconditionally
        /// </summary>
        public void RenderReact(object initialState, object props, bool renderHeadebar, string componentName)
        {
            // Script paths and the root div are appended, while the state, styles and init script
            // are overwritten on each call.
            ReactScriptPaths.Text += global::React.Web.Mvc.HtmlHelperExtensions.ReactGetScriptPaths(null).ToString();
            // Render initial state
            ReactPreloadedState.Text = "<script>window.__PRELOADED_STATE__ = " + JsSerializer.Serialize(initialState) + "</script>";
            // Render the reactroot div
            ReactRoot.Text += ReactHtmlHelpers.React(componentName, "div", "reactroot", props);
            ReactStylePaths.Text = global::React.Web.Mvc.HtmlHelperExtensions.ReactGetStylePaths(null).ToString();
            ReactRender.Text = global::React.Web.Mvc.HtmlHelperExtensions.ReactInitJavaScript(null, true).ToString();
        }
    }
}
