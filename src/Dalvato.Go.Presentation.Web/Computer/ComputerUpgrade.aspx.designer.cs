namespace Dalvato.Go.Presentation.Web.Computer
{
    public partial class ComputerUpgrade
    {
        protected System.Web.UI.WebControls.Content Content2;
        protected UC.ToolBar ToolBar1;
        protected System.Web.UI.WebControls.Content Css1;
        protected System.Web.UI.WebControls.Literal modalPopupCSSLink;
        protected System.Web.UI.WebControls.Content topForm;
        protected UC.PopupStartStop popupStartStop;
        protected System.Web.UI.WebControls.Content Content3;
        protected System.Web.UI.WebControls.Literal javaScriptPlaceHolder;
        protected UC.GeneralMessage GeneralMessage1;
        protected UC.GeneralMessage GeneralMessageRestartNeeded;
        protected UC.GeneralMessage GeneralMessageWarning;
        protected System.Web.UI.WebControls.Literal litLoadingInProgress;
        protected System.Web.UI.WebControls.Literal litCancelUpgrade;
        protected System.Web.UI.WebControls.Literal literalBoxTitle;
        protected UC.UpdateFileUpload uploadUpgrader;
        protected UC.UpdateFileUpload uploadApplication;
        protected System.Web.UI.WebControls.Literal litApplication;
        protected UC.UpdateFileUpload uploadTools;
        protected System.Web.UI.WebControls.Literal literalBoxTitleLanguages;
        protected UC.UpdateFileUpload uploadLanguages;
        protected System.Web.UI.WebControls.Literal litLanguages;
        protected System.Web.UI.WebControls.Content Content5;
        protected UC.PageTitle PageTitle1;
        protected System.Web.UI.WebControls.Content Content4;
        protected UC.SubtabMenuComputerUpgrade SubtabComputerUpgrade1;
    }
}
