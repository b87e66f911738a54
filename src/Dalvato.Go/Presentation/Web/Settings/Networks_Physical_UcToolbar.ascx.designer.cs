namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_Physical_UcToolbar
    {
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbGridExpandAll;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbGridCollapseAll;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbGridReset;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbContextActionApplyTemplateToDevices;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbContextActionDeleteTemplate;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbContextActionSaveDevicesDescription;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbContextActionCopyDevice;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbContextActionCancel;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbEditDevicesDescription;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbTakeSnapshot;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbEditPageWhenAcquisitionRunning;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbTemplateImportExport;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbExport;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbSelectAll;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbUnselectAll;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbCopyFromDefault;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbCopyFromDevice;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbRead;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbWrite;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbSaveData;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbLoadData;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbDataSheet;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbAdd;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbDelete;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbEdit;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbEditPage;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbOpenLayoutDesigner;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbDuplicate;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbSave;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbCancel;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbGridSave;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbGridCancel;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbGridApplyTemplate;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbGridManageTemplates;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbPrint;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbProfile;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbApplySnapshot;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbFilterPreview;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbApplyControllerTemplate;
        protected global::Dalvato.Go.Presentation.Web.UC.LinkButton ilbRestartAcquisition;
    }
}
