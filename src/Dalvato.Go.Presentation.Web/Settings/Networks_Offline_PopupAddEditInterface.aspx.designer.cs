namespace Dalvato.Go.Presentation.Web.Settings
{
	public partial class Networks_Offline_PopupAddEditInterface
	{
		protected global::System.Web.UI.WebControls.Content Content1;
		protected global::System.Web.UI.WebControls.Label LabelWaitMessage;
		protected global::System.Web.UI.WebControls.LinkButton LinkButtonSave;
		protected global::System.Web.UI.WebControls.LinkButton LinkButtonDelete;
		protected global::System.Web.UI.WebControls.LinkButton ilbClose;
		protected global::System.Web.UI.WebControls.Content Content3;
		protected global::System.Web.UI.WebControls.Literal LiteralJsStartupData;
		protected global::System.Web.UI.WebControls.Literal javaScriptPlaceHolder;
		protected global::System.Web.UI.WebControls.Literal jsPlaceHolder;
		protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;
		protected global::System.Web.UI.WebControls.Label LabelKind;
		protected global::System.Web.UI.WebControls.RadioButton RadioButtonHardwareType1;
		protected global::System.Web.UI.WebControls.Label LabelSMI_Aka_SerialAdapter;
		protected global::System.Web.UI.WebControls.Label LabelPort1;
		protected global::System.Web.UI.WebControls.DropDownList DropDownListSerialPort;
		protected global::System.Web.UI.WebControls.Label LabelProtocol1;
		protected global::System.Web.UI.WebControls.DropDownList DropDownListSerialProtocol1;
		protected global::System.Web.UI.WebControls.RadioButton RadioButtonHardwareType2;
		protected global::System.Web.UI.WebControls.Label LabelLanAdapter;
		protected global::System.Web.UI.WebControls.Label LabelAddress1;
		protected global::System.Web.UI.WebControls.TextBox TextBoxIP1;
		protected global::System.Web.UI.WebControls.TextBox TextBoxIP2;
		protected global::System.Web.UI.WebControls.TextBox TextBoxIP3;
		protected global::System.Web.UI.WebControls.TextBox TextBoxIP4;
		protected global::System.Web.UI.WebControls.Label LabelPort2;
		protected global::System.Web.UI.WebControls.TextBox TextBoxUDPPort;
		protected global::System.Web.UI.WebControls.Label LabelProtocol2;
		protected global::System.Web.UI.WebControls.DropDownList DropDownListProtocolLan;
		protected global::System.Web.UI.WebControls.RadioButton RadioButtonHardwareType3;
		protected global::System.Web.UI.WebControls.Label LabelModbusTcp_NotUsed;
		protected global::System.Web.UI.WebControls.Label LabelAddress2;
		protected global::System.Web.UI.WebControls.TextBox TextBoxIPmb1;
		protected global::System.Web.UI.WebControls.TextBox TextBoxIPmb2;
		protected global::System.Web.UI.WebControls.TextBox TextBoxIPmb3;
		protected global::System.Web.UI.WebControls.TextBox TextBoxIPmb4;
		protected global::System.Web.UI.WebControls.Label LabelPort3;
		protected global::System.Web.UI.WebControls.TextBox TextBoxMbTcpPort;
		protected global::System.Web.UI.WebControls.Label LabelFieldBus;
		protected global::System.Web.UI.WebControls.DropDownList DropDownListScanAdapterProfile;
		protected global::System.Web.UI.WebControls.Content Content5;
		protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
	}
}
