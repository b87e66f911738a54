namespace Dalvato.Go.Presentation.Web.Computer
{
    public partial class ComputerUpgrade
    {
        protected global::Dalvato.Go.Presentation.Web.UC.ToolBar ToolBar1;

        protected global::System.Web.UI.WebControls.Literal modalPopupCSSLink;

        protected global::System.Web.UI.WebControls.Literal javaScriptPlaceHolder;

        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;

        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessageRestartNeeded;

        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessageWarning;

        protected global::System.Web.UI.WebControls.Literal litLoadingInProgress;

        protected global::System.Web.UI.WebControls.Literal litCancelUpgrade;

        protected global::System.Web.UI.WebControls.Literal literalBoxTitle;

        protected global::Dalvato.Go.Presentation.Web.UC.UploadFileControl uploadPackage;

        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessageUploadApplicationState;

        protected global::Dalvato.Go.Presentation.Web.UC.UploadFileControl uploadTools;

        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessageUploadToolsState;

        protected global::System.Web.UI.WebControls.Literal literalBoxTitleLanguages;

        protected global::Dalvato.Go.Presentation.Web.UC.UploadFileControl uploadLanguages;

        protected global::System.Web.UI.WebControls.Literal litLanguages;

        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;

        protected global::Dalvato.Go.Presentation.Web.UC.SubtabMenuComputerUpgrade SubtabComputerUpgrade1;
    }
}
