namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_View
    {
        protected global::System.Web.UI.WebControls.Content Content1;

        protected global::Dalvato.Go.Presentation.Web.UC.ToolBar ToolBar1;

        protected global::System.Web.UI.WebControls.Content Content2;

        protected global::Dalvato.Go.Presentation.Web.UC.NetworkFilter NetworkFilter1;

        protected global::System.Web.UI.WebControls.Content Content3;

        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;

        protected global::Dalvato.Go.Presentation.Web.UC.NetworkGridControl NetworksGrid1;

        protected global::System.Web.UI.WebControls.Content Content4;

        protected global::Dalvato.Go.Presentation.Web.UC.SubtabMenuNetworks SubtabMenuNetworks1;

        protected global::System.Web.UI.WebControls.Content Content5;

        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
