<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.Networks_Physical_UcToolbar" %>
<asp:LinkButton ID="ilbGridExpandAll" Visible="false" CssClass="watGridExpandAll" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbGridCollapseAll" Visible="false" CssClass="watGridCollapseAll" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbGridReset" Visible="false" CssClass="watGridClearFilter" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbContextActionApplyTemplateToDevices" Visible="false" CssClass="watGenericSave watContextActionApplyTemplateToDevices" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbContextActionDeleteTemplate" CssClass="watGenericDelete" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbContextActionSaveDevicesDescription" Visible="false" CssClass="watGenericSave watContextActionSaveDevicesDescription" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbContextActionCopyDevice" Visible="false" CssClass="watGenericSave watContextActionCopyDevice" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbContextActionCancel" Visible="false" CssClass="watGenericCancel watContextActionCancel" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbEditDevicesDescription" Visible="false" CssClass="watGenericEdit watEditDevicesDescription" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbTakeSnapshot" Visible="false" CssClass="watTakeSnapshot" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbEditPageWhenAcquisitionRunning" Visible="false" CssClass="watStopAcquisition" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbTemplateImportExport" Visible="false" CssClass="watSavedata watTemplateImportExport" runat="server" />
<asp:LinkButton ID="ilbExport" Visible="false" CssClass="watExport" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbSelectAll" Visible="false" CssClass="watSelectall" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbUnselectAll" Visible="false" CssClass="watUnselectall" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbCopyFromDefault" Visible="false" CssClass="watCopyfromdefault" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbCopyFromDevice" Visible="false" CssClass="watCopyfromdevice" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbRead" Visible="false" CssClass="watReadparams" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbWrite" Visible="false" CssClass="watWriteparams" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbSaveData" Visible="false" CssClass="watSavedata" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbLoadData" Visible="false" CssClass="watLoaddata" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbDataSheet" Visible="false" CssClass="watDatasheet" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbAdd" Visible="false" CssClass="watGenericAdd" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbDelete" Visible="false" CssClass="watGenericDelete" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbEdit" Visible="false" CssClass="watGenericEdit" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbEditPage" Visible="false" CssClass="watGenericEdit" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbOpenLayoutDesigner" Visible="false" CssClass="watOpenLayoutDesigner" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbDuplicate" Visible="false" CssClass="watGenericDuplicate" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbSave" Visible="false" CssClass="watGenericSave" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbCancel" Visible="false" CssClass="watGenericCancel" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbGridSave" Visible="false" CssClass="watGridSave" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbGridCancel" Visible="false" CssClass="watGridCancel" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbGridApplyTemplate" Visible="false" CssClass="watTemplateApply" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbGridManageTemplates" Visible="false" CssClass="watTemplateManage" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbPrint" Visible="false" CssClass="watPrint" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbProfile" Visible="false" CssClass="watProfile" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbApplySnapshot" Visible="false" CssClass="watApplySnapshot" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbFilterPreview" Visible="false" CssClass="watGenericPreview" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbApplyControllerTemplate" Visible="false" CssClass="watApplySnapshot" OnClick="ilbButton_LinkButtonClick" runat="server" />
<asp:LinkButton ID="ilbRestartAcquisition" Visible="false" CssClass="watStartAcquisition" OnClick="ilbButton_LinkButtonClick" runat="server" />
