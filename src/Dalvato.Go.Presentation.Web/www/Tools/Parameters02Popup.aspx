<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Tools.Parameters02Popup" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="tb" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<%@ Register TagPrefix="nf" TagName="NetworkFilter" Src="~/UC/NetworkFilter.ascx" %>
<%@ Register TagPrefix="gm" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="ngc" TagName="NetworkGridControl" Src="~/UC/NetworkGridControl.ascx" %>
<asp:Content ID="cssContent" ContentPlaceHolderID="CssArea" runat="server">
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ToolbarArea" runat="server">
    <div id="pnlWrapperGenericPopup" style="padding:0"><!-- --></div>
    <tb:ToolBar ID="ToolBar1" SelectionCommandsVisible="true" GridExplorationVisible="true" GridFilterVisible="true" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="FilterArea" runat="server">
    <asp:Label ID="labelList" runat="server" />
    <nf:NetworkFilter ID="NetworkFilter1" runat="server" />
    <asp:Label ID="lblFilterPartially" runat="server" />
    <asp:Literal ID="literalDeviceSearch" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
    <gm:GeneralMessage ID="GeneralMessage1" ExtraCssClass="actionstop" runat="server" />
    <gm:GeneralMessage ID="GeneralMessage2" runat="server" />
    <div id="waitingMessage" class="generalmessage updateprogress" style="display: none;"><p><asp:Literal ID="litWaitingMessage" runat="server" /></p></div>
    <ngc:NetworkGridControl ID="NetworksGrid1" runat="server" />
</asp:Content>
