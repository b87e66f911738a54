<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.ToolBar" %>
<%@ Register TagPrefix="dv" NameSpace="Dalvato.Go.Presentation.Web.UC" %>

<table>
    <tr>
        <td class="goprev">
            <dv:LinkButton ID="ilbFirst" runat="server" CssClass="watFirst" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbBack" runat="server" CssClass="rightMost watBack" Visible="false" OnClick="ilbButton_LinkButtonClick" />
        </td> 
        <td class="dosome">
            <asp:DropDownList ID="ddlSelectedDevice" runat="server" Visible="false" AutoPostBack="true" OnSelectedIndexChanged="deviceList_SelectedIndexChanged" />
            <dv:LinkButton ID="ilbExport" runat="server" CssClass="watExport" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbChartExportData" runat="server" CssClass="watChartExportData" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbChartExportImage" runat="server" CssClass="watChartExportImage" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbChartPrintImage" runat="server" CssClass="watChartPrintImage" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbChartCfg" runat="server" CssClass="watChartsetup" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbGridManageInterfaces" runat="server" CssClass="watInterfaceManage" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbGridSelectForScanAllAddresses" runat="server" CssClass="watSelectForScanAllAddresses" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbGridSelectForScanAllDevicesFromCurrentSite" runat="server" CssClass="watSelectForScanAllDevicesFromCurrentSite" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbGridSelectForScanAllDevicesThatRequireScan" runat="server" CssClass="watSelectForScanAllDevicesThatRequireScan" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbGridUnselectForScanAllAddresses" runat="server" CssClass="watUnselectForScanAllAddresses" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbSelectAll" runat="server" CssClass="watSelectall" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbUnselectAll" runat="server" CssClass="watUnselectall" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbCopyFromDefault" runat="server" CssClass="watCopyfromdefault" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbCopyFromDevice" runat="server" CssClass="watCopyfromdevice" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbRead" runat="server" CssClass="watReadparams" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbWrite" runat="server" CssClass="watWriteparams" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbWriteMulti" runat="server" CssClass="watWriteparamsMulti" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbViewLastReport" runat="server" CssClass="watViewLastReport" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbSaveData" runat="server" CssClass="watSavedata" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbLoadData" runat="server" CssClass="watLoaddata" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbDataSheet" runat="server" CssClass="watDatasheet" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbAdd" runat="server" CssClass="watGenericAdd" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbDelete" runat="server" CssClass="watGenericDelete" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbEdit" runat="server" CssClass="watGenericEdit" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbEditPage" runat="server" CssClass="watGenericEdit" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbOpenLayoutDesigner" runat="server" CssClass="watOpenLayoutDesigner" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbDuplicate" runat="server" CssClass="watGenericDuplicate" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbSave" runat="server" CssClass="watGenericSave" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbCancel" runat="server" CssClass="watGenericCancel" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbGridExpandAll" runat="server" CssClass="watGridExpandAll" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbGridCollapseAll" runat="server" CssClass="watGridCollapseAll" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbGridSave" runat="server" CssClass="watGridSave" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbGridCancel" runat="server" CssClass="watGridCancel" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbGridReset" runat="server" CssClass="watGridClearFilter" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbGridApplyTemplate" runat="server" CssClass="watTemplateApply" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbGridManageTemplates" runat="server" CssClass="watTemplateManage" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbExecuteCommand" runat="server" CssClass="watExeccoms" Visible="false" OnClick="ilbButton_LinkButtonClick" />   
            <dv:LinkButton ID="ilbFilterCommands" runat="server" CssClass="watFilterCmds" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbUnfilterCommands" runat="server" CssClass="watUnfilterCmds" Visible="false" OnClick="ilbButton_LinkButtonClick" />        
            <dv:LinkButton ID="ilbPrint" runat="server" CssClass="watPrint" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbConfirmAlarms" runat="server" CssClass="watAlarmCheck" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbRvdMaximize" runat="server" CssClass="watRvdMaximize" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbRvdMinimize" runat="server" CssClass="watRvdMinimize" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbLayoutMaximize" runat="server" CssClass="watLayoutMaximize" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbLayoutMinimize" runat="server" CssClass="watLayoutMinimize" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbLayoutFitObject" runat="server" CssClass="watLayoutFitObject" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbLayoutDuplicate" runat="server" CssClass="watLayoutObjectDuplicate" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbLayoutDelete" runat="server" CssClass="watLayoutObjectRemove" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbLayoutSave" runat="server" CssClass="watLayoutSave" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbLayoutCancel" runat="server" CssClass="watLayoutCancel" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbLayoutRebuild" runat="server" CssClass="watLayoutRebuild" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbLayoutReloadParameters" runat="server" CssClass="watLayoutReloadParameters" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbRestoreDatabase" runat="server" CssClass="watRestoredata" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbProfile" runat="server" CssClass="watProfile" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbTakeSnapshot" runat="server" CssClass="watTakeSnapshot" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbApplySnapshot" runat="server" CssClass="watApplySnapshot" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbFilterPreview" runat="server" CssClass="watGenericPreview" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbApplyControllerTemplate" runat="server" CssClass="watApplySnapshot" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbChartShowHideLegend" runat="server" CssClass="watChartShowHideLegend" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbChartShowHideStat" runat="server" CssClass="watChartShowHideStat" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbChartPrintImagePortrait" runat="server" CssClass="watChartPrintImagePortrait" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbChartPrintImageLandscape" runat="server" CssClass="watChartPrintImageLandscape" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbEditPageWhenAcquisitionRunning" runat="server" CssClass="watStopAcquisition" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbRestartAcquisition" runat="server" CssClass="watStartAcquisition" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbRestartService" runat="server" CssClass="watRestart" Visible="false" OnClick="ilbRestartService_Click" />
            <dv:LinkButton ID="ilbClose" runat="server" CssClass="watPopupClose" OnClick="ilbButton_LinkButtonClick" />
        </td>
        <td class="gonext">
            <dv:LinkButton ID="ilbNext" runat="server" CssClass="leftMost watNext" Visible="false" OnClick="ilbButton_LinkButtonClick" />
            <dv:LinkButton ID="ilbLast" runat="server" CssClass="watLast" Visible="false" OnClick="ilbButton_LinkButtonClick" />
        </td>
    </tr>
</table>
