/*
 * Renders a web user control toolbar: a set of link buttons plus a device drop-down, whose
 * visibility the hosting page controls through boolean properties. The host sets those properties
 * before Load runs. Page_Load then wires the drop-down, reads the tooltip setting, applies
 * visibility, translates the captions, builds the button maps and sets how captions are shown.
 * Most clicks go through ilbButton_LinkButtonClick, which turns the button's ID into a
 * ToolbarButtonType and raises ButtonClick. The acquisition buttons instead start or stop
 * acquisitions, log the action and reload the page. The drop-down is filled by the DeviceList
 * methods under the isFilling guard, and a user selection raises DeviceSelected with coordinates
 * parsed from the item value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.Computer;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Business.UserActivityLogging;
using EventArgs = System.EventArgs;

namespace Dalvato.Go.Presentation.Web.UC
{
    // The signed-in user the login keeps in the session (009's Presentation.Web.User is the Web API session's).
    using User = Dalvato.Go.Business.Users.User;

    /// <summary>
    /// Page code for the toolbar control. Its buttons are declared in the matching markup and bound
    /// to the fields below by ID, and its captions come from the dictionary through Translate.
    /// </summary>
    public class ToolBar : WebUserControl
    {
        /// <summary>
        /// Pairs each ToolbarButtonType with its button instance. Only UpdateTooltipLabelVisibility
        /// reads it, to walk every mapped button. It is rebuilt on each Load, so it is null before
        /// SetMaps runs.
        /// </summary>
        private Map<ToolbarButtonType, LinkButton> _typeButtonMap;
        /// <summary>
        /// Pairs each ToolbarButtonType with the button's ID string. The click handler looks it up
        /// by ID to find the type. Each ID here must match the field name exactly, or the lookup
        /// for that button cannot resolve.
        /// </summary>
        private Map<ToolbarButtonType, string> _typeIdMap;
        /// <summary>
        /// Set while the fill methods change the drop-down items. While it is true,
        /// deviceList_SelectedIndexChanged returns without raising DeviceSelected.
        /// </summary>
        private bool isFilling;

        /// <summary>
        /// The buttons are assigned by ASP.NET from the markup by matching ID. Any button whose
        /// Click is wired to ilbButton_LinkButtonClick also needs an entry in both maps built by
        /// SetMaps.
        /// </summary>
        protected LinkButton ilbFirst;
        protected LinkButton ilbBack;
        /// <summary>
        /// Public so hosting pages can reach the device drop-down directly. Its item values are
        /// DeviceCoordinates strings written by the fill methods below.
        /// </summary>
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

        /// <summary>
        ///     Abilita/disabilita pulsante "Apply controller template"
        /// </summary>
        public bool ApplyControllerTemplateVisible { get; set; }

        /// <summary>
        /// Abilita/disabilita il bottone "Applica snapshot"
        /// </summary>
        public bool ApplySnapshotVisible { get; set; }

        /// <summary>
        ///     Abilita/disabilita pulsante "Back"
        /// </summary>
        public bool BackVisible { get; set; }

        /// <summary>
        ///     Abilita/disabilita i comandi della toolbar per i grafici
        /// </summary>
        public bool ChartCommandsVisible { get; set; }

        /// <summary>
        ///     Abilita/disabilita pulsante "Confirm" presente nella visualizzazione `AlarmsView.aspx`
        /// </summary>
        public bool ConfirmAlarmsVisible { get; set; }

        /// <summary>
        ///     Abilita/disabilita pulsante "Scheda dati"
        /// </summary>
        public bool DataSheetVisible { get; set; }

        /// <summary>
        ///     Abilita/disabilita dropdown list
        /// </summary>
        public bool DeviceListVisible { get; set; }

        /// <summary>
        ///     Abilita/disabilita pulsante "Duplica"
        /// </summary>
        public bool DuplicateVisible { get; set; }

        /// <summary>
        ///     Determina se, in assenza di label visibili sotto i pulsanti della toolbar, debbano
        ///     essere abilitati i tooltip legati ai pulsanti stessi.
        /// </summary>
        public bool EnableTooltipDisableText { get; set; }

        /// <summary>
        ///     Abilita/disabilita i comandi di esecuzione
        /// </summary>
        public bool ExecuteCommandsVisible { get; set; }

        /// <summary>
        ///     Abilita/disabilita i pulsanti per filtrare i comandi
        /// </summary>
        public bool FilterCommandsVisible { get; set; }

        /// <summary>
        ///     Abilita/disabilita la rimozione dei pulsanti per filtrare i comandi
        /// </summary>
        public bool UnfilterCommandsVisible { get; set; }

        /// <summary>
        ///     Abilita/disabilita pulsante "Export"
        /// </summary>
        public bool ExportVisible { get; set; }

        /// <summary>
        ///     Abilita/disabilita pulsante "Anteprima"
        /// </summary>
        public bool FilterPreviewVisible { get; set; }

        /// <summary>
        ///     Abilita/disabilita pulsante vedi le prime pagine
        /// </summary>
        public bool FirstVisible { get; set; }

        /// <summary>
        ///     Abilita/disabilita pulsanti per l'editing integrale della griglia (salva, annulla).
        /// </summary>
        /// <value><c>true</c> se visibili; altrimenti, <c>false</c>.</value>
        public bool GridEditingVisible { private get; set; }

        /// <summary>
        /// Forza la mancata visibilità del pulsante di cancel griglia, anche
        /// se il GridEditingVisible dovesse essere forzato a true.
        /// </summary>
        public bool GridEditingForceHideGridCancelButton { get; set; }

        /// <summary>
        ///     Abilita/disabilita pulsanti per l'esplorazione della griglia (espandi tutti, comprimi tutti).
        /// </summary>
        /// <value><c>true</c> se visibili; altrimenti, <c>false</c>.</value>
        public bool GridExplorationVisible { private get; set; }

        /// <summary>
        ///     Abilita/disabilita reset griglia.
        /// </summary>
        /// <value>
        ///     <c>true</c> se visibili; altrimenti, <c>false</c>.
        /// </value>
        public bool GridFilterVisible { private get; set; }

        /// <summary>
        /// Abilita/disabilita pulsante per la gestione interfacce di comunicazione gestiti dalla griglia.
        /// </summary>
        public bool GridManageInterfacesVisible { get; set; }

        /// <summary>
        /// Abilita/disabilita pulsante per la selezione di tutti gli indirizzi possibili per un controllo manuale di sistema.
        /// </summary>
        public bool GridSelectForScanAllAddressesVisible { get; set; }

        /// <summary>
        /// Shows ilbGridUnselectForScanAllAddresses, the counterpart of the select-all-addresses
        /// button. It is set independently, so either button can appear alone.
        /// </summary>
        public bool GridUnselectForScanAllAddressesVisible { get; set; }

        /// <summary>
        /// Abilita/disabilita pulsante per la selezione degli indirizzi ove insistono i controllori di un sito selezionato.
        /// </summary>
        public bool GridSelectForScanAllDevicesFromCurrentSiteVisible { get; set; }

        /// <summary>
        /// Abilita/disabilita pulsante per la selezione degli indirizzi ove insistono i controllori che richiedono un controllo.
        /// </summary>
        public bool GridSelectForScanAllDevicesThatRequireScanVisible { get; set; }

        /// <summary>
        ///     Abilita/disabilita pulsante per la visualizzazione del menu gestione template della griglia.
        /// </summary>
        /// <value><c>true</c> se visibili; altrimenti, <c>false</c>.</value>
        public bool GridTemplatesVisible { get; set; }

        /// <summary>
        ///     Abilita/disabilita pulsante vedi le ultime pagine
        /// </summary>
        public bool LastVisible { get; set; }

        /// <summary>
        ///     Abilita/disabilita la toolbar per la pagina LayoutView
        /// </summary>
        public bool LayoutListVisible { get; set; }

        /// <summary>
        ///     Abilita/disabilita la toolbar per la pagina LayoutView
        /// </summary>
        public bool LayoutVisible { get; set; }

        /// <summary>
        ///     Abilita/disabilita pulsante "Next"
        /// </summary>
        public bool NextVisible { get; set; }

        /// <summary>
        /// Abilita/disabilita pulsante "Edit" per la modifica diretta della visualizzazione
        /// </summary>
        public bool PageEditCommandsVisible { get; set; }

        /// <summary>
        ///     Abilita/disabilita pulsanti "Copy from", "Load from archive", "save to archive", "Read" e "write" Parameters
        /// </summary>
        /// <seealso cref="ParametersCommandsMultiVisible"/>
        public bool ParametersCommandsVisible { get; set; }

        /// <summary>
        ///     Abilita/disabilita pulsante "write Parameters" per la scrittura multicontrollore dei parametri.
        /// </summary>
        /// <seealso cref="ParametersCommandsVisible"/>
        public bool ParametersCommandsMultiVisible { get; set; }

        /// <summary>
        /// Shows ilbViewLastReport. It has its own flag, unlike the single-controller parameter
        /// buttons, which all share ParametersCommandsVisible.
        /// </summary>
        public bool ViewLastReportVisible { get; set; }

        /// <summary>
        ///     Abilita/disabilita pulsante "Print"
        /// </summary>
        public bool PrintVisible { get; set; }

        /// <summary>
        ///     Abilita/disabilita pulsante "Profile"
        /// </summary>
        public bool ProfileVisible { get; set; }

        /// <summary>
        ///     Abilita/disabilita pulsanti "Add", "Delete" e "Modify" Record
        /// </summary>
        public bool RecordEditCommandsVisible { get; set; }

        /// <summary>
        ///     Abilita/disabilita pulsante "Restore" Database
        /// </summary>
        public bool RestoreVisible { get; set; }

        /// <summary>
        /// Indica se è attivo il tool di salvataggio delle note degli allarmi
        /// In questo caso le toolbar non possono utilizzare il campo save
        /// </summary>
        public bool SaveAlarmNote { get; set; }

        /// <summary>
        ///     Abilita/disabilita pulsanti "Mark All" e "Unmark All"
        /// </summary>
        public bool SelectionCommandsVisible { get; set; }

        /// <summary>
        ///     Rende visibile il bottone che consente di scattare le liste che compaiono nella finestra di POPUP:
        ///     "Set-Pages" or "Set-Cockpits" or "Set-Alarms" or "Set-AlarmsArchive"
        /// </summary>
        public bool TakeSnapshotVisible { get; set; }

        /// <summary>
        /// Shows ilbEditPageWhenAcquisitionRunning. A click on it stops acquisitions, logs the
        /// action and reloads the page instead of raising ButtonClick.
        /// </summary>
        public bool EditPageWhenAcquisitionRunningVisible { get; set; }

        /// <summary>
        /// Requested visibility of ilbRestartAcquisition. The button only appears if
        /// canUserRestartAcquisition also succeeds for the session user.
        /// </summary>
        public bool RestartAcquisitionVisible { get; set; }

        /// <summary>
        /// Shows ilbRestartService, whose click redirects to the computer reboot page with the
        /// immediate-reboot parameter.
        /// </summary>
        public bool RestartServiceVisible { get; set; }

        /// <summary>
        /// Shows ilbClose, which the click handler reports as ToolbarButtonType.Close.
        /// </summary>
        public bool ClosePopupVisible { get; set; }

        /// <summary>
        ///     Aggiunge una intestazione e una lista di dispositivi alla dropdownlist corrente.
        /// </summary>
        public void DeviceListAddSection(string sectionTitle, IEnumerable<IGeneralDevice> list)
        {
            // Raised before any items change so that selection handling ignores the fill. It is
            // reset at the end so that later user selections are reported again.
            isFilling = true;
            // The header item is disabled so it cannot be chosen. A ListItem built from text alone
            // reports that text as its Value. A null or empty title adds no header, which is how
            // DeviceListFill adds a flat list.
            if (!string.IsNullOrEmpty(sectionTitle)) ddlSelectedDevice.Items.Add(new ListItem(sectionTitle) { Enabled = false });
            // A null list adds nothing beyond the optional header. Items are appended after any
            // existing ones, so several sections can be stacked by repeated calls.
            if (list != null)
            {
                ddlSelectedDevice.Items.AddRange(list.Select(d =>
                {
                    // The display text prefers the long alias, then the long name, and appends
                    // coordinates when the formatter decides they are needed. Normalize applies
                    // Unicode form C so that equivalent character sequences display alike.
                    var txt = DeviceFormatter.Name(d, NamingPriority.LongAliasThenLongName, addCoordinatesIfNeeded: true).Normalize();
                    // The value is the coordinates string. SelectDevice and
                    // deviceList_SelectedIndexChanged rely on this same ToString form to find and
                    // parse the device again.
                    return new ListItem(txt, d.Coordinates.ToString());
                }).ToArray());
            }
            isFilling = false;
        }

        /// <summary>
        ///     Aggiunge dispositivo disabilitato a indirizzo indicato con il suffisso indicato
        /// </summary>
        public void DeviceListAddDisabled(IGeneralDevice disabled, string suffix)
        {
            // Suppresses DeviceSelected while the item is added, the same as in
            // DeviceListAddSection.
            isFilling = true;
            // Uses the same naming rule as the section items, so a disabled device reads like the
            // enabled ones except for the suffix.
            var txt = DeviceFormatter.Name(disabled, NamingPriority.LongAliasThenLongName, addCoordinatesIfNeeded: true).Normalize();
            // The suffix is appended directly with no separator, so the caller supplies any
            // spacing. For example, a name "Boiler" and suffix " (off)" give "Boiler (off)". The
            // value is still the coordinates string, even though the item is disabled.
            ddlSelectedDevice.Items.Add(new ListItem(txt + suffix, disabled.Coordinates.ToString()) { Enabled = false });
            isFilling = false;
        }

        /// <summary>
        ///     Abilita/disabilita pulsanti "Maximize" e "Minimize" RVD
        /// </summary>
        public bool RvdVisible { get; set; }

        /// <summary>
        /// Removes every item, including section headers, under the isFilling guard.
        /// </summary>
        public void DeviceListClear()
        {
            isFilling = true;
            ddlSelectedDevice.Items.Clear();
            isFilling = false;
        }

        /// <summary>
        /// Replaces the whole drop-down with one list and no header. It is equivalent to
        /// DeviceListClear followed by DeviceListAddSection with a null title.
        /// </summary>
        public void DeviceListFill(IEnumerable<IGeneralDevice> list)
        {
            DeviceListClear();
            DeviceListAddSection(null, list);
        }

        /// <summary>
        /// Selects the item whose value equals the coordinates' string form, as written by the fill
        /// methods. A null argument leaves the current selection unchanged.
        /// </summary>
        public void SelectDevice(DeviceCoordinates deviceCoordinates)
        {
            if (deviceCoordinates == null) return;
            ddlSelectedDevice.SelectedValue = deviceCoordinates.ToString();
        }

        /// <summary>
        /// Raised when the user picks a different device. The argument carries the parsed
        /// coordinates of the chosen item.
        /// </summary>
        public event EventHandler<EventArgs<DeviceCoordinates>> DeviceSelected;

        /// <summary>
        /// Attached in Page_Load. ASP.NET raises change events after Load on a postback, so the
        /// handler is in place in time. It does nothing during a fill or when there are no
        /// subscribers.
        /// </summary>
        public void deviceList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isFilling || DeviceSelected == null) return;
            var deviceCoordinates = ddlSelectedDevice.SelectedValue;
            if (string.IsNullOrEmpty(deviceCoordinates)) DeviceSelected(this, new EventArgs<DeviceCoordinates>(null));
            // Parses the selected value back into coordinates. Values come from
            // DeviceCoordinates.ToString in the fill methods, so device items round-trip to the
            // coordinates they were built from.
            var coord = DeviceCoordinates.TryParse(deviceCoordinates);
            DeviceSelected(this, new EventArgs<DeviceCoordinates>(coord));
        }

        /// <summary>
        /// Raised for every toolbar click except the two acquisition buttons, with the
        /// ToolbarButtonType of the clicked button.
        /// </summary>
        public event ButtonClickEventHandler ButtonClick;

        /// <summary>
        /// Shared click handler for the toolbar buttons. It compares the sender by reference
        /// against the acquisition buttons first, because those act on the supervisor here instead
        /// of notifying the host.
        /// </summary>
        public void ilbButton_LinkButtonClick(object sender, EventArgs e)
        {
            if (sender == ilbRestartAcquisition || sender == ilbEditPageWhenAcquisitionRunning)
            {
                // Restart starts acquisitions, and the edit-while-running button stops them. Both
                // then share the logging and reload below.
                if (sender == ilbRestartAcquisition) TheSupervisor.Instance.StartAcquisitions();
                if (sender == ilbEditPageWhenAcquisitionRunning) TheSupervisor.Instance.StopAcquisitions();
                var user = Page.Session["WebUser"] as User;
                // Logs the acquisition start/stop for the session user, using the supervisor's
                // acquisition status as text after the change has been requested.
                UserAction.Instance.Trace(user, UserActivityLoggingType.Acquisitions, UserActivityLoggingMessages.AcquisitionStartStop, new StartStopInfo(TheSupervisor.Instance.LeanDataAcquisitionStatus.ToString(), ""));
                // Reloads the current URL so the page is rebuilt against the new acquisition
                // state, rather than finishing this postback.
                Response.Redirect(Request.Url.ToString());
                return;
            }
            // With no subscriber, ordinary button clicks are ignored.
            if (ButtonClick == null) return;
            var b = (LinkButton)sender;
            // Looks up the button's ID in the string side of _typeIdMap to get its type. For
            // example, a click on ilbGridSave has ID "ilbGridSave" and yields
            // ToolbarButtonType.GridSave. This needs SetMaps to have run in Page_Load before
            // postback events fire.
            var t = _typeIdMap[b.ID];
            ButtonClick(this, new ToolbarEventArgs(t));
        }

        /// <summary>
        /// Sends the browser to the computer reboot page with the immediate-reboot parameter set to
        /// 1. No ButtonClick is raised.
        /// </summary>
        protected void ilbRestartService_Click(object sender, EventArgs e)
        {
            Response.Redirect("/Computer/ComputerReboot.aspx?" + ComputerReboot.URL_PARAM_REBOOT_IMMEDIATELY + "=1");
        }

        /// <summary>
        /// Runs on every request, including postbacks. Because ASP.NET loads the parent page before
        /// its child controls, the host can set the visibility properties in its own Page_Load and
        /// have them applied here.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Event wiring is not persisted across requests, so it is repeated on each load.
            ddlSelectedDevice.SelectedIndexChanged += deviceList_SelectedIndexChanged;
            // Overwrites any value the host assigned. The generic setting is the only source for
            // the tooltip mode used below.
            EnableTooltipDisableText = (bool)GenericSettings.WebToolbarEnableTooltipDisableText;
            SetButtonVisibility();
            SetLabels();
            // The maps must be built before UpdateTooltipLabelVisibility, which returns early
            // while _typeButtonMap is null, and before any click handler runs.
            SetMaps();
            UpdateTooltipLabelVisibility();
        }

        #region Protected methods

        protected override void SetImages()
        {
        }

        /// <summary>
        /// Sets every caption from the translation dictionary on each load. Some entries are
        /// shared, so one dictionary key can label several buttons; for example, SAVE is used by
        /// ilbSave, ilbGridSave and ilbLayoutSave. ilbLayoutCancel shows the BACK text.
        /// </summary>
        protected override void SetLabels()
        {
            // Only the Back caption goes through SanitizationHelper before it is assigned.
            ilbBack.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.BACK));
            ilbNext.Text = Translate(204, 0);
            ilbPrint.Text = Translate(DictionaryConstants.PRINT);
            ilbExport.Text = Translate(DictionaryConstants.Export);
            ilbChartExportData.Text = Translate(DictionaryConstants.EXPORT_DATA);
            ilbChartExportImage.Text = Translate(30118);
            ilbChartPrintImage.Text = Translate(30119);
            ilbChartCfg.Text = Translate(524);
            ilbSelectAll.Text = Translate(DictionaryConstants.SELECT_ALL);
            ilbUnselectAll.Text = Translate(DictionaryConstants.UNSELECT_ALL);
            ilbExecuteCommand.Text = Translate(305);
            ilbFilterCommands.Text = Translate(DictionaryConstants.APPLY_COMMANDS_FILTER);
            ilbUnfilterCommands.Text = Translate(DictionaryConstants.REMOVE_COMMANDS_FILTER);
            ilbCopyFromDefault.Text = Translate(1169);
            ilbCopyFromDevice.Text = Translate(1170);
            ilbRead.Text = Translate(527);
            ilbWrite.Text = Translate(528);
            ilbWriteMulti.Text = Translate(DictionaryConstants.WRITE_MULTI);
            ilbViewLastReport.Text = Translate(DictionaryConstants.VIEW_LAST_REPORT);
            ilbSaveData.Text = Translate(948);
            ilbLoadData.Text = Translate(947);
            ilbDataSheet.Text = Translate(1003);
            ilbAdd.Text = Translate(DictionaryConstants.ADD);
            ilbEdit.Text = Translate(DictionaryConstants.EDIT);
            ilbDelete.Text = Translate(DictionaryConstants.REMOVE);
            ilbSave.Text = Translate(DictionaryConstants.SAVE);
            ilbCancel.Text = Translate(DictionaryConstants.CANCEL);
            ilbEditPage.Text = Translate(1313);
            ilbGridExpandAll.Text = Translate(DictionaryConstants.EXPAND_ALL);
            ilbGridCollapseAll.Text = Translate(DictionaryConstants.COLLAPSE_ALL);
            ilbGridCancel.Text = Translate(DictionaryConstants.CANCEL);
            ilbGridSave.Text = Translate(DictionaryConstants.SAVE);
            ilbGridReset.Text = Translate(1111);
            ilbGridManageInterfaces.Text = Translate(30053);
            ilbGridSelectForScanAllAddresses.Text = Translate(DictionaryConstants.SELECT_ALL);
            ilbGridUnselectForScanAllAddresses.Text = Translate(DictionaryConstants.UNSELECT_ALL);
            ilbGridSelectForScanAllDevicesFromCurrentSite.Text = Translate(DictionaryConstants.SelectAddressesOfCurrentSiteDevices);
            ilbGridSelectForScanAllDevicesThatRequireScan.Text = Translate(DictionaryConstants.SelectAddressesOfInvalidDevices);
            ilbGridApplyTemplate.Text = Translate(937);
            ilbGridManageTemplates.Text = Translate(1254);
            ilbDuplicate.Text = Translate(1211);
            ilbOpenLayoutDesigner.Text = Translate(1241);
            ilbConfirmAlarms.Text = Translate(DictionaryConstants.CONFIRM);
            ilbRvdMaximize.Text = Translate(592);
            ilbRvdMinimize.Text = Translate(DictionaryConstants.RESTORE);
            ilbLayoutMaximize.Text = Translate(592);
            ilbLayoutMinimize.Text = Translate(DictionaryConstants.RESTORE);
            ilbLayoutDuplicate.Text = Translate(1211);
            ilbLayoutDelete.Text = Translate(DictionaryConstants.REMOVE);
            ilbLayoutSave.Text = Translate(DictionaryConstants.SAVE);
            ilbLayoutCancel.Text = Translate(DictionaryConstants.BACK);
            ilbLayoutFitObject.Text = Translate(1265);
            ilbLayoutRebuild.Text = Translate(DictionaryConstants.REBUILD_ALL);
            ilbLayoutReloadParameters.Text = Translate(DictionaryConstants.READ_PARAMETERS);
            ilbRestoreDatabase.Text = Translate(DictionaryConstants.RESTORE);
            ilbProfile.Text = Translate(DictionaryConstants.PROFILE);
            ilbTakeSnapshot.Text = Translate(DictionaryConstants.TAKE_SNAPSHOT);
            ilbApplySnapshot.Text = Translate(DictionaryConstants.APPLY_SNAPSHOT);
            ilbFilterPreview.Text = Translate(DictionaryConstants.PREVIEW);
            ilbApplyControllerTemplate.Text = Translate(DictionaryConstants.APPLY);
            ilbChartShowHideLegend.Text = Translate(DictionaryConstants.SHOW_HIDE_LEGEND);
            ilbChartPrintImageLandscape.Text = Translate(DictionaryConstants.LANDSCAPE_PRINT);
            ilbChartPrintImagePortrait.Text = Translate(DictionaryConstants.PORTRAIT_PRINT);
            ilbChartShowHideStat.Text = Translate(DictionaryConstants.SHOW_HIDE_STAT);
            ilbEditPageWhenAcquisitionRunning.Text = Translate(DictionaryConstants.EDIT);
            ilbRestartAcquisition.Text = Translate(DictionaryConstants.START_RUN);
            ilbRestartService.Text = Translate(DictionaryConstants.REBOOT);
            ilbClose.Text = Translate(DictionaryConstants.CLOSE);
            // Message is assigned only on ilbDelete, using dictionary entry 99.
            ilbDelete.Message = Translate(99);
        }

        /// <summary>
        ///     Rende visibili i bottoni a seconda delle proprietà impostate
        /// </summary>
        public void SetButtonVisibility()
        {
            // Each button's Visible is derived from its property on every call. The method is
            // public, so a host that changes properties after Load can call it again. Buttons not
            // assigned here, such as ilbChartCfg or ilbOpenLayoutDesigner, keep the Visible value
            // from their markup.
            ilbNext.Visible = NextVisible;
            ddlSelectedDevice.Visible = DeviceListVisible;
            ilbBack.Visible = BackVisible;
            ilbPrint.Visible = PrintVisible;
            ilbExport.Visible = ExportVisible;
            // One flag drives five chart buttons. ilbChartExportImage and ilbChartPrintImage are
            // not set by it.
            ilbChartExportData.Visible = ChartCommandsVisible;
            ilbChartPrintImagePortrait.Visible = ChartCommandsVisible;
            ilbChartPrintImageLandscape.Visible = ChartCommandsVisible;
            ilbChartShowHideLegend.Visible = ChartCommandsVisible;
            ilbChartShowHideStat.Visible = ChartCommandsVisible;
            ilbExecuteCommand.Visible = ExecuteCommandsVisible;
            ilbFilterCommands.Visible = FilterCommandsVisible;
            ilbUnfilterCommands.Visible = UnfilterCommandsVisible;
            ilbSelectAll.Visible = ilbUnselectAll.Visible = SelectionCommandsVisible;
            // ParametersCommandsVisible also drives the four buttons set two lines below, so six
            // buttons share it. ilbWriteMulti has its own flag, so multi-controller write can
            // appear without the single-controller buttons.
            ilbCopyFromDefault.Visible = ilbCopyFromDevice.Visible = ParametersCommandsVisible;
            ilbGridManageInterfaces.Visible = GridManageInterfacesVisible;
            ilbGridSelectForScanAllAddresses.Visible = GridSelectForScanAllAddressesVisible;
            ilbGridUnselectForScanAllAddresses.Visible = GridUnselectForScanAllAddressesVisible;
            ilbGridSelectForScanAllDevicesFromCurrentSite.Visible = GridSelectForScanAllDevicesFromCurrentSiteVisible;
            ilbGridSelectForScanAllDevicesThatRequireScan.Visible = GridSelectForScanAllDevicesThatRequireScanVisible;
            ilbSaveData.Visible = ilbLoadData.Visible = ilbRead.Visible = ilbWrite.Visible = ParametersCommandsVisible;
            ilbWriteMulti.Visible = ParametersCommandsMultiVisible;
            ilbViewLastReport.Visible = ViewLastReportVisible;
            ilbDataSheet.Visible = DataSheetVisible;
            // Add and Delete share one flag. ilbEdit is tied to PageEditCommandsVisible in the
            // branch below, not to RecordEditCommandsVisible.
            ilbAdd.Visible = ilbDelete.Visible = RecordEditCommandsVisible;
            // In alarm-note mode only ilbSave is forced visible, whatever PageEditCommandsVisible
            // says, and ilbEdit and ilbCancel are not touched. Otherwise all three follow
            // PageEditCommandsVisible.
            if (SaveAlarmNote)
            {
                ilbSave.Visible = SaveAlarmNote;
            }
            else
            {
                ilbEdit.Visible = ilbCancel.Visible = ilbSave.Visible = PageEditCommandsVisible;
            }
            ilbGridExpandAll.Visible = ilbGridCollapseAll.Visible = GridExplorationVisible;
            // Save and Cancel follow GridEditingVisible together. The force-hide flag is applied
            // afterwards, so GridEditingVisible=true with the force-hide flag set gives Save
            // visible and Cancel hidden.
            ilbGridCancel.Visible = ilbGridSave.Visible = GridEditingVisible;
            if (GridEditingForceHideGridCancelButton)
                ilbGridCancel.Visible = false;
            ilbGridReset.Visible = GridFilterVisible;
            ilbConfirmAlarms.Visible = ConfirmAlarmsVisible;
            ilbRvdMaximize.Visible = ilbRvdMinimize.Visible = RvdVisible;
            ilbDuplicate.Visible = DuplicateVisible;
            // The two layout flags each drive a single button: LayoutListVisible shows rebuild and
            // LayoutVisible shows reload parameters.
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
            // The && short-circuits, so the permission check only runs when the button is
            // requested. The button appears only when both the request and the permission check
            // succeed.
            ilbRestartAcquisition.Visible = RestartAcquisitionVisible && canUserRestartAcquisition();
            ilbRestartService.Visible = RestartServiceVisible;
            ilbClose.Visible = ClosePopupVisible;
        }

        /// <summary>
        /// Metodo solo per la toolbar degli allarmi
        /// </summary>
        /// <returns></returns>
        private bool canUserRestartAcquisition()
        {
            // With no signed-in user in the session, the answer is false, so the restart button
            // stays hidden.
            if (Session["WebUser"] != null)
            {
                User user = (User)Session["WebUser"];
                // Asks the concurrency service whether this user holds permission for function 5
                // and no other user is locking it. Only the IsSuccessful flag of the result is
                // used.
                var concurrentPermissionResult = Concurrency.VerifyPermissionAndIfOtherUsersAreLockingFunction(user, 5);
                return concurrentPermissionResult.IsSuccessful;
            }
            return false;
        }

        private void SetMaps()
        {
            // Each pair lists a type, then its button. None is paired with null so that it has an
            // entry without a real button.
            _typeButtonMap = new Map<ToolbarButtonType, LinkButton>(
                ToolbarButtonType.None,
                null,
                ToolbarButtonType.Back, ilbBack,
                ToolbarButtonType.Next, ilbNext,
                ToolbarButtonType.ChartCfg, ilbChartCfg,
                ToolbarButtonType.ChartExport, ilbChartExportData,
                ToolbarButtonType.ChartPrint, ilbChartPrintImage,
                ToolbarButtonType.Export, ilbExport,
                ToolbarButtonType.Print, ilbPrint,
                ToolbarButtonType.ExecuteCommand, ilbExecuteCommand,
                ToolbarButtonType.FilterCommands, ilbFilterCommands,
                ToolbarButtonType.UnfilterCommands, ilbUnfilterCommands,
                ToolbarButtonType.SelectAll, ilbSelectAll,
                ToolbarButtonType.UnselectAll, ilbUnselectAll,
                ToolbarButtonType.CopyFromDefault, ilbCopyFromDefault,
                ToolbarButtonType.CopyFromDevice, ilbCopyFromDevice,
                ToolbarButtonType.Read, ilbRead,
                ToolbarButtonType.Write, ilbWrite,
                ToolbarButtonType.WriteMulti, ilbWriteMulti,
                ToolbarButtonType.ViewLastReport, ilbViewLastReport,
                ToolbarButtonType.Save, ilbSaveData,
                ToolbarButtonType.Load, ilbLoadData,
                ToolbarButtonType.DataSheet, ilbDataSheet,
                ToolbarButtonType.AddRecord, ilbAdd,
                ToolbarButtonType.DeleteRecord, ilbDelete,
                ToolbarButtonType.EditRecord, ilbEdit,
                ToolbarButtonType.SavePage, ilbSave,
                ToolbarButtonType.CancelPage, ilbCancel,
                ToolbarButtonType.GridExpandAll, ilbGridExpandAll,
                ToolbarButtonType.GridCollapseAll, ilbGridCollapseAll,
                ToolbarButtonType.GridCancel, ilbGridCancel,
                ToolbarButtonType.GridSave, ilbGridSave,
                ToolbarButtonType.GridReset, ilbGridReset,
                ToolbarButtonType.GridManageInterfaces, ilbGridManageInterfaces,
                ToolbarButtonType.GridSelectForScanAllAddresses, ilbGridSelectForScanAllAddresses,
                ToolbarButtonType.GridUnselectForScanAllAddresses, ilbGridUnselectForScanAllAddresses,
                ToolbarButtonType.GridSelectForScanAllDevicesFromCurrentSite, ilbGridSelectForScanAllDevicesFromCurrentSite,
                ToolbarButtonType.GridSelectForScanAllDevicesThatRequireScan, ilbGridSelectForScanAllDevicesThatRequireScan,
                ToolbarButtonType.GridApplyTemplate, ilbGridApplyTemplate,
                ToolbarButtonType.GridManageTemplates, ilbGridManageTemplates,
                ToolbarButtonType.RvdMaximize, ilbRvdMaximize,
                ToolbarButtonType.RvdMinimize, ilbRvdMinimize,
                ToolbarButtonType.ConfirmAlarms, ilbConfirmAlarms,
                ToolbarButtonType.Duplicate, ilbDuplicate,
                ToolbarButtonType.OpenLayoutDesigner, ilbOpenLayoutDesigner,
                ToolbarButtonType.RestoreDatabase, ilbRestoreDatabase,
                ToolbarButtonType.Profile, ilbProfile,
                ToolbarButtonType.TakeSnapshot, ilbTakeSnapshot,
                ToolbarButtonType.ApplySnapshot, ilbApplySnapshot,
                ToolbarButtonType.FilterPreview, ilbFilterPreview,
                ToolbarButtonType.First, ilbFirst,
                ToolbarButtonType.Last, ilbLast,
                ToolbarButtonType.ApplyControllerTemplate, ilbApplyControllerTemplate,
                ToolbarButtonType.LayoutRebuild, ilbLayoutRebuild,
                ToolbarButtonType.LayoutReloadParameters, ilbLayoutReloadParameters,
                ToolbarButtonType.ChartShowHideLegend, ilbChartShowHideLegend,
                ToolbarButtonType.ChartShowHideStat, ilbChartShowHideStat,
                ToolbarButtonType.ChartPrintLandscape, ilbChartPrintImageLandscape,
                ToolbarButtonType.ChartPrintPortrait, ilbChartPrintImagePortrait,
                ToolbarButtonType.EditPageWhenDataAcquisitionRunning, ilbEditPageWhenAcquisitionRunning,
                ToolbarButtonType.RestartAcquisition, ilbRestartAcquisition,
                ToolbarButtonType.RestartService, ilbRestartService,
                ToolbarButtonType.Close, ilbClose
                );

            // Holds the same type list as _typeButtonMap but with ID strings. When adding a
            // button, add it to both maps with the same type, and use the exact field name as the
            // ID.
            _typeIdMap = new Map<ToolbarButtonType, string>(
                ToolbarButtonType.None, null,
                ToolbarButtonType.Back, "ilbBack",
                ToolbarButtonType.Next, "ilbNext",
                ToolbarButtonType.ChartCfg, "ilbChartCfg",
                ToolbarButtonType.ChartExport, "ilbChartExportData",
                ToolbarButtonType.ChartPrint, "ilbChartPrintImage",
                ToolbarButtonType.Export, "ilbExport",
                ToolbarButtonType.Print, "ilbPrint",
                ToolbarButtonType.ExecuteCommand, "ilbExecuteCommand",
                ToolbarButtonType.FilterCommands, "ilbFilterCommands",
                ToolbarButtonType.UnfilterCommands, "ilbUnfilterCommands",
                ToolbarButtonType.SelectAll, "ilbSelectAll",
                ToolbarButtonType.UnselectAll, "ilbUnselectAll",
                ToolbarButtonType.CopyFromDefault, "ilbCopyFromDefault",
                ToolbarButtonType.CopyFromDevice, "ilbCopyFromDevice",
                ToolbarButtonType.Read, "ilbRead",
                ToolbarButtonType.Write, "ilbWrite",
                ToolbarButtonType.WriteMulti, "ilbWriteMulti",
                ToolbarButtonType.ViewLastReport, "ilbViewLastReport",
                ToolbarButtonType.Save, "ilbSaveData",
                ToolbarButtonType.Load, "ilbLoadData",
                ToolbarButtonType.DataSheet, "ilbDataSheet",
                ToolbarButtonType.AddRecord, "ilbAdd",
                ToolbarButtonType.DeleteRecord, "ilbDelete",
                ToolbarButtonType.EditRecord, "ilbEdit",
                ToolbarButtonType.SavePage, "ilbSave",
                ToolbarButtonType.CancelPage, "ilbCancel",
                ToolbarButtonType.GridExpandAll, "ilbGridExpandAll",
                ToolbarButtonType.GridCollapseAll, "ilbGridCollapseAll",
                ToolbarButtonType.GridCancel, "ilbGridCancel",
                ToolbarButtonType.GridSave, "ilbGridSave",
                ToolbarButtonType.GridReset, "ilbGridReset",
                ToolbarButtonType.GridManageInterfaces, "ilbGridManageInterfaces",
                ToolbarButtonType.GridSelectForScanAllAddresses, "ilbGridSelectForScanAllAddresses",
                ToolbarButtonType.GridUnselectForScanAllAddresses, "ilbGridUnselectForScanAllAddresses",
                ToolbarButtonType.GridSelectForScanAllDevicesFromCurrentSite, "ilbGridSelectForScanAllDevicesFromCurrentSite",
                ToolbarButtonType.GridSelectForScanAllDevicesThatRequireScan, "ilbGridSelectForScanAllDevicesThatRequireScan",
                ToolbarButtonType.GridApplyTemplate, "ilbGridApplyTemplate",
                ToolbarButtonType.GridManageTemplates, "ilbGridManageTemplates",
                ToolbarButtonType.RvdMaximize, "ilbRvdMaximize",
                ToolbarButtonType.RvdMinimize, "ilbRvdMinimize",
                ToolbarButtonType.ConfirmAlarms, "ilbConfirmAlarms",
                ToolbarButtonType.Duplicate, "ilbDuplicate",
                ToolbarButtonType.OpenLayoutDesigner, "ilbOpenLayoutDesigner",
                ToolbarButtonType.RestoreDatabase, "ilbRestoreDatabase",
                ToolbarButtonType.Profile, "ilbProfile",
                ToolbarButtonType.TakeSnapshot, "ilbTakeSnapshot",
                ToolbarButtonType.ApplySnapshot, "ilbApplySnapshot",
                ToolbarButtonType.FilterPreview, "ilbFilterPreview",
                ToolbarButtonType.First, "ilbFirst",
                ToolbarButtonType.Last, "ilbLast",
                ToolbarButtonType.ApplyControllerTemplate, "ilbApplyControllerTemplate",
                ToolbarButtonType.LayoutRebuild, "ilbLayoutRebuild",
                ToolbarButtonType.LayoutReloadParameters, "ilbLayoutReloadParameters",
                ToolbarButtonType.ChartShowHideLegend, "ilbChartShowHideLegend",
                ToolbarButtonType.ChartShowHideStat, "ilbChartShowHideStat",
                ToolbarButtonType.ChartPrintLandscape, "ilbChartPrintImageLandscape",
                ToolbarButtonType.ChartPrintPortrait, "ilbChartPrintImagePortrait",
                ToolbarButtonType.EditPageWhenDataAcquisitionRunning, "ilbEditPageWhenAcquisitionRunning",
                ToolbarButtonType.RestartAcquisition, "ilbRestartAcquisition",
                ToolbarButtonType.RestartService, "ilbRestartService",
                ToolbarButtonType.Close, "ilbClose"
                );
        }

        /// <summary>
        /// Chooses how each mapped button shows its caption. With EnableTooltipDisableText true,
        /// captions become tooltips only; otherwise the default display is used.
        /// </summary>
        private void UpdateTooltipLabelVisibility()
        {
            // Guards against running before SetMaps has built the map.
            if (_typeButtonMap == null) return;

            foreach (var b in _typeButtonMap.BValues)
            {
                b.Display = EnableTooltipDisableText ? LinkButton.CaptionDisplay.Tooltip : LinkButton.CaptionDisplay.Default;
            }

            // Back and Next are set last, so they always use tooltip-only captions, overriding the
            // loop above whatever the setting says.
            ilbBack.Display = LinkButton.CaptionDisplay.Tooltip;
            ilbNext.Display = LinkButton.CaptionDisplay.Tooltip;
        }

        #endregion Protected methods
    }
}
