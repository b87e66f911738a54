namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class SubtabMenuRealTimeAlarms
    {
        protected global::System.Web.UI.WebControls.Panel WkaSubtabsArea;

        protected global::Dalvato.Go.Presentation.Web.UC.SubtabItem sbtTab0;

        protected global::Dalvato.Go.Presentation.Web.UC.SubtabItem sbtTab1;

        protected global::System.Web.UI.WebControls.Literal sbtLock;
    }
}
