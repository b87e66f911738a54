namespace Dalvato.Go.Presentation.Web.Computer
{
    public partial class UpdateLicense
    {
        protected global::System.Web.UI.WebControls.Content Content2;

        protected global::Dalvato.Go.Presentation.Web.UC.ToolBar ToolBar1;

        protected global::System.Web.UI.WebControls.Content Css1;

        protected global::System.Web.UI.WebControls.Literal modalPopupCSSLink;

        protected global::System.Web.UI.WebControls.Content topForm;

        protected global::Dalvato.Go.Presentation.Web.UC.PopupStartStop popupStartStop;

        protected global::System.Web.UI.WebControls.Content Content3;

        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;

        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessageRestartNeeded;

        protected global::System.Web.UI.WebControls.Literal literalBoxTitle;

        protected global::System.Web.UI.WebControls.Literal litCurrentLicTitle;

        protected global::System.Web.UI.WebControls.Literal litCurrentLicText;

        protected global::System.Web.UI.WebControls.Literal litNewLicenseTitle;

        protected global::System.Web.UI.WebControls.TextBox textBoxNewLicense;

        protected global::System.Web.UI.WebControls.Button btnUpgradeLicense;

        protected global::System.Web.UI.WebControls.Content Content5;

        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
