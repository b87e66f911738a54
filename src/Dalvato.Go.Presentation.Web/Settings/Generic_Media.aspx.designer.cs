namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Generic_Media
    {
        protected global::System.Web.UI.WebControls.Content Content4;
        protected global::Dalvato.Go.Presentation.Web.UC.SubtabMenuGenericSettings SubtabMenuGenericSettings1;
        protected global::System.Web.UI.WebControls.Content Content1;
        protected global::Dalvato.Go.Presentation.Web.UC.ToolBar ToolBar1;
        protected global::System.Web.UI.WebControls.Content Css1;
        protected global::System.Web.UI.WebControls.Literal modalPopupCSSLink;
        protected global::System.Web.UI.WebControls.Content topForm;
        protected global::Dalvato.Go.Presentation.Web.UC.PopupStartStop popupStartStop;
        protected global::System.Web.UI.WebControls.Content Content3;
        protected global::System.Web.UI.WebControls.Literal javascriptConstants;
        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessageServiceNeedRestart GeneralMessageSystemNeedRestart;
        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsNeedRestartLegend SettingsNeedRestartLegend1;
        protected global::System.Web.UI.WebControls.Literal literalDetectedMedia;
        protected global::System.Web.UI.WebControls.Literal mediaHeaderLiteral;
        protected global::Dalvato.Go.Presentation.Web.UC.MediaStatus msEthernet;
        protected global::Dalvato.Go.Presentation.Web.UC.MediaStatus msPhonePSTN;
        protected global::Dalvato.Go.Presentation.Web.UC.MediaStatus msPSTNDialUp;
        protected global::Dalvato.Go.Presentation.Web.UC.MediaStatus msPhoneGSM;
        protected global::Dalvato.Go.Presentation.Web.UC.MediaStatus msGSMDialUp;
        protected global::Dalvato.Go.Presentation.Web.UC.MediaStatus msGPRSDialUp;
        protected global::Dalvato.Go.Presentation.Web.UC.MediaStatus msSMS;
        protected global::System.Web.UI.WebControls.Button buttonRescan;
        protected global::System.Web.UI.WebControls.Literal literalEmailMediaPriority;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsDropDownList ddlEmailPrimaryMedium;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsDropDownList ddlEmailSecondaryMedium;
        protected global::System.Web.UI.WebControls.Literal literalPhoneMediaPriority;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsDropDownList ddlPhonePrimaryMedium;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsDropDownList ddlPhoneSecondaryMedium;
        protected global::System.Web.UI.WebControls.Literal literalPSTNDialUpDetails;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsBoolean PSTNDialUpEnabled;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsText PSTNDialUpNumber;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsText PSTNDialUpUser;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsText PSTNDialUpPassword;
        protected global::System.Web.UI.WebControls.Literal literalPSTNDialUpTest;
        protected global::System.Web.UI.WebControls.Literal literalPSTNDialUpTestResult;
        protected global::System.Web.UI.WebControls.Literal literalGSMDialUpDetails;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsBoolean GSMDialUpEnabled;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsText GSMDialUpNumber;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsText GSMDialUpUser;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsText GSMDialUpPassword;
        protected global::System.Web.UI.WebControls.Literal literalGSMDialUpTest;
        protected global::System.Web.UI.WebControls.Literal literalGSMDialUpTestResult;
        protected global::System.Web.UI.WebControls.Literal literalGPRSDialUpDetails;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsBoolean GPRSDialUpEnabled;
        protected global::Dalvato.Go.Presentation.Web.UC.SettingsText GPRSDialUpAPN;
        protected global::System.Web.UI.WebControls.Literal literalGPRSDialUpTest;
        protected global::System.Web.UI.WebControls.Literal literalGPRSDialUpTestResult;
        protected global::System.Web.UI.WebControls.Content Content5;
        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
