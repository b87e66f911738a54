<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Networks_Offline_PopupAddEditInterface" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="generalmessage" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="pagetitle" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ToolbarArea" runat="server">
  <asp:Label ID="LabelWaitMessage" runat="server" />
  <asp:LinkButton ID="LinkButtonSave" CssClass="watGenericSave" OnClick="LinkButtonSave_Click" runat="server" />
  <asp:LinkButton ID="LinkButtonDelete" CssClass="watGenericDelete" OnClick="LinkButtonDelete_Click" runat="server" />
  <asp:LinkButton ID="ilbClose" CssClass="watPopupClose" OnClick="IlbCloseClick" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
  <asp:Literal ID="LiteralJsStartupData" runat="server" />
  <asp:Literal ID="javaScriptPlaceHolder" runat="server" />
  <asp:Literal ID="jsPlaceHolder" runat="server" />
  <generalmessage:GeneralMessage ID="GeneralMessage1" ExtraCssClass="actionfeedback" runat="server" />
  <asp:Label ID="LabelKind" runat="server" />
  <asp:RadioButton ID="RadioButtonHardwareType1" GroupName="RadioButtonHardwareType" CssClass="radio-input" runat="server" />
  <asp:Label ID="LabelSMI_Aka_SerialAdapter" CssClass="radio-label" runat="server" />
  <asp:Label ID="LabelPort1" runat="server" />
  <asp:DropDownList ID="DropDownListSerialPort" runat="server" />
  <asp:Label ID="LabelProtocol1" runat="server" />
  <asp:DropDownList ID="DropDownListSerialProtocol1" runat="server" />
  <asp:RadioButton ID="RadioButtonHardwareType2" GroupName="RadioButtonHardwareType" CssClass="radio-input" runat="server" />
  <asp:Label ID="LabelLanAdapter" CssClass="radio-label" runat="server" />
  <asp:Label ID="LabelAddress1" runat="server" />
  <asp:TextBox ID="TextBoxIP1" MaxLength="3" class="IPs" runat="server" />
  <asp:TextBox ID="TextBoxIP2" MaxLength="3" class="IPs" runat="server" />
  <asp:TextBox ID="TextBoxIP3" MaxLength="3" class="IPs" runat="server" />
  <asp:TextBox ID="TextBoxIP4" MaxLength="3" class="IPs" runat="server" />
  <asp:Label ID="LabelPort2" runat="server" />
  <asp:TextBox ID="TextBoxUDPPort" type="text" runat="server" />
  <asp:Label ID="LabelProtocol2" runat="server" />
  <asp:DropDownList ID="DropDownListProtocolLan" runat="server" />
  <asp:RadioButton ID="RadioButtonHardwareType3" GroupName="RadioButtonHardwareType" CssClass="radio-input" runat="server" />
  <asp:Label ID="LabelModbusTcp_NotUsed" runat="server" />
  <asp:Label ID="LabelAddress2" runat="server" />
  <asp:TextBox ID="TextBoxIPmb1" MaxLength="3" class="IPs" runat="server" />
  <asp:TextBox ID="TextBoxIPmb2" MaxLength="3" class="IPs" runat="server" />
  <asp:TextBox ID="TextBoxIPmb3" MaxLength="3" class="IPs" runat="server" />
  <asp:TextBox ID="TextBoxIPmb4" MaxLength="3" class="IPs" runat="server" />
  <asp:Label ID="LabelPort3" runat="server" />
  <asp:TextBox ID="TextBoxMbTcpPort" runat="server" />
  <asp:Label ID="LabelFieldBus" runat="server" />
  <asp:DropDownList ID="DropDownListScanAdapterProfile" runat="server" />
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
  <pagetitle:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
