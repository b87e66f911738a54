<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Alarms.AlarmHistory03" MasterPageFile="~/WorkingArea.master" EnableViewState="false" %>
<%@ Register TagPrefix="pt" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<%@ Register TagPrefix="tb" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<%@ Register TagPrefix="ha" TagName="HistoricalAlarms" Src="~/UC/HistoricalAlarms.ascx" %>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
    <pt:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="FilterArea" runat="server">
    <h6><asp:Label ID="labelTimeIntervalTitle" runat="server" /></h6>
    <blockquote>
        <pre><asp:Label ID="labelTimeIntervalType" runat="server" /></pre>
        <pre><asp:Label ID="labelDateFrom" runat="server" /></pre>
        <pre><asp:Label ID="labelDateTo" runat="server" /></pre>
    </blockquote>
    <h6><asp:Label ID="labelConfigurations" runat="server" /></h6>
    <h6><asp:Literal ID="literalDevice" runat="server" /></h6>
    <p><asp:TextBox ID="textBoxDevice" runat="server" /></p>
    <h6><asp:Literal ID="literalResource" runat="server" /></h6>
    <p><asp:TextBox ID="textBoxResource" runat="server" /></p>
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ToolbarArea" runat="server">
    <tb:ToolBar ID="toolBar" runat="server" BackVisible="true" ExportVisible="true" GridFilterVisible="true" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentArea" runat="server">
    <div id="pnlWrapperAlarmHistory02" class="wrpSuperHistoricalAlarmsTable">
        <ha:HistoricalAlarms ID="historicalAlarms" runat="server" />
    </div>
</asp:Content>
