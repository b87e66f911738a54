<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Networks_Discover_01" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="generalmessage" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="networkgridcontrol" TagName="NetworkGridControl" Src="~/UC/NetworkGridControl.ascx" %>
<%@ Register TagPrefix="pagetitle" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<%@ Register TagPrefix="subtabmenunetworks" TagName="SubtabMenuNetworks" Src="~/UC/SubtabMenuNetworks.ascx" %>
<%@ Register TagPrefix="toolbar" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ToolbarArea" runat="server">
  <toolbar:ToolBar ID="ToolBar1" NextVisible="true" GridManageInterfacesVisible="true" GridSelectForScanAllDevicesFromCurrentSiteVisible="true" GridSelectForScanAllDevicesThatRequireScanVisible="true" GridUnselectForScanAllAddressesVisible="true" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
  <asp:Literal ID="LiteralJsStartupData" runat="server" />
  <generalmessage:GeneralMessage ID="GeneralMessage1" Type="Good" runat="server" />
  <networkgridcontrol:NetworkGridControl ID="NetworksGrid1" runat="server" />
</asp:Content>
<asp:Content ID="Content4" ContentPlaceHolderID="SubtabsArea" runat="server">
  <subtabmenunetworks:SubtabMenuNetworks ID="SubtabMenuNetworks1" runat="server" />
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
  <pagetitle:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
