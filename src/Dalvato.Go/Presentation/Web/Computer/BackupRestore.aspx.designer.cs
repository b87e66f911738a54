namespace Dalvato.Go.Presentation.Web.Computer
{
    public partial class BackupRestore
    {
        protected global::Dalvato.Go.Presentation.Web.UC.ToolBar ToolBar1;

        protected global::System.Web.UI.WebControls.Literal modalPopupCSSLink;

        protected global::System.Web.UI.WebControls.Literal javaScriptPlaceHolder;

        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessageRestartNeeded;

        protected global::System.Web.UI.WebControls.Literal literalBoxtitleBackup;

        protected global::System.Web.UI.WebControls.Image imageDownloadBackup;

        protected global::System.Web.UI.WebControls.Button buttonDownloadBackup;

        protected global::System.Web.UI.WebControls.Literal literalBoxTitleRestore;

        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage warningMessage;

        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage generalMessage;

        protected global::System.Web.UI.WebControls.Literal litLoadingInProgress;

        protected global::System.Web.UI.WebControls.Literal litCancelUpgrade;

        protected global::Dalvato.Go.Presentation.Web.UC.UploadFileControl uploadRestoreFile;

        protected global::System.Web.UI.WebControls.Literal litRestoreDeletion;

        protected global::System.Web.UI.WebControls.Literal litMessage;

        protected global::System.Web.UI.WebControls.Panel panelRestore;

        protected global::System.Web.UI.WebControls.CheckBox checkBoxNetworkNamingSnapshot;

        protected global::System.Web.UI.WebControls.CheckBox checkBoxNetworkNamingRules;

        protected global::System.Web.UI.WebControls.CheckBox checkBoxDeviceTemplates;

        protected global::System.Web.UI.WebControls.CheckBox checkBoxAlarmConfiguration;

        protected global::System.Web.UI.WebControls.CheckBox checkBoxScheduledActions;

        protected global::System.Web.UI.WebControls.CheckBox checkBoxLayoutPages;

        protected global::System.Web.UI.WebControls.CheckBox checkBoxGenericSettings;

        protected global::System.Web.UI.WebControls.CheckBox checkBoxDeviceDrivers;

        protected global::System.Web.UI.WebControls.Button buttonApplySelected;

        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
