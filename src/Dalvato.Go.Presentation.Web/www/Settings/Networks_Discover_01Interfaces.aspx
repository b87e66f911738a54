<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Networks_Discover_01Interfaces" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="generalmessage" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="genericclientserverconnector" TagName="GenericClientServerConnector" Src="~/UC/GenericClientServerConnector.ascx" %>
<%@ Register TagPrefix="genericcontainer" TagName="GenericContainer" Src="~/UC/GenericContainer.ascx" %>
<%@ Register TagPrefix="genericgrid" TagName="GenericGrid" Src="~/UC/GenericGrid.ascx" %>
<%@ Register TagPrefix="generictext" TagName="GenericText" Src="~/UC/GenericText.ascx" %>
<%@ Register TagPrefix="pagetitle" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<%@ Register TagPrefix="subtabmenunetworks" TagName="SubtabMenuNetworks" Src="~/UC/SubtabMenuNetworks.ascx" %>
<%@ Register TagPrefix="toolbar" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ToolbarArea" runat="server">
  <toolbar:ToolBar ID="ToolBar1" BackVisible="true" PageEditCommandsVisible="true" RecordEditCommandsVisible="true" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
  <generalmessage:GeneralMessage ID="GeneralMessage1" ExtraCssClass="actionfeedback" runat="server" />
  <h5 ID="ListTitle" runat="server" />
  <asp:Literal ID="litList" runat="server" />
  <genericgrid:GenericGrid ID="gGridList" IsList="true" runat="server">
    <genericcontainer:GenericContainer ID="GenericContainer1" IdFieldName="Id" ShowHeader="true" RowDisabledCssClass="disabled" runat="server">
      <generictext:GenericText ID="colHardwareTypeLabel" FieldName="HardwareTypeLabel" Selectable="true" runat="server" />
      <generictext:GenericText ID="colAddress" FieldName="Address" runat="server" />
      <generictext:GenericText ID="colProtocol" FieldName="Protocol" runat="server" />
      <generictext:GenericText ID="colScanAdapterProfile" FieldName="ScanAdapterProfile" runat="server" />
    </genericcontainer:GenericContainer>
  </genericgrid:GenericGrid>
  <genericclientserverconnector:GenericClientServerConnector ID="GenericClientServerConnector1" runat="server" />
  <h5 ID="DetailsTitle" class="conn" runat="server" />
  <asp:Literal ID="litEdit" runat="server" />
  <asp:Literal ID="testTitle" runat="server" />
  <asp:Literal ID="testResult" runat="server" />
  <asp:Button ID="btnTest" runat="server" />
</asp:Content>
<asp:Content ID="Content4" ContentPlaceHolderID="SubtabsArea" runat="server">
  <subtabmenunetworks:SubtabMenuNetworks ID="SubtabMenuNetworks1" runat="server" />
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
  <pagetitle:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
