namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class UpdateFileUpload
    {
        protected global::System.Web.UI.WebControls.Image uploadLogoImage;

        protected global::System.Web.UI.WebControls.Literal litTitle;

        protected global::System.Web.UI.WebControls.FileUpload fileUploadContent;

        protected global::System.Web.UI.WebControls.Label labelSupportedExtensions;

        protected global::System.Web.UI.WebControls.Button btnUpdate;

        protected global::System.Web.UI.WebControls.Literal literalNoPostbackTwinButtonUpdate;
    }
}
