<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Networks_Physical" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="pagetitle" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<%@ Register TagPrefix="generalmessage" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="popupgenericframe" TagName="PopupGenericFrame" Src="~/UC/PopupGenericFrame.ascx" %>
<%@ Register TagPrefix="networkgridcontrol" TagName="NetworkGridControl" Src="~/UC/NetworkGridControl.ascx" %>
<%@ Register TagPrefix="networkfilter" TagName="NetworkFilter" Src="~/UC/NetworkFilter.ascx" %>
<%@ Register TagPrefix="popupstartstop" TagName="PopupStartStop" Src="~/UC/PopupStartStop.ascx" %>
<%@ Register TagPrefix="uctoolbar" TagName="UcToolbar" Src="~/Settings/Networks_Physical_UcToolbar.ascx" %>
<%@ Register TagPrefix="subtabmenunetworks" TagName="SubtabMenuNetworks" Src="~/UC/SubtabMenuNetworks.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ToolbarArea" runat="server">
    <uctoolbar:UcToolbar ID="ToolBar1" runat="server" />
</asp:Content>
<asp:Content ID="Css1" ContentPlaceHolderID="CssArea" runat="server">
    <asp:Literal ID="modalPopupCSSLink" runat="server" />
    <link rel="stylesheet" href="/media/css/styleScrollableGrid.css" type="text/css" media="screen" />
</asp:Content>
<asp:Content ID="topForm" ContentPlaceHolderID="TopForm" runat="server">
    <popupstartstop:PopupStartStop ID="popupStartStop" runat="server" />
    <popupgenericframe:PopupGenericFrame ID="popupGenericFrame" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="FilterArea" runat="server">
    <h6><asp:Label ID="LabelApplicationTemplateHeader" runat="server" /></h6>
    <select id="selectTemplate" name="selectTemplate"></select>
    <asp:LinkButton ID="ButtonTemplateImportExport" runat="server" CssClass="button-with-image watTemplateImportExport" />
    <networkfilter:NetworkFilter ID="NetworkFilter1" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
    <asp:Literal ID="LiteralJsStartupData" runat="server" />
    <generalmessage:GeneralMessage ID="GeneralMessage1" runat="server" Type="Info" />
    <networkgridcontrol:NetworkGridControl ID="NetworksGrid1" runat="server" />
</asp:Content>
<asp:Content ID="Content4" ContentPlaceHolderID="SubtabsArea" runat="server">
    <subtabmenunetworks:SubtabMenuNetworks ID="SubtabMenuNetworks1" runat="server" />
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
    <pagetitle:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
