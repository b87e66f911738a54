namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_Physical_PopupImportExportSnapshot
    {
        protected System.Web.UI.WebControls.Label LabelWaitMessage;
        protected Dalvato.Go.Presentation.Web.UC.LinkButton LinkButtonDownloadSnapshotFile;
        protected Dalvato.Go.Presentation.Web.UC.LinkButton LinkButtonDownloadOfflineNetwork;
        protected Dalvato.Go.Presentation.Web.UC.LinkButton ilbClose;
        protected System.Web.UI.WebControls.Literal LiteralJsStartupData;
        protected System.Web.UI.WebControls.Literal javaScriptPlaceHolder;
        protected System.Web.UI.WebControls.Literal jsPlaceHolder;
        protected global::ASP.uc_generalmessage_ascx GeneralMessage1;
        protected System.Web.UI.WebControls.Literal literalBoxSelectTemplate;
        protected global::ASP.uc_upload_uploadfilecontrol_ascx uploadNaming;
        protected System.Web.UI.WebControls.Literal litNaming;
        protected System.Web.UI.HtmlControls.HtmlTableRow tdSelectTemplate;
        protected System.Web.UI.WebControls.Literal litTemplate;
        protected System.Web.UI.WebControls.DropDownList DDLTemplates;
        protected global::ASP.uc_pagetitle_ascx PageTitle1;
    }
}
