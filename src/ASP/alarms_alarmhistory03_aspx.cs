/*
 * Builds the alarm-history page on top of its code-behind base class. The constructor records the
 * page path and, once per type, caches a wrapped list of eight files the page depends on.
 * FrameworkInitialize then sets page options, binds the WorkingArea master and registers five
 * content templates for named master placeholders. It also attaches the cached dependencies and
 * turns on request validation. Each template method adds literal markup and child controls in
 * render order. Each control builder stores its control in a base-class field, so code in the base
 * can reach it.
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
    
    
    /// <summary>
    /// Serves ~/Alarms/AlarmHistory03.aspx as an HTTP handler. IRequiresSessionState gives the
    /// request read-write session access.
    /// </summary>
    public class alarms_alarmhistory03_aspx : Dalvato.Go.Presentation.Web.Alarms.AlarmHistory03, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is shared by every instance of this page type. It becomes true after the
        /// first constructor stores the dependency list, and later instances skip rebuilding it.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list built once in the constructor. Every instance passes
        /// it to AddWrappedFileDependencies in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public alarms_alarmhistory03_aspx() {
            string[] dependencies;
            // Set on every instance, outside the once-only block, because the virtual path is
            // per-instance page state and not shared.
            this.AppRelativeVirtualPath = "~/Alarms/AlarmHistory03.aspx";
            if ((alarms_alarmhistory03_aspx.@__initialized == false)) {
                // The array length must match the number of entries below. Adding a dependency
                // means raising this count, or the extra assignment throws
                // IndexOutOfRangeException.
                dependencies = new string[8];
                dependencies[0] = "~/Alarms/AlarmHistory03.aspx";
                dependencies[1] = "~/UC/MenuGeneral.ascx";
                dependencies[2] = "~/UC/MngLevSub.ascx";
                dependencies[3] = "~/UC/PageTitle.ascx";
                dependencies[4] = "~/UC/WebApiStats.ascx";
                dependencies[5] = "~/WorkingArea.master";
                dependencies[6] = "~/UC/ToolBar.ascx";
                dependencies[7] = "~/UC/HistoricalAlarms.ascx";
                // Converts the path list into the opaque form that AddWrappedFileDependencies
                // accepts later, so the conversion happens once per type rather than once per
                // request.
                alarms_alarmhistory03_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Set only after the dependencies field is assigned, so the flag never claims
                // initialization before the list exists.
                alarms_alarmhistory03_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Exposes the request's profile typed as DefaultProfile. The cast throws
        /// InvalidCastException if Context.Profile holds another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Exposes the running application object as global_asax. The cast throws if the
        /// application instance is of a different type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Template body for the master's "ScriptArea" placeholder. It emits one literal that loads
        /// historicalalarmstable.js.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlScript1(System.Web.UI.Control @__ctrl) {
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/js/historicalalarmstable.js\"></script>\r\n"));
        }
        
        /// <summary>
        /// Creates the page-title user control, stores it in PageTitle1, initializes it against
        /// this page and names it "PageTitle1".
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_pagetitle_ascx @__BuildControlPageTitle1() {
            uc_pagetitle_ascx @__ctrl;
            // When an object activator is registered with the runtime, the control is resolved
            // through it (dependency injection); otherwise it is constructed directly. Every
            // builder below uses the same choice.
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_pagetitle_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_pagetitle_ascx))));
            }
            else {
                @__ctrl = new uc_pagetitle_ascx();
            }
            // Assigned to the field before initialization, so the base class sees the same
            // instance that is added to the tree.
            this.PageTitle1 = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            ((System.Web.UI.Control)(@__ctrl)).ID = "PageTitle1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Template body for "PageTitleArea". It places the title control between two whitespace
        /// literals.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent5(System.Web.UI.Control @__ctrl) {
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(this.@__BuildControlPageTitle1());
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Creates the time-interval title label. TemplateControl ties it to this page,
        /// ApplyStyleSheetSkin applies any theme skin for Label, and the ID is set last.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControllabelTimeIntervalTitle() {
            System.Web.UI.WebControls.Label @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            this.labelTimeIntervalTitle = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "labelTimeIntervalTitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// Same steps as the title label, for the label that shows the time-interval type.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControllabelTimeIntervalType() {
            System.Web.UI.WebControls.Label @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            this.labelTimeIntervalType = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "labelTimeIntervalType";
            return @__ctrl;
        }
        
        /// <summary>
        /// Same steps, for the label holding the start of the date range.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControllabelDateFrom() {
            System.Web.UI.WebControls.Label @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            this.labelDateFrom = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "labelDateFrom";
            return @__ctrl;
        }
        
        /// <summary>
        /// Same steps, for the label holding the end of the date range.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControllabelDateTo() {
            System.Web.UI.WebControls.Label @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            this.labelDateTo = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "labelDateTo";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the device heading literal. Unlike the labels, no theme skin is applied, and the
        /// literal gets only a template owner and an ID.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Literal @__BuildControlliteralDevice() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.literalDevice = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "literalDevice";
            return @__ctrl;
        }
        
        /// <summary>
        /// Same steps as the device literal, for the resource heading.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Literal @__BuildControlliteralResource() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.literalResource = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "literalResource";
            return @__ctrl;
        }
        
        /// <summary>
        /// Template body for "FilterArea". It interleaves fixed HTML with the four labels and two
        /// literals, and the call order is the render order. The span IDs with the
        /// ctl00_ContentArea_ prefix and the input elements are plain markup, not server controls.
        /// Their values reach the server only as posted form fields, and the hidden inputs always
        /// start with the fixed values 3 and 4.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <h6>\r\n        <span id=\"ctl00_ContentArea_timeInterval\">\r\n            "));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(this.@__BuildControllabelTimeIntervalTitle());
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("</span>\r\n    </h6>\r\n    <blockquote>\r\n        <pre>\r\n            "));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(this.@__BuildControllabelTimeIntervalType());
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        </pre>\r\n        <pre>\r\n            <span id=\"ctl00_ContentArea_lblTimeValue\">\r\n                "));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(this.@__BuildControllabelDateFrom());
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            </span>\r\n        </pre>\r\n        <pre>\r\n            <span id=\"ctl00_ContentArea_lblQuickSelected\">\r\n                "));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(this.@__BuildControllabelDateTo());
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            </span>\r\n        </pre>\r\n    </blockquote>\r\n    <h6>\r\n        <span id=\"ctl00_ContentArea_lblDevice\">\r\n            "));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(this.@__BuildControlliteralDevice());
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("</span></h6>\r\n    <table>\r\n        <tr>\r\n            <td>\r\n                <input id=\"shatFilterShow_inpAlrDevice\" name=\"shatFilterShow_inpAlrDevice\" type=\"text\"\r\n                    value=\"\" />\r\n                <input id=\"shatFilterShow_refAlrDevice\" name=\"shatFilterShow_refAlrDevice\" type=\"hidden\"\r\n                    value=\"3\" />\r\n            </td>\r\n        </tr>\r\n    </table>\r\n    <h6>\r\n        <span id=\"ctl00_ContentArea_lblResource\">\r\n            "));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(this.@__BuildControlliteralResource());
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("</span></h6>\r\n    <table>\r\n        <tr>\r\n            <td>\r\n                <input id=\"shatFilterShow_inpAlrResource\" name=\"shatFilterShow_inpAlrResource\" type=\"text\"\r\n                    value=\"\" />\r\n                <input id=\"shatFilterShow_refAlrResource\" name=\"shatFilterShow_refAlrResource\" type=\"hidden\"\r\n                    value=\"4\" />\r\n            </td>\r\n        </tr>\r\n    </table>\r\n"));
        }
        
        /// <summary>
        /// Creates the toolbar user control, stores it in toolBar, initializes it and names it
        /// "toolBar".
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_toolbar_ascx @__BuildControltoolBar() {
            uc_toolbar_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_toolbar_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_toolbar_ascx))));
            }
            else {
                @__ctrl = new uc_toolbar_ascx();
            }
            this.toolBar = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            ((System.Web.UI.Control)(@__ctrl)).ID = "toolBar";
            // These three visibility flags are set after initialization and the ID, and they
            // override whatever defaults the toolbar control has.
            @__ctrl.BackVisible = true;
            @__ctrl.ExportVisible = true;
            @__ctrl.GridFilterVisible = true;
            return @__ctrl;
        }
        
        /// <summary>
        /// Template body for "ToolbarArea". It wraps the toolbar in whitespace literals.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(this.@__BuildControltoolBar());
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Creates the historical-alarms user control, stores it in historicalAlarms and
        /// initializes it under the ID "historicalAlarms".
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_historicalalarms_ascx @__BuildControlhistoricalAlarms() {
            uc_historicalalarms_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_historicalalarms_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_historicalalarms_ascx))));
            }
            else {
                @__ctrl = new uc_historicalalarms_ascx();
            }
            this.historicalAlarms = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            ((System.Web.UI.Control)(@__ctrl)).ID = "historicalAlarms";
            return @__ctrl;
        }
        
        /// <summary>
        /// Template body for "ContentArea". It wraps the alarms control in a div whose class the
        /// page's styles and script can target.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent3(System.Web.UI.Control @__ctrl) {
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <div id=\"pnlWrapperAlarmHistory02\" class=\"wrpSuperHistoricalAlarmsTable\">\r\n        "));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(this.@__BuildControlhistoricalAlarms());
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    </div>\r\n"));
        }
        
        /// <summary>
        /// Configures the page itself before any template is registered. MasterPageFile must be set
        /// this early, because it can no longer be changed after PreInit. Static client IDs make
        /// controls render with exactly the IDs given above. With view state off, label and literal
        /// text is not kept across postbacks and must be set on every request.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(alarms_alarmhistory03_aspx @__ctrl) {
            __ctrl.EnableEventValidation = true;
            __ctrl.MasterPageFile = "~/WorkingArea.master";
            __ctrl.ClientIDMode = System.Web.UI.ClientIDMode.Static;
            __ctrl.EnableViewState = false;
            this.InitializeCulture();
            // Each name must match a ContentPlaceHolder ID in WorkingArea.master, or the page
            // fails at runtime. The builder methods run only when a template is instantiated, not
            // during this call.
            this.AddContentTemplate("ScriptArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlScript1)));
            this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent5)));
            this.AddContentTemplate("FilterArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent3)));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// The order matters: the base setup runs first, then the control tree is built, and then
        /// the file dependencies are attached. Request validation comes last, so form, query-string
        /// and cookie values are checked when first read.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(alarms_alarmhistory03_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed constant instead of computing one, so every instance and process reports
        /// the same value for this page type.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 1081930724;
        }
        
        /// <summary>
        /// Forwards the handler entry point unchanged to the page base, which runs the full page
        /// life cycle.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
