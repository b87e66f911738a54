namespace Dalvato.Go.Presentation.Web.Computer
{
    public partial class ComputerReboot
    {
        protected global::System.Web.UI.WebControls.Content Content3;

        protected global::System.Web.UI.WebControls.Literal litRebootImmediately;

        protected global::System.Web.UI.WebControls.Literal litRebootImmediatelyScript;

        protected global::System.Web.UI.WebControls.Literal litLoadingInProgress;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl bqStartStopAcquisitions;

        protected global::System.Web.UI.WebControls.Label rebootTitle;

        protected global::System.Web.UI.WebControls.Content Content5;

        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
