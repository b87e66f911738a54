namespace Dalvato.Go.Presentation.Web.Settings
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Dalvato.Go.Business;
    using Dalvato.Go.Business.Users;
    using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
    using Dalvato.Go.Constants;
    using Dalvato.Go.Presentation.Common;

    using Dalvato.Go.Supervisor;
    using Dalvato.Go.Business.UserActivityLogging;
    // The toolbar's buttons are the product's link buttons (caption display, confirmation message).
    using LinkButton = Dalvato.Go.Presentation.Web.UC.LinkButton;
    // The signed-in user the login keeps in the session (009's Presentation.Web.User is the Web API session's).
    using User = Dalvato.Go.Business.Users.User;

    /// <summary>
    /// Class for web standard toolbar.
    /// </summary>
    public class Networks_Offline_UcToolbar : WebUserControl
    {
        /// <summary>
        /// List of button to be displayed, the other will be hidden.
        /// Use SetButtonVisibility() and updateButtonVisibility()
        /// </summary>
        private List<ToolbarButtonType> _buttonTypeToMakeVisibleList = new List<ToolbarButtonType>();

        /// <summary>
        /// Dictionary to connect each linkbutton to the corresponding button type.
        /// </summary>
        private Dictionary<LinkButton, ToolbarButtonType> _typeButtonDictionary;

        protected LinkButton ilbGridExpandAll;
        protected LinkButton ilbGridCollapseAll;
        protected LinkButton ilbGridReset;
        protected LinkButton ilbContextActionApplyTemplateToDevices;
        protected LinkButton ilbContextActionDeleteTemplate;
        protected LinkButton ilbContextActionSaveDevicesDescription;
        protected LinkButton ilbContextActionCopyDevice;
        protected LinkButton ilbContextActionDeleteDevices;
        protected LinkButton ilbContextActionCancel;
        protected LinkButton ilbEditDevicesDescription;
        protected LinkButton ilbDeleteDevices;
        protected LinkButton ilbTakeSnapshot;
        protected LinkButton ilbEditPageWhenAcquisitionRunning;
        protected LinkButton ilbInterfaceAdd;
        protected LinkButton ilbDeviceAdd;
        protected LinkButton ilbStartScanToApplyOfflineNetowork;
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
        protected LinkButton ilbPrint;
        protected LinkButton ilbProfile;
        protected LinkButton ilbApplySnapshot;
        protected LinkButton ilbFilterPreview;
        protected LinkButton ilbApplyControllerTemplate;
        protected LinkButton ilbRestartAcquisition;

        /// <summary>
        /// Gets or sets a value indicating whether or not the shortcuts should be displayed together with the button
        /// names. This is valid only when GenericSettings.WebToolbarEnableTooltipDisableText = true
        /// </summary>
        public bool EnableTooltipDisableText { get; set; }

        /// <summary>
        /// Set the visibility of a button type.
        /// To be used before updateButtonVisibility();
        /// </summary>
        /// <param name="buttonType">The type of button to be displayed or not.</param><param name="visible">True if the button type should be shown, false otherwise.</param>
        public void SetButtonVisibility(ToolbarButtonType buttonType, bool visible)
        {
            // The Contains check keeps each type in the list at most once. That is what lets the
            // single Remove below hide it completely, since List.Remove drops only the first
            // match.
            if (visible && !_buttonTypeToMakeVisibleList.Contains(buttonType))
            {
                _buttonTypeToMakeVisibleList.Add(buttonType);
            }

            // Hiding a type that was never made visible is a no-op.
            if (!visible && _buttonTypeToMakeVisibleList.Contains(buttonType))
            {
                _buttonTypeToMakeVisibleList.Remove(buttonType);
            }
        }

        /// <summary>
        /// Types of buttons available in the toolbar.
        /// </summary>
        public enum ToolbarButtonType
        {
            /// <summary>
            /// No button.
            /// </summary>
            None,

            /// <summary>
            /// GridExpandAll only for grid.
            /// </summary>
            GridExpandAll, 

            /// <summary>
            /// GridCollapseAll only for grid.
            /// </summary>
            GridCollapseAll, 

            /// <summary>
            /// GridReset only for grid.
            /// </summary>
            GridReset,

            /// <summary>
            /// Import and Export Template dialog.
            /// </summary>
            TemplateImportExport,

            /// <summary>
            /// Add Interface button for device page.
            /// </summary>
            InterfaceAdd,

            /// <summary>
            /// Add Device button for device page.
            /// </summary>
            DeviceAdd,

            /// <summary>
            /// Apply Template To Device button for template context menu.
            /// </summary>
            ContextActionApplyTemplateToDevices,

            /// <summary>
            /// DeleteTemplate button for template context menu.
            /// </summary>
            ContextActionDeleteTemplate,

            /// <summary>
            /// Save Devices Description button for context menu.
            /// </summary>
            ContextActionSaveDevicesDescription,

            /// <summary>
            /// Copy Device button for context menu.
            /// </summary>
            ContextActionCopyDevice,

            /// <summary>
            /// Delete Devices button for context menu.
            /// </summary>
            ContextActionDeleteDevices,

            /// <summary>
            /// Cancel button for template context menu.
            /// </summary>
            ContextActionCancel,

            /// <summary>
            /// EditDevicesDescription
            /// </summary>
            EditDevicesDescription,

            /// <summary>
            /// DeleteDevices
            /// </summary>
            DeleteDevices,

            /// <summary>
            /// TakeSnapshoot from DataAcquisition status
            /// </summary>
            TakeSnapshot,

            /// <summary>
            /// EditPageWhenDataAcquisitionRunning
            /// </summary>
            EditPageWhenDataAcquisitionRunning,

            /// <summary>
            /// StartScanToApplyOfflineNetwork
            /// </summary>
            StartScanToApplyOfflineNetwork,

            /// <summary>
            /// Restart acquisition.
            /// </summary>
            RestartAcquisition,

            /// <summary>
            /// Print.
            /// </summary>
            Print,

            /// <summary>
            /// Export.
            /// </summary>
            Export,

            /// <summary>
            /// Select All.
            /// </summary>
            SelectAll,

            /// <summary>
            /// Unselect All.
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
            /// Data Sheet.
            /// </summary>
            DataSheet,

            /// <summary>
            /// Delete Record.
            /// </summary>
            DeleteRecord,

            /// <summary>
            /// Edit Record.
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
            /// Cancel Grid button
            /// </summary>
            GridCancel,

            /// <summary>
            /// Save Grid button
            /// </summary>
            GridSave,

            /// <summary>
            /// Apply template for grid button
            /// </summary>
            GridApplyTemplate,

            /// <summary>
            /// Manage template for grid button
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
            /// Save filter preview button
            /// </summary>
            FilterPreview,

            /// <summary>
            /// Apply controller template button
            /// </summary>
            ApplyControllerTemplate
        }

        /// <summary>
        /// Event raised after a button click in the toolbar, provides the button that was clicked.
        /// </summary>
        public event Action<ToolbarButtonType> ButtonClickEvent;
         
        /// <summary>
        /// LinkButton click event.
        /// </summary>
        /// <param name="sender">
        /// The sender of the event.
        /// </param>
        /// <param name="e">
        /// The event data.
        /// </param>
        public void ilbButton_LinkButtonClick(object sender, EventArgs e)
        {
            // Restart and edit-while-running are handled here instead of going through
            // ButtonClickEvent. Subscribers never see these two types; the control acts on them
            // itself and then reloads the page.
            if (sender == ilbRestartAcquisition || sender == ilbEditPageWhenAcquisitionRunning)
            {
                // Without permission nothing is started, stopped or logged, but the page is still
                // reloaded below.
                if (canUserRestartAcquisition())
                {
                    // Restart starts the acquisitions; the edit button stops them, so the page can
                    // be edited while acquisition would otherwise be running.
                    if (sender == ilbRestartAcquisition)
                    {
                        TheSupervisor.Instance.StartAcquisitions();
                    }

                    if (sender == ilbEditPageWhenAcquisitionRunning)
                    {
                        TheSupervisor.Instance.StopAcquisitions();
                    }

                    // The 'as' cast yields null if the session entry is missing or of another
                    // type, and the trace gets that null user as it stands.
                    var user = Session["WebUser"] as User;
                    // The status is read after the start or stop call, so the log records the
                    // state that call produced rather than the state before the click.
                    UserAction.Instance.Trace(user, UserActivityLoggingType.AdvancedSpecific, UserActivityLoggingMessages.AcquisitionStartStop, new StartStopInfo(TheSupervisor.Instance.LeanDataAcquisitionStatus.ToString(), string.Empty));
                }

                // Response.Redirect(string) ends the response by default, so nothing after it in
                // this request runs. A fresh GET then rebuilds the toolbar against the new
                // acquisition state.
                Response.Redirect(Request.Url.ToString());
            }
            else
            {
                // With no subscriber, a click on any other button is silently ignored.
                if (ButtonClickEvent != null)
                {
                    // The cast throws if the sender is not a LinkButton. The lookup throws
                    // KeyNotFoundException for a button missing from _typeButtonDictionary, so
                    // every clickable button must be listed there.
                    LinkButton lb = (LinkButton)sender;
                    ToolbarButtonType type = _typeButtonDictionary[lb];
                    ButtonClickEvent(type);
                }
            }
        }

        /// <summary>
        /// Standard page_load method.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">Page load EvetArgs.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // This is read from settings on every load and overwrites any value a host page
            // assigned earlier in the request.
            EnableTooltipDisableText = GenericSettings.WebToolbarEnableTooltipDisableText;

            // The dictionary must exist before the visibility and caption updates below. It must
            // also exist before the click handler runs, because postback events fire after
            // Page_Load.
            initializeButtonTypeDictionary();
            SetLabels();

            // Personalize here the buttons set for this page.
            SetButtonVisibility(ToolbarButtonType.GridExpandAll, true);
            SetButtonVisibility(ToolbarButtonType.GridCollapseAll, true);
            SetButtonVisibility(ToolbarButtonType.GridReset, true);
            SetButtonVisibility(ToolbarButtonType.TemplateImportExport, true);
            SetButtonVisibility(ToolbarButtonType.ContextActionApplyTemplateToDevices, true);
            SetButtonVisibility(ToolbarButtonType.ContextActionDeleteTemplate, true);
            SetButtonVisibility(ToolbarButtonType.ContextActionSaveDevicesDescription, true);
            SetButtonVisibility(ToolbarButtonType.ContextActionCopyDevice, true);
            SetButtonVisibility(ToolbarButtonType.ContextActionCancel, true);
            SetButtonVisibility(ToolbarButtonType.ContextActionDeleteDevices, true);
            SetButtonVisibility(ToolbarButtonType.EditDevicesDescription, true);
            SetButtonVisibility(ToolbarButtonType.DeleteDevices, true);
            SetButtonVisibility(ToolbarButtonType.StartScanToApplyOfflineNetwork, true);
            SetButtonVisibility(ToolbarButtonType.InterfaceAdd, true);
            SetButtonVisibility(ToolbarButtonType.DeviceAdd, true);
        
            // This runs only after the list is complete; any mapped button whose type is not in
            // the list is hidden.
            updateButtonVisibility();
            // This has to follow initializeButtonTypeDictionary, otherwise its null guard skips
            // the update entirely.
            updateTooltipLabelVisibility();
        }

        /// <summary>
        /// Manage the icon in the toobar of buttons.
        /// </summary>
        protected override void SetImages()
        {        
        }

        /// <summary>
        /// Set the labels of the toolbar.
        /// </summary>
        protected override void SetLabels()
        {
            // Labels are set on every load, so they follow the current translation and never rely
            // on view state.
            ilbGridExpandAll.Text = Translate(DictionaryConstants.EXPAND_ALL);
            ilbGridCollapseAll.Text = Translate(DictionaryConstants.COLLAPSE_ALL);
            ilbGridReset.Text = Translate(1111);
            ilbEditPageWhenAcquisitionRunning.Text = Translate(DictionaryConstants.EDIT);
           
            ilbContextActionApplyTemplateToDevices.Text = Translate(DictionaryConstants.DEVICE_RESOURCES_TEMPLATE_APPLY_TEMPLATE);
            ilbContextActionDeleteTemplate.Text = Translate(66);
            ilbContextActionSaveDevicesDescription.Text = Translate(DictionaryConstants.DEVICE_RESOURCES_TEMPLATE_SAVE_DESCRIPTIONS);
            ilbContextActionCopyDevice.Text = Translate(DictionaryConstants.COPY);
            ilbContextActionDeleteDevices.Text = Translate(66);
            ilbContextActionCancel.Text = Translate(DictionaryConstants.CANCEL);
            ilbEditDevicesDescription.Text = Translate(DictionaryConstants.EDIT);
            ilbDeleteDevices.Text = Translate(66);
            ilbInterfaceAdd.Text = Translate(DictionaryConstants.ADD_INTERFACE);
            ilbDeviceAdd.Text = Translate(DictionaryConstants.ADD_DEVICES);
            ilbStartScanToApplyOfflineNetowork.Text = Translate(DictionaryConstants.APPLY_OFFLINE_NETWORK);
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
            ilbEdit.Text = Translate(DictionaryConstants.EDIT);
            ilbDelete.Text = Translate(DictionaryConstants.REMOVE);
            ilbSave.Text = Translate(DictionaryConstants.SAVE);
            ilbCancel.Text = Translate(DictionaryConstants.CANCEL);
            ilbEditPage.Text = Translate(1313);
            ilbGridCancel.Text = Translate(DictionaryConstants.CANCEL);
            ilbGridSave.Text = Translate(DictionaryConstants.SAVE);
            ilbGridApplyTemplate.Text = Translate(937);
            ilbDuplicate.Text = Translate(1211);
            ilbProfile.Text = Translate(DictionaryConstants.PROFILE);
            ilbTakeSnapshot.Text = Translate(DictionaryConstants.TAKE_SNAPSHOT);
            ilbApplySnapshot.Text = Translate(DictionaryConstants.APPLY_SNAPSHOT);
            ilbFilterPreview.Text = Translate(DictionaryConstants.PREVIEW);
            ilbApplyControllerTemplate.Text = Translate(DictionaryConstants.APPLY);
            ilbRestartAcquisition.Text = Translate(DictionaryConstants.START_RUN);
            // Message is set only on the delete-record button.
            ilbDelete.Message = Translate(99);
        }

        /// <summary>
        /// Set the Button visibility from the _buttonTypeToMakeVisibleList.
        /// </summary>
        public void updateButtonVisibility()
        {
            // Only buttons mapped in _typeButtonDictionary are touched; any other LinkButton keeps
            // the Visible value from its markup.
            foreach (KeyValuePair<LinkButton, ToolbarButtonType> kp in _typeButtonDictionary)
            {
                // Visibility is decided solely by membership in the list; an empty list hides
                // every mapped button.
                if (_buttonTypeToMakeVisibleList.Contains(kp.Value))
                {
                    kp.Key.Visible = true;
                }
                else
                {
                    kp.Key.Visible = false;
                }
            }
        }

        #region Private methods

        /// <summary>
        /// Returns true if the user can force stop the data acquisition system.
        /// </summary>
        /// <returns>
        /// True if user has enough permissions to force stop and restart the acquisition
        /// </returns>
        private bool canUserRestartAcquisition()
        {
            // With no user in the session, the user is treated as lacking permission, and the
            // restart and edit buttons only reload the page.
            if (Session["WebUser"] != null)
            {
                // The direct cast throws if the session entry is not a User.
                var user = (User)Session["WebUser"];
                // Only IsSuccessful is used; the rest of the returned result is ignored.
                return Concurrency.VerifyPermissionAndIfOtherUsersAreLockingFunction(user, 5).
                    IsSuccessful;
            }

            return false;
        }
        
        /// <summary>
        /// Initialize _typeButtonDictionary.
        /// </summary>
        private void initializeButtonTypeDictionary()
        {
            // A new dictionary is built on each call. Every key must be a distinct control,
            // because a repeated key makes the initializer throw ArgumentException. A button left
            // out here is never shown or hidden by updateButtonVisibility, and clicking it throws
            // in the click handler.
            _typeButtonDictionary = new Dictionary<LinkButton, ToolbarButtonType>
            {
                { ilbGridExpandAll, ToolbarButtonType.GridExpandAll },
                { ilbGridCollapseAll, ToolbarButtonType.GridCollapseAll },
                { ilbGridReset, ToolbarButtonType.GridReset },
                { ilbEditPageWhenAcquisitionRunning, ToolbarButtonType.EditPageWhenDataAcquisitionRunning },
                
                { ilbContextActionApplyTemplateToDevices, ToolbarButtonType.ContextActionApplyTemplateToDevices },
                { ilbContextActionDeleteTemplate, ToolbarButtonType.ContextActionDeleteTemplate },
                { ilbContextActionSaveDevicesDescription, ToolbarButtonType.ContextActionSaveDevicesDescription },
                { ilbContextActionCopyDevice, ToolbarButtonType.ContextActionCopyDevice },
                { ilbContextActionDeleteDevices, ToolbarButtonType.ContextActionDeleteDevices },
                { ilbContextActionCancel, ToolbarButtonType.ContextActionCancel },
                { ilbEditDevicesDescription, ToolbarButtonType.EditDevicesDescription },
                { ilbDeleteDevices, ToolbarButtonType.DeleteDevices },
                { ilbInterfaceAdd, ToolbarButtonType.InterfaceAdd },
                { ilbDeviceAdd, ToolbarButtonType.DeviceAdd },
                { ilbStartScanToApplyOfflineNetowork, ToolbarButtonType.StartScanToApplyOfflineNetwork },
                { ilbTakeSnapshot, ToolbarButtonType.TakeSnapshot },
            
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
                { ilbDelete, ToolbarButtonType.DeleteRecord },
                { ilbEdit, ToolbarButtonType.EditRecord },
                { ilbSave, ToolbarButtonType.SavePage },
                { ilbCancel, ToolbarButtonType.CancelPage },
                { ilbGridCancel, ToolbarButtonType.GridCancel },
                { ilbGridSave, ToolbarButtonType.GridSave },
                { ilbGridApplyTemplate, ToolbarButtonType.GridApplyTemplate },

                { ilbDuplicate, ToolbarButtonType.Duplicate },
                { ilbProfile, ToolbarButtonType.Profile },
                { ilbApplySnapshot, ToolbarButtonType.ApplySnapshot },
                { ilbFilterPreview, ToolbarButtonType.FilterPreview },
                { ilbApplyControllerTemplate, ToolbarButtonType.ApplyControllerTemplate },
                { ilbRestartAcquisition, ToolbarButtonType.RestartAcquisition }
            };
        }

        /// <summary>
        /// Updates visibility of tooltips for all linkbutton controls
        /// </summary>
        private void updateTooltipLabelVisibility()
        {
            // This guards against being called before the dictionary is built, in which case no
            // caption changes.
            if (_typeButtonDictionary == null) return;

            foreach (var link in _typeButtonDictionary.Keys)
            {
                // When enabled, each button shows both its icon and its text; otherwise it shows
                // only the icon.
                link.Display = EnableTooltipDisableText
                                        ? LinkButton.CaptionDisplay.Both
                                        : LinkButton.CaptionDisplay.Tooltip;
            }
        }
        #endregion
    }
}
