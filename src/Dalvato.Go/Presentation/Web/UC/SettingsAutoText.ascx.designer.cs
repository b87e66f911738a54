namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class SettingsAutoText
    {
        protected global::System.Web.UI.WebControls.Literal cbCaption;
        protected global::System.Web.UI.WebControls.CheckBox cbAutoComplete;
    }
}
