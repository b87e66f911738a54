<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.FilterPreview" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="networkgridcontrol" TagName="NetworkGridControl" Src="~/UC/NetworkGridControl.ascx" %>
<%@ Register TagPrefix="pagetitle" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ToolbarArea" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
    <div id="pnlWrapperAlarmHistoryPopup" style="padding:0">
        <!--&nbsp;-->
    </div>
    <networkgridcontrol:NetworkGridControl ID="NetworksGrid1" runat="server" />
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
    <pagetitle:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
