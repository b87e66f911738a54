namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class SySmartElement
    {
        protected global::System.Web.UI.WebControls.Literal litDivOpen;

        protected global::System.Web.UI.WebControls.Literal litImg;

        protected global::System.Web.UI.WebControls.Literal lblInfo;

        protected global::System.Web.UI.WebControls.Literal litDes;

        protected global::System.Web.UI.WebControls.Literal litDivClose;
    }
}
