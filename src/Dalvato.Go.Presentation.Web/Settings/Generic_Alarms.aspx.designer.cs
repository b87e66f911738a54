namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Generic_Alarms
    {
        protected global::System.Web.UI.WebControls.Content Script1;
        protected global::System.Web.UI.WebControls.Content Content4;
        protected global::Dalvato.Go.Presentation.Web.UC.SubtabMenuGenericSettings SubtabMenuGenericSettings1;
        protected global::System.Web.UI.WebControls.Content Content1;
        protected global::Dalvato.Go.Presentation.Web.UC.ToolBar ToolBar1;
        protected global::System.Web.UI.WebControls.Content Css1;
        protected global::System.Web.UI.WebControls.Literal modalPopupCSSLink;
        protected global::System.Web.UI.WebControls.Content topForm;
        protected global::Dalvato.Go.Presentation.Web.UC.PopupStartStop popupStartStop;
        protected global::Dalvato.Go.Presentation.Web.UC.PopupGenericFrame popupGenericFrame;
        protected global::System.Web.UI.WebControls.Content Content3;
        protected global::System.Web.UI.WebControls.Literal javascriptConstants;
        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessageServiceNeedRestart GeneralMessageSystemNeedRestart;
        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsNeedRestartLegend SettingsNeedRestartLegend1;
        protected global::System.Web.UI.WebControls.Literal litGeneralGroupTitle;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsTimeSpan settingsTimeSpanSendingAlarmRetryTimeout;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsTimeSpan settingsTimeSpanSendingAlarmRetryDuration;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsText settingsEmergencyAlarmRecipient;
        protected global::System.Web.UI.WebControls.Literal LiteralMailValidator;
        protected global::System.Web.UI.WebControls.Literal litSmsAlphabetGroupTitle;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsDropDownList settingsSmsAlphabet;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsNumber settingsMinimumModemThreshold;
        protected global::System.Web.UI.WebControls.Literal testTitleSms;
        protected global::System.Web.UI.WebControls.Literal lblMsgSms;
        protected global::System.Web.UI.WebControls.TextBox txtMsgSms;
        protected global::System.Web.UI.WebControls.Literal lblNumSms;
        protected global::System.Web.UI.WebControls.TextBox txtNumSms;
        protected global::System.Web.UI.WebControls.Literal testResultSms;
        protected global::System.Web.UI.WebControls.Literal litEmailDetailsGroupTitle;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsText settingsEmailServerAddress;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsNumber settingsEmailServerPort;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsText settingsEmailSender;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsBoolean settingsAccountAuthRequired;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsAutoText settingsEmailAccountName;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsText settingsEmailAccountPassword;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsBoolean settingsAcceptInvalidCertificateWhenSslWithSystemMail;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsNumber settingsEmailServerTimeout;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsBoolean settingsEnableSslWithSystemMail;
        protected global::System.Web.UI.WebControls.Literal testTitleEmail;
        protected global::System.Web.UI.WebControls.Literal lblMsgEmail;
        protected global::System.Web.UI.WebControls.TextBox txtMsgEmail;
        protected global::System.Web.UI.WebControls.Literal lblAddEmail;
        protected global::System.Web.UI.WebControls.TextBox txtAddEmail;
        protected global::System.Web.UI.WebControls.Literal testResultEmail;
        protected global::System.Web.UI.WebControls.Content Content5;
        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
