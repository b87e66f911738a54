namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class NetworkFilter
    {
        protected global::System.Web.UI.WebControls.Literal litFilter;
    }
}
