namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class SettingsNeedRestartLegend
    {
        protected global::System.Web.UI.WebControls.Image iconRestart;
        protected global::System.Web.UI.WebControls.Literal litMessage;
    }
}
