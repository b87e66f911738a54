namespace Dalvato.Go.Presentation.Web.Tools
{
    public partial class Parameters01
    {
        protected global::System.Web.UI.WebControls.Content Content2;

        protected global::Dalvato.Go.Presentation.Web.UC.NetworkFilter NetworkFilter1;

        protected global::System.Web.UI.WebControls.Content Content1;

        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;

        protected global::Dalvato.Go.Presentation.Web.UC.NetworkGridControl NetworksGrid1;

        protected global::System.Web.UI.WebControls.Content Content3;

        protected global::Dalvato.Go.Presentation.Web.UC.ToolBar ToolBar1;

        protected global::System.Web.UI.WebControls.Content Content5;

        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
