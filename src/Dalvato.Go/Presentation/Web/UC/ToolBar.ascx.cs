using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.Dto.Business.Network;
using Dalvato.Go.Backend.Shared.Dto.BusinessObjects.Ids;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants;
using Dalvato.Go.Framework.Common;
using Dalvato.Go.Framework.Common.Interfaces;
using Dalvato.Go.Presentation.Web.Computer;
using Dalvato.Go.Trace;
using ListItem = System.Web.UI.WebControls.ListItem;

namespace Dalvato.Go.Presentation.Web.UC
{
    /// <summary>
    /// The toolbar
    /// </summary>
    public class ToolBar : WebUserControl
    {
        private const short TEXT_NEXT = 204;
        private const short TEXT_EXPORT_IMAGE = 30118;
        private const short TEXT_PRINT_IMAGE = 30119;
        private const short TEXT_CONFIGURATION = 524;
        private const short TEXT_EXECUTE_COMMAND = 305;
        private const short TEXT_COPY_DEFAULT_PARAMETERS = 1169;
        private const short TEXT_COPY_CONTROLLER_PARAMETERS = 1170;
        private const short TEXT_READ = 527;
        private const short TEXT_WRITE = 528;
        private const short TEXT_SAVE = 948;
        private const short TEXT_LOAD = 947;
        private const short TEXT_DATA_SHEET = 1003;
        private const short TEXT_PAGE_EDIT = 1313;
        private const short TEXT_RESET = 1111;
        private const short TEXT_APPLY_TEMPLATE = 937;
        private const short TEXT_TEMPLATE_MANAGER = 1254;
        private const short TEXT_VIEW_DESIGNER_CAPTION = 1241;
        private const short TEXT_MAXIMIZE = 592;
        private const short TEXT_EDIT_OBJECT_FIT = 1265;
        private const short TEXT_DELETE = 99;

        private Dictionary<ToolbarButtonType, LinkButton> _typeButtonMap;

        private bool _isFilling;

        protected LinkButton ilbFirst;
        protected LinkButton ilbBack;
        public DropDownList ddlSelectedDevice;
        protected LinkButton ilbExport;
        protected LinkButton ilbChartExportData;
        protected LinkButton ilbChartExportImage;
        protected LinkButton ilbChartPrintImage;
        protected LinkButton ilbChartCfg;
        protected LinkButton ilbGridManageInterfaces;
        protected LinkButton ilbGridSelectForScanAllAddresses;
        protected LinkButton ilbGridSelectForScanAllDevicesFromCurrentSite;
        protected LinkButton ilbGridSelectForScanAllDevicesThatRequireScan;
        protected LinkButton ilbGridUnselectForScanAllAddresses;
        protected LinkButton ilbSelectAll;
        protected LinkButton ilbUnselectAll;
        protected LinkButton ilbCopyFromDefault;
        protected LinkButton ilbCopyFromDevice;
        protected LinkButton ilbRead;
        protected LinkButton ilbWrite;
        protected LinkButton ilbWriteMulti;
        protected LinkButton ilbViewLastReport;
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
        protected LinkButton ilbGridExpandAll;
        protected LinkButton ilbGridCollapseAll;
        protected LinkButton ilbGridSave;
        protected LinkButton ilbGridCancel;
        protected LinkButton ilbGridReset;
        protected LinkButton ilbGridApplyTemplate;
        protected LinkButton ilbGridManageTemplates;
        protected LinkButton ilbExecuteCommand;
        protected LinkButton ilbFilterCommands;
        protected LinkButton ilbUnfilterCommands;
        protected LinkButton ilbPrint;
        protected LinkButton ilbConfirmAlarms;
        protected LinkButton ilbRvdMaximize;
        protected LinkButton ilbRvdMinimize;
        protected LinkButton ilbLayoutMaximize;
        protected LinkButton ilbLayoutMinimize;
        protected LinkButton ilbLayoutFitObject;
        protected LinkButton ilbLayoutDuplicate;
        protected LinkButton ilbLayoutDelete;
        protected LinkButton ilbLayoutSave;
        protected LinkButton ilbLayoutCancel;
        protected LinkButton ilbLayoutRebuild;
        protected LinkButton ilbLayoutReloadParameters;
        protected LinkButton ilbRestoreDatabase;
        protected LinkButton ilbProfile;
        protected LinkButton ilbTakeSnapshot;
        protected LinkButton ilbApplySnapshot;
        protected LinkButton ilbFilterPreview;
        protected LinkButton ilbApplyControllerTemplate;
        protected LinkButton ilbChartShowHideLegend;
        protected LinkButton ilbChartShowHideStat;
        protected LinkButton ilbChartPrintImagePortrait;
        protected LinkButton ilbChartPrintImageLandscape;
        protected LinkButton ilbEditPageWhenAcquisitionRunning;
        protected LinkButton ilbRestartAcquisition;
        protected LinkButton ilbRestartService;
        protected LinkButton ilbClose;
        protected LinkButton ilbNext;
        protected LinkButton ilbLast;

        public bool ApplyControllerTemplateVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [apply snapshot visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [apply snapshot visible]; otherwise, <c>false</c>.
        /// </value>
        public bool ApplySnapshotVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [back visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [back visible]; otherwise, <c>false</c>.
        /// </value>
        public bool BackVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [chart commands visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [chart commands visible]; otherwise, <c>false</c>.
        /// </value>
        public bool ChartCommandsVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [confirm alarms visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [confirm alarms visible]; otherwise, <c>false</c>.
        /// </value>
        public bool ConfirmAlarmsVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [data sheet visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [data sheet visible]; otherwise, <c>false</c>.
        /// </value>
        public bool DataSheetVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [device list visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [device list visible]; otherwise, <c>false</c>.
        /// </value>
        public bool DeviceListVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [duplicate visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [duplicate visible]; otherwise, <c>false</c>.
        /// </value>
        public bool DuplicateVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether disable text and enable tooltip
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enable tooltip disable text]; otherwise, <c>false</c>.
        /// </value>
        public bool EnableTooltipDisableText { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [execute commands visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [execute commands visible]; otherwise, <c>false</c>.
        /// </value>
        public bool ExecuteCommandsVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [filter commands visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [filter commands visible]; otherwise, <c>false</c>.
        /// </value>
        public bool FilterCommandsVisible { get; set; }

        public bool UnfilterCommandsVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [export visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [export visible]; otherwise, <c>false</c>.
        /// </value>
        public bool ExportVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [filter preview visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [filter preview visible]; otherwise, <c>false</c>.
        /// </value>
        public bool FilterPreviewVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [first visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [first visible]; otherwise, <c>false</c>.
        /// </value>
        public bool FirstVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [grid editing visible].
        /// </summary>
        public bool GridEditingVisible { private get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [grid editing force hide grid cancel button].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [grid editing force hide grid cancel button]; otherwise, <c>false</c>.
        /// </value>
        public bool GridEditingForceHideGridCancelButton { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [grid button visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [grid button visible]; otherwise, <c>false</c>.
        /// </value>
        public bool GridExplorationVisible { private get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [grid reset visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [grid reset visible]; otherwise, <c>false</c>.
        /// </value>
        public bool GridFilterVisible { private get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [grid manage interfaces visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [grid manage interfaces visible]; otherwise, <c>false</c>.
        /// </value>
        public bool GridManageInterfacesVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [grid selector visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [grid selector visible]; otherwise, <c>false</c>.
        /// </value>
        public bool GridSelectForScanAllAddressesVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [grid selector visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [grid selector visible]; otherwise, <c>false</c>.
        /// </value>
        public bool GridUnselectForScanAllAddressesVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [grid selector visible from current site].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [grid selector visible from current site]; otherwise, <c>false</c>.
        /// </value>
        public bool GridSelectForScanAllDevicesFromCurrentSiteVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [grid selector visible that require scanning].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [grid selector visible that require scanning]; otherwise, <c>false</c>.
        /// </value>
        public bool GridSelectForScanAllDevicesThatRequireScanVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [grid templates visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [grid templates visible]; otherwise, <c>false</c>.
        /// </value>
        public bool GridTemplatesVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [last visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [last visible]; otherwise, <c>false</c>.
        /// </value>
        public bool LastVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [layout list visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [layout list visible]; otherwise, <c>false</c>.
        /// </value>
        public bool LayoutListVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [layout visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [layout visible]; otherwise, <c>false</c>.
        /// </value>
        public bool LayoutVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [next visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [next visible]; otherwise, <c>false</c>.
        /// </value>
        public bool NextVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [page edit commands visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [page edit commands visible]; otherwise, <c>false</c>.
        /// </value>
        public bool PageEditCommandsVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [parameters commands visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [parameters commands visible]; otherwise, <c>false</c>.
        /// </value>
        public bool ParametersCommandsVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [multi parameters commands visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [multi parameters commands visible]; otherwise, <c>false</c>.
        /// </value>
        public bool ParametersCommandsMultiVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [view button visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [view button visible]; otherwise, <c>false</c>.
        /// </value>
        public bool ViewLastReportVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [print visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [print visible]; otherwise, <c>false</c>.
        /// </value>
        public bool PrintVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [profile visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [profile visible]; otherwise, <c>false</c>.
        /// </value>
        public bool ProfileVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [record edit commands visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [record edit commands visible]; otherwise, <c>false</c>.
        /// </value>
        public bool RecordEditCommandsVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [restore visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [restore visible]; otherwise, <c>false</c>.
        /// </value>
        public bool RestoreVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [save alarm note].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [save alarm note]; otherwise, <c>false</c>.
        /// </value>
        public bool SaveAlarmNote { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [selection commands visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [selection commands visible]; otherwise, <c>false</c>.
        /// </value>
        public bool SelectionCommandsVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [take snapshot visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [take snapshot visible]; otherwise, <c>false</c>.
        /// </value>
        public bool TakeSnapshotVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [edit layout when acquisition running visible].
        /// </summary>
        /// <value>
        /// <c>true</c> if [edit layout when acquisition running visible]; otherwise, <c>false</c>.
        /// </value>
        public bool EditPageWhenAcquisitionRunningVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [restart acquisition visible].
        /// </summary>
        /// <value>
        /// <c>true</c> if [restart acquisition visible]; otherwise, <c>false</c>.
        /// </value>
        public bool RestartAcquisitionVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [restart service visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [restart service visible]; otherwise, <c>false</c>.
        /// </value>
        public bool RestartServiceVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [close popup visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [close popup visible]; otherwise, <c>false</c>
        /// </value>
        public bool ClosePopupVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [rvd visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [rvd visible]; otherwise, <c>false</c>
        /// </value>
        public bool RvdVisible { get; set; }

        /// <summary>
        /// Adds the section. If sectionTitle is null or empty no title is shown
        /// </summary>
        /// <param name="sectionTitle">The section title.</param>
        /// <param name="list">The list.</param>
        public void DeviceListAddSection(string sectionTitle, IEnumerable<CompactDeviceDto> list)
        {
            // _isFilling is raised for the duration of the insert so the selection handler stays
            // silent while items are added. It is reset only on normal exit: if an exception
            // escapes, the flag stays true and later selections are not reported.
            _isFilling = true;
            // A null or empty title adds no header row. A non-empty title becomes a disabled item,
            // which the browser will not let the user pick.
            if (!string.IsNullOrEmpty(sectionTitle))
            {
                var item = new ListItem(sectionTitle)
                {
                    Attributes = { ["disabled"] = "disabled" }
                };
                ddlSelectedDevice.Items.Add(item);
            }
            if (list != null)
            {
                // Each device becomes an item whose text is its Name and whose value is its
                // coordinates string. SelectDevice and DeviceSelected both work on that string. A
                // null list adds nothing, but a null element or null Coordinates throws here.
                var items = list.Select(d => new ListItem(d.Name, d.Coordinates.DeviceCoordinatesString)).ToArray();
                ddlSelectedDevice.Items.AddRange(items);
            }
            _isFilling = false;
        }

        /// <summary>
        /// Adds the disabled item.
        /// </summary>
        /// <param name="disabled">The disabled.</param>
        /// <param name="suffix">The suffix.</param>
        public void DeviceListAddDisabled(CompactDeviceDto disabled, string suffix)
        {
            // The same _isFilling guard as DeviceListAddSection applies while the single item is
            // added.
            _isFilling = true;

            // The suffix is appended to the visible name only. The value here comes from
            // Coordinates.ToString(), not DeviceCoordinatesString. SelectDevice matches on the
            // latter, so it finds this item only if the two strings agree.
            var item = new ListItem(disabled.Name + suffix, disabled.Coordinates.ToString())
            {
                Attributes = { ["disabled"] = "disabled" }
            };

            ddlSelectedDevice.Items.Add(item);

            _isFilling = false;
        }

        public void DeviceListClear()
        {
            // Clearing the items can change the selection, so the guard keeps that change from
            // reaching DeviceSelected.
            _isFilling = true;
            ddlSelectedDevice.Items.Clear();
            _isFilling = false;
        }

        /// <summary>
        /// Replaces the whole list with the given devices and no section header. A null list leaves
        /// the control empty.
        /// </summary>
        public void DeviceListFill(IEnumerable<CompactDeviceDto> list)
        {
            DeviceListClear();
            DeviceListAddSection(null, list);
        }

        /// <summary>
        /// A null argument leaves the current selection untouched. A value that matches no item
        /// makes DropDownList throw when the selection is applied.
        /// </summary>
        public void SelectDevice(DeviceCoordinatesDto deviceCoordinates)
        {
            if (deviceCoordinates == null)
            {
                return;
            }
            // Setting SelectedValue here does not raise DeviceSelected. That event comes only from
            // the postback handler.
            ddlSelectedDevice.SelectedValue = deviceCoordinates.DeviceCoordinatesString;
        }

        /// <summary>
        /// Toolbar button handler
        /// </summary>
        public event ButtonClickEventHandler ButtonClick;

        /// <summary>
        /// Warns that another device has been selected from the device list
        /// </summary>
        public event EventHandler<EventArgs<string>> DeviceSelected;

        /// <summary>
        /// Handles the Load event of the ToolBar control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Every load resets this flag to false before the tooltip pass. Any value a page sets
            // before Load is therefore overwritten, and captions show as text unless it is set
            // again after this handler runs.
            EnableTooltipDisableText = false;
            // Visibility, captions, the type map and the caption display mode are applied in this
            // order. UpdateTooltipLabelVisibility returns early while _typeButtonMap is null, so
            // SetMaps must run before it.
            SetButtonVisibility();
            SetLabels();
            SetMaps();
            UpdateTooltipLabelVisibility();
        }

        /// <summary>
        /// Left empty so that the base class sets no images on this control.
        /// </summary>
        protected override void SetImages() { }

        /// <summary>
        /// Chooses between text and tooltip captions for every mapped button. Back and Next are
        /// always switched to tooltip afterwards, whatever the flag says.
        /// </summary>
        private void UpdateTooltipLabelVisibility()
        {
            if (_typeButtonMap == null)
            {
                return;
            }

            foreach (var button in _typeButtonMap.Values)
            {
                button.Display = EnableTooltipDisableText ? LinkButton.CaptionDisplay.Tooltip : LinkButton.CaptionDisplay.Text ;
            }
            // These two assignments come after the loop so that they override the display mode the
            // loop gave Back and Next.
            ilbBack.Display = LinkButton.CaptionDisplay.Tooltip;
            ilbNext.Display = LinkButton.CaptionDisplay.Tooltip;
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the deviceList control.
        /// </summary>
        public void deviceList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // _isFilling is true while the list is being built or cleared. Any
            // SelectedIndexChanged raised during that work is dropped, so subscribers only hear
            // about real user choices.
            if (_isFilling || DeviceSelected == null)
            {
                return;
            }
            var deviceChanged = ddlSelectedDevice.SelectedValue;
            // An empty selected value, such as a section title, is reported as a null device
            // rather than an empty string.
            if (string.IsNullOrEmpty(deviceChanged))
            {
                DeviceSelected(this, new EventArgs<string>(null));
                return;
            }
            DeviceSelected(this, new EventArgs<string>(deviceChanged));
        }

        /// <summary>
        /// Handles the LinkButtonClick event of the button controls.
        /// </summary>
        public void ilbButton_LinkButtonClick(object sender, EventArgs e)
        {
            // Both the restart-acquisition button and the edit-while-acquisition-running button go
            // down this branch. Neither raises ButtonClick. The first posts a start command and the
            // second a stop command to the "tools/start-stop/data-acquisition" endpoint, then the
            // page is reloaded.
            if (sender == ilbRestartAcquisition || sender == ilbEditPageWhenAcquisitionRunning)
            {
                // IsStartCommand is true for the restart button only, and AcquisitionRestartMinutes
                // is null: no timed restart value is sent.
                var dto = new ToolsStartStopCommandDto
                {
                    IsStartCommand = sender == ilbRestartAcquisition,
                    AcquisitionRestartMinutes = null
                };

                // The cast assumes the hosting page derives from BaseWebPage. On any other page it
                // throws InvalidCastException.
                BaseWebPage page = (BaseWebPage)Page;
                var result = page.Post<ToolsStartStopCommandDto, Backend.Shared.Dto.BaseDto>(dto, "tools", "start-stop", "data-acquisition");

                var response = result.Data;

                // If the backend reports an error, its message is wrapped in an Exception and
                // handed to the error page redirect.
                if (response.IsError)
                {
                    page.WebHelper.RedirectToErrorPage(new Exception(response.Message));
                }
                // Redirecting to the current URL reloads the page with a fresh GET. The toolbar
                // and page are then rebuilt against the new acquisition state.
                Response.Redirect(Request.Url.ToString());
            }
            else
            {
                // With no ButtonClick subscriber, clicks on mapped buttons are ignored. This check
                // also keeps the map lookup below from running when nobody listens.
                if (ButtonClick == null)
                {
                    return;
                }
                var button = (LinkButton)sender;
                // The button is found by its ID rather than by reference. If no mapped button has
                // that ID, FirstOrDefault yields the default ToolbarButtonType value, and that
                // value is still raised to ButtonClick.
                var key = _typeButtonMap.Where(x => x.Value.ID == button.ID).Select(x => x.Key).FirstOrDefault();
                ButtonClick(this, new ToolbarEventArgs(key));
            }
        }

        /// <summary>
        /// Handles the Click event of the ilbRestartService control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void ilbRestartService_Click(object sender, EventArgs e)
        {
            Log("User clicked on ilbRestartService to restart Service from Toolbar.", TraceLevel.Info);
            // Sends the user to the reboot page with the immediate-reboot parameter set to 1,
            // after logging the request at Info level.
            Response.Redirect("/Computer/ComputerReboot.aspx?" + ComputerReboot.URL_PARAM_REBOOT_IMMEDIATELY + "=1");
        }


        /// <summary>
        /// Gets the button based on the specified button type. This can be used by a WebPage for example to display interfaces of preset buttons
        /// </summary>
        public LinkButton GetButton(ToolbarButtonType buttonType)
        {
            // The map is built in Page_Load. Calling this earlier dereferences a null dictionary.
            // Button types missing from the map return null.
            if (_typeButtonMap.ContainsKey(buttonType))
            {
                return _typeButtonMap[buttonType];
            }
            return null;
        }

        /// <summary>
        /// Links each ToolbarButtonType to its control. ilbButton_LinkButtonClick uses it to turn a
        /// clicked control into the type it reports, and GetButton uses it in reverse. A control
        /// left out of the map cannot be reported by type, and its caption display mode is not
        /// updated.
        /// </summary>
        private void SetMaps()
        {
            // A new dictionary is built on each load. The control fields it refers to are created
            // again on every request.
            _typeButtonMap = new Dictionary<ToolbarButtonType, LinkButton>
            {
                {ToolbarButtonType.Back, ilbBack},
                {ToolbarButtonType.Next, ilbNext},
                {ToolbarButtonType.ChartCfg, ilbChartCfg},
                {ToolbarButtonType.ChartExport, ilbChartExportData},
                {ToolbarButtonType.ChartPrint, ilbChartPrintImage},
                {ToolbarButtonType.Export, ilbExport},
                {ToolbarButtonType.Print, ilbPrint},
                {ToolbarButtonType.ExecuteCommand, ilbExecuteCommand},
                {ToolbarButtonType.FilterCommands, ilbFilterCommands},
                {ToolbarButtonType.UnfilterCommands, ilbUnfilterCommands},
                {ToolbarButtonType.SelectAll, ilbSelectAll},
                {ToolbarButtonType.UnselectAll, ilbUnselectAll},
                {ToolbarButtonType.CopyFromDefault, ilbCopyFromDefault},
                {ToolbarButtonType.CopyFromDevice, ilbCopyFromDevice},
                {ToolbarButtonType.Read, ilbRead},
                {ToolbarButtonType.Write, ilbWrite},
                {ToolbarButtonType.WriteMulti, ilbWriteMulti},
                {ToolbarButtonType.ViewLastReport, ilbViewLastReport},
                {ToolbarButtonType.Save, ilbSaveData},
                {ToolbarButtonType.Load, ilbLoadData},
                {ToolbarButtonType.DataSheet, ilbDataSheet},
                {ToolbarButtonType.AddRecord, ilbAdd},
                {ToolbarButtonType.DeleteRecord, ilbDelete},
                {ToolbarButtonType.EditRecord, ilbEdit},
                {ToolbarButtonType.SavePage, ilbSave},
                {ToolbarButtonType.CancelPage, ilbCancel},
                {ToolbarButtonType.GridExpandAll, ilbGridExpandAll},
                {ToolbarButtonType.GridCollapseAll, ilbGridCollapseAll},
                {ToolbarButtonType.GridCancel, ilbGridCancel},
                {ToolbarButtonType.GridSave, ilbGridSave},
                {ToolbarButtonType.GridReset, ilbGridReset},
                {ToolbarButtonType.GridManageInterfaces, ilbGridManageInterfaces},
                {ToolbarButtonType.GridSelectForScanAllAddresses, ilbGridSelectForScanAllAddresses},
                {ToolbarButtonType.GridUnselectForScanAllAddresses, ilbGridUnselectForScanAllAddresses},
                {ToolbarButtonType.GridSelectForScanAllDevicesFromCurrentSite, ilbGridSelectForScanAllDevicesFromCurrentSite},
                {ToolbarButtonType.GridSelectForScanAllDevicesThatRequireScan, ilbGridSelectForScanAllDevicesThatRequireScan},
                {ToolbarButtonType.GridApplyTemplate, ilbGridApplyTemplate},
                {ToolbarButtonType.GridManageTemplates, ilbGridManageTemplates},
                {ToolbarButtonType.RvdMaximize, ilbRvdMaximize},
                {ToolbarButtonType.RvdMinimize, ilbRvdMinimize},
                {ToolbarButtonType.ConfirmAlarms, ilbConfirmAlarms},
                {ToolbarButtonType.Duplicate, ilbDuplicate},
                {ToolbarButtonType.OpenLayoutDesigner, ilbOpenLayoutDesigner},
                {ToolbarButtonType.RestoreDatabase, ilbRestoreDatabase},
                {ToolbarButtonType.Profile, ilbProfile},
                {ToolbarButtonType.TakeSnapshot, ilbTakeSnapshot},
                {ToolbarButtonType.ApplySnapshot, ilbApplySnapshot},
                {ToolbarButtonType.FilterPreview, ilbFilterPreview},
                {ToolbarButtonType.First, ilbFirst},
                {ToolbarButtonType.Last, ilbLast},
                {ToolbarButtonType.ApplyControllerTemplate, ilbApplyControllerTemplate},
                {ToolbarButtonType.LayoutRebuild, ilbLayoutRebuild},
                {ToolbarButtonType.LayoutReloadParameters, ilbLayoutReloadParameters},
                {ToolbarButtonType.ChartShowHideLegend, ilbChartShowHideLegend},
                {ToolbarButtonType.ChartShowHideStat, ilbChartShowHideStat},
                {ToolbarButtonType.ChartPrintLandscape, ilbChartPrintImageLandscape},
                {ToolbarButtonType.ChartPrintPortrait,  ilbChartPrintImagePortrait},
                {ToolbarButtonType.EditPageWhenDataAcquisitionRunning, ilbEditPageWhenAcquisitionRunning},
                {ToolbarButtonType.RestartAcquisition, ilbRestartAcquisition},
                {ToolbarButtonType.RestartService, ilbRestartService},
                {ToolbarButtonType.Close, ilbClose}
            };
        }

        /// <summary>
        /// Sets the button visibility.
        /// </summary>
        public void SetButtonVisibility()
        {
            ilbNext.Visible = NextVisible;
            ddlSelectedDevice.Visible = DeviceListVisible;
            ilbBack.Visible = BackVisible;
            ilbPrint.Visible = PrintVisible;
            ilbExport.Visible = ExportVisible;
            ilbChartExportData.Visible = ChartCommandsVisible;
            ilbChartPrintImagePortrait.Visible = ChartCommandsVisible;
            ilbChartPrintImageLandscape.Visible = ChartCommandsVisible;
            ilbChartShowHideLegend.Visible = ChartCommandsVisible;
            ilbChartShowHideStat.Visible = ChartCommandsVisible;
            ilbExecuteCommand.Visible = ExecuteCommandsVisible;
            ilbFilterCommands.Visible = FilterCommandsVisible;
            ilbUnfilterCommands.Visible = UnfilterCommandsVisible;
            // The two selection buttons share a single flag.
            ilbSelectAll.Visible = ilbUnselectAll.Visible = SelectionCommandsVisible;
            // ParametersCommandsVisible also drives Read, Write, Save data and Load data.
            // WriteMulti has its own flag.
            ilbCopyFromDefault.Visible = ilbCopyFromDevice.Visible = ParametersCommandsVisible;
            ilbGridManageInterfaces.Visible = GridManageInterfacesVisible;
            ilbGridSelectForScanAllAddresses.Visible = GridSelectForScanAllAddressesVisible;
            ilbGridUnselectForScanAllAddresses.Visible = GridUnselectForScanAllAddressesVisible;
            ilbGridSelectForScanAllDevicesFromCurrentSite.Visible = GridSelectForScanAllDevicesFromCurrentSiteVisible;
            ilbGridSelectForScanAllDevicesThatRequireScan.Visible = GridSelectForScanAllDevicesThatRequireScanVisible;
            ilbRead.Visible = ilbWrite.Visible = ilbSaveData.Visible = ilbLoadData.Visible = ParametersCommandsVisible;
            ilbWriteMulti.Visible = ParametersCommandsMultiVisible;
            ilbViewLastReport.Visible = ViewLastReportVisible;
            ilbDataSheet.Visible = DataSheetVisible;
            ilbAdd.Visible = ilbDelete.Visible = RecordEditCommandsVisible;
            // When SaveAlarmNote is true, only Save is made visible. Cancel and Edit keep whatever
            // visibility they already had, and PageEditCommandsVisible is ignored.
            if (SaveAlarmNote)
            {
                ilbSave.Visible = SaveAlarmNote;
            }
            else
            {
                // Save, Cancel and Edit are shown or hidden together when no alarm note is being
                // saved.
                ilbSave.Visible = ilbCancel.Visible = ilbEdit.Visible = PageEditCommandsVisible;
            }
            ilbGridCollapseAll.Visible = ilbGridExpandAll.Visible = GridExplorationVisible;
            // Save and Cancel follow GridEditingVisible. The force-hide flag below can then hide
            // Cancel alone, so it must be checked after this line.
            ilbGridSave.Visible = ilbGridCancel.Visible = GridEditingVisible;
            if (GridEditingForceHideGridCancelButton)
                ilbGridCancel.Visible = false;
            ilbGridReset.Visible = GridFilterVisible;
            ilbConfirmAlarms.Visible = ConfirmAlarmsVisible;
            ilbRvdMaximize.Visible = ilbRvdMinimize.Visible = RvdVisible;
            ilbDuplicate.Visible = DuplicateVisible;
            // The rebuild button follows LayoutListVisible. Reloading parameters follows
            // LayoutVisible.
            ilbLayoutRebuild.Visible = LayoutListVisible;
            ilbLayoutReloadParameters.Visible = LayoutVisible;
            ilbRestoreDatabase.Visible = RestoreVisible;
            ilbProfile.Visible = ProfileVisible;
            ilbTakeSnapshot.Visible = TakeSnapshotVisible;
            ilbApplySnapshot.Visible = ApplySnapshotVisible;
            ilbFilterPreview.Visible = FilterPreviewVisible;
            ilbFirst.Visible = FirstVisible;
            ilbLast.Visible = LastVisible;
            ilbApplyControllerTemplate.Visible = ApplyControllerTemplateVisible;
            ilbEditPageWhenAcquisitionRunning.Visible = EditPageWhenAcquisitionRunningVisible;
            // The restart-acquisition button is set hidden here whatever RestartAcquisitionVisible
            // holds.
            ilbRestartAcquisition.Visible = false;
            ilbRestartService.Visible = RestartServiceVisible;
            ilbClose.Visible = ClosePopupVisible;
        }

        /// <summary>
        /// Sets the labels.
        /// </summary>
        protected override void SetLabels()
        {
            ilbBack.Caption = Translate(DictionaryConstants.BACK);
            // This is the only caption translated with a second argument, 0.
            ilbNext.Caption = Translate(TEXT_NEXT, 0);
            ilbPrint.Caption = Translate(DictionaryConstants.PRINT);
            ilbExport.Caption = Translate(DictionaryConstants.Export);
            ilbChartExportData.Caption = Translate(DictionaryConstants.EXPORT_DATA);
            ilbChartExportImage.Caption = Translate(TEXT_EXPORT_IMAGE);
            ilbChartPrintImage.Caption = Translate(TEXT_PRINT_IMAGE);
            ilbChartCfg.Caption = Translate(TEXT_CONFIGURATION);
            ilbSelectAll.Caption = Translate(DictionaryConstants.SELECT_ALL);
            ilbUnselectAll.Caption = Translate(DictionaryConstants.UNSELECT_ALL);
            ilbExecuteCommand.Caption = Translate(TEXT_EXECUTE_COMMAND);
            ilbFilterCommands.Caption = Translate(DictionaryConstants.APPLY_COMMANDS_FILTER);
            ilbUnfilterCommands.Caption = Translate(DictionaryConstants.REMOVE_COMMANDS_FILTER);
            ilbCopyFromDefault.Caption = Translate(TEXT_COPY_DEFAULT_PARAMETERS);
            ilbCopyFromDevice.Caption = Translate(TEXT_COPY_CONTROLLER_PARAMETERS);
            ilbRead.Caption = Translate(TEXT_READ);
            ilbWrite.Caption = Translate(TEXT_WRITE);
            ilbWriteMulti.Caption = Translate(DictionaryConstants.WRITE_MULTI);
            ilbViewLastReport.Caption = Translate(DictionaryConstants.VIEW_LAST_REPORT);
            ilbSaveData.Caption = Translate(TEXT_SAVE);
            ilbLoadData.Caption = Translate(TEXT_LOAD);
            ilbDataSheet.Caption = Translate(TEXT_DATA_SHEET);
            ilbAdd.Caption = Translate(DictionaryConstants.ADD);
            ilbEdit.Caption = Translate(DictionaryConstants.EDIT);
            ilbDelete.Caption = Translate(DictionaryConstants.REMOVE);
            ilbSave.Caption = Translate(DictionaryConstants.SAVE);
            ilbCancel.Caption = Translate(DictionaryConstants.CANCEL);
            ilbEditPage.Caption = Translate(TEXT_PAGE_EDIT);
            ilbGridExpandAll.Caption = Translate(DictionaryConstants.EXPAND_ALL);
            ilbGridCollapseAll.Caption = Translate(DictionaryConstants.COLLAPSE_ALL);
            ilbGridCancel.Caption = Translate(DictionaryConstants.CANCEL);
            ilbGridSave.Caption = Translate(DictionaryConstants.SAVE);
            ilbGridReset.Caption = Translate(TEXT_RESET);
            ilbGridManageInterfaces.Caption = Translate(DictionaryConstants.MANAGE_INTERFACES);
            ilbGridSelectForScanAllAddresses.Caption = Translate(DictionaryConstants.SELECT_ALL);
            ilbGridUnselectForScanAllAddresses.Caption = Translate(DictionaryConstants.UNSELECT_ALL);
            ilbGridSelectForScanAllDevicesFromCurrentSite.Caption = Translate(DictionaryConstants.SelectAddressesOfCurrentSiteDevices);
            ilbGridSelectForScanAllDevicesThatRequireScan.Caption = Translate(DictionaryConstants.SelectAddressesOfInvalidDevices);
            ilbGridApplyTemplate.Caption = Translate(TEXT_APPLY_TEMPLATE);
            ilbGridManageTemplates.Caption = Translate(TEXT_TEMPLATE_MANAGER);
            ilbDuplicate.Caption = Translate(DictionaryConstants.DUPLICATE);
            ilbOpenLayoutDesigner.Caption = Translate(TEXT_VIEW_DESIGNER_CAPTION);
            ilbConfirmAlarms.Caption = Translate(DictionaryConstants.CONFIRM);
            ilbRvdMaximize.Caption = Translate(TEXT_MAXIMIZE);
            ilbRvdMinimize.Caption = Translate(DictionaryConstants.RESTORE);
            ilbLayoutMaximize.Caption = Translate(TEXT_MAXIMIZE);
            ilbLayoutMinimize.Caption = Translate(DictionaryConstants.RESTORE);
            ilbLayoutDuplicate.Caption = Translate(DictionaryConstants.DUPLICATE);
            ilbLayoutDelete.Caption = Translate(DictionaryConstants.REMOVE);
            ilbLayoutSave.Caption = Translate(DictionaryConstants.SAVE);
            ilbLayoutCancel.Caption = Translate(DictionaryConstants.BACK);
            ilbLayoutFitObject.Caption = Translate(TEXT_EDIT_OBJECT_FIT);
            ilbLayoutRebuild.Caption = Translate(DictionaryConstants.REBUILD_ALL);
            ilbLayoutReloadParameters.Caption = Translate(DictionaryConstants.READ_PARAMETERS);
            ilbRestoreDatabase.Caption = Translate(DictionaryConstants.RESTORE);
            ilbProfile.Caption = Translate(DictionaryConstants.PROFILE);
            ilbTakeSnapshot.Caption = Translate(DictionaryConstants.TAKE_SNAPSHOT);
            ilbApplySnapshot.Caption = Translate(DictionaryConstants.APPLY_SNAPSHOT);
            ilbFilterPreview.Caption = Translate(DictionaryConstants.PREVIEW);
            ilbApplyControllerTemplate.Caption = Translate(DictionaryConstants.APPLY);
            ilbChartShowHideLegend.Caption = Translate(DictionaryConstants.SHOW_HIDE_LEGEND);
            ilbChartPrintImageLandscape.Caption = Translate(DictionaryConstants.LANDSCAPE_PRINT);
            ilbChartPrintImagePortrait.Caption = Translate(DictionaryConstants.PORTRAIT_PRINT);
            ilbChartShowHideStat.Caption = Translate(DictionaryConstants.SHOW_HIDE_STAT);
            ilbEditPageWhenAcquisitionRunning.Caption = Translate(DictionaryConstants.EDIT);
            ilbRestartAcquisition.Caption = Translate(DictionaryConstants.START_RUN);
            ilbRestartService.Caption = Translate(DictionaryConstants.REBOOT);
            ilbClose.Caption = Translate(DictionaryConstants.CLOSE);
            // Besides its caption, the delete button gets a translated message.
            ilbDelete.Message = Translate(TEXT_DELETE);

        }

    }
}
