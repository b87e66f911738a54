namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.HtmlControls;
    using System.Web.Management;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    public class settings_networks_algorithms_aspx : Dalvato.Go.Presentation.Web.Settings.Networks_Algorithms, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        private static bool __initialized;
        
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public settings_networks_algorithms_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Settings/Networks_Algorithms.aspx";
            if ((global::ASP.settings_networks_algorithms_aspx.__initialized == false)) {
                dependencies = new string[13];
                dependencies[0] = "~/UC/GeneralMessage.ascx";
                dependencies[1] = "~/UC/PopupStartStop.ascx";
                dependencies[2] = "~/UC/ToolBar.ascx";
                dependencies[3] = "~/UC/SubtabMenuNetworks.ascx";
                dependencies[4] = "~/WorkingArea.master";
                dependencies[5] = "~/UC/NetworkGridControl.ascx";
                dependencies[6] = "~/UC/MngLevSub.ascx";
                dependencies[7] = "~/Settings/Networks_Algorithms.aspx";
                dependencies[8] = "~/UC/MenuGeneral.ascx";
                dependencies[9] = "~/UC/PageTitle.ascx";
                dependencies[10] = "~/UC/WebApiStats.ascx";
                dependencies[11] = "~/UC/SubtabItem.ascx";
                dependencies[12] = "~/UC/NetworkFilter.ascx";
                global::ASP.settings_networks_algorithms_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.settings_networks_algorithms_aspx.__initialized = true;
            }
        }
        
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
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::ASP.uc_toolbar_ascx @__BuildControlToolBar1() {
            global::ASP.uc_toolbar_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_toolbar_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_toolbar_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_toolbar_ascx();
            }
            
            #line 46 "..\..\Settings\Networks_Algorithms.aspx"
            this.ToolBar1 = @__ctrl;
            
            #line default
            #line hidden
            System.Web.UI.ITemplate @__template = null;
            System.Type @__type = null;
            System.Web.UI.UserControl @__userControl = @__ctrl;
            @__userControl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "ToolBar1";
            
            #line 46 "..\..\Settings\Networks_Algorithms.aspx"
            @__ctrl.SelectionCommandsVisible = true;
            
            #line default
            #line hidden
            
            #line 46 "..\..\Settings\Networks_Algorithms.aspx"
            @__ctrl.GridFilterVisible = true;
            
            #line default
            #line hidden
            
            #line 46 "..\..\Settings\Networks_Algorithms.aspx"
            @__ctrl.GridEditingVisible = true;
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent1(System.Web.UI.Control __ctrl) {
            #line 45 "..\..\Settings\Networks_Algorithms.aspx"
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            #line default
            #line hidden
            
            #line 45 "..\..\Settings\Networks_Algorithms.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            #line default
            #line hidden
            
            #line 46 "..\..\Settings\Networks_Algorithms.aspx"
            System.Web.UI.Control @__ctrl1;
            
            #line default
            #line hidden
            
            #line 46 "..\..\Settings\Networks_Algorithms.aspx"
            @__ctrl1 = this.@__BuildControlToolBar1();
            
            #line default
            #line hidden
            
            #line 46 "..\..\Settings\Networks_Algorithms.aspx"
            __parser.AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            
            #line 46 "..\..\Settings\Networks_Algorithms.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlmodalPopupCSSLink() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            
            #line 54 "..\..\Settings\Networks_Algorithms.aspx"
            this.modalPopupCSSLink = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "modalPopupCSSLink";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlCss1(System.Web.UI.Control __ctrl) {
            #line 49 "..\..\Settings\Networks_Algorithms.aspx"
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            #line default
            #line hidden
            
            #line 49 "..\..\Settings\Networks_Algorithms.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            #line default
            #line hidden
            
            #line 54 "..\..\Settings\Networks_Algorithms.aspx"
            System.Web.UI.Control @__ctrl1;
            
            #line default
            #line hidden
            
            #line 54 "..\..\Settings\Networks_Algorithms.aspx"
            @__ctrl1 = this.@__BuildControlmodalPopupCSSLink();
            
            #line default
            #line hidden
            
            #line 54 "..\..\Settings\Networks_Algorithms.aspx"
            __parser.AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            
            #line 54 "..\..\Settings\Networks_Algorithms.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::ASP.uc_popupstartstop_ascx @__BuildControlpopupStartStop() {
            global::ASP.uc_popupstartstop_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_popupstartstop_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_popupstartstop_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_popupstartstop_ascx();
            }
            
            #line 57 "..\..\Settings\Networks_Algorithms.aspx"
            this.popupStartStop = @__ctrl;
            
            #line default
            #line hidden
            System.Web.UI.ITemplate @__template = null;
            System.Type @__type = null;
            System.Web.UI.UserControl @__userControl = @__ctrl;
            @__userControl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "popupStartStop";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControltopForm(System.Web.UI.Control __ctrl) {
            #line 56 "..\..\Settings\Networks_Algorithms.aspx"
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            #line default
            #line hidden
            
            #line 56 "..\..\Settings\Networks_Algorithms.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            #line default
            #line hidden
            
            #line 57 "..\..\Settings\Networks_Algorithms.aspx"
            System.Web.UI.Control @__ctrl1;
            
            #line default
            #line hidden
            
            #line 57 "..\..\Settings\Networks_Algorithms.aspx"
            @__ctrl1 = this.@__BuildControlpopupStartStop();
            
            #line default
            #line hidden
            
            #line 57 "..\..\Settings\Networks_Algorithms.aspx"
            __parser.AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            
            #line 57 "..\..\Settings\Networks_Algorithms.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::ASP.uc_networkfilter_ascx @__BuildControlNetworkFilter1() {
            global::ASP.uc_networkfilter_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_networkfilter_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_networkfilter_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_networkfilter_ascx();
            }
            
            #line 61 "..\..\Settings\Networks_Algorithms.aspx"
            this.NetworkFilter1 = @__ctrl;
            
            #line default
            #line hidden
            System.Web.UI.ITemplate @__template = null;
            System.Type @__type = null;
            System.Web.UI.UserControl @__userControl = @__ctrl;
            @__userControl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "NetworkFilter1";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent2(System.Web.UI.Control __ctrl) {
            #line 60 "..\..\Settings\Networks_Algorithms.aspx"
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            #line default
            #line hidden
            
            #line 60 "..\..\Settings\Networks_Algorithms.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            #line default
            #line hidden
            
            #line 61 "..\..\Settings\Networks_Algorithms.aspx"
            System.Web.UI.Control @__ctrl1;
            
            #line default
            #line hidden
            
            #line 61 "..\..\Settings\Networks_Algorithms.aspx"
            @__ctrl1 = this.@__BuildControlNetworkFilter1();
            
            #line default
            #line hidden
            
            #line 61 "..\..\Settings\Networks_Algorithms.aspx"
            __parser.AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            
            #line 61 "..\..\Settings\Networks_Algorithms.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::ASP.uc_generalmessage_ascx @__BuildControlGeneralMessage1() {
            global::ASP.uc_generalmessage_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_generalmessage_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_generalmessage_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_generalmessage_ascx();
            }
            
            #line 64 "..\..\Settings\Networks_Algorithms.aspx"
            this.GeneralMessage1 = @__ctrl;
            
            #line default
            #line hidden
            System.Web.UI.ITemplate @__template = null;
            System.Type @__type = null;
            System.Web.UI.UserControl @__userControl = @__ctrl;
            @__userControl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GeneralMessage1";
            
            #line 64 "..\..\Settings\Networks_Algorithms.aspx"
            @__ctrl.Type = Dalvato.Go.Presentation.Web.UC.GeneralMessageType.ERROR_MESSAGE;
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::ASP.uc_networkgridcontrol_ascx @__BuildControlNetworksGrid1() {
            global::ASP.uc_networkgridcontrol_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_networkgridcontrol_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_networkgridcontrol_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_networkgridcontrol_ascx();
            }
            
            #line 65 "..\..\Settings\Networks_Algorithms.aspx"
            this.NetworksGrid1 = @__ctrl;
            
            #line default
            #line hidden
            System.Web.UI.ITemplate @__template = null;
            System.Type @__type = null;
            System.Web.UI.UserControl @__userControl = @__ctrl;
            @__userControl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "NetworksGrid1";
            
            #line 65 "..\..\Settings\Networks_Algorithms.aspx"
            @__ctrl.Level2CheckedOnOnLine = true;
            
            #line default
            #line hidden
            
            #line 65 "..\..\Settings\Networks_Algorithms.aspx"
            @__ctrl.Level3CheckedOnOnLine = true;
            
            #line default
            #line hidden
            
            #line 65 "..\..\Settings\Networks_Algorithms.aspx"
            @__ctrl.Level2CheckedOnPreCheck = true;
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent3(System.Web.UI.Control __ctrl) {
            #line 63 "..\..\Settings\Networks_Algorithms.aspx"
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            #line default
            #line hidden
            
            #line 63 "..\..\Settings\Networks_Algorithms.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            #line default
            #line hidden
            
            #line 64 "..\..\Settings\Networks_Algorithms.aspx"
            System.Web.UI.Control @__ctrl1;
            
            #line default
            #line hidden
            
            #line 64 "..\..\Settings\Networks_Algorithms.aspx"
            @__ctrl1 = this.@__BuildControlGeneralMessage1();
            
            #line default
            #line hidden
            
            #line 64 "..\..\Settings\Networks_Algorithms.aspx"
            __parser.AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            
            #line 64 "..\..\Settings\Networks_Algorithms.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            #line default
            #line hidden
            
            #line 65 "..\..\Settings\Networks_Algorithms.aspx"
            System.Web.UI.Control @__ctrl2;
            
            #line default
            #line hidden
            
            #line 65 "..\..\Settings\Networks_Algorithms.aspx"
            @__ctrl2 = this.@__BuildControlNetworksGrid1();
            
            #line default
            #line hidden
            
            #line 65 "..\..\Settings\Networks_Algorithms.aspx"
            __parser.AddParsedSubObject(@__ctrl2);
            
            #line default
            #line hidden
            
            #line 65 "..\..\Settings\Networks_Algorithms.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::ASP.uc_subtabmenunetworks_ascx @__BuildControlSubtabMenuNetworks1() {
            global::ASP.uc_subtabmenunetworks_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_subtabmenunetworks_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_subtabmenunetworks_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_subtabmenunetworks_ascx();
            }
            
            #line 68 "..\..\Settings\Networks_Algorithms.aspx"
            this.SubtabMenuNetworks1 = @__ctrl;
            
            #line default
            #line hidden
            System.Web.UI.ITemplate @__template = null;
            System.Type @__type = null;
            System.Web.UI.UserControl @__userControl = @__ctrl;
            @__userControl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "SubtabMenuNetworks1";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent4(System.Web.UI.Control __ctrl) {
            #line 67 "..\..\Settings\Networks_Algorithms.aspx"
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            #line default
            #line hidden
            
            #line 67 "..\..\Settings\Networks_Algorithms.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            #line default
            #line hidden
            
            #line 68 "..\..\Settings\Networks_Algorithms.aspx"
            System.Web.UI.Control @__ctrl1;
            
            #line default
            #line hidden
            
            #line 68 "..\..\Settings\Networks_Algorithms.aspx"
            @__ctrl1 = this.@__BuildControlSubtabMenuNetworks1();
            
            #line default
            #line hidden
            
            #line 68 "..\..\Settings\Networks_Algorithms.aspx"
            __parser.AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            
            #line 68 "..\..\Settings\Networks_Algorithms.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::ASP.uc_pagetitle_ascx @__BuildControlPageTitle1() {
            global::ASP.uc_pagetitle_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_pagetitle_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_pagetitle_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_pagetitle_ascx();
            }
            
            #line 72 "..\..\Settings\Networks_Algorithms.aspx"
            this.PageTitle1 = @__ctrl;
            
            #line default
            #line hidden
            System.Web.UI.ITemplate @__template = null;
            System.Type @__type = null;
            System.Web.UI.UserControl @__userControl1 = @__ctrl;
            @__userControl1.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "PageTitle1";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent5(System.Web.UI.Control __ctrl) {
            #line 71 "..\..\Settings\Networks_Algorithms.aspx"
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            #line default
            #line hidden
            
            #line 71 "..\..\Settings\Networks_Algorithms.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            #line default
            #line hidden
            
            #line 72 "..\..\Settings\Networks_Algorithms.aspx"
            System.Web.UI.Control @__ctrl1;
            
            #line default
            #line hidden
            
            #line 72 "..\..\Settings\Networks_Algorithms.aspx"
            @__ctrl1 = this.@__BuildControlPageTitle1();
            
            #line default
            #line hidden
            
            #line 72 "..\..\Settings\Networks_Algorithms.aspx"
            __parser.AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            
            #line 72 "..\..\Settings\Networks_Algorithms.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.settings_networks_algorithms_aspx @__ctrl) {
            #line 1 "..\..\Settings\Networks_Algorithms.aspx"
            this.MasterPageFile = "~/WorkingArea.master";
            
            #line default
            #line hidden
            this.InitializeCulture();
            base.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            base.AddContentTemplate("CssArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlCss1)));
            base.AddContentTemplate("TopForm", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControltopForm)));
            base.AddContentTemplate("FilterArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            base.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent3)));
            base.AddContentTemplate("SubtabsArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent4)));
            base.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent5)));
            #line 34 "..\..\Settings\Networks_Algorithms.aspx"
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line default
            #line hidden
            
            #line 34 "..\..\Settings\Networks_Algorithms.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            
            #line default
            #line hidden
            
            #line 53 "..\..\Settings\Networks_Algorithms.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
            
            #line 58 "..\..\Settings\Networks_Algorithms.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            
            #line default
            #line hidden
            
            #line 66 "..\..\Settings\Networks_Algorithms.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
            
            #line 69 "..\..\Settings\Networks_Algorithms.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
            
            #line 73 "..\..\Settings\Networks_Algorithms.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.settings_networks_algorithms_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1271624501;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
