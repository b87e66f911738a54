<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Alarms.AlarmHistory03_dets" MasterPageFile="~/WorkingArea.master" EnableViewState="false" %>
<%@ Register TagPrefix="pt" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<%@ Register TagPrefix="tb" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<%@ Register TagPrefix="ah" TagName="AlarmHistory" Src="~/UC/AlarmHistory.ascx" %>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
    <pt:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ToolbarArea" runat="server">
    <tb:ToolBar ID="ToolBar1" runat="server" PrintVisible="true" SaveAlarmNote="true" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentArea" runat="server">
    <ah:AlarmHistory ID="AlarmHistory1" runat="server" />
</asp:Content>
