/*
 * Builds the alarm-history detail page on top of AlarmHistory03_dets. The first instance wraps the
 * list of files the page depends on and stores it in static fields. On each request
 * FrameworkInitialize builds the control tree. The tree binds the page to the WorkingArea master
 * and fills three content areas through template builders: a title control, a toolbar, and the
 * alarm-history control followed by client script. Each child control comes from
 * HttpRuntime.WebObjectActivator when one is registered, otherwise from new, and is stored in its
 * page field before it is initialized.
 */
namespace ASP
{
    using Dalvato.Go.Presentation.Web.Alarms;
    using System.Diagnostics;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    /// alarms_alarmhistory03_dets_aspx 的类
    /// </summary>
    public class alarms_alarmhistory03_dets_aspx : AlarmHistory03_dets, IRequiresSessionState, IHttpHandler {
        
        /// <summary>
        /// Guards the one-time wrapping of the dependency list, which all instances of this page
        /// type share.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependencies that FrameworkInitialize attaches to every instance.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// 构造函数。
        /// </summary>
        [DebuggerNonUserCode()]
        public alarms_alarmhistory03_dets_aspx() {
            this.AppRelativeVirtualPath = "~/Alarms/AlarmHistory03_dets.aspx";
            if ((global::ASP.alarms_alarmhistory03_dets_aspx.@__initialized == false)) {
                // The eight paths are this page's markup, six user controls and the master page.
                string[] dependencies = new string [8] {
                        "~/Alarms/AlarmHistory03_dets.aspx",
                        "~/UC/MenuGeneral.ascx",
                        "~/UC/MngLevSub.ascx",
                        "~/UC/PageTitle.ascx",
                        "~/UC/WebApiStats.ascx",
                        "~/WorkingArea.master",
                        "~/UC/ToolBar.ascx",
                        "~/UC/AlarmHistory.ascx"};
                global::ASP.alarms_alarmhistory03_dets_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.alarms_alarmhistory03_dets_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// The cast throws InvalidCastException if Context.Profile is not a DefaultProfile.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [DebuggerNonUserCode()]
        private uc_pagetitle_ascx @__BuildControlPageTitle1() {
            uc_pagetitle_ascx @__ctrl;
            // A registered activator lets the application supply the control instance; otherwise
            // it is constructed directly.
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_pagetitle_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_pagetitle_ascx))));
            }
            else {
                @__ctrl = new uc_pagetitle_ascx();
            }
            // The field is assigned before InitializeAsUserControl, so page code that reads
            // PageTitle1 sees this same instance.
            this.@PageTitle1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "PageTitle1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills the PageTitleArea placeholder with the title control between two whitespace
        /// literals.
        /// </summary>
        [DebuggerNonUserCode()]
        private void @__BuildControlContent5(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            uc_pagetitle_ascx @__ctrl1 = this.@__BuildControlPageTitle1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        /// <summary>
        /// __BuildControlToolBar1 method.
        /// </summary>
        [DebuggerNonUserCode()]
        private uc_toolbar_ascx @__BuildControlToolBar1() {
            uc_toolbar_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_toolbar_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_toolbar_ascx))));
            }
            else {
                @__ctrl = new uc_toolbar_ascx();
            }
            this.@ToolBar1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "ToolBar1";
            // Both properties are set before the toolbar is returned and added to the tree.
            @__ctrl.PrintVisible = true;
            @__ctrl.SaveAlarmNote = true;
            return @__ctrl;
        }
        
        [DebuggerNonUserCode()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The print-media rule hides any element with class noPrint; the ContentArea script
            // adds that class to WkaToolbarArea, so the toolbar does not print.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <style media=\"print\">\r\n        .noPrint {\r\n            display: none;\r\n        }\r\n    </style>\r\n    "));
            uc_toolbar_ascx @__ctrl1 = this.@__BuildControlToolBar1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [DebuggerNonUserCode()]
        private uc_alarmhistory_ascx @__BuildControlAlarmHistory1() {
            uc_alarmhistory_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_alarmhistory_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_alarmhistory_ascx))));
            }
            else {
                @__ctrl = new uc_alarmhistory_ascx();
            }
            this.@AlarmHistory1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "AlarmHistory1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills ContentArea with the alarm-history control and the script that follows it.
        /// </summary>
        [DebuggerNonUserCode()]
        private void @__BuildControlContent3(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            uc_alarmhistory_ascx @__ctrl1 = this.@__BuildControlAlarmHistory1();
            @__parser.AddParsedSubObject(@__ctrl1);
            // On domready the script marks the toolbar as noPrint and makes the toolbar's print
            // link call window.print. It also autosizes the alarmnote textarea to its
            // scrollHeight. Change resizes at once, while cut, paste, drop and keydown resize
            // after a 0 ms timeout, so the new text is measured. observe uses attachEvent where it
            // exists, otherwise addEventListener.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n\t//<![CDATA[\r\n\t\twindow.addEvent(\'domready\',function()\r\n\t\t{\r\n\t\t    $(\'WkaToolbarArea\').addClass(\'noPrint\');\r\n            // $(\'ToolBar1$ilbPrint\').onclick = function () { window.print(); };\r\n            document.getElement(\'.wkaToolbarArea a.watPrint\').onclick = function () { window.print(); };\r\n\r\n            // Autosize of note\'s textarea (for printing purposes)\r\n            init();\r\n        });\r\n\r\n        var observe;\r\n        if (window.attachEvent) {\r\n            observe = function (element, event, handler) {\r\n                element.attachEvent(\'on\' + event, handler);\r\n            };\r\n        }\r\n        else {\r\n            observe = function (element, event, handler) {\r\n                element.addEventListener(event, handler, false);\r\n            };\r\n        }\r\n        function init() {\r\n            var text = document.getElementById(\'alarmnote\');\r\n            function resize() {\r\n                text.style.height = \'auto\';\r\n                text.style.height = text.scrollHeight + \'px\';\r\n            }\r\n            /* 0-timeout to get the already changed text */\r\n            function delayedResize() {\r\n                window.setTimeout(resize, 0);\r\n            }\r\n            observe(text, \'change\', resize);\r\n            observe(text, \'cut\', delayedResize);\r\n            observe(text, \'paste\', delayedResize);\r\n            observe(text, \'drop\', delayedResize);\r\n            observe(text, \'keydown\', delayedResize);\r\n\r\n            text.focus();\r\n            text.select();\r\n            resize();\r\n        }\r\n\t//]]>\r\n    </script>\r\n"));
        }
        
        [DebuggerNonUserCode()]
        private void @__BuildControlTree(@alarms_alarmhistory03_dets_aspx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__ctrl.MasterPageFile = "~/WorkingArea.master";
            // With Static mode, element ids render exactly as their server IDs, without container
            // prefixes.
            @__ctrl.ClientIDMode = System.Web.UI.ClientIDMode.Static;
            // No view state is kept for this page across postbacks.
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            // Each name must match a ContentPlaceHolder ID in WorkingArea.master; the master
            // instantiates each template later.
            this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(@__BuildControlContent5));
            this.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(@__BuildControlContent2));
            this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(@__BuildControlContent3));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // The base setup runs first, then the tree is built, then the shared dependencies are
            // attached, and request validation is enabled last.
            base.FrameworkInitialize();
            @__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.alarms_alarmhistory03_dets_aspx.@__fileDependencies);
            // Marks the request collections for validation, so unsafe-looking input raises an
            // exception when it is read.
            this.Request.ValidateInput();
        }
        
        [DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 155396902;
        }
        
        [DebuggerNonUserCode()]
        public override void ProcessRequest(HttpContext context) {
            // Adds no behaviour; handling is left entirely to the base page.
            base.ProcessRequest(context);
        }
    }
}
