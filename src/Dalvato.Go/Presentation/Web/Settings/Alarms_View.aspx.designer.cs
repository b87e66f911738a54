namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Alarms_View
    {
        protected global::System.Web.UI.WebControls.Content Script1;
        protected global::System.Web.UI.WebControls.Content ContentCSS;
        protected global::System.Web.UI.WebControls.Content Content3;
        protected global::Dalvato.Go.Presentation.Web.UC.LiteralPageJsonStartupData LiteralJsStartupData;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl listTitle;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.Content Content4;
        protected global::Dalvato.Go.Presentation.Web.UC.SubtabMenuSettingsAlarms SubtabMenuSettingsAlarms1;
        protected global::System.Web.UI.WebControls.Content Content5;
        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
