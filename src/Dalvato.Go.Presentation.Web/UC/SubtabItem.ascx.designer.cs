namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class SubtabItem
    {
        protected global::System.Web.UI.WebControls.Literal litMenuItem;
    }
}
