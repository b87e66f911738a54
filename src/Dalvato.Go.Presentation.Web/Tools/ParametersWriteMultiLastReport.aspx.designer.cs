namespace Dalvato.Go.Presentation.Web.Tools
{
    public partial class ParametersWriteMultiLastReport02
    {
        protected global::System.Web.UI.WebControls.Literal litPageTitle;

        protected global::System.Web.UI.WebControls.Literal litPrintButton;

        protected global::System.Web.UI.WebControls.Literal litTable;
    }
}
