namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_Discover_02
    {
        protected global::Dalvato.Go.Presentation.Web.UC.ToolBar ToolBar1;

        protected global::Dalvato.Go.Presentation.Web.UC.NetworkFilter NetworkFilter1;

        protected global::Dalvato.Go.Presentation.Web.UC.NetworkGridControl NetworksGrid1;

        protected global::Dalvato.Go.Presentation.Web.UC.SubtabMenuNetworks SubtabMenuNetworks1;

        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;

        protected global::System.Web.UI.WebControls.Literal modalPopupCSSLink;
    }
}
