namespace Dalvato.Go.Presentation.Web.Computer
{
    public partial class ComputerUpgrade_Algorithms
    {
        protected global::System.Web.UI.WebControls.Content Content2;

        protected global::Dalvato.Go.Presentation.Web.UC.ToolBar ToolBar1;

        protected global::System.Web.UI.WebControls.Content Css1;

        protected global::System.Web.UI.WebControls.Literal modalPopupCSSLink;

        protected global::System.Web.UI.WebControls.Content topForm;

        protected global::Dalvato.Go.Presentation.Web.UC.PopupStartStop popupStartStop;

        protected global::Dalvato.Go.Presentation.Web.UC.PopupGenericFrame popupGenericFrame;

        protected global::System.Web.UI.WebControls.Content Content3;

        protected global::System.Web.UI.WebControls.Literal javaScriptPlaceHolder;

        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;

        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessageRestartNeeded;

        protected global::System.Web.UI.WebControls.Literal litLoadingInProgress;

        protected global::System.Web.UI.WebControls.Literal literalBoxTitle;

        protected global::System.Web.UI.WebControls.Literal litCancelUpgrade;

        protected global::Dalvato.Go.Presentation.Web.UC.UpdateFileUpload uploadAlgorithmDrivers;

        protected global::Dalvato.Go.Presentation.Web.UC.UpdateFileUpload upgradeAlgorithmDrivers;

        protected global::System.Web.UI.WebControls.Literal litAlgorithmDrivers;

        protected global::System.Web.UI.WebControls.Content Content5;

        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;

        protected global::System.Web.UI.WebControls.Content Content4;

        protected global::Dalvato.Go.Presentation.Web.UC.SubtabMenuComputerUpgrade SubtabComputerUpgrade1;
    }
}
