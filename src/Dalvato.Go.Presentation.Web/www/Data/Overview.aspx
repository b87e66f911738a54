<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Data.Overview" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="pt" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
    <pt:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentArea" runat="server">
    <asp:Literal ID="litLinkFilter" runat="server" />
    <div class="overview">
        <div class="overviewLogo"><asp:Image ID="televisLogo" runat="server" /></div>
        <h3><asp:Literal ID="plantIdentification" runat="server" /></h3>
        <p><asp:Label ID="plantName" runat="server" /></p>
        <p><asp:Label ID="plantAddress" runat="server" /></p>
        <p><asp:Label ID="demoMode" runat="server" /></p>
        <h3><asp:Literal ID="softVersion" runat="server" /></h3>
        <p><asp:Literal ID="productVersion" runat="server" /></p>
        <p><asp:Literal ID="litUpgraderVersion" runat="server" /></p>
        <p><asp:Literal ID="litDbVersion" runat="server" /></p>
        <p><asp:Literal ID="litSoftLogic" runat="server" /></p>
        <h3><asp:Literal ID="connNetworks" runat="server" /></h3>
        <ul class="networks"><asp:Literal ID="networksInformation" runat="server" /></ul>
        <p><asp:Literal ID="numDevices" runat="server" /></p>
        <p><asp:Literal ID="maxDevices" runat="server" /></p>
    </div>
</asp:Content>
