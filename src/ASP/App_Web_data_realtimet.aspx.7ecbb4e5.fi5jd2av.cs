/*
 * Serves the real-time table page on top of the RealTimeTable base page, inside the WorkingArea
 * master page. The constructor fills a list of file dependencies once per process and keeps it in
 * static fields. FrameworkInitialize then builds the control tree, adds those dependencies to the
 * response and turns on request input validation. The tree is split into five named content
 * templates. Each template has its own builder method, which creates user controls and literals,
 * stores them in page members and places them between fixed markup.
 */
namespace ASP {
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
    using Dalvato.Go.Presentation.Web.Sec;
    using Dalvato.Go.Presentation.Web.Agt;
    using Dalvato.Go.Presentation.Web.Utils;
    using Dalvato.Go.Presentation.Web.UC;
    using Dalvato.Go.Frontend.Common;
    using Dalvato.Go.Data.Platform;
    using Dalvato.Go.Presentation.Web.Data;
    using Dalvato.Go.Presentation.Web.Evt;
    using Dalvato.Go.Presentation.Web.Local;
    
    
    /// <summary>
    /// Page handler class: it adds markup and control wiring to RealTimeTable and takes session
    /// state through IRequiresSessionState.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class data_realtimetable_aspx : global::Dalvato.Go.Presentation.Web.Data.RealTimeTable, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        #pragma warning disable 1591
        
        /// <summary>
        /// Set only when the TopForm template is built by __BuildControlpopupStartStop, so it is
        /// null before the control tree exists.
        /// </summary>
        protected global::uc_popupstartstop_ascx popupStartStop;
        
        #pragma warning restore 1591

        /// <summary>
        /// Shared by every instance of the page, so the dependency list is wrapped on the first
        /// construction only.
        /// </summary>
        private static bool @__initialized = false;
        
        /// <summary>
        /// Holds the wrapped dependency list that FrameworkInitialize adds to each request, and
        /// stays null until the first constructor run finishes.
        /// </summary>
        private static object @__fileDependencies = null;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public data_realtimetable_aspx() {
            // The app-relative path is set before the dependency check, so every instance knows
            // its own location even when the static list already exists.
            this.AppRelativeVirtualPath = "~/Data/RealTimeTable.aspx";
            if ((global::ASP.data_realtimetable_aspx.@__initialized == false)) {
                // Lists the page itself, its master page and the user controls that its templates
                // build.
                string[] fileDependencies = new string[] {
                        "~/UC/GeneralMessage.ascx",
                        "~/UC/PopupStartStop.ascx",
                        "~/UC/ToolBar.ascx",
                        "~/UC/MngLevSub.ascx",
                        "~/UC/PageTitle.ascx",
                        "~/WorkingArea.master",
                        "~/UC/ToolBarFilter.ascx",
                        "~/UC/WebApiStats.ascx",
                        "~/Data/RealTimeTable.aspx"};
                // The flag is set only after the wrapped list is stored, so a later instance never
                // skips the work while the field is still null.
                global::ASP.data_realtimetable_aspx.@__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                global::ASP.data_realtimetable_aspx.@__initialized = true;
            }
        }

        #pragma warning disable 1591
        /// <summary>
        /// Hides the base Profile with a typed view, and the cast throws if the context holds a
        /// profile of another type.
        /// </summary>
        protected new global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        #pragma warning restore 1591

        #pragma warning disable 1591
        /// <summary>
        /// Casts the running application object to the site's global_asax type, and the cast fails
        /// if the application runs as another class.
        /// </summary>
        protected global::global_asax ApplicationInstance {
            get {
                return ((global::global_asax)(this.Context.ApplicationInstance));
            }
        }
        #pragma warning restore 1591

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generalmessage_ascx @__BuildControlGeneralMessage1() {
            global::uc_generalmessage_ascx @__ctrl;
            @__ctrl = new global::uc_generalmessage_ascx();
            // The page member is set before initialization, so page code can reach the message
            // control through GeneralMessage1 once the ContentArea template is built.
            this.GeneralMessage1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GeneralMessage1";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ExtraCssClass", "actionfeedback");
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitJsStartupParameters() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Literal();
            this.litJsStartupParameters = @__ctrl;
            // Setting TemplateControl ties the literal to this page, so paths and resources
            // resolve against it even though the literal sits inside a template.
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litJsStartupParameters";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlRealTimeTableContent() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Literal();
            this.RealTimeTableContent = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "RealTimeTableContent";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            
            // The grid script is included before the inline domready handler, so
            // liteGridCollapseAll exists by the time that handler runs.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n     \r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script" +
                        "/js/liteGrid.js\"></script>\r\n\r\n     "));
            
            global::uc_generalmessage_ascx @__ctrl1;
            @__ctrl1 = this.@__BuildControlGeneralMessage1();
            @__parser.AddParsedSubObject(@__ctrl1);
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n    "));
            
            System.Web.UI.WebControls.Literal @__ctrl2;
            @__ctrl2 = this.@__BuildControllitJsStartupParameters();
            @__parser.AddParsedSubObject(@__ctrl2);
            
            // Collapses all grid rows at DOM ready, but only when a global $collapseOnLoad is
            // defined at that moment; otherwise the table keeps its rendered state.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n    <script type=\"text/javascript\">\r\n        window.addEvent(\'domready" +
                        "\',\r\n            function() {\r\n                if (typeof($collapseOnLo" +
                        "ad) != \"undefined\") {\r\n                    liteGridCollapseAll(null);" +
                        "\r\n                }\r\n            });\r\n    </script>\r\n     \r\n    "));
            
            // The table content literal comes after the scripts and is rendered last in the
            // content area.
            System.Web.UI.WebControls.Literal @__ctrl3;
            @__ctrl3 = this.@__BuildControlRealTimeTableContent();
            @__parser.AddParsedSubObject(@__ctrl3);
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_toolbar_ascx @__BuildControltoolBar() {
            global::uc_toolbar_ascx @__ctrl;
            @__ctrl = new global::uc_toolbar_ascx();
            this.toolBar = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "toolBar";
            
            // Both toolbar switches are set after the toolbar is initialized and before it joins
            // the tree, so the toolbar sees them from its first lifecycle event on.
            @__ctrl.GridExplorationVisible = true;
            
            @__ctrl.PrintVisible = true;
            
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_toolbarfilter_ascx @__BuildControltoolBarFilter() {
            global::uc_toolbarfilter_ascx @__ctrl;
            @__ctrl = new global::uc_toolbarfilter_ascx();
            this.toolBarFilter = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "toolBarFilter";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent3(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            global::uc_toolbar_ascx @__ctrl4;
            @__ctrl4 = this.@__BuildControltoolBar();
            @__parser.AddParsedSubObject(@__ctrl4);
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            global::uc_toolbarfilter_ascx @__ctrl5;
            @__ctrl5 = this.@__BuildControltoolBarFilter();
            @__parser.AddParsedSubObject(@__ctrl5);
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlmodalPopupCSSLink() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Literal();
            this.modalPopupCSSLink = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "modalPopupCSSLink";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlCss1(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            System.Web.UI.WebControls.Literal @__ctrl6;
            @__ctrl6 = this.@__BuildControlmodalPopupCSSLink();
            @__parser.AddParsedSubObject(@__ctrl6);
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_popupstartstop_ascx @__BuildControlpopupStartStop() {
            global::uc_popupstartstop_ascx @__ctrl;
            @__ctrl = new global::uc_popupstartstop_ascx();
            this.popupStartStop = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "popupStartStop";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControltopForm(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            global::uc_popupstartstop_ascx @__ctrl7;
            @__ctrl7 = this.@__BuildControlpopupStartStop();
            @__parser.AddParsedSubObject(@__ctrl7);
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_pagetitle_ascx @__BuildControlPageTitle1() {
            global::uc_pagetitle_ascx @__ctrl;
            @__ctrl = new global::uc_pagetitle_ascx();
            this.PageTitle1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "PageTitle1";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent5(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            global::uc_pagetitle_ascx @__ctrl8;
            @__ctrl8 = this.@__BuildControlPageTitle1();
            @__parser.AddParsedSubObject(@__ctrl8);
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.data_realtimetable_aspx @__ctrl) {
            
            @__ctrl.EnableEventValidation = true;
            @__ctrl.MasterPageFile = "~/WorkingArea.master";
            
            // With view state disabled at page level, controls keep no view state across postbacks
            // unless they turn it back on themselves.
            @__ctrl.ViewStateMode = System.Web.UI.ViewStateMode.Disabled;
            
            // Culture is set before any template is built, so culture-dependent values in the
            // templates use the request's culture.
            this.InitializeCulture();
            // Each builder runs only when its template is instantiated into the master page, not
            // here at registration.
            this.AddContentTemplate("ContentArea", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            this.AddContentTemplate("ToolbarArea", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent3)));
            this.AddContentTemplate("CssArea", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlCss1)));
            this.AddContentTemplate("TopForm", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControltopForm)));
            this.AddContentTemplate("PageTitleArea", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent5)));
            
            // These whitespace literals sit outside every content template and add no visible
            // markup.
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl(" \r\n"));
            
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base initialization runs first, so the master page and culture settings below
            // apply to a fully set up page.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Attaches the dependencies computed in the constructor to this request's response.
            this.AddWrappedFileDependencies(global::ASP.data_realtimetable_aspx.@__fileDependencies);
            // Marks the request collections for validation, so potentially dangerous input raises
            // an error when the page code reads it.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed value and not a hash computed at run time, so changing it changes
            // what the page reports as its type hash.
            return -524054018;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Hands the request to the base page pipeline with no added steps.
            base.ProcessRequest(context);
        }
    }
}
