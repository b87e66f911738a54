namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_Offline_PopupManageOfflineSites
    {
        protected global::System.Web.UI.WebControls.Label LabelWaitMessage;

        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton LinkButtonSaveNewSite;

        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton LinkButtonSaveDescriptions;

        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton LinkButtonUploadFile;

        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton LinkButtonDownloadFile;

        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton LinkButtonDelete;

        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton LinkButtonCancel;

        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbClose;

        protected global::System.Web.UI.WebControls.Literal LiteralJsStartupData;

        protected global::System.Web.UI.WebControls.Literal LiteralNewOfflineSiteSectionTitle;

        protected global::System.Web.UI.WebControls.Literal LiteralNewOfflineSite;

        protected global::System.Web.UI.WebControls.TextBox TextBoxNewOfflineSiteName;

        protected global::System.Web.UI.WebControls.Literal literalBoxSelectTemplate;

        protected global::System.Web.UI.WebControls.Literal javaScriptPlaceHolder;

        protected global::Dalvato.Go.Presentation.Web.UC.Upload.UploadFileControl uploadFile;

        protected global::System.Web.UI.WebControls.Literal litNamingRules;

        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;

        protected global::System.Web.UI.WebControls.Label LabelTitleForTableManagement;

        protected global::System.Web.UI.WebControls.Literal LiteralTableHeaderOfflineSiteName;

        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
