namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class SettingsDropDownList
    {
        protected global::System.Web.UI.WebControls.Image iconRestart;
        protected global::System.Web.UI.WebControls.Literal litTitle;
        protected global::System.Web.UI.WebControls.DropDownList ddlId;
    }
}
