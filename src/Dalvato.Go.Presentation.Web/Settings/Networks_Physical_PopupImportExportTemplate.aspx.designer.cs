namespace Dalvato.Go.Presentation.Web.Settings
{
  public partial class Networks_Physical_PopupImportExportTemplate
  {
    protected global::System.Web.UI.WebControls.Content Content1;

    protected global::System.Web.UI.WebControls.Label LabelWaitMessage;

    protected global::System.Web.UI.WebControls.LinkButton LinkButtonUploadTemplateFile;

    protected global::System.Web.UI.WebControls.LinkButton LinkButtonDownloadTemplateFile;

    protected global::System.Web.UI.WebControls.LinkButton LinkButtonDeleteTemplate;

    protected global::System.Web.UI.WebControls.LinkButton LinkButtonCancel;

    protected global::System.Web.UI.WebControls.LinkButton ilbClose;

    protected global::System.Web.UI.WebControls.Content Content3;

    protected global::System.Web.UI.WebControls.Literal LiteralJsStartupData;

    protected global::System.Web.UI.WebControls.Literal litLoadingInProgress;

    protected global::System.Web.UI.WebControls.Literal literalBoxSelectTemplate;

    protected global::System.Web.UI.WebControls.Literal litCancelUpgrade;

    protected global::System.Web.UI.WebControls.Literal javaScriptPlaceHolder;

    protected global::Dalvato.Go.Presentation.Web.UC.UpdateFileUpload uploadTemplate;

    protected global::System.Web.UI.WebControls.Literal litNamingRules;

    protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;

    protected global::System.Web.UI.WebControls.Label LabelTemplateToDownloadColumnHeader;

    protected global::System.Web.UI.WebControls.Literal TableHeaderLabelId;

    protected global::System.Web.UI.WebControls.Literal TableHeaderLabelName;

    protected global::System.Web.UI.WebControls.Content Content5;

    protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
  }
}
