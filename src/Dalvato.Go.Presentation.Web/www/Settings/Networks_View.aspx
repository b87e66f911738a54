<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Networks_View" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="toolbar" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<%@ Register TagPrefix="networkfilter" TagName="NetworkFilter" Src="~/UC/NetworkFilter.ascx" %>
<%@ Register TagPrefix="generalmessage" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="networkgridcontrol" TagName="NetworkGridControl" Src="~/UC/NetworkGridControl.ascx" %>
<%@ Register TagPrefix="subtabmenunetworks" TagName="SubtabMenuNetworks" Src="~/UC/SubtabMenuNetworks.ascx" %>
<%@ Register TagPrefix="pagetitle" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ToolbarArea" runat="server">
    <toolbar:ToolBar ID="ToolBar1" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="FilterArea" runat="server">
    <networkfilter:NetworkFilter ID="NetworkFilter1" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
    <generalmessage:GeneralMessage ID="GeneralMessage1" runat="server" Type="Info" />
    <networkgridcontrol:NetworkGridControl ID="NetworksGrid1" runat="server" />
</asp:Content>
<asp:Content ID="Content4" ContentPlaceHolderID="SubtabsArea" runat="server">
    <subtabmenunetworks:SubtabMenuNetworks ID="SubtabMenuNetworks1" runat="server" />
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
    <pagetitle:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
