/*
 * Runs a toolbar of link buttons whose visibility and click routing go through a button-to-type
 * map. On each load it builds that map from controls to enum values and sets every caption. It
 * then marks a fixed set of nine types visible. Next it shows only mapped buttons whose type is in
 * the visible list, and picks text or tooltip-only display from the user-status flag. Clicks
 * arrive at ilbButton_LinkButtonClick: two buttons reload the current URL, and any other button is
 * looked up in the map and raised as ButtonClickEvent with its type. The host sets Dto before load
 * and may adjust visibility through SetButtonVisibility and updateButtonVisibility.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.UC;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_Physical_UcToolbar : WebUserControl
    {
        /// <summary>
        /// Every value except None has exactly one button in the map, so None is never raised by a
        /// click.
        /// </summary>
        public enum ToolbarButtonType
        {
            None,
            GridExpandAll,
            GridCollapseAll,
            GridReset,
            TemplateImportExport,
            ContextActionApplyTemplateToDevices,
            ContextActionSaveDevicesDescription,
            ContextActionCopyDevice,
            ContextActionCancel,
            EditDevicesDescription,
            TakeSnapshot,
            EditPageWhenDataAcquisitionRunning,
            ContextActionDeleteTemplate,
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
            AddRecord,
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
            ApplyControllerTemplate,
        }

        /// <summary>
        /// Rebuilt on every Page_Load; postback click events fire after Load in the page lifecycle,
        /// so the lookup in the click handler finds a map.
        /// </summary>
        private Dictionary<LinkButton, ToolbarButtonType> _typeButtonDictionary;

        /// <summary>
        /// Holds the types to show, each at most once; nothing is shown until
        /// updateButtonVisibility applies it.
        /// </summary>
        private List<ToolbarButtonType> _buttonTypeToMakeVisibleList = new List<ToolbarButtonType>();

        /// <summary>
        /// When true, every mapped button shows its caption only as a tooltip.
        /// </summary>
        public bool EnableTooltipDisableText { get; set; }

        /// <summary>
        /// Receives the clicked button's type; it is not raised for the two reload buttons or when
        /// no handler is attached.
        /// </summary>
        public event Action<ToolbarButtonType> ButtonClickEvent;

        /// <summary>
        /// Checks membership before each change, so repeats are harmless: two calls with true leave
        /// one entry, and a call with false removes it. On-screen visibility changes only when
        /// updateButtonVisibility runs afterwards.
        /// </summary>
        public void SetButtonVisibility(ToolbarButtonType buttonType, bool visible)
        {
            if (visible && !_buttonTypeToMakeVisibleList.Contains(buttonType))
                _buttonTypeToMakeVisibleList.Add(buttonType);

            if (!visible && _buttonTypeToMakeVisibleList.Contains(buttonType))
                _buttonTypeToMakeVisibleList.Remove(buttonType);
        }
        
        public void ilbButton_LinkButtonClick(object sender, EventArgs e)
        {
          
            // Compared by reference; these two buttons redirect to the current URL so the page
            // reloads with a fresh GET instead of raising an event.
            if (sender == ilbRestartAcquisition || sender == ilbEditPageWhenAcquisitionRunning)
            {
                Response.Redirect(Request.Url.ToString());
            }
            else
            {
                if (ButtonClickEvent != null)
                {
                    // The cast throws if this handler is wired to a control that is not this
                    // LinkButton type.
                    LinkButton senderToolbarButton = (LinkButton)sender;

                    // The indexer throws KeyNotFoundException for a button absent from the map.
                    ToolbarButtonType toolbarButtonType = _typeButtonDictionary[senderToolbarButton];

                    ButtonClickEvent(toolbarButtonType);
                }
            }
      
        }

        
        /// <summary>
        /// Read only for the tooltip flag, so it must be set before this control's Page_Load to
        /// take effect.
        /// </summary>
        public BaseDto Dto { set; get; }

        protected void Page_Load(object sender, EventArgs e)
        {
            // A null Dto, null UserStatus or null flag all collapse to false, giving text
            // captions.
            EnableTooltipDisableText = (Dto?.UserStatus?.WebToolbarEnableTooltipDisableText).GetValueOrDefault();

            // Must come before the two update calls, which both iterate the map.
            initializeButtonTypeDictionary();

            SetLabels();
            
            // The list is only added to here. Types the host showed before this load survive it.
            // To hide one of these nine, the host calls SetButtonVisibility(type, false) after
            // this load and then updateButtonVisibility.
            SetButtonVisibility(ToolbarButtonType.GridExpandAll, true);
            SetButtonVisibility(ToolbarButtonType.GridCollapseAll, true);
            SetButtonVisibility(ToolbarButtonType.GridReset, true);
            SetButtonVisibility(ToolbarButtonType.ContextActionApplyTemplateToDevices, true);
            SetButtonVisibility(ToolbarButtonType.ContextActionSaveDevicesDescription, true);
            SetButtonVisibility(ToolbarButtonType.ContextActionCopyDevice, true);
            SetButtonVisibility(ToolbarButtonType.ContextActionCancel, true);
            SetButtonVisibility(ToolbarButtonType.EditDevicesDescription, true);
            SetButtonVisibility(ToolbarButtonType.TakeSnapshot, true);
            
            // Applies the list to the buttons, then the display mode; the flag was set above, so
            // the order is fixed.
            updateButtonVisibility();
            updateTooltipLabelVisibility();
        }
        
        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            // Captions are assigned to every button on each load, whether it ends up visible or
            // not.
            ilbGridExpandAll.Caption                     = Translate(DictionaryConstants.EXPAND_ALL);
            ilbGridCollapseAll.Caption                   = Translate(DictionaryConstants.COLLAPSE_ALL);
            ilbGridReset.Caption                         = Translate(1111);
            ilbEditPageWhenAcquisitionRunning.Caption    = Translate(DictionaryConstants.EDIT);
            ilbTemplateImportExport.Caption              = Translate(DictionaryConstants.DEVICE_RESOURCES_TEMPLATE_IMPORT_EXPORT_TEMPLATES);
            ilbContextActionApplyTemplateToDevices.Caption = Translate(DictionaryConstants.DEVICE_RESOURCES_TEMPLATE_APPLY_TEMPLATE);
            ilbContextActionDeleteTemplate.Caption       = Translate(66);
            ilbContextActionSaveDevicesDescription.Caption = Translate(DictionaryConstants.DEVICE_RESOURCES_TEMPLATE_SAVE_DESCRIPTIONS);
            ilbContextActionCopyDevice.Caption           = Translate(DictionaryConstants.COPY);
            ilbContextActionCancel.Caption               = Translate(DictionaryConstants.CANCEL);
            ilbEditDevicesDescription.Caption            = Translate(DictionaryConstants.EDIT);
            ilbTakeSnapshot.Caption                      = Translate(DictionaryConstants.IMPORT_EXPORT);
            ilbPrint.Caption                             = Translate(DictionaryConstants.PRINT);
            ilbExport.Caption                            = Translate(DictionaryConstants.Export);
            ilbSelectAll.Caption                         = Translate(DictionaryConstants.SELECT_ALL);
            ilbUnselectAll.Caption                       = Translate(DictionaryConstants.UNSELECT_ALL);
            ilbCopyFromDefault.Caption                   = Translate(1169);
            ilbCopyFromDevice.Caption                    = Translate(1170);
            ilbRead.Caption                              = Translate(527);
            ilbWrite.Caption                             = Translate(528);
            ilbSaveData.Caption                          = Translate(948);
            ilbLoadData.Caption                          = Translate(947);
            ilbDataSheet.Caption                         = Translate(1003);
            ilbAdd.Caption                               = Translate(DictionaryConstants.ADD);
            ilbEdit.Caption                              = Translate(DictionaryConstants.EDIT);
            ilbDelete.Caption                            = Translate(DictionaryConstants.REMOVE);
            ilbSave.Caption                              = Translate(DictionaryConstants.SAVE);
            ilbCancel.Caption                            = Translate(DictionaryConstants.CANCEL);
            ilbEditPage.Caption                          = Translate(1313);
            ilbGridCancel.Caption                        = Translate(DictionaryConstants.CANCEL);
            ilbGridSave.Caption                          = Translate(DictionaryConstants.SAVE);
            ilbGridApplyTemplate.Caption                 = Translate(937);
            ilbGridManageTemplates.Caption               = Translate(1254);
            ilbDuplicate.Caption                         = Translate(1211);
            ilbProfile.Caption                           = Translate(DictionaryConstants.PROFILE);
            ilbApplySnapshot.Caption                     = Translate(DictionaryConstants.APPLY_SNAPSHOT);
            ilbFilterPreview.Caption                     = Translate(DictionaryConstants.PREVIEW);
            ilbApplyControllerTemplate.Caption           = Translate(DictionaryConstants.APPLY);
            ilbRestartAcquisition.Caption                = Translate(DictionaryConstants.START_RUN);

            // Confirmation message
            ilbDelete.Message                            = Translate(99);
        }

        /// <summary>
        /// Sets each mapped button visible exactly when its type is in the list. For example, a
        /// list holding only GridReset shows ilbGridReset and hides the other 37 mapped buttons.
        /// Buttons outside the map keep their visibility.
        /// </summary>
        public void updateButtonVisibility()
        {
            foreach (var kvp in _typeButtonDictionary)
            {
                if (_buttonTypeToMakeVisibleList.Contains(kvp.Value))
                {
                    kvp.Key.Visible = true;
                }
                else
                {
                    kvp.Key.Visible = false;
                }
            }
        }

        /// <summary>
        /// Creates a new dictionary on each call; each button appears once, because a repeated key
        /// would make the initializer throw ArgumentException.
        /// </summary>
        private void initializeButtonTypeDictionary()
        {
            _typeButtonDictionary = new Dictionary<LinkButton, ToolbarButtonType>
            {
                { ilbGridExpandAll,                 ToolbarButtonType.GridExpandAll },
                { ilbGridCollapseAll,               ToolbarButtonType.GridCollapseAll },
                { ilbGridReset,                     ToolbarButtonType.GridReset },
                { ilbTemplateImportExport,          ToolbarButtonType.TemplateImportExport },
                { ilbEditPageWhenAcquisitionRunning,ToolbarButtonType.EditPageWhenDataAcquisitionRunning },
                { ilbContextActionApplyTemplateToDevices,         ToolbarButtonType.ContextActionApplyTemplateToDevices },
                { ilbContextActionDeleteTemplate,   ToolbarButtonType.ContextActionDeleteTemplate },
                { ilbContextActionSaveDevicesDescription,         ToolbarButtonType.ContextActionSaveDevicesDescription },
                { ilbContextActionCopyDevice,                     ToolbarButtonType.ContextActionCopyDevice },
                { ilbContextActionCancel,           ToolbarButtonType.ContextActionCancel },
                { ilbTakeSnapshot,                  ToolbarButtonType.TakeSnapshot },
                { ilbEditDevicesDescription,        ToolbarButtonType.EditDevicesDescription },
                { ilbExport,                        ToolbarButtonType.Export },
                { ilbPrint,                         ToolbarButtonType.Print },
                { ilbSelectAll,                     ToolbarButtonType.SelectAll },
                { ilbUnselectAll,                   ToolbarButtonType.UnselectAll },
                { ilbCopyFromDefault,               ToolbarButtonType.CopyFromDefault },
                { ilbCopyFromDevice,                ToolbarButtonType.CopyFromDevice },
                { ilbRead,                          ToolbarButtonType.Read },
                { ilbWrite,                         ToolbarButtonType.Write },
                { ilbSaveData,                      ToolbarButtonType.Save },
                { ilbLoadData,                      ToolbarButtonType.Load },
                { ilbDataSheet,                     ToolbarButtonType.DataSheet },
                { ilbAdd,                           ToolbarButtonType.AddRecord },
                { ilbDelete,                        ToolbarButtonType.DeleteRecord },
                { ilbEdit,                          ToolbarButtonType.EditRecord },
                { ilbSave,                          ToolbarButtonType.SavePage },
                { ilbCancel,                        ToolbarButtonType.CancelPage },
                { ilbGridCancel,                    ToolbarButtonType.GridCancel },
                { ilbGridSave,                      ToolbarButtonType.GridSave },
                { ilbGridApplyTemplate,             ToolbarButtonType.GridApplyTemplate },
                { ilbGridManageTemplates,           ToolbarButtonType.GridManageTemplates },
                { ilbDuplicate,                     ToolbarButtonType.Duplicate },
                { ilbProfile,                       ToolbarButtonType.Profile },
                { ilbApplySnapshot,                 ToolbarButtonType.ApplySnapshot },
                { ilbFilterPreview,                 ToolbarButtonType.FilterPreview },
                { ilbRestartAcquisition,            ToolbarButtonType.RestartAcquisition },
                { ilbApplyControllerTemplate,       ToolbarButtonType.ApplyControllerTemplate }
            };
        }

        private void updateTooltipLabelVisibility()
        {
            // Returns early if the map has not been built yet, leaving display modes unchanged.
            if (_typeButtonDictionary == null)
                return;

            foreach (LinkButton linkButton in _typeButtonDictionary.Keys)
            {
                // Applied to every mapped button, hidden ones included, so a later visibility
                // change keeps the chosen display mode.
                linkButton.Display = EnableTooltipDisableText ? LinkButton.CaptionDisplay.TooltipOnly : LinkButton.CaptionDisplay.Text;
            }
        }
    }
}
