namespace Dalvato.Go.Presentation.Web.Tools
{
    public partial class ActionExecutionReport
    {
        protected global::System.Web.UI.WebControls.Literal litPageTitle;

        protected global::System.Web.UI.WebControls.Literal litPrintButton;

        protected global::System.Web.UI.WebControls.Literal litTable;
    }
}
