namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class PageTitle
    {
        protected global::System.Web.UI.WebControls.Literal litHtml;
    }
}
