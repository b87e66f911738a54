<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Networks_Naming" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="pagetitle" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<%@ Register TagPrefix="generalmessage" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="networkgridcontrol" TagName="NetworkGridControl" Src="~/UC/NetworkGridControl.ascx" %>
<%@ Register TagPrefix="networkfilter" TagName="NetworkFilter" Src="~/UC/NetworkFilter.ascx" %>
<%@ Register TagPrefix="popupstartstop" TagName="PopupStartStop" Src="~/UC/PopupStartStop.ascx" %>
<%@ Register TagPrefix="toolbar" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<%@ Register TagPrefix="ufu" TagName="UpdateFileUpload" Src="~/UC/UpdateFileUpload.ascx" %>
<%@ Register TagPrefix="subtabmenunetworks" TagName="SubtabMenuNetworks" Src="~/UC/SubtabMenuNetworks.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ToolbarArea" runat="server">
    <toolbar:ToolBar ID="ToolBar1" runat="server" />
</asp:Content>
<asp:Content ID="Css1" ContentPlaceHolderID="CssArea" runat="server">
    <asp:Literal ID="modalPopupCSSLink" runat="server" />
    <link rel="stylesheet" href="/media/css/styleScrollableGrid.css" type="text/css" media="screen" />
</asp:Content>
<asp:Content ID="topForm" ContentPlaceHolderID="TopForm" runat="server">
    <popupstartstop:PopupStartStop ID="popupStartStop" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="FilterArea" runat="server">
    <div id="TemplateSection" runat="server">
        <h6 id="TemplateTitle" runat="server"></h6>
        <asp:Literal ID="litTemplates" runat="server" />
    </div>
    <networkfilter:NetworkFilter ID="NetworkFilter1" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
    <asp:Literal ID="javaScriptPlaceHolder" runat="server" />
    <asp:Literal ID="jsPlaceHolder" runat="server" />
    <generalmessage:GeneralMessage ID="GeneralMessage1" runat="server" Type="Info" />
    <div id="box">
        <table>
            <tr>
                <td id="fileLoader"><asp:Literal ID="litLoadingInProgress" runat="server" /></td>
                <td><asp:Literal ID="literalBoxSelectTemplate" runat="server" /></td>
                <td id="tdCancel"><asp:Literal ID="litCancelUpgrade" runat="server" /></td>
            </tr>
            <tr>
                <td colspan="3"><ufu:UpdateFileUpload ID="uploadNaming" runat="server" /><asp:Literal ID="litNaming" runat="server" /></td>
            </tr>
            <tr id="tdSelectTemplate" runat="server">
                <td><asp:Literal ID="litTemplate" runat="server" /></td>
                <td colspan="2"><asp:DropDownList ID="DDLTemplates" runat="server" /></td>
            </tr>
        </table>
    </div>
    <h6><asp:Literal ID="literalBoxSelectDevice" runat="server" /></h6>
    <networkgridcontrol:NetworkGridControl ID="NetworksGrid1" runat="server" />
</asp:Content>
<asp:Content ID="Content4" ContentPlaceHolderID="SubtabsArea" runat="server">
    <subtabmenunetworks:SubtabMenuNetworks ID="SubtabMenuNetworks1" runat="server" />
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
    <pagetitle:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
