namespace Dalvato.Go.Presentation.Web {
    public partial class Systatusbar {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.UpdatePanel updateStatusPanel;

        protected global::System.Web.UI.Timer updateTimer;

        protected global::Dalvato.Go.Presentation.Web.UC.SySmartElement statusbarSiteName;

        protected global::Dalvato.Go.Presentation.Web.UC.SySmartElement statusbarDataAcquisitionStatus;

        protected global::Dalvato.Go.Presentation.Web.UC.SySmartElement statusbarAlarmStatus;

        protected global::Dalvato.Go.Presentation.Web.UC.SySmartElement statusbarWarningMessage;

        protected global::Dalvato.Go.Presentation.Web.UC.SySmartElement statusbarOfflineNetworkInfo;

        protected global::Dalvato.Go.Presentation.Web.UC.SySmartElement syStatusbarProfileUser;

        protected global::Dalvato.Go.Presentation.Web.UC.SySmartElement syStatusbarProfileHome;

        protected global::Dalvato.Go.Presentation.Web.UC.SySmartElement syStatusbarProfileLogout;

        protected global::Dalvato.Go.Presentation.Web.UC.SySmartElement syStatusbarProfileLanding;
    }
}
