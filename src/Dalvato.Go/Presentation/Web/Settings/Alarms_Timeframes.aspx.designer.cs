namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Alarms_Timeframes
    {
        protected global::Dalvato.Go.Presentation.Web.UC.ToolBar ToolBar1;

        protected global::System.Web.UI.WebControls.Literal modalPopupCSSLink;

        protected global::Dalvato.Go.Presentation.Web.UC.LiteralPageJsonStartupData LiteralJsStartupData;

        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl GroupsListTitle;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericGrid gGridTimeframes;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericContainer groupContainer;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericText colGroupName;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericLiteral colGroupDescription;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericClientServerConnector GenericClientServerConnector1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl GroupDetailsTitle;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericGrid gGridTimeframesDetails;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericContainer GenericContainer2;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericText lblName;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericTextBox cName;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericContainer GenericContainer3;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericText lblType;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericSelect cType;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericSelect cContinuous;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericGrid gGridExtra;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericContainer gcDirect;

        protected global::Dalvato.Go.Presentation.Web.UC.GenericDirectOutput ltdo;

        protected global::Dalvato.Go.Presentation.Web.UC.SubtabMenuSettingsAlarms SubtabMenuSettingsAlarms1;

        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
