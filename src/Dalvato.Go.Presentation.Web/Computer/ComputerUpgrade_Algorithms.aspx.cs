/*
 * Lists the installed algorithm driver packages, lets the user upload or upgrade one as a .zip,
 * and lets them remove one. Page_Load redirects away if the algorithm manager is disabled.
 * Otherwise it wires the two upload controls, writes the client script, handles cancel and delete
 * requests from the query string, and then renders the driver table and restart notice. Each
 * Remove button links back to this page with its position in the file list from
 * ComputerUpgrade.LoadFileList, and ManageDeletion indexes a freshly loaded list with that number,
 * so both must load the same folder and type. Uploads arrive through control events after
 * Page_Load, reach the algorithm manager, and flag a supervisor restart.
 */
namespace Dalvato.Go.Presentation.Web.Computer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Text;
    using Dalvato.Go.Business;
    using Dalvato.Go.Common.DataTypes;
    using Dalvato.Go.Presentation.Common;
    using Dalvato.Go.Presentation.Web.UC;
    using Dalvato.Go.Trace;
    using Dalvato.Go.Constants;
    using Dalvato.Go.Constants.Enums;
    using Dalvato.Go.Common;
    using Dalvato.Go.Supervisor;
    using Dalvato.Go.Business.Users;
    using Dalvato.Go.Common.Helpers;
    using System.IO;
    using Dalvato.Go.DataAcquisition.Common.Interfaces;
    using Dalvato.Go.Business.UserActivityLogging;

    public partial class ComputerUpgrade_Algorithms : WebPage
    {
        /// <summary>
        /// Query-string key that serves three purposes: building the Remove links, detecting a
        /// delete request in Page_Load, and choosing the algorithm-manager step in ManageDeletion.
        /// </summary>
        private const string DeleteAlgorithmUrlParamKey = "DeleteAlgorithm";

        /// <summary>
        /// Dictionary id that SetTitle translates for the second title level.
        /// </summary>
        private const short UpgradeDictionaryId = 1144;

        /// <summary>
        /// Dictionary id that uploadControl_OnNoFileSelected translates for its message.
        /// </summary>
        private const short EmptyFileDictionaryId = 30046;

        /// <summary>
        /// Filled by InitializeControls; BuildScript loops over it, so InitializeControls must run
        /// first.
        /// </summary>
        private List<UpdateFileUpload> _uploadControls;

        protected override int BusinessFunctionId
        {
            get { return 6; }
        }

        /// <summary>
        /// Writes a domready script that hides the loader and cancel cell and appends each
        /// control's own script. It also defines displayButtons, which shows those two elements
        /// when phase is 'post' and hides them otherwise, and hideMenu. Both functions are declared
        /// inside the domready callback, so they are scoped to it.
        /// </summary>
        private void BuildScript()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<script language=\"JavaScript\" type=\"text/JavaScript\">");
            sb.AppendLine("//<![CDATA[");
            sb.AppendLine("window.addEvent('domready',function() {");
            sb.AppendLine("$('fileLoader').setStyle('display', 'none');");
            sb.AppendLine("$('tdCancel').setStyle('display', 'none');");
            // Each control's startup script goes before displayButtons, while its disable script
            // goes inside displayButtons and runs with every call.
            foreach (UpdateFileUpload ucUpdateFileUpload in _uploadControls)
            {
                sb.AppendLine(ucUpdateFileUpload.GetScript());
            }

            sb.AppendLine("function displayButtons(phase) {");
            sb.AppendLine("if (phase == 'post') {");
            sb.AppendLine("$('fileLoader').setStyle('display', '');");
            sb.AppendLine("$('tdCancel').setStyle('display', '');}");
            sb.AppendLine("else {");
            sb.AppendLine("$('fileLoader').setStyle('display', 'none');");
            sb.AppendLine("$('tdCancel').setStyle('display', 'none');}");
            foreach (UpdateFileUpload ucUpdateFileUpload in _uploadControls)
            {
                sb.AppendLine(ucUpdateFileUpload.GetDisableScript());
            }

            sb.AppendLine("}");
            sb.AppendLine("function hideMenu() {");
            sb.AppendLine("document.getElements('div#menuGeneral').each(function(dmg) {");
            sb.AppendLine("dmg.setStyle('visibility', 'hidden');});");

            sb.AppendLine("document.getElements('div#mngLev4').each(function(dlf) {");
            sb.AppendLine("dlf.setStyle('visibility', 'hidden');});");
            sb.AppendLine("}");

            sb.AppendLine("});");
            sb.AppendLine("//]]>");
            sb.AppendLine("</script>");
            javaScriptPlaceHolder.Text = sb.ToString();
        }
        

        /// <summary>
        /// Cancel cleanup, reached from Cancel=1 or a control's OnDeleting event. It deletes
        /// Request.FilePath and the session's "LastSentFile" path inside SafeHelper.SafeAction.
        /// </summary>
        private void DeleteFile()
        {
            try
            {
                SafeHelper.SafeAction(() =>
                {
                    FileSystemHelper.SafeDelete(Request.FilePath, false);
                    string lastSentFile = Session["LastSentFile"] as string;
                    if(!string.IsNullOrEmpty(lastSentFile))
                    {
                        FileSystemHelper.SafeDelete(lastSentFile, false);
                    }
                });
            }
            finally
            {
                // The finally block resets the session flags and sets the error message even if
                // the deletion throws.
                Session["MustDeleteFile"] = false;
                Session["LastSentFile"] = string.Empty;
                GeneralMessage1.Text = Translate(DictionaryConstants.ERROR_UPLOADING_FILE_1);
            }
        }

        /// <summary>
        /// Both controls get the same event handlers and defaults first, then their own type,
        /// target folder and extension.
        /// </summary>
        private void InitializeControls()
        {
            _uploadControls = new List<UpdateFileUpload> { uploadAlgorithmDrivers, upgradeAlgorithmDrivers };
            foreach (UpdateFileUpload ucUpdateFileUpload in _uploadControls)
            {
                ucUpdateFileUpload.OnUploaded += ucUpdateFileUpload_OnUploaded;
                ucUpdateFileUpload.OnNoFileSelected += uploadControl_OnNoFileSelected;
                ucUpdateFileUpload.OnUnsupportedExtension += uploadControl_OnUnsupportedExtension;
                ucUpdateFileUpload.OnDeleting += uploadControl_OnDeleting;
                ucUpdateFileUpload.OnFileCheckFailed += uploadControl_OnFileNameCheckFailed;
                ucUpdateFileUpload.Type = UpdateFileUpload.FileType.Undefined;
                // Uses the same GetValueIfRunning(false, true) call that
                // ManageAlgorithmDriversSlots uses to decide whether to show Remove buttons.
                ucUpdateFileUpload.Enabled = SupervisorStatusHelper.GetValueIfRunning(false, true);
            }

            // Type is what ucUpdateFileUpload_OnUploaded switches on to tell an install from an
            // upgrade.
            uploadAlgorithmDrivers.Type = UpdateFileUpload.FileType.AlgorithmPackage;
            uploadAlgorithmDrivers.Accept = ".zip,application/octet-stream,application/zip,application/x-zip,application/x-zip-compressed,multipart/x-zip";

            upgradeAlgorithmDrivers.Type = UpdateFileUpload.FileType.AlgorithmPackageUpgrade;
            upgradeAlgorithmDrivers.Accept = uploadAlgorithmDrivers.Accept;

            uploadAlgorithmDrivers.FilePath = Paths.FileUploadDirectoryDeviceDrivers;
            upgradeAlgorithmDrivers.FilePath = Paths.FileUploadDirectoryDeviceDrivers;

            uploadAlgorithmDrivers.SupportedExtension = ".zip";
            upgradeAlgorithmDrivers.SupportedExtension = ".zip";

            // With both flags true, each upload by either control flags a restart in
            // ucUpdateFileUpload_OnUploaded.
            uploadAlgorithmDrivers.NeedsRestart = true;
            upgradeAlgorithmDrivers.NeedsRestart = true;
        }

        /// <summary>
        ///     Manage the UI related to driver files slots.
        /// </summary>
        private void ManageAlgorithmDriversSlots()
        {
            bool supervisorIsRunning = SupervisorStatusHelper.GetValueIfRunning(false, true);
            // Row buttons refer to positions in this array, and ManageDeletion reloads it the same
            // way.
            FileInfo[] fileList = ComputerUpgrade.LoadFileList(Paths.DeviceDriverFolder, LoadingType.Algorithm);

            int selectedIndex = 0;
            StringBuilder html = new StringBuilder();
            // Select is lazy, so GetDriverFileInfo runs for each file only when the OrderBy below
            // enumerates it.
            IEnumerable<IDriverFileInfo> driverInfos = fileList.Select(f => TheSupervisor.GetDriverFileInfo(f.FullName));

            // The extra header cell appears only when the Remove column is rendered, which keeps
            // header and rows aligned.
            string empHtml = supervisorIsRunning ? "<th></th>" : "";
            html.AppendLine("<tr><th></th>" +
                "<th>" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.FILE_NAME)) + "</th>" +
                "<th>" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.PROTOCOL)) + "</th>" +
                "<th>" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.IN_USE)) + "</th>" +
                empHtml + "</tr>");

            int rowIndex = 0;
            // Sorting on !IsItInUse puts in-use drivers first, because false sorts before true.
            // OrderBy is stable, so each group keeps fileList order. Example: A (unused) then B
            // (in use) render as row 1 = B, row 2 = A.
            foreach (IDriverFileInfo driverInfo in driverInfos.OrderBy(d => !d.IsItInUse))
            {
                // rowIndex is only the displayed number. selectedIndex is the position in fileList
                // that the Remove link sends back.
                rowIndex++;
                string fileName = string.Empty;
                int index = 0;
                // Matching on full path recovers the file's name and its index in fileList after
                // the reordering.
                foreach (FileInfo fi in fileList)
                {
                    if (fi.FullName == driverInfo.Path)
                    {
                        fileName = fi.Name;
                        selectedIndex = index;
                        break;
                    }
                    index++;
                }
                string modelList = StringHelper.Listing(driverInfo.Models, " \n");
                // Models are joined with " \n" and followed by the Id. The result is HTML-encoded
                // because it goes inside the title attribute.
                string title = HttpUtility.HtmlEncode(string.Format("{0}\n \n Id: {1}", modelList, driverInfo.Id));
                string imgOrNothing = driverInfo.IsItADriver ? "" : "Not a driver";
                // A package that is not a driver gets "*" after its number, e.g. "3*" for the
                // third row, plus a "Not a driver" tooltip.
                string rowLabel = string.Format("{0}{1}", rowIndex, driverInfo.IsItADriver ? "" : "*");
                // NetworkProtocol is nullable; a null value leaves the cell empty.
                string proto = driverInfo.NetworkProtocol.HasValue ? SanitizationHelper.Sanitize(driverInfo.NetworkProtocol.ToString()) : "";
                // The checkbox only displays the flag, because onclick returning false stops
                // toggling.
                string isInUse = driverInfo.IsItInUse ? "checked" : "";

                // For fileList[2] the button goes to
                // ComputerUpgrade_Algorithms.aspx?DeleteAlgorithm=2, which Page_Load passes to
                // ManageDeletion.
                empHtml = !supervisorIsRunning
                    ? ""
                    : "<td>" +
                      string.Format("<input type=\"button\" id=\"btnExecute{0}\" name=\"btnExecute{1}\" ", selectedIndex, selectedIndex) +
                      string.Format("onClick=\"javascript: window.location='ComputerUpgrade_Algorithms.aspx?{0}={1}'\" ", DeleteAlgorithmUrlParamKey, selectedIndex) +
                      "value=\"" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.REMOVE)) + "\"></input></td>";
                html.AppendLine("<tr class=\"highlightingRow\" title=\"" + title + "\">" +
                    "<td title=\"" + imgOrNothing + "\">" + rowLabel + "</td>" +
                    "<td>" + SanitizationHelper.Sanitize(fileName) + "</td>" +
                    "<td>" + proto + "</td>" +
                    "<td style=\"text-align:center\">" + "<input type=\"checkbox\" " + isInUse + " onclick=\"return false\">" + "</td>" +
                    empHtml + "</tr>");
            }

            litAlgorithmDrivers.Text = html.ToString();
        }

        /// <summary>
        ///     React to the delete buttons.
        /// </summary>
        /// <param name="queryString">The query string key.</param>
        /// <param name="fileList">The current files list.</param>
        /// <param name="onFileDeleted">Optional callback. Perform additional work after deleting.</param>
        private void ManageDeletion(string queryString, FileInfo[] fileList, Action<FileInfo> onFileDeleted)
        {
            // The index is parsed before the try block. Example: with 3 files, a value of 3 fails
            // the bound check and nothing happens.
            UInt16 pos = Convert.ToUInt16(Request.QueryString[queryString]);
            if (pos >= fileList.Length)
            {
                return;
            }
            FileInfo chosenPackage = fileList[pos];
            // The file may have been removed since the list was loaded.
            if (!chosenPackage.Exists)
            {
                return;
            }
            try
            {
                // The removal is logged before the delete, with the query key as the first
                // UploadFileInfo argument.
                UserAction.Instance.Trace(Session["WebUser"] as User, UserActivityLoggingType.Upgrade, UserActivityLoggingMessages.RemoveFile, new UploadFileInfo(queryString, chosenPackage.Name, chosenPackage.Name));
                chosenPackage.Delete();
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.MoreDetailed, TraceScopes.Web), "Upgrade page. Delete file at: " + chosenPackage.FullName);
                // Page_Load passes null, so this branch runs only for callers that give a
                // callback.
                if (onFileDeleted != null)
                {
                    Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.MoreDetailed, TraceScopes.Web), "Upgrade page. Post-deletion actions of: " + chosenPackage.FullName + " detected.");
                    // The second lambda traces any exception from the callback at General level.
                    SafeHelper.SafeAction(() =>
                    {
                        onFileDeleted(chosenPackage);
                        Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.MoreDetailed, TraceScopes.Web), "Upgrade page. Post-deletion actions of: " + chosenPackage.FullName + " succeeded.");
                    },
                        ex => Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.General, TraceScopes.Web), "Upgrade page. Post-deletion actions of: " + chosenPackage.FullName + " failed with exception.", ex));
                }
                // Only algorithm deletions notify the algorithm manager, by file name, and flag a
                // restart.
                if (queryString.Equals(DeleteAlgorithmUrlParamKey))
                {
                    TheSupervisor.Instance.Lean.AlgorithmManager.RemoveAlgorithmDriver(chosenPackage.Name, Session["WebUser"] as User);
                    SignalRestartNeeded();
                }
            }
            catch (Exception ex)
            {
                // Exceptions from logging, deleting or the manager are traced, and the page keeps
                // rendering.
                Tracer.Trace(TraceLevel.General, this, "Error deleting file at: " + chosenPackage.FullName, ex);
            }
            finally
            {
                Request.QueryString[queryString] = null;
            }
        }


        /// <summary>
        ///     Load related event. Obviously.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect(string) ends the response, so nothing below runs when the manager
            // is disabled.
            if (!TheSupervisor.Instance.Lean.AlgorithmManager.IsEnabled)
            {
                Response.Redirect("/Computer/ComputerUpgrade.aspx");
                return;
            }

            if (TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running)
            {
                ToolBar1.EditPageWhenAcquisitionRunningVisible = true;
            }

            PopupStartStop.IncludeModalPopupCss(modalPopupCSSLink, this);
            // Must run before BuildScript, which reads _uploadControls. The control events are
            // wired here during Load, before the upload events fire.
            InitializeControls();
            BuildScript();
            SetLabels();
            SetImages();

            if (Request.QueryString["Cancel"] == "1")
            {
                DeleteFile();
            }

            // Deletion runs before ManageAlgorithmDriversSlots so the table no longer shows the
            // removed file.
            if (Request.QueryString[DeleteAlgorithmUrlParamKey] != null)
            {
                FileInfo[] fileList = ComputerUpgrade.LoadFileList(Paths.DeviceDriverFolder, LoadingType.Algorithm);
                ManageDeletion(DeleteAlgorithmUrlParamKey, fileList, null);
            }

            ManageAlgorithmDriversSlots();

            // Runs last, so a restart flagged by ManageDeletion during this load is already shown.
            RefreshRestartNeededMessageAndToolbarButton();
        }

        /// <summary>
        /// The message and the toolbar restart button both follow the shared
        /// TheSupervisor.RestartNeeded flag; SetButtonVisibility applies the change.
        /// </summary>
        private void RefreshRestartNeededMessageAndToolbarButton()
        {
            bool restartSupervisor = TheSupervisor.RestartNeeded;
            string reboot = Translate(DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT);
            GeneralMessageRestartNeeded.Text = restartSupervisor ? reboot : "";
            ToolBar1.RestartServiceVisible = restartSupervisor;
            ToolBar1.SetButtonVisibility();
        }

        protected override void SetImages()
        {
            uploadAlgorithmDrivers.ImageUrl = "/media/img/Others/Upgrade/Device.gif";
        }

        protected override void SetLabels()
        {
            litCancelUpgrade.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.CANCEL));
            // This text is looked up by culture code directly rather than through Translate.
            litLoadingInProgress.Text = SanitizationHelper.Sanitize(DictionaryConstants.SENDING_FILE_TO_SERVER_PLEASE_WAIT[CultureCode]);
            literalBoxTitle.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.ALGORITHMS_DRIVERS));
            uploadAlgorithmDrivers.Title = null;
        }

        /// <summary>
        ///     Set page title.
        /// </summary>
        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.COMPUTER));
            PageTitle1.AddLevel(Translate(UpgradeDictionaryId));
        }

        /// <summary>
        /// Sets the shared restart flag. The caller still has to refresh the message and toolbar:
        /// Page_Load does it at its end, and the upload handler does it itself.
        /// </summary>
        private void SignalRestartNeeded()
        {
            TheSupervisor.RestartNeeded = true;
            RefreshSupervisorStatus();
        }

        /// <summary>
        /// Both package types call UploadAlgorithmPackage, passing true only for an upgrade. A null
        /// or empty result means success and redirects; otherwise the result is shown as the error
        /// text. An Undefined type skips the switch and shows the uploaded message.
        /// </summary>
        private void ucUpdateFileUpload_OnUploaded(object sender, EventArgs<FileUpload> e)
        {
            UpdateFileUpload uploadControl = sender as UpdateFileUpload;
            if (uploadControl == null)
            {
                return;
            }

            string saveAsPath = e.Value.LastSavedFilePath;
            string result = null;

            switch (uploadControl.Type)
            {
                case UpdateFileUpload.FileType.AlgorithmPackage:
                case UpdateFileUpload.FileType.AlgorithmPackageUpgrade:
                    result = TheSupervisor.Instance.Lean.AlgorithmManager.UploadAlgorithmPackage(saveAsPath, User, CultureInfo, uploadControl.Type == UpdateFileUpload.FileType.AlgorithmPackageUpgrade);
                    // Rebuilt because this event fires after Page_Load has already rendered the
                    // table.
                    ManageAlgorithmDriversSlots();
                    if (string.IsNullOrEmpty(result))
                    {
                        // The redirect ends the response, so the restart and message code below
                        // runs only when result holds an error.
                        Response.Redirect("/Settings/Networks_Algorithms.aspx");
                    }
                    break;
            }

            if (uploadControl.NeedsRestart)
            {
                SignalRestartNeeded();
                // This is needed because Page_Load's own refresh ran before this event.
                RefreshRestartNeededMessageAndToolbarButton();
            }


            GeneralMessage1.Text = !string.IsNullOrEmpty(result) ? result : DictionaryConstants.FILE_HAS_BEEN_UPLOADED[CultureCode];

        }

        /// <summary>
        /// A delete from a control gets the same cleanup as Cancel=1.
        /// </summary>
        private void uploadControl_OnDeleting(object sender, EventArgs e)
        {
            DeleteFile();
        }

        private void uploadControl_OnFileNameCheckFailed(object sender, EventArgs<UpdateFileUpload.FileCheckResult> e)
        {
            UpdateFileUpload uploadControl = sender as UpdateFileUpload;
            if (uploadControl == null)
            {
                return;
            }
            // The control supplies the wording of the failure message.
            GeneralMessage1.Text = e.Value.InvalidFileMessage;
        }

        private void uploadControl_OnNoFileSelected(object sender, EventArgs e)
        {
            GeneralMessage1.Text = Translate(EmptyFileDictionaryId);
        }

        private void uploadControl_OnUnsupportedExtension(object sender, EventArgs e)
        {
            UpdateFileUpload uploadControl = sender as UpdateFileUpload;
            if (uploadControl == null)
            {
                return;
            }
            // The translated format is filled with the control's SupportedExtension, ".zip" for
            // both controls.
            GeneralMessage1.Text = string.Format(Translate(DictionaryConstants.FILE_EXTENSION_IS_NOT_VALID), uploadControl.SupportedExtension);
        }
    }
}
