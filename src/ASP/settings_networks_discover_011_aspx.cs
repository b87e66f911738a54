/*
 * Defines the handler for the network discovery settings page, which builds its controls into a
 * master page's layout. The first constructed instance records the page's file dependencies in
 * static fields, and every instance then attaches them during FrameworkInitialize.
 * FrameworkInitialize builds the control tree, registering two content templates that fill the
 * "ContentArea" and "PageTitleArea" placeholders of the master. It then turns on request
 * validation. The builder methods also store each created control in a page field, so the
 * inherited code-behind can reach the message, title and report controls.
 */
namespace ASP {
    using Dalvato.Cab.Presentation.Web.UC;
    using Dalvato.Go.Presentation.Web.UC;
    using Dalvato.Go.Presentation.Web.Settings;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class settings_networks_discover_011_aspx : Dalvato.Go.Presentation.Web.Settings.Networks_Discover_011, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static and shared by every instance of this page, it becomes true once the first
        /// constructor has filled __fileDependencies, so later constructors skip that work.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Holds the wrapped form of the six paths below, and FrameworkInitialize hands it to
        /// AddWrappedFileDependencies for each request.
        /// </summary>
        private static object __fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public settings_networks_discover_011_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Settings/Networks_Discover_011.aspx";
            if ((ASP.settings_networks_discover_011_aspx.__initialized == false)) {
                // Lists the page itself, four user controls and the master page, so a change to
                // any of these files makes the page stale.
                dependencies = new string [6];
                dependencies[0] = "~/Settings/Networks_Discover_011.aspx";
                dependencies[1] = "~/UC/MngLevSub.ascx";
                dependencies[2] = "~/UC/PageTitle.ascx";
                dependencies[3] = "~/UC/WebApiStats.ascx";
                dependencies[4] = "~/WorkingArea.master";
                dependencies[5] = "~/UC/GeneralMessage.ascx";
                ASP.settings_networks_discover_011_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.settings_networks_discover_011_aspx.__initialized = true;
            }
        }

        /// <summary>
        /// The explicit cast throws InvalidCastException if the context's profile is not a
        /// DefaultProfile.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Assigns the new control to the GeneralMessage1 field before initializing it, so the
        /// code-behind uses this same instance, and sets its ID after initialization.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_generalmessage_ascx @__BuildControlGeneralMessage1() {
            global::ASP.uc_generalmessage_ascx @__ctrl;
            @__ctrl = new global::ASP.uc_generalmessage_ascx();
            this.GeneralMessage1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GeneralMessage1";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_generalmessage_ascx @__BuildControlGeneralMessage2() {
            global::ASP.uc_generalmessage_ascx @__ctrl;
            @__ctrl = new global::ASP.uc_generalmessage_ascx();
            this.GeneralMessage2 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GeneralMessage2";
            return @__ctrl;
        }
        
        /// <summary>
        /// Unlike the user controls, a Literal is not initialized as a user control, so only its
        /// TemplateControl is pointed at this page.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlliteralReport() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Literal();
            this.literalReport = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "literalReport";
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills the "ContentArea" placeholder, and the order of AddParsedSubObject calls is the
        /// render order: GeneralMessage1, GeneralMessage2, then literalReport inside the
        /// "discoveryReport" div. Whatever text the code-behind puts in literalReport lands between
        /// the div tags.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent3(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            global::ASP.uc_generalmessage_ascx @__ctrl1 = this.@__BuildControlGeneralMessage1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            global::ASP.uc_generalmessage_ascx @__ctrl2 = this.@__BuildControlGeneralMessage2();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n     <div class=\"discoveryReport\">\r\n    "));
            global::System.Web.UI.WebControls.Literal @__ctrl3 = this.@__BuildControlliteralReport();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        </div>\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_pagetitle_ascx @__BuildControlPageTitle1() {
            global::ASP.uc_pagetitle_ascx @__ctrl;
            @__ctrl = new global::ASP.uc_pagetitle_ascx();
            this.PageTitle1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "PageTitle1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills the "PageTitleArea" placeholder with only the PageTitle1 control, padded by
        /// whitespace literals.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent5(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            global::ASP.uc_pagetitle_ascx @__ctrl1 = this.@__BuildControlPageTitle1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.settings_networks_discover_011_aspx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The template names "ContentArea" and "PageTitleArea" must match placeholder IDs in
            // this master page for their content to appear.
            @__ctrl.MasterPageFile = "~/WorkingArea.master";
            this.InitializeCulture();
            this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent3));
            this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent5));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// The base call comes first, then the tree is built and dependencies attached, and only
        /// then is request validation enabled. Later reads of form, query string or cookie values
        /// are therefore checked, and these reads throw HttpRequestValidationException on input the
        /// framework deems dangerous.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.settings_networks_discover_011_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -875299177;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
