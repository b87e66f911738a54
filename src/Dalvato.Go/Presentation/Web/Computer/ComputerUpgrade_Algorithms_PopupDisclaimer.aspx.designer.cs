namespace Dalvato.Go.Presentation.Web.Computer
{
    public partial class ComputerUpgrade_Algorithms_PopupDisclaimer
    {
        protected global::System.Web.UI.WebControls.LinkButton LinkButtonAccept;

        protected global::System.Web.UI.WebControls.TextBox hiddenFileName;

        protected global::System.Web.UI.WebControls.LinkButton ilbClose;

        protected global::System.Web.UI.WebControls.Literal labelDisclaimerText;

        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
