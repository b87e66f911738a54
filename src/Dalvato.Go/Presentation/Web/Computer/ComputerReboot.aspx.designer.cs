namespace Dalvato.Go.Presentation.Web.Computer
{
    public partial class ComputerReboot
    {
        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl bqStartStopAcquisitions;

        protected global::System.Web.UI.WebControls.Label rebootTitle;

        protected global::System.Web.UI.WebControls.Button rebootButton;

        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
