<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Archive_Manage" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="generalmessage" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="genericclientserverconnector" TagName="GenericClientServerConnector" Src="~/UC/GenericClientServerConnector.ascx" %>
<%@ Register TagPrefix="pagetitle" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<%@ Register TagPrefix="subtabmenuarchive" TagName="SubtabMenuArchive" Src="~/UC/SubtabMenuArchive.ascx" %>
<%@ Register TagPrefix="toolbar" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ToolbarArea" runat="server">
  <toolbar:ToolBar ID="ToolBar1" PageEditCommandsVisible="true" runat="server" />
</asp:Content>
<asp:Content ID="Css1" ContentPlaceHolderID="CssArea" runat="server">
  <asp:Literal ID="modalPopupCSSLink" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
  <generalmessage:GeneralMessage ID="GeneralMessage1" ExtraCssClass="actionfeedback" runat="server" />
  <h5 ID="listTitle" runat="server" />
  <asp:Literal ID="litListContent" runat="server" />
  <genericclientserverconnector:GenericClientServerConnector ID="GenericClientServerConnector1" runat="server" />
  <h5 ID="detailTitle" runat="server" />
  <asp:Literal ID="litDetailContent" runat="server" />
</asp:Content>
<asp:Content ID="Content4" ContentPlaceHolderID="SubtabsArea" runat="server">
  <subtabmenuarchive:SubtabMenuArchive ID="SubtabMenuArchive1" runat="server" />
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
  <pagetitle:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
