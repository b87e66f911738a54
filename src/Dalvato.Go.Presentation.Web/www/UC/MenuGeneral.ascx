<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.MenuGeneral" %>
<%@ Register TagPrefix="mls" TagName="MngLevSub" Src="~/UC/MngLevSub.ascx" %>
<div id="menuGeneral">
    <div id="mngTabs">
        <nav aria-label="Primary Navigation">
            <div id="mngTab0" rel="mngLev0" class="tab"><asp:Label ID="mngTabLbl0" runat="server" /></div>
            <div id="mngTab1" rel="mngLev1" class="tab"><asp:Label ID="mngTabLbl1" runat="server" /></div>
            <div id="mngTab2" rel="mngLev2" class="tab"><asp:Label ID="mngTabLbl2" runat="server" /></div>
            <div id="mngTab3" rel="mngLev3" class="tab keep-tab-when-offline-network"><asp:Label ID="mngTabLbl3" runat="server" /></div>
            <div id="mngTab4" rel="mngLev4" class="tab"><asp:Label ID="mngTabLbl4" runat="server" /></div>
        </nav>
    </div>
    <div id="mngLevs" xml:space="preserve">
        <div id="mngLev0" class="lev">
            <mls:MngLevSub ID="dataOverview" runat="server" ObjId="dataOverview" />
            <mls:MngLevSub ID="dataRealTimeTable" runat="server" ObjId="dataRealTimeTable" />
            <mls:MngLevSub ID="dataHistoricalTable" runat="server" ObjId="dataHistoricalTable" />
            <mls:MngLevSub ID="dataHistoricalChart" runat="server" ObjId="dataHistoricalChart" />
            <mls:MngLevSub ID="energyReportTable" runat="server" ObjId="energyReportTable" />
            <mls:MngLevSub ID="energyReportChart" runat="server" ObjId="energyReportChart" />
        </div>
        <div id="mngLev1" class="lev">
            <mls:MngLevSub ID="alarmsRealTimeAlarms" runat="server" ObjId="alarmsRealTimeAlarms" />
            <mls:MngLevSub ID="alarmsHistoricalAlarms" runat="server" ObjId="alarmsHistoricalAlarms" />
        </div>
        <div id="mngLev2" class="lev">
            <mls:MngLevSub ID="toolsStartStop" runat="server" ObjId="toolsStartStop" />
            <mls:MngLevSub ID="toolsCommands" runat="server" ObjId="toolsCommands" />
            <mls:MngLevSub ID="toolsParameters" runat="server" ObjId="toolsParameters" />
            <mls:MngLevSub ID="toolsRVD" runat="server" ObjId="toolsRVD" />
            <mls:MngLevSub ID="toolsLayout" runat="server" ObjId="toolsLayout" />
        </div>
        <div id="mngLev3" class="lev">
            <mls:MngLevSub ID="settingsNetworks" runat="server" ObjId="settingsNetworks" />
            <mls:MngLevSub ID="settingsAccounts" runat="server" ObjId="settingsAccounts" />
            <mls:MngLevSub ID="settingsAlarms" runat="server" ObjId="settingsRecipients" />
            <mls:MngLevSub ID="settingsScheduler" runat="server" ObjId="settingsScheduler" />
            <mls:MngLevSub ID="settingsArchive" runat="server" ObjId="settingsArchive" />
            <mls:MngLevSub ID="settingsGeneral" runat="server" ObjId="settingsGeneral" />
            <mls:MngLevSub ID="settingsOnlineOfflineToggle" runat="server" ObjId="settingsOnlineOfflineToggle" />
        </div>
        <div id="mngLev4" class="lev ">
            <mls:MngLevSub ID="computerInformation" runat="server" ObjId="computerInformation" />
            <mls:MngLevSub ID="computerUpgrade" runat="server" ObjId="computerUpgrade" />
            <mls:MngLevSub ID="computerReboot" runat="server" ObjId="computerReboot" />
            <mls:MngLevSub ID="computerUpdateLicense" runat="server" ObjId="updateLicense" />
            <mls:MngLevSub ID="computerBackupRestore" runat="server" ObjId="BackupRestore" />
            <mls:MngLevSub ID="computerUserActivity" runat="server" ObjId="UserActivity" />
        </div>
    </div>
</div>
