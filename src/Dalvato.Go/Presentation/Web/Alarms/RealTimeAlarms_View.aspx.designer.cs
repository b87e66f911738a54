namespace Dalvato.Go.Presentation.Web.Alarms
{
    public partial class RealTimeAlarmsView
    {
        protected global::Dalvato.Go.Presentation.Web.UC.SubtabMenuRealTimeAlarms SubtabMenuRealTimeAlarms1;

        protected global::Dalvato.Go.Presentation.Web.UC.ToolBar ToolBar1;

        protected global::System.Web.UI.WebControls.Literal modalPopupCSSLink;

        protected global::Dalvato.Go.Presentation.Web.UC.PopupStartStop popupStartStop;

        protected global::Dalvato.Go.Presentation.Web.UC.NetworkFilter NetworkFilter1;

        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;

        protected global::Dalvato.Go.Presentation.Web.UC.NetworkGridControl NetworksGrid1;

        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
