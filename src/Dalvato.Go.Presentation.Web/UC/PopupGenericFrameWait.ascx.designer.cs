namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class PopupGenericFrameWait
    {
        protected global::System.Web.UI.WebControls.Content Content1;

        protected global::System.Web.UI.WebControls.Content Content3;

        protected global::System.Web.UI.WebControls.Label LabelMessage;

        protected global::System.Web.UI.WebControls.Content Content5;

        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
