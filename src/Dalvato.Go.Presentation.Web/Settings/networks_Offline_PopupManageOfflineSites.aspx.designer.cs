namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_Offline_PopupManageOfflineSites
    {
        protected global::System.Web.UI.WebControls.Content Content1;

        protected global::System.Web.UI.WebControls.Label LabelWaitMessage;

        protected global::System.Web.UI.WebControls.LinkButton LinkButtonSaveNewSite;

        protected global::System.Web.UI.WebControls.LinkButton LinkButtonSaveDescriptions;

        protected global::System.Web.UI.WebControls.LinkButton LinkButtonUploadFile;

        protected global::System.Web.UI.WebControls.LinkButton LinkButtonDownloadFile;

        protected global::System.Web.UI.WebControls.LinkButton LinkButtonDelete;

        protected global::System.Web.UI.WebControls.LinkButton LinkButtonCancel;

        protected global::System.Web.UI.WebControls.LinkButton ilbClose;

        protected global::System.Web.UI.WebControls.Content Content3;

        protected global::System.Web.UI.WebControls.Literal LiteralJsStartupData;

        protected global::System.Web.UI.WebControls.Literal litLoadingInProgress;

        protected global::System.Web.UI.WebControls.Literal LiteralNewOfflineSiteSectionTitle;

        protected global::System.Web.UI.WebControls.Literal LiteralNewOfflineSite;

        protected global::System.Web.UI.WebControls.TextBox TextBoxNewOfflineSiteName;

        protected global::System.Web.UI.WebControls.Literal literalBoxSelectTemplate;

        protected global::System.Web.UI.WebControls.Literal litCancelUpgrade;

        protected global::System.Web.UI.WebControls.Literal javaScriptPlaceHolder;

        protected global::Dalvato.Go.Presentation.Web.UC.UpdateFileUpload uploadFile;

        protected global::System.Web.UI.WebControls.Literal litNamingRules;

        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;

        protected global::System.Web.UI.WebControls.Label LabelTitleForTableManagement;

        protected global::System.Web.UI.WebControls.Literal LiteralTableHeaderOfflineSiteName;

        protected global::System.Web.UI.WebControls.Content Content5;

        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
