namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Generic_TWin
    {
        protected global::Dalvato.Go.Presentation.Web.UC.SubtabMenuGenericSettings SubtabMenuGenericSettings1;

        protected global::Dalvato.Go.Presentation.Web.UC.ToolBar ToolBar1;

        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessageServiceNeedRestart GeneralMessageSystemNeedRestart;

        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;

        protected global::Dalvato.Go.Presentation.Web.UC.SettingsNeedRestartLegend SettingsNeedRestartLegend1;

        protected global::System.Web.UI.WebControls.Literal literalEwsGroupTitle;

        protected global::Dalvato.Go.Presentation.Web.UC.SettingsBoolean settingsBooleanEwsEnabled;

        protected global::Dalvato.Go.Presentation.Web.UC.SettingsNumber settingsNumberEwsHttpsPort;

        protected global::System.Web.UI.WebControls.Literal literalEwsLanguageTitle;

        protected global::System.Web.UI.WebControls.DropDownList ddlEwsLanguage;

        protected global::System.Web.UI.WebControls.Literal literalSendingLifeTestNotificationsGroupTitle;

        protected global::Dalvato.Go.Presentation.Web.UC.SettingsTimeSpan settingsTimeSpanSendingLifeTestPeriod;

        protected global::Dalvato.Go.Presentation.Web.UC.SettingsTimeSpan settingsTimeSpanSendingLifeTestDelay;

        protected global::Dalvato.Go.Presentation.Web.UC.SettingsTimeSpan settingsTimeSpanSendingLifeTestRetryTimeout;

        protected global::Dalvato.Go.Presentation.Web.UC.SettingsTimeSpan settingsTimeSpanSendingLifeTestRetryDuration;

        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
