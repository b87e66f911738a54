namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class ToolBarFilter
    {
        protected global::System.Web.UI.WebControls.Label labelProfile;

        protected global::System.Web.UI.WebControls.DropDownList dropDownListProfiles;

        protected global::System.Web.UI.WebControls.Label lblColumnsCount;

        protected global::System.Web.UI.WebControls.DropDownList ddlColumnsCount;
    }
}
