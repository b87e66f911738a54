namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class PopupGenericFrameWait
    {
        protected global::System.Web.UI.WebControls.Label LabelMessage;
        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
