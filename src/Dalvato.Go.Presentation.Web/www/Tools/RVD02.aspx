<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Tools.RVD02" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="tb" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<%@ Register TagPrefix="pt" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<asp:Content ID="Script1" ContentPlaceHolderID="ScriptArea" runat="server">
</asp:Content>
<asp:Content ID="Css1" ContentPlaceHolderID="CssArea" runat="server">
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ToolbarArea" runat="server">
    <tb:ToolBar ID="ToolBar1" BackVisible="true" RvdVisible="true" DeviceListVisible="true" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
    <div id="boxToolsRvd">
        <p><asp:Label ID="deviceSelected" runat="server" /></p>
        <div id="rvdLoader" class="generalmessage updateprogress"><p><asp:Literal ID="litLoadingInProgress" runat="server" /></p></div>
        <div id="rvdCanvas"><!-- --></div>
    </div>
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
    <pt:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
