namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Generic_System
    {
        protected global::System.Web.UI.WebControls.Content Content4;
        protected global::Dalvato.Go.Presentation.Web.UC.SubtabMenuGenericSettings SubtabMenuGenericSettings1;
        protected global::System.Web.UI.WebControls.Content Script1;
        protected global::System.Web.UI.WebControls.Content Content1;
        protected global::Dalvato.Go.Presentation.Web.UC.ToolBar ToolBar1;
        protected global::System.Web.UI.WebControls.Content Css1;
        protected global::System.Web.UI.WebControls.Literal modalPopupCSSLink;
        protected global::System.Web.UI.WebControls.Content topForm;
        protected global::Dalvato.Go.Presentation.Web.UC.PopupStartStop popupStartStop;
        protected global::Dalvato.Go.Presentation.Web.UC.PopupGenericFrame popupGenericFrame;
        protected global::System.Web.UI.WebControls.Content Content3;
        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessageServiceNeedRestart GeneralMessageSystemNeedRestart;
        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsNeedRestartLegend SettingsNeedRestartLegend1;
        protected global::System.Web.UI.WebControls.Literal literalLanguagesGroupTitle;
        protected global::System.Web.UI.WebControls.Literal literalSystemLanguageTitle;
        protected global::System.Web.UI.WebControls.DropDownList ddlSystemLanguage;
        protected global::System.Web.UI.WebControls.Literal literalPortsGroupTitle;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsNumber settingsNumberWebServerPort;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsNumber settingsNumberPullModeDataTransferPort;
        protected global::System.Web.UI.WebControls.Panel emailLifeTestPanel;
        protected global::System.Web.UI.WebControls.Literal literalEmailLifeTestGroupTitle;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsTimeSpan settingsEmailLifeTestStartingHour;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsNumber settingsEmailLifeTestInterval;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsText settingsEmailLifeTestRecipient;
        protected global::System.Web.UI.WebControls.Literal LiteralMailValidator;
        protected global::System.Web.UI.WebControls.Content Content5;
        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
