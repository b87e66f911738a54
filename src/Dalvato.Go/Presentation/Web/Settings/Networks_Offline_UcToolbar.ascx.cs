/*
 * Runs a toolbar of link buttons for a page, in which each button stands for one
 * ToolbarButtonType, only the chosen types are shown, and each click is reported as its type.
 * Page_Load must run first, because it builds the button-to-type dictionary that every other step
 * reads. It then sets the translated captions and marks a fixed set of types as visible. Next it
 * hides or shows each button by whether its type is in the visibility list, and sets every button
 * to show its caption as text. A click either reloads the current URL or raises ButtonClickEvent
 * with the clicked button's type.
 */
#region Using Section

using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.UC;

#endregion

namespace Dalvato.Go.Presentation.Web.Settings
{
    /// <summary>
    /// Keeps two pieces of shared state: the list of types the host wants shown and the dictionary
    /// tying each button field to its type.
    /// </summary>
    public class Networks_Offline_UcToolbar : WebUserControl
    {
        #region Controls

        /// <summary>
        /// A button field only takes part in visibility updates, caption display mode and
        /// click-to-type lookup once it has an entry in initializeButtonTypeDictionary.
        /// </summary>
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

        #endregion

        #region Properties

        /// <summary>
        /// A type can be put in the visibility list even when no button maps to it, as Page_Load
        /// does with TemplateImportExport, and then it changes no button. Asking
        /// ButtonUniqueIDForPostback for such a type, or for None, returns an empty string.
        /// </summary>
        public enum ToolbarButtonType
        {
            None,
            GridExpandAll,
            GridCollapseAll,
            GridReset,
            TemplateImportExport,
            InterfaceAdd,
            DeviceAdd,
            ContextActionApplyTemplateToDevices,
            ContextActionDeleteTemplate,
            ContextActionSaveDevicesDescription,
            ContextActionCopyDevice,
            ContextActionDeleteDevices,
            ContextActionCancel,
            EditDevicesDescription,
            DeleteDevices,
            TakeSnapshot,
            EditPageWhenDataAcquisitionRunning,
            StartScanToApplyOfflineNetwork,
            RestartAcquisition,
            Print,
            Export,
            SelectAll,
            UnselectAll,
            CopyFromDefault,
            CopyFromDevice,
            Read,
            Write,
            Save,
            Load,
            DataSheet,
            DeleteRecord,
            EditRecord,
            SavePage,
            CancelPage,
            GridCancel,
            GridSave,
            GridApplyTemplate,
            GridManageTemplates,
            Duplicate,
            Profile,
            ApplySnapshot,
            FilterPreview,
            ApplyControllerTemplate
        }

        /// <summary>
        /// Set if you want to display the Button "Tooltip description" or the "Button caption".
        /// DEFAULT: False = Button caption is visible.
        /// </summary>
        public bool EnableTooltipDisableText { get; set; }

        #endregion

        #region Private Fields

        /// <summary>
        /// Holds each type at most once, because SetButtonVisibility checks Contains before it
        /// adds. A change to this list does nothing on screen until updateButtonVisibility runs.
        /// </summary>
        private readonly List<ToolbarButtonType> _buttonTypeToMakeVisibleList = new List<ToolbarButtonType>();
        /// <summary>
        /// Stays null until Page_Load calls initializeButtonTypeDictionary.
        /// ButtonUniqueIDForPostback, the click handler and updateButtonVisibility read it with no
        /// null check, so they need Page_Load to have run first.
        /// </summary>
        private Dictionary<LinkButton, ToolbarButtonType> _typeButtonDictionary;

        #endregion

        #region Public methods

        /// <summary>
        /// Does a reverse lookup from a type to its button's PostBackUniqueId, for example so a
        /// host can name the control that triggers a postback.
        /// </summary>
        public string ButtonUniqueIDForPostback(ToolbarButtonType buttonType)
        {
            // Searches the dictionary values one by one. Every type is mapped to at most one
            // button, so FirstOrDefault finds the single match or returns null when the type has
            // no button.
            var linkbutton = _typeButtonDictionary.Where(x => x.Value == buttonType).Select(x => x.Key).FirstOrDefault();

            if (linkbutton != null)
            {
                return linkbutton.PostBackUniqueId;
            }

            // Returned for types with no button, such as None or GridManageTemplates, so callers
            // get an empty string and never null.
            return "";
        }

        /// <summary>
        /// Set ButtonType visibility.
        /// DEFAULT: All buttons = Not Visible.
        /// </summary>
        public void SetButtonVisibility(ToolbarButtonType buttonType, bool visible)
        {
            // ButtonType is not in the list yet, but visibility is true
            if (visible && (!_buttonTypeToMakeVisibleList.Contains(buttonType)))
            {
                // Because of the Contains check the list never holds duplicates. That is why the
                // single Remove below is enough to take a type out completely.
                _buttonTypeToMakeVisibleList.Add(buttonType);
            }

            // ButtonType is in the list, but visibility is false.
            if ((!visible) && (_buttonTypeToMakeVisibleList.Contains(buttonType)))
            {
                // List.Remove removes only the first match, which is the only one because the list
                // holds no duplicates.
                _buttonTypeToMakeVisibleList.Remove(buttonType);
            }
        }      

        #endregion

        #region Event Handler

        /// <summary>
        /// Each button in the UserControl is connected with this event handler.
        /// Each toolbar button triggers this event handler.
        /// Based on the sender a "button clicked event" is triggered.
        /// </summary>
        public void ilbButton_LinkButtonClick(object sender, EventArgs e)
        {
            // if temporary is needed to kill some pending operation in the backend and restart
            // a clean acquisition/connection process
            if (sender == ilbRestartAcquisition || sender == ilbEditPageWhenAcquisitionRunning)
            {
                // Requests the current URL again, so no click event is raised for these two
                // buttons. The return keeps control from reaching the lookup below.
                Response.Redirect(base.Request.Url.ToString());
                return;
            }

            // With no subscriber the click is dropped, and no dictionary lookup is made.
            if (ButtonClickEvent != null)
            {
                // The handler may only be wired to LinkButton instances, because the cast throws
                // for any other sender.
                var castedSender = (LinkButton)sender;

                // The indexer throws KeyNotFoundException for a button that has no dictionary
                // entry, so only buttons registered in initializeButtonTypeDictionary may use this
                // handler.
                var buttonType = _typeButtonDictionary[castedSender];

                ButtonClickEvent(buttonType);
            }
        }

        /// <summary>
        /// Event is raised when a user presses one of the buttons.
        /// </summary>
        public event Action<ToolbarButtonType> ButtonClickEvent;

        #endregion

        #region Event Handlings

        protected void Page_Load(object sender, EventArgs e)
        {
            // Any value set before Page_Load is overwritten here. So updateTooltipLabelVisibility
            // at the end of this method always applies the Text display mode.
            EnableTooltipDisableText = false;

            // dictionary must be initialized before setting the buttons
            // to visible state
            initializeButtonTypeDictionary();

            // The captions do not depend on the dictionary, but they are set before visibility so
            // that every button is labelled, shown or hidden.
            SetLabels();

            // These 15 calls make up the default set of visible types. A host that wants fewer
            // buttons has to call SetButtonVisibility with false and then call
            // updateButtonVisibility again, since this method has already applied the list.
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

            // Each dictionary button whose type is not in the list gets hidden, for example Print
            // or Read. TemplateImportExport is in the list but has no button, so 14 buttons end up
            // visible.
            updateButtonVisibility();

            // This has to run after initializeButtonTypeDictionary. Otherwise its null check would
            // return early and no display mode would be set.
            updateTooltipLabelVisibility();  
        }

        #endregion

        /// <summary>
        /// Overrides the base hook with an empty body, so this control sets no images.
        /// </summary>
        protected override void SetImages()
        {
        }

        /// <summary>
        /// Fills every caption through Translate, using either a named DictionaryConstants value or
        /// a numeric dictionary entry id. Several buttons share one entry, such as 66 for the three
        /// delete buttons.
        /// </summary>
        protected override void SetLabels()
        {
            ilbGridExpandAll.Caption = Translate(DictionaryConstants.EXPAND_ALL);
            ilbGridCollapseAll.Caption = Translate(DictionaryConstants.COLLAPSE_ALL);
            ilbGridReset.Caption = Translate(1111); //G_37_66_0 - Reset
            ilbEditPageWhenAcquisitionRunning.Caption = Translate(DictionaryConstants.EDIT);
            ilbContextActionApplyTemplateToDevices.Caption = Translate(DictionaryConstants.DEVICE_RESOURCES_TEMPLATE_APPLY_TEMPLATE);
            ilbContextActionDeleteTemplate.Caption = Translate(66); // BA_88_66_0 - Delete
            ilbContextActionSaveDevicesDescription.Caption = Translate(DictionaryConstants.DEVICE_RESOURCES_TEMPLATE_SAVE_DESCRIPTIONS);
            ilbContextActionCopyDevice.Caption = Translate(DictionaryConstants.COPY);
            ilbContextActionDeleteDevices.Caption = Translate(66); // BA_88_66_0 - Delete
            ilbContextActionCancel.Caption = Translate(DictionaryConstants.CANCEL);
            ilbEditDevicesDescription.Caption = Translate(DictionaryConstants.EDIT);
            ilbDeleteDevices.Caption = Translate(66); // BA_88_66_0 - Delete
            ilbInterfaceAdd.Caption = Translate(DictionaryConstants.ADD_INTERFACE);
            ilbDeviceAdd.Caption = Translate(DictionaryConstants.ADD_DEVICES);
            ilbStartScanToApplyOfflineNetowork.Caption = Translate(DictionaryConstants.APPLY_OFFLINE_NETWORK);
            ilbPrint.Caption = Translate(DictionaryConstants.PRINT);
            ilbExport.Caption = Translate(DictionaryConstants.Export);
            ilbSelectAll.Caption = Translate(DictionaryConstants.SELECT_ALL);
            ilbUnselectAll.Caption = Translate(DictionaryConstants.UNSELECT_ALL);
            ilbCopyFromDefault.Caption = Translate(1169); // G_88_369_0 - Copy from default
            ilbCopyFromDevice.Caption = Translate(1170); // G_88_370_0 - Copy from Device
            ilbRead.Caption = Translate(527); // T_2_527_0   - Read
            ilbWrite.Caption = Translate(528); // T_2_528_0   - Write
            ilbSaveData.Caption = Translate(948); // ED11_138_948_0 - Save Data
            ilbLoadData.Caption = Translate(947); // ED11_138_947_0 - Load Data
            ilbDataSheet.Caption = Translate(1003); // ED11_138_1003_0 - Coding design data sheet
            ilbEdit.Caption = Translate(DictionaryConstants.EDIT);
            ilbDelete.Caption = Translate(DictionaryConstants.REMOVE);
            ilbSave.Caption = Translate(DictionaryConstants.SAVE);
            ilbCancel.Caption = Translate(DictionaryConstants.CANCEL);
            ilbEditPage.Caption = Translate(1313); // G1_85_1313_0 Edit Page
            ilbGridCancel.Caption = Translate(DictionaryConstants.CANCEL);
            ilbGridSave.Caption = Translate(DictionaryConstants.SAVE);
            ilbGridApplyTemplate.Caption = Translate(937); // G1_57_937_0 - Templates
            ilbDuplicate.Caption = Translate(1211); //G_88_1211_0 - Duplicate
            ilbProfile.Caption = Translate(DictionaryConstants.PROFILE);
            ilbTakeSnapshot.Caption = Translate(DictionaryConstants.TAKE_SNAPSHOT);
            ilbApplySnapshot.Caption = Translate(DictionaryConstants.APPLY_SNAPSHOT);
            ilbFilterPreview.Caption = Translate(DictionaryConstants.PREVIEW);
            ilbApplyControllerTemplate.Caption = Translate(DictionaryConstants.APPLY);
            ilbRestartAcquisition.Caption = Translate(DictionaryConstants.START_RUN);
            // ilbDelete is the only button that gets a Message as well as a Caption.
            ilbDelete.Message = Translate(99);
        }

        /// <summary>
        /// Makes each button's Visible property match whether its type is in
        /// _buttonTypeToMakeVisibleList. Every mapped button is set on each call, so a type removed
        /// from the list hides its button the next time this runs.
        /// </summary>
        public void updateButtonVisibility()
        {

            foreach (var item in _typeButtonDictionary)
            {
                if (_buttonTypeToMakeVisibleList.Contains(item.Value))
                {
                    item.Key.Visible = true;
                }
                else
                {
                    item.Key.Visible = false;
                }
            }
        }

        /// <summary>
        /// Gives true only when SessionHelper.User is not null. It checks nothing beyond whether a
        /// user is present.
        /// </summary>
        private bool canUserRestartAcquisition()
        {
            return SessionHelper.User == null ? false : true;
        }

        /// <summary>
        /// Creates the dictionary that maps LinkButtonTypes with ToolbarButtonTypes
        /// </summary>
        private void initializeButtonTypeDictionary()
        {
            // Each button is a key only once, and the collection initializer throws
            // ArgumentException on a duplicate key. A new button needs an entry here to be shown
            // or hidden and to report a type when clicked.
            _typeButtonDictionary = new Dictionary<LinkButton, ToolbarButtonType>
            {
                // Macro Buttons
                {ilbGridExpandAll, ToolbarButtonType.GridExpandAll},
                {ilbGridCollapseAll, ToolbarButtonType.GridCollapseAll},
                {ilbGridReset, ToolbarButtonType.GridReset},
                {ilbEditPageWhenAcquisitionRunning, ToolbarButtonType.EditPageWhenDataAcquisitionRunning},
                {ilbContextActionApplyTemplateToDevices, ToolbarButtonType.ContextActionApplyTemplateToDevices},
                {ilbContextActionDeleteTemplate, ToolbarButtonType.ContextActionDeleteTemplate},
                {ilbContextActionSaveDevicesDescription, ToolbarButtonType.ContextActionSaveDevicesDescription},
                {ilbContextActionCopyDevice, ToolbarButtonType.ContextActionCopyDevice},
                {ilbContextActionDeleteDevices, ToolbarButtonType.ContextActionDeleteDevices},
                {ilbContextActionCancel, ToolbarButtonType.ContextActionCancel},
                {ilbEditDevicesDescription, ToolbarButtonType.EditDevicesDescription},
                {ilbDeleteDevices, ToolbarButtonType.DeleteDevices},
                {ilbInterfaceAdd, ToolbarButtonType.InterfaceAdd},
                {ilbDeviceAdd, ToolbarButtonType.DeviceAdd},
                {ilbStartScanToApplyOfflineNetowork, ToolbarButtonType.StartScanToApplyOfflineNetwork},
                {ilbTakeSnapshot, ToolbarButtonType.TakeSnapshot},
                {ilbExport, ToolbarButtonType.Export},
                {ilbPrint, ToolbarButtonType.Print},
                {ilbSelectAll, ToolbarButtonType.SelectAll},
                {ilbUnselectAll, ToolbarButtonType.UnselectAll},
                {ilbCopyFromDefault, ToolbarButtonType.CopyFromDefault},
                {ilbCopyFromDevice, ToolbarButtonType.CopyFromDevice},
                {ilbRead, ToolbarButtonType.Read},
                {ilbWrite, ToolbarButtonType.Write},
                {ilbSaveData, ToolbarButtonType.Save},
                {ilbLoadData, ToolbarButtonType.Load},
                {ilbDataSheet, ToolbarButtonType.DataSheet},
                {ilbDelete, ToolbarButtonType.DeleteRecord},
                {ilbEdit, ToolbarButtonType.EditRecord},
                {ilbSave, ToolbarButtonType.SavePage},
                {ilbCancel, ToolbarButtonType.CancelPage},
                {ilbGridCancel, ToolbarButtonType.GridCancel},
                {ilbGridSave, ToolbarButtonType.GridSave},
                {ilbGridApplyTemplate, ToolbarButtonType.GridApplyTemplate},
                {ilbDuplicate, ToolbarButtonType.Duplicate},
                {ilbProfile, ToolbarButtonType.Profile},
                {ilbApplySnapshot, ToolbarButtonType.ApplySnapshot},
                {ilbFilterPreview, ToolbarButtonType.FilterPreview},
                {ilbApplyControllerTemplate, ToolbarButtonType.ApplyControllerTemplate},
                {ilbRestartAcquisition, ToolbarButtonType.RestartAcquisition}
            };
        }

        /// <summary>
        /// Sets the property Display for all LinkButtons.
        /// </summary>
        private void updateTooltipLabelVisibility()
        {
            // Returns without changes if the dictionary has not been built, so calling this before
            // Page_Load does nothing.
            if (_typeButtonDictionary == null)
            {
                return;
            }

            foreach (var linkButton in _typeButtonDictionary.Keys)
            {
                // When EnableTooltipDisableText is true the caption appears as a tooltip, and
                // otherwise as the button's visible text. It is applied to every mapped button
                // alike.
                linkButton.Display = EnableTooltipDisableText ? LinkButton.CaptionDisplay.Tooltip : LinkButton.CaptionDisplay.Text;
            }
        }
    }
}
