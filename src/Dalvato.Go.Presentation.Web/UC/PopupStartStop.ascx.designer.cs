namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class PopupStartStop
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl bqStartStopAcquisitions;

        protected global::System.Web.UI.WebControls.Label dataAcquisitionTitle;

        protected global::System.Web.UI.WebControls.Button dataAcquisitionStartStop;

        protected global::System.Web.UI.WebControls.Label dataAcquisitionStatusLabel;

        protected global::System.Web.UI.WebControls.Literal dataAcquisitionStatusText;

        protected global::System.Web.UI.WebControls.Label restartAfterLabel;

        protected global::System.Web.UI.WebControls.TextBox textMinutes;

        protected global::System.Web.UI.WebControls.Label minutesLabel;

        protected global::System.Web.UI.WebControls.CheckBox InvisibleCheckboxToShowStartStopPopup;

        protected global::System.Web.UI.WebControls.Literal LiteralShowStartStopPopupFromToolbarClick;
    }
}
