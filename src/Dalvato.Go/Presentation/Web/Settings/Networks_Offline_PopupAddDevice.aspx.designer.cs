namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_Offline_PopupAddDevice
    {
        protected global::System.Web.UI.WebControls.Label LabelWaitMessage;

        protected global::System.Web.UI.WebControls.LinkButton LinkButtonSelectDevice;

        protected global::System.Web.UI.WebControls.LinkButton LinkButtonAddDevice;

        protected global::System.Web.UI.WebControls.LinkButton LinkButtonCancel;

        protected global::System.Web.UI.WebControls.LinkButton ilbClose;

        protected global::System.Web.UI.WebControls.Literal LiteralJsStartupData;

        protected global::System.Web.UI.WebControls.Label LabelForInterfaceSelection;

        protected global::System.Web.UI.WebControls.DropDownList DropDownListInterfaces;

        protected global::System.Web.UI.WebControls.Label LabelDeviceFilter;

        protected global::System.Web.UI.WebControls.TextBox TextBoxDeviceFilter;

        protected global::System.Web.UI.WebControls.Label LabelDeviceCount;

        protected global::System.Web.UI.WebControls.Label LabelTableModelSelectionHeader;

        protected global::System.Web.UI.WebControls.Label LabelTableModelSelectionHeaderDriver;

        protected global::System.Web.UI.WebControls.Label LabelSelectedModel;

        protected global::System.Web.UI.WebControls.TextBox TextboxSelectedModel;

        protected global::System.Web.UI.WebControls.TextBox HiddenTextboxSelectedDriverId;

        protected global::System.Web.UI.WebControls.Label LabelDeviceAddress;

        protected global::System.Web.UI.WebControls.TextBox HiddenTextBoxAllAddressesSelected;

        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;

        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
