namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class SettingsBoolean
    {
        protected global::System.Web.UI.WebControls.Image iconRestart;
        protected global::System.Web.UI.WebControls.Literal litTitle;
        protected global::System.Web.UI.WebControls.CheckBox checkBoxValue;
        protected global::System.Web.UI.WebControls.Literal litValidation;
    }
}
