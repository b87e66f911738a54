namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class SubtabMenuGenericSettings
    {
        protected global::System.Web.UI.WebControls.Panel WkaSubtabsArea;
        protected SubtabItem sbtTab0;
        protected SubtabItem sbtTab1;
        protected SubtabItem sbtTab2;
        protected SubtabItem sbtTab3;
        protected SubtabItem sbtTab4;
        protected global::System.Web.UI.WebControls.Literal sbtLock;
    }
}
