/*
 * Builds the control tree for the scheduler view settings page on the WorkingArea.master layout.
 * The constructor caches the page's file dependencies once per type in static fields, and
 * FrameworkInitialize attaches them to each instance after building the tree. Five master
 * placeholders are filled through template delegates: a script include, an inline stylesheet, the
 * main content, a scheduler subtab menu and the page title. The content area places a JSON
 * startup-data control, an inline startup script, an h5 list title and a Literal inside a table
 * layout. Each server control is also stored in a page member when its template runs.
 */
using System.Diagnostics;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Caching;
using System.Web.Profile;
using System.Web.SessionState;


namespace ASP {
    public class settings_scheduler_view_aspx : Dalvato.Go.Presentation.Web.Settings.Scheduler_View, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static flag shared by every instance; once set, constructors skip rebuilding the
        /// dependency list.
        /// </summary>
        static bool @__initialized;

        /// <summary>
        /// Holds the wrapped list from GetWrappedFileDependencies, built by the first constructor
        /// that sees the flag false and added to every instance during FrameworkInitialize.
        /// </summary>
        static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public settings_scheduler_view_aspx() {
            string[] dependencies;
            // Assigned on every construction, outside the flag check, so each instance carries its
            // own virtual path.
            this.AppRelativeVirtualPath = "~/Settings/Scheduler_View.aspx";
            if ((settings_scheduler_view_aspx.@__initialized == false)) {
                // The array must hold exactly the ten entries assigned below, indexes 0 through 9;
                // an eleventh assignment would throw IndexOutOfRangeException.
                dependencies = new string[10];
                dependencies[0] = "~/Settings/Scheduler_View.aspx";
                dependencies[1] = "~/UC/GeneralMessage.ascx";
                dependencies[2] = "~/UC/MngLevSub.ascx";
                dependencies[3] = "~/UC/PageTitle.ascx";
                dependencies[4] = "~/WorkingArea.master";
                dependencies[5] = "~/UC/WebApiStats.ascx";
                dependencies[6] = "~/UC/LiteralPageJsonStartupData.ascx";
                dependencies[7] = "~/UC/SubtabMenuScheduler.ascx";
                dependencies[8] = "~/UC/SubtabItem.ascx";
                dependencies[9] = "~/UC/MenuGeneral.ascx";
                settings_scheduler_view_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                settings_scheduler_view_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Typed access to Context.Profile; the cast throws InvalidCastException when the
        /// configured profile is not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Hides the base member with a global_asax-typed version so application members need no
        /// cast.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlScript1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/js/offlinenetworks.js\"></script> \r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContentCSS(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <style media=\"screen\" type=\"text/css\">\r\n        .disabled {\r\n            color: Gray;\r\n        }\r\n    </style>\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private uc_literalpagejsonstartupdata_ascx @__BuildControlLiteralJsStartupData() {
            uc_literalpagejsonstartupdata_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_literalpagejsonstartupdata_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_literalpagejsonstartupdata_ascx))));
            }
            else {
                @__ctrl = new uc_literalpagejsonstartupdata_ascx();
            }
            this.LiteralJsStartupData = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "LiteralJsStartupData";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControllistTitle() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("h5");
            this.listTitle = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "listTitle";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Literal @__BuildControlLiteral1() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.Literal1 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Literal1";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent3(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n     "));
            // The startup-data control is added directly before the inline script, so its output
            // precedes the script in the markup.
            uc_literalpagejsonstartupdata_ascx @__ctrl1 = this.@__BuildControlLiteralJsStartupData();
            @__parser.AddParsedSubObject(@__ctrl1);
            // The inline script waits for the domready event, then passes startUpData.isOffline to
            // offlineNetworkExt.Helpers.initialize. Both startUpData and offlineNetworkExt must
            // exist by then, or the call fails in the browser. The markup also opens the table and
            // blockquote that hold the title and literal.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n     <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n            //<![CDATA[\r\n\r\n               window.addEvent(\'domready\', function () {\r\n                   offlineNetworkExt.Helpers.initialize(startUpData.isOffline);\r\n               });\r\n\r\n            //]]>\r\n    </script>\r\n\r\n    <div id=\"boxSettingsAccountsOverview\">\r\n        <table width=\"100%\" class=\"wkaDataOverview\">\r\n            <tr>\r\n                <td>\r\n                    <blockquote id=\"boxAccountsOverview\">\r\n                        "));
            // The title and literal sit inside the blockquote; the literal closing markup after
            // them ends the table, so inserting controls must keep that nesting balanced.
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl2 = this.@__BuildControllistTitle();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
            System.Web.UI.WebControls.Literal @__ctrl3 = this.@__BuildControlLiteral1();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    </blockquote>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private uc_subtabmenuscheduler_ascx @__BuildControlSubtabMenuScheduler1() {
            uc_subtabmenuscheduler_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_subtabmenuscheduler_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_subtabmenuscheduler_ascx))));
            }
            else {
                @__ctrl = new uc_subtabmenuscheduler_ascx();
            }
            this.SubtabMenuScheduler1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "SubtabMenuScheduler1";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent4(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            uc_subtabmenuscheduler_ascx @__ctrl1 = this.@__BuildControlSubtabMenuScheduler1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private uc_pagetitle_ascx @__BuildControlPageTitle1() {
            uc_pagetitle_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_pagetitle_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_pagetitle_ascx))));
            }
            else {
                @__ctrl = new uc_pagetitle_ascx();
            }
            this.PageTitle1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "PageTitle1";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent5(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            uc_pagetitle_ascx @__ctrl1 = this.@__BuildControlPageTitle1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(settings_scheduler_view_aspx @__ctrl) {
            // The master page is set first. The five placeholder names below must match
            // ContentPlaceHolder IDs in WorkingArea.master, and each delegate builds its controls
            // only when that template runs.
            @__ctrl.MasterPageFile = "~/WorkingArea.master";
            // Sets the request's culture before any template builds controls.
            this.InitializeCulture();
            this.AddContentTemplate("ScriptArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlScript1));
            this.AddContentTemplate("CssArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContentCSS));
            this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent3));
            this.AddContentTemplate("SubtabsArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent4));
            this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent5));
            // These whitespace literals sit at the top level of the page, outside every content
            // template.
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(settings_scheduler_view_aspx.@__fileDependencies);
            // Turns on ASP.NET request validation for later reads of request collections such as
            // Form and QueryString.
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -449244543;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
