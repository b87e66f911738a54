/*
 * Builds the page served at ~/Tools/Layout02.aspx on top of the Layout02 class. It places the page
 * in the WorkingArea master and fills five content areas: a stylesheet link, a script include, a
 * toolbar, a success message above an empty Literal placeholder, and a page title. The constructor
 * builds the file dependency set once per type and keeps it in static fields. FrameworkInitialize
 * builds the tree, attaches the dependencies and turns on request validation. Factory methods
 * store each control in its inherited field, so the Layout02 code can read and fill it, for
 * example by writing into the Literal.
 */
namespace ASP {
    using System;
    using System.Resources;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DataBinding;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Dalvato.Go.Presentation.Web.Tools;
    
    
    /// <summary>
    /// Session state is available read-write through IRequiresSessionState, and requests arrive
    /// through the IHttpHandler entry point.
    /// </summary>
    public class tools_layout02_aspx : Dalvato.Go.Presentation.Web.Tools.Layout02, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        /// <summary>
        /// Guards the one-time build of the shared dependency set for this type.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Dependency set shared by every instance and attached to each one in FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public tools_layout02_aspx() {
            this.AppRelativeVirtualPath = "~/Tools/Layout02.aspx";
            if ((ASP.tools_layout02_aspx.__initialized == false)) {
                System.String[] dependencies;
                // Eight entries: this page, the master and six user controls. Only three of those
                // controls (ToolBar, GeneralMessage, PageTitle) are created in this class.
                dependencies = new System.String [8] {
                        "~/Tools/Layout02.aspx",
                        "~/UC/MenuGeneral.ascx",
                        "~/UC/MngLevSub.ascx",
                        "~/UC/PageTitle.ascx",
                        "~/UC/WebApiStats.ascx",
                        "~/WorkingArea.master",
                        "~/UC/GeneralMessage.ascx",
                        "~/UC/ToolBar.ascx"};
                ASP.tools_layout02_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Set only after the static field is assigned, so a throw leaves the flag false
                // and the next instance tries again.
                ASP.tools_layout02_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Typed profile access; the explicit cast throws if the context carries a non-null profile
        /// of another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Typed access to the application object, cast to global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlCss1(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <link rel=\"stylesheet\" href=\"/media/css/Layout.css\" type=\"text/css\" media=\"scr" +
                        "een\" />\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlScript1(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/js/layout.js" +
                        "\"></script>\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private ASP.uc_toolbar_ascx __BuildControlToolBar1() {
            ASP.uc_toolbar_ascx __ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((ASP.uc_toolbar_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_toolbar_ascx))));
            }
            else {
                __ctrl = new ASP.uc_toolbar_ascx();
            }
            this.ToolBar1 = __ctrl;
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "ToolBar1";
            __ctrl.BackVisible = true;
            __ctrl.RvdVisible = true;
            __ctrl.LayoutVisible = true;
            __ctrl.DeviceListVisible = true;
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            ASP.uc_toolbar_ascx __ctrl1 = this.__BuildControlToolBar1();
            __parser.AddParsedSubObject(__ctrl1);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private ASP.uc_generalmessage_ascx __BuildControlGeneralMessage() {
            ASP.uc_generalmessage_ascx __ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((ASP.uc_generalmessage_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_generalmessage_ascx))));
            }
            else {
                __ctrl = new ASP.uc_generalmessage_ascx();
            }
            this.GeneralMessage = __ctrl;
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "GeneralMessage";
            // The message box starts with the Success type; any other type must be set later by
            // the Layout02 code.
            __ctrl.Type = Dalvato.Go.Presentation.Web.UC.GeneralMessageType.Success;
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Literal __BuildControllayoutCanvasPlacement() {
            System.Web.UI.WebControls.Literal __ctrl;
            // Uses the registered activator if there is one, otherwise new, and then casts the
            // result to Literal.
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                __ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.layoutCanvasPlacement = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "layoutCanvasPlacement";
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent3(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            ASP.uc_generalmessage_ascx __ctrl1 = this.__BuildControlGeneralMessage();
            __parser.AddParsedSubObject(__ctrl1);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <div id=\"boxToolsWidgetLayout\">\r\n        "));
            System.Web.UI.WebControls.Literal __ctrl2 = this.__BuildControllayoutCanvasPlacement();
            __parser.AddParsedSubObject(__ctrl2);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    </div>\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private ASP.uc_pagetitle_ascx __BuildControlPageTitle1() {
            ASP.uc_pagetitle_ascx __ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((ASP.uc_pagetitle_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_pagetitle_ascx))));
            }
            else {
                __ctrl = new ASP.uc_pagetitle_ascx();
            }
            this.PageTitle1 = __ctrl;
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "PageTitle1";
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent5(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            ASP.uc_pagetitle_ascx __ctrl1 = this.__BuildControlPageTitle1();
            __parser.AddParsedSubObject(__ctrl1);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(ASP.tools_layout02_aspx __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // Set during FrameworkInitialize, within the window in which the framework accepts a
            // master page change.
            __ctrl.MasterPageFile = "~/WorkingArea.master";
            // Runs before the templates are registered, so a culture set by Layout02 applies when
            // they are instantiated.
            this.InitializeCulture();
            this.AddContentTemplate("CssArea", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlCss1));
            this.AddContentTemplate("ScriptArea", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlScript1));
            this.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent1));
            this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent3));
            this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent5));
            // Whitespace-only literals with no visible output.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.tools_layout02_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1016366640;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
