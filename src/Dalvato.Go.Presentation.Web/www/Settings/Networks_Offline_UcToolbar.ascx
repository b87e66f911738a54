<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Networks_Offline_UcToolbar" %>
<%@ Register TagPrefix="dv" NameSpace="Dalvato.Go.Presentation.Web.UC" %>
<dv:LinkButton ID="ilbGridExpandAll" Visible="false" CssClass="watGridExpandAll" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbGridCollapseAll" Visible="false" CssClass="watGridCollapseAll" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbGridReset" Visible="false" CssClass="watGridClearFilter" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbContextActionApplyTemplateToDevices" Visible="false" CssClass="watGenericSave watContextActionApplyTemplateToDevices" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbContextActionDeleteTemplate" CssClass="watGenericDelete" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbContextActionSaveDevicesDescription" Visible="false" CssClass="watGenericSave watContextActionSaveDevicesDescription" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbContextActionCopyDevice" Visible="false" CssClass="watGenericSave watContextActionCopyDevice" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbContextActionDeleteDevices" Visible="false" CssClass="watGenericDelete watContextActionDeleteDevices" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbContextActionCancel" Visible="false" CssClass="watGenericCancel watContextActionCancel" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbEditDevicesDescription" Visible="false" CssClass="watGenericEdit watEditDevicesDescription" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbDeleteDevices" Visible="false" CssClass="watGenericDelete watDeleteDevices" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbTakeSnapshot" Visible="false" CssClass="watTakeSnapshot" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbEditPageWhenAcquisitionRunning" Visible="false" CssClass="watStopAcquisition" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbInterfaceAdd" Visible="false" CssClass="watInterfaceAdd" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbDeviceAdd" Visible="false" CssClass="watDeviceAdd" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbStartScanToApplyOfflineNetowork" Visible="false" CssClass="watApplyOfflineNetwork" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbExport" Visible="false" CssClass="watExport" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbSelectAll" Visible="false" CssClass="watSelectall" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbUnselectAll" Visible="false" CssClass="watUnselectall" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbCopyFromDefault" Visible="false" CssClass="watCopyfromdefault" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbCopyFromDevice" Visible="false" CssClass="watCopyfromdevice" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbRead" Visible="false" CssClass="watReadparams" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbWrite" Visible="false" CssClass="watWriteparams" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbSaveData" Visible="false" CssClass="watSavedata" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbLoadData" Visible="false" CssClass="watLoaddata" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbDataSheet" Visible="false" CssClass="watDatasheet" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbDelete" Visible="false" CssClass="watGenericDelete" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbEdit" Visible="false" CssClass="watGenericEdit" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbEditPage" Visible="false" CssClass="watGenericEdit" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbOpenLayoutDesigner" Visible="false" CssClass="watOpenLayoutDesigner" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbDuplicate" Visible="false" CssClass="watGenericDuplicate" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbSave" Visible="false" CssClass="watGenericSave" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbCancel" Visible="false" CssClass="watGenericCancel" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbGridSave" Visible="false" CssClass="watGridSave" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbGridCancel" Visible="false" CssClass="watGridCancel" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbGridApplyTemplate" Visible="false" CssClass="watTemplateApply" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbPrint" Visible="false" CssClass="watPrint" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbProfile" Visible="false" CssClass="watProfile" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbApplySnapshot" Visible="false" CssClass="watApplySnapshot" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbFilterPreview" Visible="false" CssClass="watGenericPreview" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbApplyControllerTemplate" Visible="false" CssClass="watApplySnapshot" OnClick="ilbButton_LinkButtonClick" runat="server" />
<dv:LinkButton ID="ilbRestartAcquisition" Visible="false" CssClass="watStartAcquisition" OnClick="ilbButton_LinkButtonClick" runat="server" />
