namespace Dalvato.Go.Presentation.Web
{
    public partial class Error
    {
        protected global::Dalvato.Go.Presentation.Web.UC.UC_MessageControl MessageControl1;
    }
}
