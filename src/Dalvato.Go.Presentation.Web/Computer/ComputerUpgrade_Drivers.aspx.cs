/*
 * Lists the device driver files found in the online and offline driver folders as an HTML table,
 * accepts uploads of new driver files, and applies delete, take-online or take-offline actions
 * requested through query parameters. Page_Load wires the upload control, emits the client script,
 * labels and filter, then handles a Cancel request and at most one driver action, and only then
 * renders the table so it shows the result. Rows and action URLs are keyed by a slot, the position
 * of a file in the name-sorted combined listing, which is rebuilt on every request. A supervisor
 * status flag decides whether the remove column and clickable online toggles are rendered and
 * whether uploads are enabled. Driver actions and restart-needing uploads raise the supervisor
 * restart flag, which drives the warning message and toolbar button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Web;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Business;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.NetworkFilter;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Presentation.Web.Computer
{
    using User = Dalvato.Go.Business.Users.User;
    using System.Web.UI.WebControls;

    using Dalvato.Go.DataAcquisition.Common.Interfaces;
    using Dalvato.Go.Business.UserActivityLogging;

    /// <summary>
    /// Computer Upgrade page.
    /// </summary>
    public class ComputerUpgrade_Drivers : WebPage
    {
        // url parameters
        private const string DeleteDriverUrlParamKey = "DeleteDriver";

        /// <summary>
        /// Page_Load checks DeleteDriver first, then this key, then TakeOnlineDriver, so a request
        /// carrying several of them performs only the first match.
        /// </summary>
        private const string TakeOfflineDriverUrlParamKey = "TakeOfflineDriver";

        private const string TakeOnlineDriverUrlParamKey = "TakeOnlineDriver";
        /// <summary>
        /// Filled by InitializeUploadControl; BuildScript iterates it, so InitializeUploadControl
        /// must run first on each request.
        /// </summary>
        private List<UpdateFileUpload> _uploadControls;

        protected Content Content2;
        protected ToolBar ToolBar1;
        protected Content Css1;
        protected Literal modalPopupCSSLink;
        protected Content topForm;
        protected PopupStartStop popupStartStop;
        protected Content Content3;
        protected Literal litJsStartupParameters;
        protected Literal javaScriptPlaceHolder;
        protected GeneralMessage GeneralMessage1;
        protected GeneralMessage GeneralMessageRestartNeeded;
        protected Literal litLoadingInProgress;
        protected Literal literalBoxTitle;
        protected Literal litCancelUpgrade;
        protected UpdateFileUpload uploadDeviceDrivers;
        protected Literal literalDriverSearch;
        protected Literal litDeviceDrivers;
        protected Content Content5;
        protected PageTitle PageTitle1;
        protected Content Content4;
        protected SubtabMenuComputerUpgrade SubtabComputerUpgrade1;

        /// <summary>
        /// Writes an Info-level trace line prefixed with the page name.
        /// </summary>
        private static void Trace(string text)
        {
            Tracer.Trace(TraceLevel.Info, "ComputerUpgrade_Drivers.aspx " + text);
        }

        #region PageElements

        /// <summary>
        /// Builds the <see cref="ComputerUpgrade_Drivers"/> device drivers file list table.
        /// </summary>
        private void BuildDeviceDriversSlotsTable()
        {
            // get the running state of the supervisor, for removing functionality in case is running
            var running = SupervisorStatusHelper.GetValueIfRunning(false, true);

            // the key is the 'slot', which is a progressive number as per the file, and associated to the remove button
            // 'displayIndex' and 'slots' are the same to the user, but the it has to be kept the order in the file listing
            // therefore a remove must be executed on the correct file at the time the remove button is clicked
            // the <file information> matches the slots also
            Dictionary<int, FileInfo> driversFromFilesListBySlot = this.ReadAllDriversFileListDictionaryBySlot();
            // Same keys as the file listing; the supervisor is queried once per file with its full
            // path to get models, id, protocol and in-use and offline states.
            Dictionary<int, IDriverFileInfo> driversInfoBySlot = driversFromFilesListBySlot.ToDictionary(
                f => f.Key,
                f => TheSupervisor.GetDriverFileInfo(f.Value.FullName));

            // The finished markup is assigned through TextUnsanitized, so translated texts, models
            // and file names are passed through SanitizationHelper.Sanitize before they are
            // inserted.
            var tablerows = new StringBuilder();

            // please note matching the declaration of thead. If you modify this, then you should also modify the declared thead
            string captionFilterControl = $"<caption id=\"driversGridCaption\" style=\"display:none;\"><img class=\"imgCommandClearFilter\" src=\"/media/img/Toolbar/ClearFilter.png\" style=\"margin: -3px 0 -3px 10px;float:left;cursor:pointer\">{SanitizationHelper.Sanitize(DictionaryFacade.GetDictionaryItem(SessionHelper.CultureCode, 1, DictionaryConstants.SOME_INFORMATION_ARE_HIDDEN_BECAUSE_OF_THE_FILTERS_WHICH_ARE_ACTUALLY_ACTIVE_1))}</caption>";

            // Six header cells, plus an empty seventh when the flag is set; this must match the
            // extra remove-button cell each row gets under the same flag.
            tablerows.Append(
                captionFilterControl +
                "<thead>" +
                $"<tr><th>{SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.ID))}</th>" +
                $"<th>{SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.MODEL))}</th>" +
                $"<th>{SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.FILE_NAME))}</th>" +
                $"<th>{SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.PROTOCOL))}</th>" +
                $"<th>{SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.IN_USE))}</th>" +
                $"<th>{SanitizationHelper.Sanitize(this.Translate((short)1017))}</th>" +
                (running
                     ? "<th></th>"
                     : string.Empty)
                + "</tr></thead>" +
                "<tbody>");

            // displayIndex is the slot put into action URLs, while displayIndexBase1 is the
            // running number shown in the first cell. displayIndexBase1 advances before a row can
            // be skipped, so if the second entry is skipped the next visible row reads 3.
            int displayIndex = 0;
            int displayIndexBase1 = 0;

            // move not in use at bottom
            foreach (var driverBySlot in driversInfoBySlot
                .OrderBy(d => !d.Value.IsItInUse).ThenBy(x => x.Key))
            {
                // The enclosing loop orders by !IsItInUse, so false (in use) sorts first, then by
                // slot; slots 0 (unused), 1 and 2 (in use) come out as 1, 2, 0.
                IDriverFileInfo driver = driverBySlot.Value;
                displayIndexBase1++;

                string driverFileName = string.Empty;

                // Recovers the file name and slot by matching the file's full name against the
                // driver's Path; the first match wins.
                foreach (var driverFile in driversFromFilesListBySlot.Where(driverFile => driverFile.Value.FullName == driver.Path))
                {
                    driverFileName = driverFile.Value.Name;
                    displayIndex = driverFile.Key;
                    break;
                }

                // With no matching file no row is written for this entry, yet the shown numbering
                // has already moved on.
                if (string.IsNullOrEmpty(driverFileName))
                {
                    //// Shouldn't never happen
                    Trace(" ERROR: driver not found for driver file info: " + driver.Path);
                    continue;
                }

                // Each model is sanitized on its own before the models are joined with line
                // breaks.
                string driverModels = StringHelper.Listing(driver.Models.Select(m => SanitizationHelper.Sanitize(m)), " <br />");

                var driverId = driver.Id;
                // Offline drivers get the extra "disabled" row class.
                string rowClassIsOnline = driver.IsOffline
                                              ? " disabled"
                                              : String.Empty;

                string driverIndex = displayIndexBase1.ToString();
                // Entries that are not drivers get a "Not a driver" tooltip and an asterisk after
                // their number, for example "4*".
                string driverIndexOrNonDriver = driver.IsItADriver ? string.Empty : "Not a driver";                    

                string firstCellIndexRowTitle = driver.IsItADriver ? driverIndex : driverIndex + "*";

                string driverIsInUseCssClass = driver.IsItInUse ? "in-use" : "not-in-use";

                // The checkbox is shown checked while the driver is online.
                string onLineOffLineCheckBoxState = driver.IsOffline
                                                        ? string.Empty
                                                        : "checked";
                // Clicking requests the opposite state: an online driver in slot 2 navigates to
                // ComputerUpgrade_Drivers.aspx?TakeOfflineDriver=2.
                string urlForOnlineOfflineToggleCommand = driver.IsOffline
                        ? this.RemoveDriverUrlCommand(displayIndex, TakeOnlineDriverUrlParamKey)
                        : this.RemoveDriverUrlCommand(displayIndex, TakeOfflineDriverUrlParamKey);

                // in use checkBox: device is always enabled
                string deviceIsOnlineCheckMarkColumHtmlCell = running ? $"<input type=\"checkbox\" {onLineOffLineCheckBoxState} onClick=\"javascript: window.location='{urlForOnlineOfflineToggleCommand}'\">"
                                                               : $"<input type=\"checkbox\" {onLineOffLineCheckBoxState} onClick=\"return false\">";
                
                // The remove button exists only when the flag is set; it navigates to the
                // DeleteDriver URL for this row's slot.
                var lastColumnHiddenForUser = running ? $"<td><input type=\"button\" onClick=\"javascript: window.location='{RemoveDriverUrlCommand(displayIndex, DeleteDriverUrlParamKey)}'\" value=\"{SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.REMOVE))}\"></input></td>" : string.Empty;

                // Text for the hidden detail row: the models followed by the driver id.
                string obtainDriverJsonRowText = $"{driverModels} <br />Id: {driver.Id}";

                tablerows.Append(
                        "<tr class=\"highlightingRow" + rowClassIsOnline + "\">" +
                        "<td title=\"" + driverIndexOrNonDriver + "\">" + firstCellIndexRowTitle + "</td>" +
                        "<td>" + driverModels + "</td>" +
                        $"<td title=\"{driverId}\">{SanitizationHelper.Sanitize(driverFileName)}</td>" + // title is essential for firefox
                        $"<td>{driver.NetworkProtocol}</td>" +
                        "<td style=\"text-align:center\" class=\"" + driverIsInUseCssClass + "\">" + "</td>" +
                        "<td style=\"text-align:center\">" + deviceIsOnlineCheckMarkColumHtmlCell + "</td>" +
                        lastColumnHiddenForUser + "</tr>");
                // Each driver also gets a hidden second row spanning all seven columns.
                tablerows.Append(
                    "<tr class=\"highlightingRow\" style=\"display:none;\"/><td colspan=\"7\" >" +
                    obtainDriverJsonRowText +
                    "</td></tr>");
            }

            // Closes the body; caption and thead were written at the start, so the literal holds
            // the table contents without the table element.
            tablerows.Append("</tbody>");
            this.litDeviceDrivers.TextUnsanitized = tablerows.ToString();
        }

        /// <summary>
        /// Builds the <see cref="ComputerUpgrade_Drivers"/> control.
        /// </summary>
        private void BuildScript()
        {
            // Builds one script block whose code runs on the domready event.
            var sb = new StringBuilder();

            sb.AppendLine("<script language=\"JavaScript\" type=\"text/JavaScript\">");

            sb.AppendLine("//<![CDATA[");

            sb.AppendLine("window.addEvent('domready',function() {");
            // The loader and cancel cell start hidden and are shown only by
            // displayButtons('post').
            sb.AppendLine("$('fileLoader').setStyle('display', 'none');");
            sb.AppendLine("$('tdCancel').setStyle('display', 'none');");

            // Each upload control contributes its own startup script inside the domready handler.
            foreach (UpdateFileUpload uploadControl in this._uploadControls)
            {
                sb.AppendLine(uploadControl.GetScript());
            }

            // Phase 'post' shows the loader and cancel cell, any other phase hides them; the
            // disable script of each upload control is appended inside this function body.
            sb.AppendLine("function displayButtons(phase) {");
            sb.AppendLine("if (phase == 'post') {");
            sb.AppendLine("$('fileLoader').setStyle('display', '');");
            sb.AppendLine("$('tdCancel').setStyle('display', '');}");
            sb.AppendLine("else {");
            sb.AppendLine("$('fileLoader').setStyle('display', 'none');");
            sb.AppendLine("$('tdCancel').setStyle('display', 'none');}");

            foreach (UpdateFileUpload uploadControl in this._uploadControls)
            {
                sb.AppendLine(uploadControl.GetDisableScript());
            }

            sb.AppendLine("}");

            //// Hide menu div when postback
            sb.AppendLine("function hideMenu() {");
            // hideMenu hides both the general menu div and the mngLev4 div by setting their
            // visibility to hidden.
            sb.AppendLine("document.getElements('div#menuGeneral').each(function(dmg) {");
            sb.AppendLine("dmg.setStyle('visibility', 'hidden');});");
            sb.AppendLine("document.getElements('div#mngLev4').each(function(dlf) {");
            sb.AppendLine("dlf.setStyle('visibility', 'hidden');});");
            sb.AppendLine("}");

            sb.AppendLine("});");

            sb.AppendLine("//]]>");
            sb.AppendLine("</script>");

            this.javaScriptPlaceHolder.TextUnsanitized = sb.ToString();
        }

        /// <summary>
        /// Builds the relative URL for every driver action, not only removal; (5, "DeleteDriver")
        /// gives "ComputerUpgrade_Drivers.aspx?DeleteDriver=5".
        /// </summary>
        private string RemoveDriverUrlCommand(int slot, string urlParameterKeyForCommand)
        {
            return string.Format(
                "ComputerUpgrade_Drivers.aspx?{0}={1}",
                urlParameterKeyForCommand,
                slot);
        }

        /// <summary>
        /// Intralib delete.
        /// </summary>
        private void DeleteDeviceDriverFile()
        {
            // Deletes the file at Request.FilePath if it exists and the file named in
            // Session["LastSentFile"]; any exception is swallowed.
            try
            {
                if (File.Exists(Request.FilePath))
                {
                    File.Delete(Request.FilePath);
                }

                var lastSentFile = Session["LastSentFile"] as string;
                FileSystemHelper.SafeDelete(lastSentFile, false);
            }
            catch
            {
                // Discard exception, anyway the file will be deleted at next Supervisor start
            }
            finally
            {
                // Reset in finally so the session upload state is cleared even when a delete
                // throws.
                Session["MustDeleteFile"] = false;
                Session["LastSentFile"] = string.Empty;

                // This message is set on every call, whether or not the deletes succeeded.
                this.GeneralMessage1.Text = this.Translate(DictionaryConstants.ERROR_UPLOADING_FILE_1);
            }
        }
        /// <summary>
        /// Initialize the upload control.
        /// </summary>
        private void InitializeUploadControl()
        {
            // Holds only the driver upload control; the wiring loop below applies to every entry
            // added here.
            this._uploadControls = new List<UpdateFileUpload>
                                       {
                                           this.uploadDeviceDrivers
                                       };

            foreach (var ucUpdateFileUpload in this._uploadControls)
            {
                // Handlers are attached on every request, since the page and its controls are
                // rebuilt each time.
                ucUpdateFileUpload.OnUploaded += ucUpdateFileUpload_OnUploaded;
                ucUpdateFileUpload.OnNoFileSelected += this.uploadControl_OnNoFileSelected;
                ucUpdateFileUpload.OnUnsupportedExtension += this.uploadControl_OnUnsupportedExtension;
                ucUpdateFileUpload.OnDeleting += this.uploadControl_OnDeleting;
                ucUpdateFileUpload.OnFileCheckFailed += this.uploadControl_OnFileNameCheckFailed;

                ucUpdateFileUpload.Type = UpdateFileUpload.FileType.Undefined;
                // Uploads are enabled from the same supervisor status helper used for the table
                // flag.
                ucUpdateFileUpload.Enabled = SupervisorStatusHelper.GetValueIfRunning(false, true);
            }

            //// Device drivers
            this.uploadDeviceDrivers.FilePath = Paths.FileUploadDirectoryDeviceDrivers;
            // NeedsRestart makes ucUpdateFileUpload_OnUploaded raise the restart flag after a
            // successful upload.
            uploadDeviceDrivers.NeedsRestart = true;
            // Only .bin files are accepted; other extensions raise OnUnsupportedExtension.
            uploadDeviceDrivers.SupportedExtension = ".bin";
        }

        /// <summary>
        /// Undefined means the request carried no driver action parameter.
        /// </summary>
        private enum FileDriverAction
        {
            Undefined = 0,

            Delete,

            TakeOnline,

            TakeOffline
        }

        /// <summary>
        /// Re-reads the listing and acts on the file at the given slot, so the slot points at the
        /// intended file only while the listing is unchanged since the page was rendered.
        /// </summary>
        private void ManageDriverFileDeletionOrMove(
            string urlParameterKey,
            ushort slotToManage,
            FileDriverAction fileDriverAction)
        {
            // let's read the file to get the one to delete
            Dictionary<int, FileInfo> interalLibFileSystemFilesAvailable = this.ReadAllDriversFileListDictionaryBySlot();

            // This lookup is outside the try block, so a slot missing from the listing throws
            // KeyNotFoundException to Page_Load.
            FileInfo fileInfo = interalLibFileSystemFilesAvailable[slotToManage];
            // A file that vanished since listing makes the method return without logging or
            // acting.
            if (!fileInfo.Exists)
            {
                // May be TS is having high cpu usage or deleted another driver right before this one
                // If execute SetSessionToRefresh(); then will delete the new instead of the trying to delete
                return;
            }

            try
            {
                // The activity is logged as a file removal for all three actions, including moves
                // between folders.
                var user = Session["WebUser"] as User;
                UserAction.Instance.Trace(
                    user,
                    UserActivityLoggingType.FileRemoved,
                    UserActivityLoggingMessages.RemoveFile,
                    new UploadFileInfo($"query parameter slot: {slotToManage}", fileInfo.Name, fileInfo.Name));

                string message =
                    $"Computer Upgrade Drivers page. Action on file {fileInfo.FullName}. Action: {fileDriverAction}.";
                // Delete removes the file; both online and offline moves go to the path
                // Paths.SwitchDriverPathBetweenOnlineOffline derives from the current full name.
                switch (fileDriverAction)
                {
                    case FileDriverAction.Delete:
                        {
                            Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Info, TraceScopes.Web), message);
                            FileSystemHelper.SafeDelete(fileInfo.FullName, false);
                            break;
                        }

                    case FileDriverAction.TakeOnline:
                    case FileDriverAction.TakeOffline:
                        {
                            string destination = Paths.SwitchDriverPathBetweenOnlineOffline(fileInfo.FullName);

                            Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Info, TraceScopes.Web), message + " Moving file to: " + destination);

                            fileInfo.MoveTo(destination);
                            break;
                        }
                }

                // Reached only when the action raised no exception.
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Info, TraceScopes.Web), message + " Operation succeeded.");
            }
            catch (Exception ex)
            {
                // Failures are traced and not rethrown, so Page_Load still signals a restart and
                // renders the table.
                Tracer.Trace(TraceLevel.Error, this, $"Error managing file at: {fileInfo.FullName} for action {fileDriverAction}.", ex);
            }
            finally
            {
                // clear url parameter to avoid reloading page with a delete query
                Request.QueryString[urlParameterKey] = null;
            }
        }

        #endregion PageElements

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(
            object sender,
            EventArgs e)
        {
            // The toolbar's edit-while-running option is shown only while lean data acquisition
            // reports Running.
            if (TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running)
            {
                this.ToolBar1.EditPageWhenAcquisitionRunningVisible = true;
            }

            PopupStartStop.IncludeModalPopupCss(this.modalPopupCSSLink, this);

            // Must precede BuildScript, which reads the upload control list built here.
            this.InitializeUploadControl();
            this.BuildScript();

            SetLabels();
            SetImages();

            SetFilter();

            // refresh this page mandatory for this, as I want the file to be deleted
            if (Request.QueryString["Cancel"] == "1")
            {
                // Cancel=1 removes the file of the interrupted upload and shows the upload error
                // message.
                this.DeleteDeviceDriverFile();
            }

            // Now check also if this action used the urlReload
            FileDriverAction actionToUndertake = FileDriverAction.Undefined;

            // urlReloadValue stays null when none of the three keys is present, which skips the
            // action below.
            string urlReloadValue;
            if (Request.QueryString.TryGetValue(DeleteDriverUrlParamKey, out urlReloadValue))
            {
                actionToUndertake = FileDriverAction.Delete;
                // The key is removed once read.
                Request.QueryString.Remove(DeleteDriverUrlParamKey);
            }
            else if (Request.QueryString.TryGetValue(TakeOfflineDriverUrlParamKey, out urlReloadValue))
            {
                actionToUndertake = FileDriverAction.TakeOffline;
                Request.QueryString.Remove(TakeOfflineDriverUrlParamKey);
            }
            else if (Request.QueryString.TryGetValue(TakeOnlineDriverUrlParamKey, out urlReloadValue))
            {
                actionToUndertake = FileDriverAction.TakeOnline;
                Request.QueryString.Remove(TakeOnlineDriverUrlParamKey);
            }

            // Both a non-empty slot value and a recognised action are needed before anything is
            // done.
            if (!string.IsNullOrEmpty(urlReloadValue)
                && (actionToUndertake != FileDriverAction.Undefined))
            {
                // Convert.ToUInt16 throws FormatException for non-numeric text and
                // OverflowException above 65535.
                var slotToManage = Convert.ToUInt16(urlReloadValue);

                this.ManageDriverFileDeletionOrMove(
                    DeleteDriverUrlParamKey,
                    slotToManage,
                    actionToUndertake);
                // The restart is signalled after any attempted action, even when the file was
                // missing or the action failed.
                this.SignalRestartNeeded();
                this.RefreshRestartNeededMessageAndToolbarButton();
            }

            // Built after the action so the table reflects the new file state; the restart UI is
            // refreshed again for requests without an action.
            this.BuildDeviceDriversSlotsTable();
            this.RefreshRestartNeededMessageAndToolbarButton();
        }

        /// <summary>
        /// Merges the online and offline folders, sorts by file name and numbers the files from 0.
        /// Online "b.bin" and offline "a.bin" give slot 0 = a.bin and slot 1 = b.bin.
        /// </summary>
        private Dictionary<int, FileInfo> ReadAllDriversFileListDictionaryBySlot()
        {
            // Materialised as a list so the offline array can be appended with AddRange.
            var fileSystemFilesAvailable =
                ComputerUpgrade.LoadFileList(Paths.DeviceDriverFolder, LoadingType.Driver).ToList();
            var fileSystemFilesOfflineDriversAvailable =
                ComputerUpgrade.LoadFileList(Paths.DeviceDriverOfflineFolder, LoadingType.Driver);

            Trace(
                string.Format(
                    "Drivers online count: {0} found in directory {1}",
                    fileSystemFilesAvailable.Count,
                    Paths.DeviceDriverFolder));
            Trace(
                string.Format(
                    "Drivers offline count: {0} found in directory {1}",
                    fileSystemFilesOfflineDriversAvailable.Length,
                    Paths.DeviceDriverOfflineFolder));

            fileSystemFilesAvailable.AddRange(fileSystemFilesOfflineDriversAvailable);

            var dictionaryForTableBySlot = new Dictionary<int, FileInfo>();

            int slot = 0;
            // OrderBy is stable, so a name found in both folders yields two slots with the online
            // file first.
            foreach (var fileInfo in fileSystemFilesAvailable.OrderBy(x => x.Name).ToArray())
            {
                dictionaryForTableBySlot.Add(slot, fileInfo);
                slot++;
            }

            return dictionaryForTableBySlot;
        }

        /// <summary>
        /// Refresh restart needed message and button state.
        /// </summary>
        private void RefreshRestartNeededMessageAndToolbarButton()
        {
            // Reads the restart flag shared through the supervisor.
            bool restartNeeded = TheSupervisor.RestartNeeded;

            var message = Translate(DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT);
            // An empty text clears the warning when no restart is pending.
            GeneralMessageRestartNeeded.Text = restartNeeded ? message : "";

            this.ToolBar1.RestartServiceVisible = restartNeeded;
            this.ToolBar1.SetButtonVisibility();

            if (restartNeeded)
            {
                // Only when a restart is pending is the leaving-page warning script emitted, using
                // the same sanitized message.
                this.litJsStartupParameters.TextUnsanitized = $"<script type=\"text/JavaScript\"> $userLeavingPageMessage = \"{SanitizationHelper.Sanitize(message)}\"; </script>";
            }
        }

        private void SetFilter()
        {
            // Column 2 in 1-based counting is the Model column of the driver table.
            var networkFilter = new NetworkFilterDriversSection
            {
                Visible = true,
                ColumnDescriptionPosition1Based = 2,
                CultureInfo = this.CultureInfo,
            };

            this.literalDriverSearch.TextUnsanitized = networkFilter.RenderInline();
        }
        /// <summary>
        /// Sets the images on the controls.
        /// </summary>
        protected override void SetImages()
        {
            // Icon shown on the driver upload control.
            this.uploadDeviceDrivers.ImageUrl = "/media/img/Others/Upgrade/Device.gif";
        }

        /// <summary>
        /// Initializes the text for the labels on the controls.
        /// </summary>
        protected override void SetLabels()
        {
            this.litCancelUpgrade.TextUnsanitized = SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.CANCEL));

            this.litLoadingInProgress.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.SENDING_FILE_TO_SERVER_PLEASE_WAIT[this.CultureCode]);
            this.literalBoxTitle.TextUnsanitized = SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.DEVICE_DRIVERS));

            // The upload control gets no title of its own; the box title literal above labels the
            // section.
            this.uploadDeviceDrivers.Title = null;
        }

        /// <summary>
        /// Initializes the title for the controls.
        /// </summary>
        protected override void SetTitle()
        {
            // The page title has two levels: the computer section, then a second level from
            // dictionary item 1144.
            this.PageTitle1.AddLevel(this.Translate(DictionaryConstants.COMPUTER));
            this.PageTitle1.AddLevel(Translate((short)1144));
        }

        private void SignalRestartNeeded()
        {
            // RefreshSupervisorStatus follows so every process sees the same restart flag.
            TheSupervisor.RestartNeeded = true;

            // MUST do because the flag "restartNeeded" among process must be the same
            RefreshSupervisorStatus();
        }

        #region ucUpdateFileUpload events

        /// <summary>
        /// Event handler. Called when a file is uploaded.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Dalvato.Go.Common.DataTypes.EventArgs&lt;System.Web.UI.WebControls.FileUpload&gt;"/> instance containing the event data.</param>
        private void ucUpdateFileUpload_OnUploaded(object sender, Dalvato.Go.Common.DataTypes.EventArgs<System.Web.UI.WebControls.FileUpload> e)
        {
            // Events from senders that are not UpdateFileUpload are ignored.
            var control = sender as UpdateFileUpload;
            if (control == null)
            {
                return;
            }

            // Only controls marked NeedsRestart, such as the driver upload, raise the restart
            // flag.
            if (control.NeedsRestart)
            {
                this.SignalRestartNeeded();
                this.RefreshRestartNeededMessageAndToolbarButton();
            }

            // Shown after the restart handling, replacing any earlier message on the page.
            GeneralMessage1.Text = DictionaryConstants.FILE_HAS_BEEN_UPLOADED[CultureCode];
        }

        /// <summary>
        /// Removes the last uploaded file the same way a Cancel request does.
        /// </summary>
        private void uploadControl_OnDeleting(object sender, System.EventArgs e)
        {
            // refresh this page mandatory for this, as I want the file to be deleted
            this.DeleteDeviceDriverFile();
        }

        private void uploadControl_OnFileNameCheckFailed(object sender, Dalvato.Go.Common.DataTypes.EventArgs<UpdateFileUpload.FileCheckResult> e)
        {
            if (!(sender is UpdateFileUpload))
            {
                return;
            }

            // Shows the reason the upload control's file check reported.
            GeneralMessage1.Text = e.Value.InvalidFileMessage;
        }

        /// <summary>
        /// Event handler. Called when no file is selected.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void uploadControl_OnNoFileSelected(object sender, System.EventArgs e)
        {
            // The message comes from dictionary item 30046.
            GeneralMessage1.Text = this.Translate((short)30046);
        }

        /// <summary>
        /// Event handler. Called when an unsupported file is selected.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void uploadControl_OnUnsupportedExtension(object sender, System.EventArgs e)
        {
            var control = sender as UpdateFileUpload;
            if (control == null)
            {
                return;
            }

            // The translated message is formatted with the control's accepted extension, ".bin"
            // for the driver upload.
            GeneralMessage1.Text = string.Format(
                this.Translate(DictionaryConstants.FILE_EXTENSION_IS_NOT_VALID),
                control.SupportedExtension);
        }

        #endregion ucUpdateFileUpload events

        /// <summary>
        /// Gets a value indicating with which business function the ASPX page is associated with.
        /// </summary>
        /// <value>
        /// The business function id.
        /// </value>
        protected override int BusinessFunctionId
        {
            // The page shares the application upgrade business function.
            get { return BusinessFunctionConstants.UPGRADE_APPLICATION; }
        }
    }
}
