<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Alarms.RealTimeAlarmsView" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="stm" TagName="SubtabMenuRealTimeAlarms" Src="~/UC/SubtabMenuRealTimeAlarms.ascx" %>
<%@ Register TagPrefix="tb" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<%@ Register TagPrefix="pss" TagName="PopupStartStop" Src="~/UC/PopupStartStop.ascx" %>
<%@ Register TagPrefix="nf" TagName="NetworkFilter" Src="~/UC/NetworkFilter.ascx" %>
<%@ Register TagPrefix="gm" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="ngc" TagName="NetworkGridControl" Src="~/UC/NetworkGridControl.ascx" %>
<%@ Register TagPrefix="pt" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<asp:Content ID="Content4" ContentPlaceHolderID="SubtabsArea" runat="server">
    <stm:SubtabMenuRealTimeAlarms ID="SubtabMenuRealTimeAlarms1" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ToolbarArea" runat="server">
    <tb:ToolBar ID="ToolBar1" runat="server" GridExplorationVisible="true" GridFilterVisible="true" />
</asp:Content>
<asp:Content ID="Css1" ContentPlaceHolderID="CssArea" runat="server">
    <asp:Literal ID="modalPopupCSSLink" runat="server" />
</asp:Content>
<asp:Content ID="topForm" ContentPlaceHolderID="TopForm" runat="server">
    <pss:PopupStartStop ID="popupStartStop" runat="server" />
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="FilterArea" runat="server">
    <nf:NetworkFilter ID="NetworkFilter1" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentArea" runat="server">

    <gm:GeneralMessage ID="GeneralMessage1" runat="server" />
    <ngc:NetworkGridControl ID="NetworksGrid1" runat="server" />
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
    <pt:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
