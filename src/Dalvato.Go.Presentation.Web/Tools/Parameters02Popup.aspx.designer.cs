namespace Dalvato.Go.Presentation.Web.Tools
{
  public partial class Parameters02Popup
  {
    protected global::System.Web.UI.WebControls.Content cssContent;

    protected global::System.Web.UI.WebControls.Content Content1;

    protected global::Dalvato.Go.Presentation.Web.UC.ToolBar ToolBar1;

    protected global::System.Web.UI.WebControls.Content Content2;

    protected global::Dalvato.Go.Presentation.Web.UC.NetworkFilter NetworkFilter1;

    protected global::System.Web.UI.WebControls.Label lblFilterPartially;

    protected global::System.Web.UI.WebControls.Literal literalDeviceSearch;

    protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;

    protected global::System.Web.UI.WebControls.Literal litWaitingMessage;

    protected global::Dalvato.Go.Presentation.Web.UC.NetworkGridControl NetworksGrid1;
  }
}
