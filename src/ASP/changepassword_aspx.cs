/*
 * Builds the change-password page on its code-behind base class, using ~/React.master as its
 * master. The constructor records the page path and caches a wrapped list of six dependency files
 * once per type. FrameworkInitialize applies the page settings and registers one content template
 * that injects layout CSS into the master's "CssArea". It then attaches the dependencies and
 * enables request validation.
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
    
    
    public class changepassword_aspx : Dalvato.Go.Presentation.Web.ChangePassword, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static flag shared by all instances. Once true, later constructors skip building the
        /// dependency list.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public changepassword_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/ChangePassword.aspx";
            if ((changepassword_aspx.@__initialized == false)) {
                // Six slots, one per path assigned below. Adding a path requires raising this
                // size.
                dependencies = new string[6];
                dependencies[0] = "~/ChangePassword.aspx";
                dependencies[1] = "~/React.master";
                dependencies[2] = "~/UC/MenuGeneral.ascx";
                dependencies[3] = "~/UC/MngLevSub.ascx";
                dependencies[4] = "~/UC/PageTitle.ascx";
                dependencies[5] = "~/UC/WebApiStats.ascx";
                // Wrapped once and reused by every instance in FrameworkInitialize.
                changepassword_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                changepassword_aspx.@__initialized = true;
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
        /// Emits a style block into "CssArea" that turns the working area and wrapper into flex
        /// columns, fills the viewport height and zeroes heading margins for the element with ID
        /// reactroot.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlReactAppWorkaround(System.Web.UI.Control @__ctrl) {
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <style type=\"text/css\">\r\n\r\n        /** Temporary workarounds for legacy code **/\r\n\t\thtml#frmWkaHtml {\r\n\t\t\toverflow-y: auto;\r\n\t\t}\r\n\t\tbody.se-app #workingArea {\r\n\t\t\tposition: relative !important;\r\n\t\t\tdisplay: flex;\r\n\t\t\tflex-direction: column;\r\n\t\t\theight: 100vh;\r\n\t\t\tmargin: 0;\r\n\t\t\tpadding: 0;\r\n\t\t\ttext-align: inherit;\r\n\t\t}\r\n\t\tbody.se-app .wkaWrapperArea {\r\n\t\t\tposition: relative !important;\r\n\t\t\tdisplay: flex;\r\n\t\t\tflex: 1 1 100%;\r\n\t\t}\r\n\t\tbody.se-app h1, \r\n\t\tbody.se-app h3, \r\n\t\tbody.se-app h4, \r\n\t\tbody.se-app h5, \r\n\t\tbody.se-app h6, \r\n\t\tbody.se-app p {\r\n\t\t\tmargin: 0;\r\n\t\t}\r\n\r\n\t\t#reactroot {\r\n\t\t\tdisplay: flex;\r\n\t\t\tflex: 1 1 auto;\r\n\t\t\tposition: relative;\r\n\t\t\tbox-sizing: border-box;\r\n\t\t}\r\n    </style>\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(changepassword_aspx @__ctrl) {
            // Set in FrameworkInitialize because the master page can no longer change after
            // PreInit.
            __ctrl.MasterPageFile = "~/React.master";
            __ctrl.EnableViewState = false;
            __ctrl.ClientIDMode = System.Web.UI.ClientIDMode.Static;
            // A fixed title set here, before content templates are registered.
            __ctrl.Title = "Televis";
            this.InitializeCulture();
            this.AddContentTemplate("CssArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlReactAppWorkaround)));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base setup first, then the tree and dependencies, and finally request validation of
            // incoming values.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(changepassword_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Fixed constant, identical across instances.
            return -1005266328;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
