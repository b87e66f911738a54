<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Tools.Layout02" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="tb" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<%@ Register TagPrefix="gm" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="pt" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<asp:Content ID="Css1" ContentPlaceHolderID="CssArea" runat="server">
    <link rel="stylesheet" href="/media/css/Layout.css" type="text/css" media="screen" />
</asp:Content>
<asp:Content ID="Script1" ContentPlaceHolderID="ScriptArea" runat="server">
    <script language="JavaScript" type="text/JavaScript" src="/script/js/layout.js"></script>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ToolbarArea" runat="server">
    <tb:ToolBar ID="ToolBar1" BackVisible="true" RvdVisible="true" LayoutVisible="true" DeviceListVisible="true" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
    <gm:GeneralMessage ID="GeneralMessage" Type="Info" runat="server" />
    <div id="boxToolsWidgetLayout">
        <asp:Literal ID="layoutCanvasPlacement" runat="server" />
    </div>
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
    <pt:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
