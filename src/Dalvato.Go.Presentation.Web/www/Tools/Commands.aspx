<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Tools.Commands" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="gm" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="ngc" TagName="NetworkGridControl" Src="~/UC/NetworkGridControl.ascx" %>
<%@ Register TagPrefix="nf" TagName="NetworkFilter" Src="~/UC/NetworkFilter.ascx" %>
<%@ Register TagPrefix="tb" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<%@ Register TagPrefix="pt" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<asp:Content ID="cssContent" ContentPlaceHolderID="CssArea" runat="server">
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentArea" runat="server">
    <gm:GeneralMessage ID="GeneralMessage1" ExtraCssClass="actionstop" runat="server" />
    <ngc:NetworkGridControl ID="NetworksGrid1" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="FilterArea" runat="server">
    <nf:NetworkFilter ID="NetworkFilter1" DisplayActions="true" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ToolbarArea" runat="server">
    <tb:ToolBar ID="ToolBar1" SelectionCommandsVisible="true" GridExplorationVisible="true" ExecuteCommandsVisible="true" FilterCommandsVisible="true" UnfilterCommandsVisible="true" GridFilterVisible="true" runat="server" />
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
    <pt:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
