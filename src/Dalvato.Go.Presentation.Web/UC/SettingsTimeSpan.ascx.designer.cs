namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class SettingsTimeSpan
    {
        protected global::System.Web.UI.WebControls.Image iconRestart;
        protected global::System.Web.UI.WebControls.Literal litTitle;
        protected global::System.Web.UI.WebControls.TextBox textBox;
        protected global::System.Web.UI.WebControls.Literal litRange;
        protected global::System.Web.UI.WebControls.Literal litValidation;
    }
}
