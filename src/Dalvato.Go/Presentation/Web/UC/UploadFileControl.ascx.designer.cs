namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class UploadFileControl
    {
        protected global::System.Web.UI.WebControls.Image uploadLogoImage;

        protected global::System.Web.UI.WebControls.Literal litTitle;

        protected global::System.Web.UI.WebControls.Panel dropzonePanel;

        protected global::System.Web.UI.WebControls.Button btnUploadFile;

        protected global::System.Web.UI.WebControls.Label labelSupportedExtensions;

        protected global::System.Web.UI.WebControls.Label labelUploadedFileName;

        protected global::System.Web.UI.WebControls.Button btnDeleteFile;

        protected global::System.Web.UI.WebControls.HiddenField hfCorrelationId;

        protected global::System.Web.UI.WebControls.Button btnUpdate;

        protected global::System.Web.UI.WebControls.Button labelWaiting;

        protected global::System.Web.UI.WebControls.Literal literalNoPostbackTwinButtonUpdate;
    }
}
