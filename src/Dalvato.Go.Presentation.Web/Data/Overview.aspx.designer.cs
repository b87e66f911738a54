namespace Dalvato.Go.Presentation.Web.Data
{
    public partial class Overview
    {
        protected global::System.Web.UI.WebControls.Literal litLinkFilter;

        protected global::System.Web.UI.WebControls.Image televisLogo;

        protected global::System.Web.UI.WebControls.Literal plantIdentification;

        protected global::System.Web.UI.WebControls.Literal litUpgraderVersion;

        protected global::System.Web.UI.WebControls.Literal litDbVersion;

        protected global::System.Web.UI.WebControls.Literal litSoftLogic;

        protected global::System.Web.UI.WebControls.Label plantName;

        protected global::System.Web.UI.WebControls.Label plantAddress;

        protected global::System.Web.UI.WebControls.Literal softVersion;

        protected global::System.Web.UI.WebControls.Literal productVersion;

        protected global::System.Web.UI.WebControls.Label demoMode;

        protected global::System.Web.UI.WebControls.Literal connNetworks;

        protected global::System.Web.UI.WebControls.Literal networksInformation;

        protected global::System.Web.UI.WebControls.Literal numDevices;

        protected global::System.Web.UI.WebControls.Literal maxDevices;

        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
