namespace Dalvato.Go.Presentation.Web.Tools
{
    public partial class Layout02
    {
        protected global::System.Web.UI.WebControls.Content Css1;

        protected global::System.Web.UI.WebControls.Content Script1;

        protected global::System.Web.UI.WebControls.Content Content1;

        protected global::Dalvato.Go.Presentation.Web.UC.ToolBar ToolBar1;

        protected global::System.Web.UI.WebControls.Content Content3;

        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage;

        protected global::System.Web.UI.WebControls.Literal layoutCanvasPlacement;

        protected global::System.Web.UI.WebControls.Content Content5;

        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
