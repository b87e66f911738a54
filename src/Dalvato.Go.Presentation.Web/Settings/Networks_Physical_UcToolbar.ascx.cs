using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Dalvato.Go.Business;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Supervisor;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.Presentation.Common;

using Dalvato.Go.Presentation.Web;
using Dalvato.Go.BusinessObjects;

using Dalvato.Go.Constants;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using System.Diagnostics;
using Dalvato.Go.Business.Permissions;
using System.Security.Principal;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Dalvato.Go.Business.UserActivityLogging;

namespace Dalvato.Go.Presentation.Web.Settings
{
    // The toolbar's buttons are the product's link buttons (caption display, confirmation message).
    using LinkButton = Dalvato.Go.Presentation.Web.UC.LinkButton;
    // The signed-in user the login keeps in the session (009's Presentation.Web.User is the Web API session's).
    using User = Dalvato.Go.Business.Users.User;

    /// <summary>
    /// Used to apply different action on specific function of GSW
    /// </summary>
    public class Networks_Physical_UcToolbar : WebUserControl
    {
        #region Enum

        public enum ToolbarButtonType
        {
            /// <summary>
            /// No button selected
            /// </summary>
            None,
            /// <summary>
            /// Expand all grid button
            /// </summary>
            GridExpandAll,

            /// <summary>
            /// Collapse all grid button
            /// </summary>
            GridCollapseAll,

            /// <summary>
            /// Reset grid button
            /// </summary>
            GridReset,

            /// <summary>
            /// Template import export button
            /// </summary>
            TemplateImportExport,

            /// <summary>
            /// Show the modal to select devices where apply selected template.
            /// </summary>
            ContextActionApplyTemplateToDevices,

            /// <summary>
            /// Save device(s) description(s) button
            /// </summary>
            ContextActionSaveDevicesDescription,

            /// <summary>
            /// Copy device button
            /// </summary>
            ContextActionCopyDevice,

            /// <summary>
            /// Cancel button
            /// </summary>
            ContextActionCancel,

            /// <summary>
            /// Edit Device(s) description(s) button
            /// </summary>
            EditDevicesDescription,

            /// <summary>
            /// Take snapshot button
            /// </summary>
            TakeSnapshot,

            /// <summary>
            /// Edit the page while the acquisition is running (stops the acquisition)
            /// </summary>
            EditPageWhenDataAcquisitionRunning,

            /// <summary>
            /// Used to delete a template
            /// </summary>
            ContextActionDeleteTemplate,

            /// <summary>
            /// restart all acquisition (after local or remote modifications by user and after configuration)
            /// </summary>
            RestartAcquisition,

            /// <summary>
            /// Print page button.
            /// </summary>
            Print,

            /// <summary>
            /// Export page button.
            /// </summary>
            Export,

            /// <summary>
            /// Select all elements in the ucGenericGridView control.
            /// </summary>
            SelectAll,

            /// <summary>
            /// Unselect all elements in the ucGenericGridView control.
            /// </summary>
            UnselectAll,

            /// <summary>
            /// Copy from default.
            /// </summary>
            CopyFromDefault,

            /// <summary>
            /// Copy from device.
            /// </summary>
            CopyFromDevice,

            /// <summary>
            /// Read.
            /// </summary>
            Read,

            /// <summary>
            /// Write.
            /// </summary>
            Write,

            /// <summary>
            /// Save.
            /// </summary>
            Save,

            /// <summary>
            /// Load.
            /// </summary>
            Load,

            /// <summary>
            /// Datasheet.
            /// </summary>
            DataSheet,

            /// <summary>
            /// Add record.
            /// </summary>
            AddRecord,

            /// <summary>
            /// Delete record.
            /// </summary>
            DeleteRecord,

            /// <summary>
            /// Edit record.
            /// </summary>
            EditRecord,

            /// <summary>
            /// Save page.
            /// </summary>
            SavePage,

            /// <summary>
            /// Cancel page.
            /// </summary>
            CancelPage,

            /// <summary>
            /// Grid cancel button.
            /// </summary>
            GridCancel,

            /// <summary>
            /// Grid save button.
            /// </summary>
            GridSave,

            /// <summary>
            /// Grid apply template button.
            /// </summary>
            GridApplyTemplate,

            /// <summary>
            /// Grid manage template button.
            /// </summary>
            GridManageTemplates,

            /// <summary>
            /// Duplicate button
            /// </summary>
            Duplicate,

            /// <summary>
            /// Profile button
            /// </summary>
            Profile,

            /// <summary>
            /// Apply snapshot button
            /// </summary>
            ApplySnapshot,

            /// <summary>
            /// Filter the preview values.
            /// </summary>
            FilterPreview,

            /// <summary>
            /// Apply the controller template associated with a controller.
            /// </summary>
            ApplyControllerTemplate
        }

        #endregion

        #region Declarations

        private Dictionary<LinkButton, ToolbarButtonType> _typeButtonDictionary;

        #endregion

        #region Protected items

        protected LinkButton ilbGridExpandAll;
        protected LinkButton ilbGridCollapseAll;
        protected LinkButton ilbGridReset;
        protected LinkButton ilbContextActionApplyTemplateToDevices;
        protected LinkButton ilbContextActionDeleteTemplate;
        protected LinkButton ilbContextActionSaveDevicesDescription;
        protected LinkButton ilbContextActionCopyDevice;
        protected LinkButton ilbContextActionCancel;
        protected LinkButton ilbEditDevicesDescription;
        protected LinkButton ilbTakeSnapshot;
        protected LinkButton ilbEditPageWhenAcquisitionRunning;
        protected LinkButton ilbTemplateImportExport;
        protected LinkButton ilbExport;
        protected LinkButton ilbSelectAll;
        protected LinkButton ilbUnselectAll;
        protected LinkButton ilbCopyFromDefault;
        protected LinkButton ilbCopyFromDevice;
        protected LinkButton ilbRead;
        protected LinkButton ilbWrite;
        protected LinkButton ilbSaveData;
        protected LinkButton ilbLoadData;
        protected LinkButton ilbDataSheet;
        protected LinkButton ilbAdd;
        protected LinkButton ilbDelete;
        protected LinkButton ilbEdit;
        protected LinkButton ilbEditPage;
        protected LinkButton ilbOpenLayoutDesigner;
        protected LinkButton ilbDuplicate;
        protected LinkButton ilbSave;
        protected LinkButton ilbCancel;
        protected LinkButton ilbGridSave;
        protected LinkButton ilbGridCancel;
        protected LinkButton ilbGridApplyTemplate;
        protected LinkButton ilbGridManageTemplates;
        protected LinkButton ilbPrint;
        protected LinkButton ilbProfile;
        protected LinkButton ilbApplySnapshot;
        protected LinkButton ilbFilterPreview;
        protected LinkButton ilbApplyControllerTemplate;
        protected LinkButton ilbRestartAcquisition;

        #endregion

        #region Private items

        private List<ToolbarButtonType> _buttonTypeToMakeVisibleList = new List<ToolbarButtonType>();

        #endregion

        #region Events

        /// <summary>
        /// Event to notify the master page for the link button click.
        /// </summary>
        public event Action<ToolbarButtonType> ButtonClickEvent;

        #endregion

        #region Public

        /// <summary>
        /// Indicates if the tooltips should be displayed.
        /// </summary>
        public bool EnableTooltipDisableText { get; set; }

        /// <summary>
        /// Set a button visible.
        /// </summary>
        /// <param name="buttonType"></param>
        /// <param name="visible"></param>
        public void SetButtonVisibility(ToolbarButtonType buttonType, bool visible)
        {
            if(visible && !_buttonTypeToMakeVisibleList.Contains(buttonType))
                _buttonTypeToMakeVisibleList.Add(buttonType);
            
            if (!visible && _buttonTypeToMakeVisibleList.Contains(buttonType))
                _buttonTypeToMakeVisibleList.Remove(buttonType);
        }

        /// <summary>
        /// Retrieve the clicked button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ilbButton_LinkButtonClick(object sender, EventArgs e)
        {
            // Create a log for log file of acquisition starting/stopping and not dispatch the event generically
            if (sender == ilbRestartAcquisition || sender == ilbEditPageWhenAcquisitionRunning)
            {
                if (sender == ilbRestartAcquisition)
                {
                    TheSupervisor.Instance.StartAcquisitions();
                }
                if (sender == ilbEditPageWhenAcquisitionRunning)
                {
                    TheSupervisor.Instance.StopAcquisitions();
                }

                User webUser = Page.Session["WebUser"] as User;
                UserAction.Instance.Trace(webUser, UserActivityLoggingType.Action, UserActivityLoggingMessages.AcquisitionStartStop,
                    new StartStopInfo(TheSupervisor.Instance.LeanDataAcquisitionStatus.ToString(), ""));

                Response.Redirect(Request.Url.ToString());
            }
            else if (ButtonClickEvent != null)
            {
                var linkButton = (LinkButton)sender;
                var toolbarButtonType = _typeButtonDictionary[linkButton];

                ButtonClickEvent(toolbarButtonType);
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// Called when the page load occurs.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Obtain LinkButton tooltips layout.
            EnableTooltipDisableText = GenericSettings.WebToolbarEnableTooltipDisableText;

            // Initialize the buton type dictionary.
            initializeButtonTypeDictionary();

            SetLabels();

            // These buttons are always visible by default.
            SetButtonVisibility(ToolbarButtonType.GridExpandAll, true);
            SetButtonVisibility(ToolbarButtonType.GridCollapseAll, true);
            SetButtonVisibility(ToolbarButtonType.GridReset, true);
            SetButtonVisibility(ToolbarButtonType.ContextActionApplyTemplateToDevices, true);
            SetButtonVisibility(ToolbarButtonType.ContextActionSaveDevicesDescription, true);
            SetButtonVisibility(ToolbarButtonType.ContextActionCopyDevice, true);
            SetButtonVisibility(ToolbarButtonType.ContextActionCancel, true);
            SetButtonVisibility(ToolbarButtonType.EditDevicesDescription, true);
            SetButtonVisibility(ToolbarButtonType.TakeSnapshot, true);

            // Given the current button visibility settings, display/hide the correct buttons.
            updateButtonVisibility();

            // Make all button labels visible or hidden, according the flag.
            updateTooltipLabelVisibility();
        }

         /// <summary>
        /// Set the images for the toolbar 
        /// </summary>
        protected override void SetImages()
        {            
        }

        /// <summary>
        /// Localise all resources.
        /// </summary>
        protected override void SetLabels()
        {
            // Grid
            ilbGridExpandAll.Text = Translate(DictionaryConstants.EXPAND_ALL);
            ilbGridCollapseAll.Text = Translate(DictionaryConstants.COLLAPSE_ALL);
            ilbGridReset.Text = Translate(1111);

            // Snapshot
            ilbEditPageWhenAcquisitionRunning.Text = Translate(DictionaryConstants.EDIT);
            ilbTemplateImportExport.Text = Translate(DictionaryConstants.DEVICE_RESOURCES_TEMPLATE_IMPORT_EXPORT_TEMPLATES);

            // Context Menu
            ilbContextActionApplyTemplateToDevices.Text = Translate(DictionaryConstants.DEVICE_RESOURCES_TEMPLATE_APPLY_TEMPLATE);
            ilbContextActionDeleteTemplate.Text = Translate(66);
            ilbContextActionSaveDevicesDescription.Text = Translate(DictionaryConstants.DEVICE_RESOURCES_TEMPLATE_SAVE_DESCRIPTIONS);
            ilbContextActionCopyDevice.Text = Translate(DictionaryConstants.COPY);
            ilbContextActionCancel.Text = Translate(DictionaryConstants.CANCEL);
            ilbEditDevicesDescription.Text = Translate(DictionaryConstants.EDIT);
            ilbTakeSnapshot.Text = Translate(DictionaryConstants.IMPORT_EXPORT);
            ilbPrint.Text = Translate(DictionaryConstants.PRINT);
            ilbExport.Text = Translate(DictionaryConstants.Export);
            ilbSelectAll.Text = Translate(DictionaryConstants.SELECT_ALL);
            ilbUnselectAll.Text = Translate(DictionaryConstants.UNSELECT_ALL);
            ilbCopyFromDefault.Text = Translate(1169);
            ilbCopyFromDevice.Text = Translate(1170);
            ilbRead.Text = Translate(527);
            ilbWrite.Text = Translate(528);
            ilbSaveData.Text = Translate(948);
            ilbLoadData.Text = Translate(947);
            ilbDataSheet.Text = Translate(1003);

            ilbAdd.Text = Translate(DictionaryConstants.ADD);
            ilbEdit.Text = Translate(DictionaryConstants.EDIT);
            ilbDelete.Text = Translate(DictionaryConstants.REMOVE);

            // Toolbar buttons.            
            ilbSave.Text = Translate(DictionaryConstants.SAVE);
            ilbCancel.Text = Translate(DictionaryConstants.CANCEL);
            ilbEditPage.Text = Translate(1313);

            //Toolbar grid buttons
            ilbGridCancel.Text = Translate(DictionaryConstants.CANCEL);
            ilbGridSave.Text = Translate(DictionaryConstants.SAVE);
            ilbGridApplyTemplate.Text = Translate(937);
            ilbGridManageTemplates.Text = Translate(1254);
            ilbDuplicate.Text = Translate(1211);

            ilbProfile.Text = Translate(DictionaryConstants.PROFILE);
            ilbApplySnapshot.Text = Translate(DictionaryConstants.APPLY_SNAPSHOT);
            ilbFilterPreview.Text = Translate(DictionaryConstants.PREVIEW);

            ilbApplyControllerTemplate.Text = Translate(DictionaryConstants.APPLY);

            ilbRestartAcquisition.Text = Translate(DictionaryConstants.START_RUN);
            
            ilbDelete.Message = Translate(99);
        }

        /// <summary>
        /// Hides any toolbar buttons which are not on the list of buttons to make visible.
        /// </summary>
        public void updateButtonVisibility()
        {
            foreach (var kvp in _typeButtonDictionary)
            {
                // If the button type is not in the to make visible list, make it invisible.
                if (_buttonTypeToMakeVisibleList.Contains(kvp.Value))
                    kvp.Key.Visible = true;
                else
                    kvp.Key.Visible = false;                
            }
        }

        /// <summary>
        /// Verifies if the current user has enough permissions to restart the acquisition.
        /// </summary>
        /// <returns>Result of verification.</returns>
        private bool canUserRestartAcquisition()
        {
            if (Session["WebUser"] != null)
            {
                User webUser = (User)Session["WebUser"];
                ActionResult permissionResult = Concurrency.VerifyPermissionAndIfOtherUsersAreLockingFunction(
                    webUser,
                    5);
                return permissionResult.IsSuccessful;
            }

            return false;
        }

        /// <summary>
        /// Associate each LinkButton with a ToolbarButtonType.
        /// </summary>
        private void initializeButtonTypeDictionary()
        {
            _typeButtonDictionary = new Dictionary<LinkButton, ToolbarButtonType>()
            {
                { ilbGridExpandAll, ToolbarButtonType.GridExpandAll },
                { ilbGridCollapseAll, ToolbarButtonType.GridCollapseAll },
                { ilbGridReset, ToolbarButtonType.GridReset },
                { ilbTemplateImportExport, ToolbarButtonType.TemplateImportExport },
                { ilbEditPageWhenAcquisitionRunning, ToolbarButtonType.EditPageWhenDataAcquisitionRunning },
                { ilbContextActionApplyTemplateToDevices, ToolbarButtonType.ContextActionApplyTemplateToDevices },
                { ilbContextActionDeleteTemplate, ToolbarButtonType.ContextActionDeleteTemplate },
                { ilbContextActionSaveDevicesDescription, ToolbarButtonType.ContextActionSaveDevicesDescription },
                { ilbContextActionCopyDevice, ToolbarButtonType.ContextActionCopyDevice },
                { ilbContextActionCancel, ToolbarButtonType.ContextActionCancel },
                { ilbTakeSnapshot, ToolbarButtonType.TakeSnapshot },
                { ilbEditDevicesDescription, ToolbarButtonType.EditDevicesDescription },
                { ilbExport, ToolbarButtonType.Export },
                { ilbPrint, ToolbarButtonType.Print },
                { ilbSelectAll, ToolbarButtonType.SelectAll },
                { ilbUnselectAll, ToolbarButtonType.UnselectAll },
                { ilbCopyFromDefault, ToolbarButtonType.CopyFromDefault },
                { ilbCopyFromDevice, ToolbarButtonType.CopyFromDevice },
                { ilbRead, ToolbarButtonType.Read },
                { ilbWrite, ToolbarButtonType.Write },
                { ilbSaveData, ToolbarButtonType.Save },
                { ilbLoadData, ToolbarButtonType.Load },
                { ilbDataSheet, ToolbarButtonType.DataSheet },
                { ilbAdd, ToolbarButtonType.AddRecord },
                { ilbDelete, ToolbarButtonType.DeleteRecord },
                { ilbEdit, ToolbarButtonType.EditRecord },
                { ilbSave, ToolbarButtonType.SavePage },
                { ilbCancel, ToolbarButtonType.CancelPage },
                { ilbGridCancel, ToolbarButtonType.GridCancel },
                { ilbGridSave, ToolbarButtonType.GridSave },
                { ilbGridApplyTemplate, ToolbarButtonType.GridApplyTemplate },
                { ilbGridManageTemplates, ToolbarButtonType.GridManageTemplates },
                { ilbDuplicate, ToolbarButtonType.Duplicate },
                { ilbProfile, ToolbarButtonType.Profile },
                { ilbApplySnapshot, ToolbarButtonType.ApplySnapshot },
                { ilbFilterPreview, ToolbarButtonType.FilterPreview },
                { ilbApplyControllerTemplate, ToolbarButtonType.ApplyControllerTemplate },
                { ilbRestartAcquisition, ToolbarButtonType.RestartAcquisition }
            };
        }

        /// <summary>
        /// Makes all button labels visible or hidden, according the flag.
        /// </summary>
        private void updateTooltipLabelVisibility()
        {
            if(_typeButtonDictionary == null)
                return;

            foreach (LinkButton button in _typeButtonDictionary.Keys)
            {
                button.Display = (EnableTooltipDisableText == true ? LinkButton.CaptionDisplay.Tooltip : LinkButton.CaptionDisplay.Default);
            }
        }

        #endregion
    }
}
