/*
 * Builds the login page on its code-behind base class, using ~/React.master as its master. The
 * constructor records the page path and caches six dependency files once per type.
 * FrameworkInitialize registers two content templates. One adds a script to "ScriptArea" that
 * moves a hosting parent window to Login.aspx. The other adds layout CSS to "CssArea". It then
 * attaches the dependencies and validates request input.
 */
#pragma warning disable 1591

namespace ASP {
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Profile;
    
    
    public class login_aspx : Dalvato.Go.Presentation.Web.Login, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared across all instances. It is set after the dependency list is stored so that the
        /// list is built only once.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public login_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Login.aspx";
            if ((login_aspx.@__initialized == false)) {
                // The size must equal the number of paths assigned below.
                dependencies = new string[6];
                dependencies[0] = "~/Login.aspx";
                dependencies[1] = "~/React.master";
                dependencies[2] = "~/UC/MenuGeneral.ascx";
                dependencies[3] = "~/UC/MngLevSub.ascx";
                dependencies[4] = "~/UC/PageTitle.ascx";
                dependencies[5] = "~/UC/WebApiStats.ascx";
                // Converted once into the form AddWrappedFileDependencies expects.
                login_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                login_aspx.@__initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// After the DOM loads, the script checks whether the parent window defines closePopup. If
        /// so, it navigates the parent to Login.aspx, so a login shown inside a frame or popup
        /// takes over the outer page. With no such function, for example when the page is top-level
        /// and its own parent, nothing happens.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlScriptArea1(System.Web.UI.Control @__ctrl) {
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n        window.addEventListener('DOMContentLoaded', function () {\r\n            if (window.parent.closePopup) window.parent.location = 'Login.aspx'\r\n        });\r\n    </script>\r\n"));
        }
        
        /// <summary>
        /// Same style block as the change-password page: flex layout for the working area and
        /// wrapper, full viewport height, and zero margins on headings.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlReactAppWorkaround(System.Web.UI.Control @__ctrl) {
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <style type=\"text/css\">\r\n\r\n        /** Temporary workarounds for legacy code **/\r\n\t\thtml#frmWkaHtml {\r\n\t\t\toverflow-y: auto;\r\n\t\t}\r\n\t\tbody.se-app #workingArea {\r\n\t\t\tposition: relative !important;\r\n\t\t\tdisplay: flex;\r\n\t\t\tflex-direction: column;\r\n\t\t\theight: 100vh;\r\n\t\t\tmargin: 0;\r\n\t\t\tpadding: 0;\r\n\t\t\ttext-align: inherit;\r\n\t\t}\r\n\t\tbody.se-app .wkaWrapperArea {\r\n\t\t\tposition: relative !important;\r\n\t\t\tdisplay: flex;\r\n\t\t\tflex: 1 1 100%;\r\n\t\t}\r\n\t\tbody.se-app h1, \r\n\t\tbody.se-app h3, \r\n\t\tbody.se-app h4, \r\n\t\tbody.se-app h5, \r\n\t\tbody.se-app h6, \r\n\t\tbody.se-app p {\r\n\t\t\tmargin: 0;\r\n\t\t}\r\n\r\n\t\t#reactroot {\r\n\t\t\tdisplay: flex;\r\n\t\t\tflex: 1 1 auto;\r\n\t\t\tposition: relative;\r\n\t\t\tbox-sizing: border-box;\r\n\t\t}\r\n    </style>\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(login_aspx @__ctrl) {
            // Master and page options are set before templates are registered and before PreInit.
            __ctrl.MasterPageFile = "~/React.master";
            __ctrl.EnableViewState = false;
            __ctrl.ClientIDMode = System.Web.UI.ClientIDMode.Static;
            __ctrl.Title = "Televis";
            this.InitializeCulture();
            // Both names must match placeholders in React.master. Each builder runs only when its
            // template is instantiated.
            this.AddContentTemplate("ScriptArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlScriptArea1)));
            this.AddContentTemplate("CssArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlReactAppWorkaround)));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base runs first, then the tree and dependencies, and request validation is
            // enabled last.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(login_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant for this page type.
            return 1654561052;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Hands the request to the page base class to run the page life cycle.
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
