namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_Discover_01Interfaces
    {
        protected global::System.Web.UI.WebControls.Content Content1;

        protected global::Dalvato.Go.Presentation.Web.UC.ToolBar ToolBar1;

        protected global::System.Web.UI.WebControls.Content Content3;

        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ListTitle;

        protected global::System.Web.UI.WebControls.Literal litList;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericGrid gGridList;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericContainer GenericContainer1;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericText colHardwareTypeLabel;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericText colAddress;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericText colProtocol;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericText colScanAdapterProfile;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericClientServerConnector GenericClientServerConnector1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DetailsTitle;

        protected global::System.Web.UI.WebControls.Literal litEdit;

        protected global::System.Web.UI.WebControls.Literal testTitle;

        protected global::System.Web.UI.WebControls.Literal testResult;

        protected global::System.Web.UI.WebControls.Button btnTest;

        protected global::System.Web.UI.WebControls.Content Content4;

        protected global::Dalvato.Go.Presentation.Web.UC.SubtabMenuNetworks SubtabMenuNetworks1;

        protected global::System.Web.UI.WebControls.Content Content5;

        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
