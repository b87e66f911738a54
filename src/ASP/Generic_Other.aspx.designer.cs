using System.Diagnostics;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASP {
    /// <summary>
    /// settings_generic_other_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class settings_generic_other_aspx : Dalvato.Go.Presentation.Web.Settings.Generic_Other, IRequiresSessionState, IHttpHandler {
        private static bool initialized;
        private static object fileDependencies;

        [DebuggerNonUserCode]
        public settings_generic_other_aspx() {
            AppRelativeVirtualPath = "~/Settings/Generic_Other.aspx";
            if (!initialized) {
                string[] dependencies = {
                    "~/UC/SettingsBoolean.ascx",
                    "~/UC/SettingsTimeSpan.ascx",
                    "~/Settings/Generic_Other.aspx",
                    "~/UC/SubtabMenuGenericSettings.ascx",
                    "~/UC/MngLevSub.ascx",
                    "~/UC/ToolBar.ascx",
                    "~/UC/GeneralMessage.ascx",
                    "~/UC/PageTitle.ascx",
                    "~/UC/GenericClientServerConnector.ascx",
                    "~/WorkingArea.master",
                    "~/UC/GeneralMessageServiceNeedRestart.ascx",
                    "~/UC/WebApiStats.ascx",
                    "~/UC/SubtabItem.ascx",
                    "~/UC/SettingsNeedRestartLegend.ascx",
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
        private uc_subtabmenugenericsettings_ascx BuildSubtabMenuGenericSettings1() {
            uc_subtabmenugenericsettings_ascx control = Create<uc_subtabmenugenericsettings_ascx>();
            SubtabMenuGenericSettings1 = control;
            control.InitializeAsUserControl(Page);
            control.ID = "SubtabMenuGenericSettings1";
            return control;
        }

        [DebuggerNonUserCode]
        private void BuildSubtabsArea(Control container) {
            AddText(container, "\r\n    ");
            AddChild(container, BuildSubtabMenuGenericSettings1());
            AddText(container, "\r\n");
        }

        [DebuggerNonUserCode]
        private uc_toolbar_ascx BuildToolBar1() {
            uc_toolbar_ascx control = Create<uc_toolbar_ascx>();
            ToolBar1 = control;
            control.InitializeAsUserControl(Page);
            control.ID = "ToolBar1";
            control.PageEditCommandsVisible = true;
            return control;
        }

        [DebuggerNonUserCode]
        private void BuildToolbarArea(Control container) {
            AddText(container, "\r\n    ");
            AddChild(container, BuildToolBar1());
            AddText(container, "\r\n");
        }

        [DebuggerNonUserCode]
        private uc_generalmessageserviceneedrestart_ascx BuildGeneralMessageSystemNeedRestart() {
            uc_generalmessageserviceneedrestart_ascx control = Create<uc_generalmessageserviceneedrestart_ascx>();
            GeneralMessageSystemNeedRestart = control;
            control.InitializeAsUserControl(Page);
            control.ID = "GeneralMessageSystemNeedRestart";
            ((IAttributeAccessor)control).SetAttribute("ExtraCssClass", "actionfeedback");
            return control;
        }

        [DebuggerNonUserCode]
        private uc_generalmessage_ascx BuildGeneralMessage1() {
            uc_generalmessage_ascx control = Create<uc_generalmessage_ascx>();
            GeneralMessage1 = control;
            control.InitializeAsUserControl(Page);
            control.ID = "GeneralMessage1";
            ((IAttributeAccessor)control).SetAttribute("ExtraCssClass", "actionfeedback");
            return control;
        }

        [DebuggerNonUserCode]
        private uc_settingsneedrestartlegend_ascx BuildSettingsNeedRestartLegend1() {
            uc_settingsneedrestartlegend_ascx control = Create<uc_settingsneedrestartlegend_ascx>();
            SettingsNeedRestartLegend1 = control;
            control.InitializeAsUserControl(Page);
            control.ID = "SettingsNeedRestartLegend1";
            return control;
        }

        [DebuggerNonUserCode]
        private Literal BuildLiteralSendingLifeTestNotificationsGroupTitle() {
            Literal control = Create<Literal>();
            literalSendingLifeTestNotificationsGroupTitle = control;
            control.TemplateControl = this;
            control.ID = "literalSendingLifeTestNotificationsGroupTitle";
            return control;
        }

        [DebuggerNonUserCode]
        private uc_settingsboolean_ascx BuildSettingsNamingSnapshotExportParameters() {
            uc_settingsboolean_ascx control = Create<uc_settingsboolean_ascx>();
            settingsNamingSnapshotExportParameters = control;
            control.InitializeAsUserControl(Page);
            control.ID = "settingsNamingSnapshotExportParameters";
            return control;
        }

        [DebuggerNonUserCode]
        private uc_settingsboolean_ascx BuildSettingsShowAlarmResourcesInHistoricalData() {
            uc_settingsboolean_ascx control = Create<uc_settingsboolean_ascx>();
            settingsShowAlarmResourcesInHistoricalData = control;
            control.InitializeAsUserControl(Page);
            control.ID = "settingsShowAlarmResourcesInHistoricalData";
            return control;
        }

        [DebuggerNonUserCode]
        private uc_settingsboolean_ascx BuildSettingsShowAlarmResourcesInRealTimeData() {
            uc_settingsboolean_ascx control = Create<uc_settingsboolean_ascx>();
            settingsShowAlarmResourcesInRealTimeData = control;
            control.InitializeAsUserControl(Page);
            control.ID = "settingsShowAlarmResourcesInRealTimeData";
            return control;
        }

        [DebuggerNonUserCode]
        private uc_settingstimespan_ascx BuildSettingsSchedulerDataExportStartTime() {
            uc_settingstimespan_ascx control = Create<uc_settingstimespan_ascx>();
            settingsSchedulerDataExportStartTime = control;
            control.InitializeAsUserControl(Page);
            control.MaxLength = 11;
            control.ID = "settingsSchedulerDataExportStartTime";
            return control;
        }

        [DebuggerNonUserCode]
        private uc_settingstimespan_ascx BuildSettingsRestartAfterTime() {
            uc_settingstimespan_ascx control = Create<uc_settingstimespan_ascx>();
            settingsRestartAfterTime = control;
            control.InitializeAsUserControl(Page);
            control.MaxLength = 11;
            control.ID = "settingsRestartAfterTime";
            return control;
        }

        [DebuggerNonUserCode]
        private void BuildContentArea(Control container) {
            AddText(container, "\r\n\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n        window.addEventListener('beforeunload', function (event) {\r\n            event.stopImmediatePropagation();\r\n        });\r\n\r\n        window.addEvent('domready',function() {\r\n            var myClientDataEntry = new clientDataEntry('single');\r\n        });\r\n    \r\n    </script>\r\n\r\n     ");
            AddChild(container, BuildGeneralMessageSystemNeedRestart());
            AddText(container, "\r\n\r\n    ");
            AddChild(container, BuildGeneralMessage1());
            AddText(container, "\r\n\r\n    <div id=\"box\"> \r\n        ");
            AddChild(container, BuildSettingsNeedRestartLegend1());
            AddText(container, "\r\n        <table class=\"wkaDataEntry\">\r\n            <tr>\r\n                <td class=\"wdeRecordDetail\">\r\n                    <blockquote class=\"detail\">\r\n                        <h5>\r\n                            ");
            AddChild(container, BuildLiteralSendingLifeTestNotificationsGroupTitle());
            AddText(container, "\r\n                        </h5>\r\n                        <table>\r\n                            ");
            AddChild(container, BuildSettingsNamingSnapshotExportParameters());
            AddText(container, "\r\n                            ");
            AddChild(container, BuildSettingsShowAlarmResourcesInHistoricalData());
            AddText(container, "\r\n                            ");
            AddChild(container, BuildSettingsShowAlarmResourcesInRealTimeData());
            AddText(container, "\r\n                            ");
            AddChild(container, BuildSettingsSchedulerDataExportStartTime());
            AddText(container, " \r\n                            ");
            AddChild(container, BuildSettingsRestartAfterTime());
            AddText(container, " \r\n                        </table>\r\n                    </blockquote>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n");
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
        private void BuildControlTree(settings_generic_other_aspx page) {
            page.MasterPageFile = "~/WorkingArea.master";
            InitializeCulture();
            AddContentTemplate("SubtabsArea", new CompiledTemplateBuilder(BuildSubtabsArea));
            AddContentTemplate("ToolbarArea", new CompiledTemplateBuilder(BuildToolbarArea));
            AddContentTemplate("ContentArea", new CompiledTemplateBuilder(BuildContentArea));
            AddContentTemplate("PageTitleArea", new CompiledTemplateBuilder(BuildPageTitleArea));
            AddText(page, "\r\n");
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
            return -1492802306;
        }

        [DebuggerNonUserCode]
        public override void ProcessRequest(HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
