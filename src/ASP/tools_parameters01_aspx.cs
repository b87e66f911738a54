/*
 * Builds the page served at ~/Tools/Parameters01.aspx on top of the Parameters01 class. It binds
 * the page to the WorkingArea master and fills four content areas: a network filter, a message box
 * above a network grid, a toolbar limited to grid controls, and a page title. It registers no CSS
 * or script areas. The constructor builds the file dependency set once per type in static fields,
 * and FrameworkInitialize attaches it to each instance after building the tree. Each factory
 * method stores its control in the inherited field before returning it to the template body.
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
    /// IRequiresSessionState gives read-write session access, and IHttpHandler exposes
    /// ProcessRequest to the runtime.
    /// </summary>
    public class tools_parameters01_aspx : Dalvato.Go.Presentation.Web.Tools.Parameters01, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        /// <summary>
        /// True once the static dependency set has been built for this type.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Shared dependency set, attached to every instance in FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public tools_parameters01_aspx() {
            this.AppRelativeVirtualPath = "~/Tools/Parameters01.aspx";
            if ((ASP.tools_parameters01_aspx.__initialized == false)) {
                System.String[] dependencies;
                // Ten entries with the same set of user controls as the Commands page, in a
                // different order. MngLevSub, MenuGeneral and WebApiStats are not created in this
                // class.
                dependencies = new System.String [10] {
                        "~/UC/GeneralMessage.ascx",
                        "~/UC/MngLevSub.ascx",
                        "~/UC/ToolBar.ascx",
                        "~/UC/MenuGeneral.ascx",
                        "~/UC/NetworkGridControl.ascx",
                        "~/WorkingArea.master",
                        "~/Tools/Parameters01.aspx",
                        "~/UC/PageTitle.ascx",
                        "~/UC/WebApiStats.ascx",
                        "~/UC/NetworkFilter.ascx"};
                ASP.tools_parameters01_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Assigned after the dependency set, so a failed build leaves the flag false and
                // the next instance tries again.
                ASP.tools_parameters01_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Typed profile access; the explicit cast throws for a non-null profile of another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Typed access to the application object as global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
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
            __ctrl.ID = "NetworkFilter1";
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            ASP.uc_networkfilter_ascx __ctrl1 = this.__BuildControlNetworkFilter1();
            __parser.AddParsedSubObject(__ctrl1);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private ASP.uc_generalmessage_ascx __BuildControlGeneralMessage1() {
            ASP.uc_generalmessage_ascx __ctrl;
            // Uses the registered activator when one exists, otherwise new; a wrong type from the
            // activator makes the cast throw.
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((ASP.uc_generalmessage_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_generalmessage_ascx))));
            }
            else {
                __ctrl = new ASP.uc_generalmessage_ascx();
            }
            // Filled before initialization, so the Parameters01 code can show messages through
            // this field.
            this.GeneralMessage1 = __ctrl;
            __ctrl.InitializeAsUserControl(this.Page);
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
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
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
            __ctrl.GridExplorationVisible = true;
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
        private void __BuildControlTree(ASP.tools_parameters01_aspx __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // Must be set before PreInit, which this call path satisfies because
            // FrameworkInitialize runs earlier.
            __ctrl.MasterPageFile = "~/WorkingArea.master";
            // Culture initialization runs before template registration, so a culture chosen by
            // Parameters01 applies when the templates are instantiated.
            this.InitializeCulture();
            this.AddContentTemplate("FilterArea", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent1));
            this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent2));
            this.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent3));
            this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent5));
            // Whitespace-only literals that add no visible content.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The tree is built after the base setup and before the dependencies are attached.
            // ValidateInput comes last, so later reads of request input throw on values it flags.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.tools_parameters01_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1043682630;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
