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
    
    
    public class settings_alarms_view_aspx : Dalvato.Go.Presentation.Web.Settings.Alarms_View, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        private static bool __initialized;
        
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public settings_alarms_view_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Settings/Alarms_View.aspx";
            if ((global::ASP.settings_alarms_view_aspx.__initialized == false)) {
                dependencies = new string[9];
                dependencies[0] = "~/UC/MngLevSub.ascx";
                dependencies[1] = "~/UC/SubtabMenuSettingsAlarms.ascx";
                dependencies[2] = "~/UC/PageTitle.ascx";
                dependencies[3] = "~/WorkingArea.master";
                dependencies[4] = "~/Settings/Alarms_View.aspx";
                dependencies[5] = "~/UC/LiteralPageJsonStartupData.ascx";
                dependencies[6] = "~/UC/WebApiStats.ascx";
                dependencies[7] = "~/UC/SubtabItem.ascx";
                dependencies[8] = "~/UC/MenuGeneral.ascx";
                global::ASP.settings_alarms_view_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.settings_alarms_view_aspx.__initialized = true;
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
        private void __BuildControlScript1(System.Web.UI.Control __ctrl) {
            #line 40 "..\..\Settings\Alarms_View.aspx"
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            #line default
            #line hidden
            
            #line 40 "..\..\Settings\Alarms_View.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/js/off" +
                        "linenetworks.js\"></script> \r\n    <script language=\"JavaScript\" type=\"text/Ja" +
                        "vaScript\" src=\"/script/js/visualCalendar.js\"></script> \r\n"));
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContentCSS(System.Web.UI.Control __ctrl) {
            #line 43 "..\..\Settings\Alarms_View.aspx"
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            #line default
            #line hidden
            
            #line 43 "..\..\Settings\Alarms_View.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <style media=\"screen\" type=\"text/css\">\r\n        .disabled {\r\n          " +
                        "  color: Gray;\r\n        }\r\n    </style>\r\n"));
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::ASP.uc_literalpagejsonstartupdata_ascx @__BuildControlLiteralJsStartupData() {
            global::ASP.uc_literalpagejsonstartupdata_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_literalpagejsonstartupdata_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_literalpagejsonstartupdata_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_literalpagejsonstartupdata_ascx();
            }
            
            #line 59 "..\..\Settings\Alarms_View.aspx"
            this.LiteralJsStartupData = @__ctrl;
            
            #line default
            #line hidden
            System.Web.UI.ITemplate @__template = null;
            System.Type @__type = null;
            System.Web.UI.UserControl @__userControl = @__ctrl;
            @__userControl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "LiteralJsStartupData";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControllistTitle() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("h5");
            
            #line 62 "..\..\Settings\Alarms_View.aspx"
            this.listTitle = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "listTitle";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlLiteral1() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            
            #line 73 "..\..\Settings\Alarms_View.aspx"
            this.Literal1 = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Literal1";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent3(System.Web.UI.Control __ctrl) {
            #line 52 "..\..\Settings\Alarms_View.aspx"
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            #line default
            #line hidden
            
            #line 52 "..\..\Settings\Alarms_View.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n     "));
            
            #line default
            #line hidden
            
            #line 55 "..\..\Settings\Alarms_View.aspx"
            System.Web.UI.Control @__ctrl1;
            
            #line default
            #line hidden
            
            #line 55 "..\..\Settings\Alarms_View.aspx"
            @__ctrl1 = this.@__BuildControlLiteralJsStartupData();
            
            #line default
            #line hidden
            
            #line 55 "..\..\Settings\Alarms_View.aspx"
            __parser.AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            
            #line 55 "..\..\Settings\Alarms_View.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n     <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n            //<![CD" +
                        "ATA[\r\n\r\n               window.addEvent(\'domready\', function () {\r\n                   " +
                        "offlineNetworkExt.Helpers.initialize(startUpData.isOffline);\r\n\r\n              " +
                        "      // Tooltips\r\n                    var myTips = new Tips($$(\'.calendarTipp" +
                        "ed\'), {\r\n                        text: \"tip\",\r\n                        title:" +
                        " \"tipTitlea\",\r\n                        showDelay: 500\r\n                    });\r" +
                        "\n\r\n                   myTips.removeEvents(\'show\').addEvent(\'show\', function (tip, " +
                        "el) {\r\n                       var alarmCategoryId = $(el).get(\'data-id\');\r\n\r\n " +
                        "                      var isDebugView = false; // display clalendar in a div, use" +
                        "ful for css debug\r\n                       if (isDebugView) {\r\n                    " +
                        "        visualCalendar.Cal.getAndRenderTooltip(alarmCategoryId, this, \'calendarViewe" +
                        "rDebug\'); \r\n                       }\r\n\r\n                       visualCalendar.C" +
                        "al.getAndRenderTooltip(alarmCategoryId, this);\r\n                       tip.fade" +
                        "(\'in\');\r\n                   });\r\n\r\n                   myTips.removeEvents(\'hide\'" +
                        ").addEvent(\'hide\', function (tip, el) {\r\n                        tip.fade(\'hide\')" +
                        ";\r\n                    });\r\n\r\n               });\r\n\r\n            //]]>\r\n  " +
                        "  </script>\r\n\r\n\r\n    <div id=\"boxSettingsAccountsOverview\">\r\n        <table " +
                        "width=\"100%\" class=\"wkaDataOverview\">\r\n            <tr>\r\n                <td" +
                        ">\r\n                    <blockquote id=\"boxAccountsOverview\">\r\n                  " +
                        "      "));
            
            #line default
            #line hidden
            
            #line 83 "..\..\Settings\Alarms_View.aspx"
            System.Web.UI.Control @__ctrl2;
            
            #line default
            #line hidden
            
            #line 83 "..\..\Settings\Alarms_View.aspx"
            @__ctrl2 = this.@__BuildControllistTitle();
            
            #line default
            #line hidden
            
            #line 83 "..\..\Settings\Alarms_View.aspx"
            __parser.AddParsedSubObject(@__ctrl2);
            
            #line default
            #line hidden
            
            #line 83 "..\..\Settings\Alarms_View.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
            
            #line default
            #line hidden
            
            #line 84 "..\..\Settings\Alarms_View.aspx"
            System.Web.UI.Control @__ctrl3;
            
            #line default
            #line hidden
            
            #line 84 "..\..\Settings\Alarms_View.aspx"
            @__ctrl3 = this.@__BuildControlLiteral1();
            
            #line default
            #line hidden
            
            #line 84 "..\..\Settings\Alarms_View.aspx"
            __parser.AddParsedSubObject(@__ctrl3);
            
            #line default
            #line hidden
            
            #line 84 "..\..\Settings\Alarms_View.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    </blockquote>\r\n                </td>\r\n            </tr>\r\n   " +
                        "     </table>\r\n        <div id=\"calendarViewerDebug\"></div>\r\n    </div>\r\n"));
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::ASP.uc_subtabmenusettingsalarms_ascx @__BuildControlSubtabMenuSettingsAlarms1() {
            global::ASP.uc_subtabmenusettingsalarms_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_subtabmenusettingsalarms_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_subtabmenusettingsalarms_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_subtabmenusettingsalarms_ascx();
            }
            
            #line 88 "..\..\Settings\Alarms_View.aspx"
            this.SubtabMenuSettingsAlarms1 = @__ctrl;
            
            #line default
            #line hidden
            System.Web.UI.ITemplate @__template = null;
            System.Type @__type = null;
            System.Web.UI.UserControl @__userControl = @__ctrl;
            @__userControl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "SubtabMenuSettingsAlarms1";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent4(System.Web.UI.Control __ctrl) {
            #line 87 "..\..\Settings\Alarms_View.aspx"
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            #line default
            #line hidden
            
            #line 87 "..\..\Settings\Alarms_View.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            #line default
            #line hidden
            
            #line 88 "..\..\Settings\Alarms_View.aspx"
            System.Web.UI.Control @__ctrl1;
            
            #line default
            #line hidden
            
            #line 88 "..\..\Settings\Alarms_View.aspx"
            @__ctrl1 = this.@__BuildControlSubtabMenuSettingsAlarms1();
            
            #line default
            #line hidden
            
            #line 88 "..\..\Settings\Alarms_View.aspx"
            __parser.AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            
            #line 88 "..\..\Settings\Alarms_View.aspx"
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
            
            #line 92 "..\..\Settings\Alarms_View.aspx"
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
            #line 91 "..\..\Settings\Alarms_View.aspx"
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            #line default
            #line hidden
            
            #line 91 "..\..\Settings\Alarms_View.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            #line default
            #line hidden
            
            #line 92 "..\..\Settings\Alarms_View.aspx"
            System.Web.UI.Control @__ctrl1;
            
            #line default
            #line hidden
            
            #line 92 "..\..\Settings\Alarms_View.aspx"
            @__ctrl1 = this.@__BuildControlPageTitle1();
            
            #line default
            #line hidden
            
            #line 92 "..\..\Settings\Alarms_View.aspx"
            __parser.AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            
            #line 92 "..\..\Settings\Alarms_View.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.settings_alarms_view_aspx @__ctrl) {
            #line 1 "..\..\Settings\Alarms_View.aspx"
            this.MasterPageFile = "~/WorkingArea.master";
            
            #line default
            #line hidden
            this.InitializeCulture();
            base.AddContentTemplate("ScriptArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlScript1)));
            base.AddContentTemplate("CssArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContentCSS)));
            base.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent3)));
            base.AddContentTemplate("SubtabsArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent4)));
            base.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent5)));
            #line 28 "..\..\Settings\Alarms_View.aspx"
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line default
            #line hidden
            
            #line 28 "..\..\Settings\Alarms_View.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            
            #line default
            #line hidden
            
            #line 42 "..\..\Settings\Alarms_View.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
            
            #line 50 "..\..\Settings\Alarms_View.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
            
            #line 86 "..\..\Settings\Alarms_View.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.settings_alarms_view_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -103075008;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
