namespace Dalvato.Go.Presentation.Web.Computer
{
    public partial class ComputerUpgrade_Drivers
    {
        protected global::Dalvato.Go.Presentation.Web.UC.ToolBar ToolBar1;

        protected global::System.Web.UI.WebControls.Literal modalPopupCSSLink;

        protected global::System.Web.UI.WebControls.Literal litJsStartupParameters;

        protected global::System.Web.UI.WebControls.Literal javaScriptPlaceHolder;

        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;

        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessageRestartNeeded;

        protected global::System.Web.UI.WebControls.Literal litLoadingInProgress;

        protected global::System.Web.UI.WebControls.Literal literalBoxTitle;

        protected global::System.Web.UI.WebControls.Literal litCancelUpgrade;

        protected global::Dalvato.Go.Presentation.Web.UC.UploadFileControl uploadDeviceDrivers;

        protected global::System.Web.UI.WebControls.Literal literalDriverSearch;

        protected global::System.Web.UI.WebControls.Literal litDeviceDrivers;

        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;

        protected global::Dalvato.Go.Presentation.Web.UC.SubtabMenuComputerUpgrade SubtabComputerUpgrade1;
    }
}
