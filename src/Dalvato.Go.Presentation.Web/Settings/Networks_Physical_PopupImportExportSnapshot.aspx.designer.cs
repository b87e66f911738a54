namespace Dalvato.Go.Presentation.Web.Settings
{
	public partial class Networks_Physical_PopupImportExportSnapshot
	{
		protected global::System.Web.UI.WebControls.Content Content1;
		protected global::System.Web.UI.WebControls.Label LabelWaitMessage;
		protected global::System.Web.UI.WebControls.LinkButton LinkButtonDownloadSnapshotFile;
		protected global::System.Web.UI.WebControls.LinkButton LinkButtonDownloadOfflineNetwork;
		protected global::System.Web.UI.WebControls.LinkButton ilbClose;
		protected global::System.Web.UI.WebControls.Content Content3;
		protected global::System.Web.UI.WebControls.Literal LiteralJsStartupData;
		protected global::System.Web.UI.WebControls.Literal javaScriptPlaceHolder;
		protected global::System.Web.UI.WebControls.Literal jsPlaceHolder;
		protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;
		protected global::System.Web.UI.WebControls.Literal litLoadingInProgress;
		protected global::System.Web.UI.WebControls.Literal literalBoxSelectTemplate;
		protected global::System.Web.UI.WebControls.Literal litCancelUpgrade;
		protected global::Dalvato.Go.Presentation.Web.UC.UpdateFileUpload uploadNaming;
		protected global::System.Web.UI.WebControls.Literal litNaming;
		protected global::System.Web.UI.HtmlControls.HtmlTableRow tdSelectTemplate;
		protected global::System.Web.UI.WebControls.Literal litTemplate;
		protected global::System.Web.UI.WebControls.DropDownList DDLTemplates;
		protected global::System.Web.UI.WebControls.Content Content5;
		protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
	}
}
