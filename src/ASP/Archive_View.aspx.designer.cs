using System.Diagnostics;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace ASP {
    /// <summary>
    /// settings_archive_view_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class settings_archive_view_aspx : Dalvato.Go.Presentation.Web.Settings.Archive_View, IRequiresSessionState, IHttpHandler {
        private static bool initialized;
        private static object fileDependencies;

        [DebuggerNonUserCode]
        public settings_archive_view_aspx() {
            AppRelativeVirtualPath = "~/Settings/Archive_View.aspx";
            if (!initialized) {
                string[] dependencies = {
                    "~/Settings/Archive_View.aspx",
                    "~/UC/MngLevSub.ascx",
                    "~/UC/GenericContainer.ascx",
                    "~/UC/GenericGrid.ascx",
                    "~/WorkingArea.master",
                    "~/UC/GenericText.ascx",
                    "~/UC/PageTitle.ascx",
                    "~/UC/WebApiStats.ascx",
                    "~/UC/SubtabItem.ascx",
                    "~/UC/SubtabMenuArchive.ascx",
                    "~/UC/MenuGeneral.ascx"
                };
                fileDependencies = GetWrappedFileDependencies(dependencies);
                initialized = true;
            }
        }

        protected DefaultProfile Profile {
            get { return (DefaultProfile)Context.Profile; }
        }

        protected global_asax ApplicationInstance {
            get { return (global_asax)Context.ApplicationInstance; }
        }

        private static T Create<T>() where T : class, new() {
            var activator = HttpRuntime.WebObjectActivator;
            return activator != null ? (T)activator.GetService(typeof(T)) : new T();
        }

        private static void AddChild(Control parent, object child) {
            ((IParserAccessor)parent).AddParsedSubObject(child);
        }

        private static void AddText(Control parent, string text) {
            AddChild(parent, new LiteralControl(text));
        }

        [DebuggerNonUserCode]
        private HtmlGenericControl BuildArchiveControlListTitle() {
            HtmlGenericControl control = new HtmlGenericControl("h5");
            ArchiveControlListTitle = control;
            control.TemplateControl = this;
            control.ID = "ArchiveControlListTitle";
            return control;
        }

        [DebuggerNonUserCode]
        private Literal BuildArchiveControlTitle() {
            Literal control = Create<Literal>();
            ArchiveControlTitle = control;
            control.TemplateControl = this;
            control.ID = "ArchiveControlTitle";
            return control;
        }

        [DebuggerNonUserCode]
        private Literal BuildArchiveControlHistoricalDataQuickTitle() {
            Literal control = Create<Literal>();
            ArchiveControlHistoricalDataQuickTitle = control;
            control.TemplateControl = this;
            control.ID = "ArchiveControlHistoricalDataQuickTitle";
            return control;
        }

        [DebuggerNonUserCode]
        private HtmlGenericControl BuildArchiveManageListTitle() {
            HtmlGenericControl control = new HtmlGenericControl("h5");
            ArchiveManageListTitle = control;
            control.TemplateControl = this;
            control.ID = "ArchiveManageListTitle";
            return control;
        }

        [DebuggerNonUserCode]
        private Literal BuildArchiveManageTitle() {
            Literal control = Create<Literal>();
            ArchiveManageTitle = control;
            control.TemplateControl = this;
            control.ID = "ArchiveManageTitle";
            return control;
        }

        [DebuggerNonUserCode]
        private void BuildContentArea(Control container) {
            AddText(container, "\r\n\r\n    <style type=\"text/css\">\r\n        table.wkaDataOverview td blockquote table caption {\r\n            text-align:left;\r\n            padding:3px;\r\n            padding-left: 8px;\r\n            border-bottom: 1px solid #c4c4c4;\r\n            font-weight: bold;\r\n            padding-top: 10px;\r\n        }\r\n\r\n        table.wkaDataOverview td blockquote table thead th {\r\n            padding-top:0px;\r\n            padding-bottom:0px;\r\n        }\r\n\r\n        #boxArchiveControl > table {\r\n            padding-left:15px;\r\n            width: 100%;\r\n        }\r\n\r\n        table.wkaDataOverview td blockquote table tbody th {\r\n            min-width:220px;\r\n        }\r\n\r\n        table.wkaDataOverview td blockquote table tbody td {\r\n            white-space:nowrap;\r\n        }\r\n\r\n        table.wkaDataOverview td blockquote table thead th:last-child {\r\n            width:100%;\r\n        }\r\n    </style>\r\n\r\n    <div id=\"boxSettingsArchiveOverview\">\r\n        <table class=\"wkaDataOverview\">\r\n            <tr>\r\n                <td>\r\n                    <blockquote id=\"boxArchiveControl\">\r\n                        ");
            AddChild(container, BuildArchiveControlListTitle());
            AddText(container, "\r\n                        ");
            AddChild(container, BuildArchiveControlTitle());
            AddText(container, "\r\n                        ");
            AddChild(container, BuildArchiveControlHistoricalDataQuickTitle());
            AddText(container, "\r\n                    </blockquote>\r\n\r\n                    <blockquote id=\"boxArchiveManage\">\r\n                        ");
            AddChild(container, BuildArchiveManageListTitle());
            AddText(container, "\r\n                        ");
            AddChild(container, BuildArchiveManageTitle());
            AddText(container, "\r\n                    </blockquote>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n");
        }

        [DebuggerNonUserCode]
        private uc_subtabmenuarchive_ascx BuildSubtabMenuArchive1() {
            uc_subtabmenuarchive_ascx control = Create<uc_subtabmenuarchive_ascx>();
            SubtabMenuArchive1 = control;
            control.InitializeAsUserControl(Page);
            control.ID = "SubtabMenuArchive1";
            return control;
        }

        [DebuggerNonUserCode]
        private void BuildSubtabsArea(Control container) {
            AddText(container, "\r\n    ");
            AddChild(container, BuildSubtabMenuArchive1());
            AddText(container, "\r\n");
        }

        [DebuggerNonUserCode]
        private uc_pagetitle_ascx BuildPageTitle1() {
            uc_pagetitle_ascx control = Create<uc_pagetitle_ascx>();
            PageTitle1 = control;
            control.InitializeAsUserControl(Page);
            control.ID = "PageTitle1";
            return control;
        }

        [DebuggerNonUserCode]
        private void BuildPageTitleArea(Control container) {
            AddText(container, "\r\n    ");
            AddChild(container, BuildPageTitle1());
            AddText(container, "\r\n");
        }

        [DebuggerNonUserCode]
        private void BuildControlTree(settings_archive_view_aspx page) {
            page.MasterPageFile = "~/WorkingArea.master";
            InitializeCulture();
            AddContentTemplate("ContentArea", new CompiledTemplateBuilder(BuildContentArea));
            AddContentTemplate("SubtabsArea", new CompiledTemplateBuilder(BuildSubtabsArea));
            AddContentTemplate("PageTitleArea", new CompiledTemplateBuilder(BuildPageTitleArea));
            AddText(page, "\r\n");
            AddText(page, "\r\n");
        }

        [DebuggerNonUserCode]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            BuildControlTree(this);
            AddWrappedFileDependencies(fileDependencies);
            Request.ValidateInput();
        }

        [DebuggerNonUserCode]
        public override int GetTypeHashCode() {
            return -857397510;
        }

        [DebuggerNonUserCode]
        public override void ProcessRequest(HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
