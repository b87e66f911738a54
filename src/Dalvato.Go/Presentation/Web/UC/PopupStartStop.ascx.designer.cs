namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class PopupStartStop
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl startStopAcquisitionsBlock;
        protected global::System.Web.UI.WebControls.Label dataAcquisitionTitle;
        protected global::System.Web.UI.WebControls.Button dataAcquisitionButton;
        protected global::System.Web.UI.WebControls.Label dataAcquisitionStatusLabel;
        protected global::System.Web.UI.WebControls.Literal dataAcquisitionStatusText;
        protected global::System.Web.UI.WebControls.Label whenStoppedRestartAtLabel;
        protected global::System.Web.UI.WebControls.Label whenStartedRestartAfterLabel;
        protected global::System.Web.UI.WebControls.TextBox whenStartedMinutesTextBox;
        protected global::System.Web.UI.WebControls.Label whenStartedMinutesLabel;
        protected global::System.Web.UI.WebControls.CheckBox InvisibleCheckboxToShowStartStopPopup;
        protected global::System.Web.UI.WebControls.Literal LiteralShowStartStopPopupFromToolbarClick;
    }
}
