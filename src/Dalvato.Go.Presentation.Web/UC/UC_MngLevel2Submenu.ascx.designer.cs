namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class MngLevSub
    {
        protected global::System.Web.UI.WebControls.Literal litMenuItem;
    }
}
