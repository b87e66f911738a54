<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Networks_Offline_DiscoverResult" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="generalmessage" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="networkgridcontrol" TagName="NetworkGridControl" Src="~/UC/NetworkGridControl.ascx" %>
<%@ Register TagPrefix="pagetitle" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ToolbarArea" runat="server">
    <h4 id="HeaderLabelWaitMessage"><asp:Label ID="LabelWaitMessage" runat="server" /></h4>
    <asp:LinkButton ID="LinkButtonReturn" runat="server" CssClass="watGenericUndo" OnClick="LinkButtonReturn_Click" />
    <asp:LinkButton ID="LinkButtonCancel" runat="server" CssClass="watGenericUndo" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
    <generalmessage:GeneralMessage ID="GeneralMessage1" runat="server" Type="Info" />
    <networkgridcontrol:NetworkGridControl ID="NetworksGrid1" runat="server" Level2CheckedOnState="true" />
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
    <pagetitle:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
