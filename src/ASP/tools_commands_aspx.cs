/*
 * Builds the page served at ~/Tools/Commands.aspx on top of the Commands class. It binds the page
 * to the WorkingArea master and fills five of its content areas: a script include with inline
 * styles, a message box above a network grid, a network filter, a toolbar and a page title. The
 * constructor builds the file dependency list once per type and keeps it in static fields.
 * FrameworkInitialize then builds the control tree, attaches those dependencies to the instance
 * and turns on request validation. Each factory method creates one control, stores it in the
 * matching inherited field and returns it to the template body that nests it.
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
    /// IRequiresSessionState gives the page read-write session state, and IHttpHandler lets the
    /// runtime hand requests to it through ProcessRequest.
    /// </summary>
    public class tools_commands_aspx : Dalvato.Go.Presentation.Web.Tools.Commands, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        /// <summary>
        /// Becomes true after the first constructor run, so later instances reuse the static
        /// dependency set instead of building it again.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Wrapped dependency set shared by every instance of this type; FrameworkInitialize
        /// attaches it to each page so the page is tied to changes in the listed files.
        /// </summary>
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public tools_commands_aspx() {
            // The page's own virtual path; the same path also appears in the dependency list
            // below.
            this.AppRelativeVirtualPath = "~/Tools/Commands.aspx";
            if ((ASP.tools_commands_aspx.__initialized == false)) {
                System.String[] dependencies;
                // Ten entries: this page, the master and eight user controls. Only five of those
                // controls are created in this class; MngLevSub, MenuGeneral and WebApiStats are
                // never built here.
                dependencies = new System.String [10] {
                        "~/UC/GeneralMessage.ascx",
                        "~/UC/MngLevSub.ascx",
                        "~/UC/ToolBar.ascx",
                        "~/UC/NetworkGridControl.ascx",
                        "~/WorkingArea.master",
                        "~/UC/MenuGeneral.ascx",
                        "~/UC/PageTitle.ascx",
                        "~/UC/WebApiStats.ascx",
                        "~/Tools/Commands.aspx",
                        "~/UC/NetworkFilter.ascx"};
                ASP.tools_commands_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag is set only after the static field is filled, so if
                // GetWrappedFileDependencies throws, the flag stays false and the next constructor
                // tries again.
                ASP.tools_commands_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Typed view of the request's profile; the explicit cast throws InvalidCastException if
        /// Context.Profile is some other non-null profile type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Typed view of the running application object; the cast fails the same way if the
        /// instance is not a global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlcssContent(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/js/comman" +
                        "ds.js\"></script>\r\n\r\n<style type=\"text/css\">\r\n    a.action-message-error" +
                        " {\r\n        margin-top: 15px;\r\n        text-align: center;\r\n        fo" +
                        "nt-size: 20px;\r\n        display: block;\r\n    }\r\n\r\n    .tip-wrap{\r\n\t\twidth: " +
                        "400px;\r\n\t}\r\n    \r\n    /*.tip-wrap-command {\r\n    background-color: #FEF" +
                        "FBC;\r\n    color: #333;\r\n    font-size: 11px;\r\n    z-index: 10002;\r\n    bord" +
                        "er-width: 1px;\r\n    border-color: #333;\r\n    padding: 4px 8px 8px;\t\r\n    wid" +
                        "th: 400px;\r\n    visibility:visible;\r\n    }\r\n    \r\n    .tip-wrap-command di" +
                        "v.tip-title{ margin: 4px 0;font-size: 12px;line-height: 14px;}\r\n    .tip-wra" +
                        "p-command div.tip-text{ margin: 4px 0; font-size: 10px;line-height:12px}*/\r\n</s" +
                        "tyle>\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private ASP.uc_generalmessage_ascx __BuildControlGeneralMessage1() {
            ASP.uc_generalmessage_ascx __ctrl;
            // When an activator is registered, it supplies the instance and the result is cast to
            // the exact control type, so a wrong type throws; otherwise the control is built with
            // new.
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((ASP.uc_generalmessage_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_generalmessage_ascx))));
            }
            else {
                __ctrl = new ASP.uc_generalmessage_ascx();
            }
            // The inherited field is filled before initialization, so the Commands code can reach
            // this control later in the lifecycle.
            this.GeneralMessage1 = __ctrl;
            // Ties the user control to this page before any property is set on it.
            __ctrl.InitializeAsUserControl(this.Page);
            // After the ID, ExtraCssClass is passed through IAttributeAccessor as the raw string
            // actionstop, not through a typed property.
            __ctrl.ID = "GeneralMessage1";
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("ExtraCssClass", "actionstop");
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private ASP.uc_networkgridcontrol_ascx __BuildControlNetworksGrid1() {
            ASP.uc_networkgridcontrol_ascx __ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((ASP.uc_networkgridcontrol_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_networkgridcontrol_ascx))));
            }
            else {
                __ctrl = new ASP.uc_networkgridcontrol_ascx();
            }
            this.NetworksGrid1 = __ctrl;
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "NetworksGrid1";
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            ASP.uc_generalmessage_ascx __ctrl1 = this.__BuildControlGeneralMessage1();
            __parser.AddParsedSubObject(__ctrl1);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            ASP.uc_networkgridcontrol_ascx __ctrl2 = this.__BuildControlNetworksGrid1();
            __parser.AddParsedSubObject(__ctrl2);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private ASP.uc_networkfilter_ascx __BuildControlNetworkFilter1() {
            ASP.uc_networkfilter_ascx __ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((ASP.uc_networkfilter_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_networkfilter_ascx))));
            }
            else {
                __ctrl = new ASP.uc_networkfilter_ascx();
            }
            this.NetworkFilter1 = __ctrl;
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.DisplayActions = true;
            __ctrl.ID = "NetworkFilter1";
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            ASP.uc_networkfilter_ascx __ctrl1 = this.__BuildControlNetworkFilter1();
            __parser.AddParsedSubObject(__ctrl1);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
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
            __ctrl.SelectionCommandsVisible = true;
            __ctrl.GridExplorationVisible = true;
            __ctrl.ExecuteCommandsVisible = true;
            __ctrl.FilterCommandsVisible = true;
            __ctrl.UnfilterCommandsVisible = true;
            __ctrl.GridFilterVisible = true;
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent3(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            ASP.uc_toolbar_ascx __ctrl1 = this.__BuildControlToolBar1();
            __parser.AddParsedSubObject(__ctrl1);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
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
        private void __BuildControlTree(ASP.tools_commands_aspx __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // Must be set during FrameworkInitialize, because the framework accepts MasterPageFile
            // only up to PreInit.
            __ctrl.MasterPageFile = "~/WorkingArea.master";
            // View state is enabled explicitly here; neither of the other two pages in this
            // document sets it.
            __ctrl.EnableViewState = true;
            // Runs before any template is registered, so a culture chosen by the Commands class is
            // in effect before the templates are instantiated.
            this.InitializeCulture();
            this.AddContentTemplate("CssArea", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlcssContent));
            this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent1));
            this.AddContentTemplate("FilterArea", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent2));
            this.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent3));
            this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent5));
            // Whitespace-only literals that add no visible content to the page.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.tools_commands_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant for this page type. The value is the same for every
            // instance and every request.
            return 59691259;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
