namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class SubtabMenuComputerUpgrade
    {
        protected global::System.Web.UI.WebControls.Panel WkaSubtabsArea;

        protected global::Dalvato.Go.Presentation.Web.UC.SubtabItem sbtTab0;

        protected global::Dalvato.Go.Presentation.Web.UC.SubtabItem sbtTab1;

        protected global::Dalvato.Go.Presentation.Web.UC.SubtabItem sbtTab2;

        protected global::Dalvato.Go.Presentation.Web.UC.SubtabItem sbtTab3;

        protected global::System.Web.UI.WebControls.Literal sbtLock;
    }
}
