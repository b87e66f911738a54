<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Systatusbar" EnableViewState="false" %>
<%@ Register TagPrefix="sse" TagName="SySmartElement" Src="~/UC/SySmartElement.ascx" %>
<html>
<head ID="Head" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
</head>
<body id="syStatusbar">
    <form ID="form1" runat="server" target="_top">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:Timer ID="updateTimer" runat="server" Interval="180000" />
        <asp:UpdatePanel ID="updateStatusPanel" runat="server">
            <sse:SySmartElement ID="statusbarSiteName" runat="server" DivId="statusMonitorPlant" DivCssClass="imgbtnlnk" />
            <sse:SySmartElement ID="statusbarDataAcquisitionStatus" runat="server" DivId="statusMonitorAcquisition" DivCssClass="imgbtnlnk" />
            <sse:SySmartElement ID="statusbarAlarmStatus" runat="server" DivId="statusMonitorAlarm" DivCssClass="imgbtnlnk" />
            <sse:SySmartElement ID="statusbarWarningMessage" runat="server" DivId="statusMonitorMessage" DivCssClass="imgbtnlnk" />
            <sse:SySmartElement ID="statusbarOfflineNetworkInfo" runat="server" DivId="statusMonitorOfflineNetwork" DivCssClass="imgbtnlnk" />
        </asp:UpdatePanel>
        <div class="statusProfile">
            <sse:SySmartElement ID="syStatusbarProfileUser" runat="server" DivId="statusProfileUser" DivCssClass="imgbtnlnk" />
            <sse:SySmartElement ID="syStatusbarProfileLanding" runat="server" DivId="statusProfileLanding" DivCssClass="imgbtnlnk" />
            <sse:SySmartElement ID="syStatusbarProfileHome" runat="server" DivId="statusProfileHome" DivCssClass="imgbtnlnk" />
            <sse:SySmartElement ID="syStatusbarProfileLogout" runat="server" DivId="statusProfileLogout" DivCssClass="imgbtnlnk" Target="_top" />
        </div>
    </form>
</body>
</html>
