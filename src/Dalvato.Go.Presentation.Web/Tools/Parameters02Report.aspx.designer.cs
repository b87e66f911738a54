namespace Dalvato.Go.Presentation.Web.Tools
{
    public partial class Parameters02Report
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Literal litPrintButton;

        protected global::System.Web.UI.WebControls.Literal litDeviceInformation;

        protected global::System.Web.UI.WebControls.Literal litTable;
    }
}
