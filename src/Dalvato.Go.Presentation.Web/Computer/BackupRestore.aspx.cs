/*
 * Serves the settings backup and restore page: one button builds a backup zip and streams it to
 * the browser, and an upload control stores a restore zip at BackupAndRestore.RestoreFilePath.
 * Page_Load wires the upload control, writes client script and labels, handles the "Cancel" and
 * deletion query strings, then on first load reads the stored restore and shows the sections it
 * contains as checkboxes. Uploading and applying both rerun that display routine; applying passes
 * the ticked sections to BackupAndRestore.RestoreFromBackup and, when it answers true, sets
 * TheSupervisor.RestartNeeded and refreshes the toolbar. Editing is blocked while data acquisition
 * or the supervisor runs, and session keys carry the backup-in-progress flag and the last sent
 * file across requests.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Exceptions;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Supervisor;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Trace;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Business.UserActivityLogging;


namespace Dalvato.Go.Presentation.Web.Computer
{
    using User = Dalvato.Go.Business.Users.User;
    /// <summary>
    /// Page for backing up and restoring settings; its control fields are bound from the markup,
    /// and Page_Load rebuilds wiring, script and labels on every request.
    /// </summary>
    public class BackupRestore : WebPage
    {
        /// <summary>
        /// Query-string key written into the remove button's link by ManageRestoreDeletionSlot; its
        /// presence in Page_Load triggers ManageDeletion.
        /// </summary>
        private const string DeleteRestoreFile = "DeleteRestore";
        /// <summary>
        /// Session key set by Send before it creates a backup; while the key is present, Send
        /// returns at once, so another click in the same session creates and sends nothing.
        /// </summary>
        private const string SessionBackupInProcess = "SessionBackupInProcess";
        /// <summary>
        /// A new page object is built for each request, so this starts at 0; Page_Load sets it to 1
        /// before click handlers run, and Send creates a backup only when it is 1.
        /// </summary>
        private int downloadCounter;
        protected Content Content2;
        protected ToolBar ToolBar1;
        protected Content Css1;
        protected Literal modalPopupCSSLink;
        protected Content topForm;
        protected PopupStartStop popupStartStop;
        protected PopupGenericFrame popupGenericFrame;
        protected Content Content3;
        protected Literal javaScriptPlaceHolder;


        protected GeneralMessage GeneralMessageRestartNeeded;
        protected Literal literalBoxtitleBackup;
        protected System.Web.UI.WebControls.Image imageDownloadBackup;
        protected Button buttonDownloadBackup;
        protected Literal literalBoxTitleRestore;
        protected GeneralMessage warningMessage;
        protected GeneralMessage generalMessage;
        protected Literal litLoadingInProgress;
        protected Literal litCancelUpgrade;
        protected UpdateFileUpload uploadRestoreFile;
        protected Literal litRestoreDeletion;
        protected Literal litMessage;
        protected Panel panelRestore;
        protected CheckBox checkBoxNetworkNamingSnapshot;
        protected CheckBox checkBoxNetworkNamingRules;
        protected CheckBox checkBoxDeviceTemplates;
        protected CheckBox checkBoxAlarmConfiguration;
        protected CheckBox checkBoxScheduledActions;
        protected CheckBox checkBoxLayoutPages;
        protected CheckBox checkBoxGenericSettings;
        protected CheckBox checkBoxDeviceDrivers;
        protected Button buttonApplySelected;
        protected Content Content5;
        protected PageTitle PageTitle1;

        // Ritorna un array vuoto oppure con il singolo file di restore
        private static FileInfo[] Singleton(string path)
        {
            // Lets callers loop over "the restore file" without a separate existence check: zero
            // iterations when absent, one when present.
            return File.Exists(path) ? new[] { new FileInfo(path) } : new FileInfo[0];
        }

        /// <summary>
        /// Writes a domready script into javaScriptPlaceHolder that hides the upload progress and
        /// cancel cell at start, inserts the upload control's own script, and defines
        /// displayButtons and hideMenu; this method only defines those two functions and does not
        /// call them.
        /// </summary>
        private void BuildScript()
        {
            var scriptStringBuilder = new StringBuilder();
            scriptStringBuilder.AppendLine("<script language=\"JavaScript\" type=\"text/JavaScript\">");
            // The CDATA markers keep the script body from being parsed as markup when the page is
            // treated as XHTML.
            scriptStringBuilder.AppendLine("//<![CDATA[");
            scriptStringBuilder.AppendLine("window.addEvent('domready',function() {");
            // disabilitazione di visualizzazione parziale delle div relative
            // alla barra di upload e ai pulsanti di Upload e cancel
            scriptStringBuilder.AppendLine("$('fileLoader').setStyle('display', 'none');");
            scriptStringBuilder.AppendLine("$('tdCancel').setStyle('display', 'none');");

            scriptStringBuilder.AppendLine(uploadRestoreFile.GetScript());

            // displayButtons('post') shows the progress bar and cancel cell; any other phase hides
            // both and also runs the upload control's disable script.
            scriptStringBuilder.AppendLine("function displayButtons(phase) {");
            scriptStringBuilder.AppendLine("if (phase == 'post') {");
            scriptStringBuilder.AppendLine("$('fileLoader').setStyle('display', '');");
            scriptStringBuilder.AppendLine("$('tdCancel').setStyle('display', '');}");

            scriptStringBuilder.AppendLine("else {");
            scriptStringBuilder.AppendLine("$('fileLoader').setStyle('display', 'none');");
            scriptStringBuilder.AppendLine("$('tdCancel').setStyle('display', 'none');}");

            scriptStringBuilder.AppendLine(uploadRestoreFile.GetDisableScript());

            scriptStringBuilder.AppendLine("}");

            // Script to hide Popup Menu on after upload is done
            scriptStringBuilder.AppendLine("function hideMenu() {");
            // Hides every div with id menuGeneral or mngLev4 by visibility, so the elements keep
            // their layout space.
            scriptStringBuilder.AppendLine("document.getElements('div#menuGeneral').each(function(dmg) {");
            scriptStringBuilder.AppendLine("dmg.setStyle('visibility', 'hidden');});");
            scriptStringBuilder.AppendLine("document.getElements('div#mngLev4').each(function(dlf) {");
            scriptStringBuilder.AppendLine("dlf.setStyle('visibility', 'hidden');});");
            scriptStringBuilder.AppendLine("}");

            scriptStringBuilder.AppendLine("});");
            scriptStringBuilder.AppendLine("//]]>");
            scriptStringBuilder.AppendLine("</script>");

            // The script is markup built here from literals plus the upload control's output, so
            // it is assigned through TextUnsanitized.
            javaScriptPlaceHolder.TextUnsanitized = scriptStringBuilder.ToString();
        }

        protected void buttonApplySelected_Click(object sender, EventArgs e)
        {
            // Each checkbox maps one-to-one to a RestoreSettings flag, so an unticked box leaves
            // that section out of the restore.
            var settings = new RestoreSettings
            {
                AlarmConfiguration = checkBoxAlarmConfiguration.Checked,
                DeviceTemplates = checkBoxDeviceTemplates.Checked,
                DeviceDrivers = checkBoxDeviceDrivers.Checked,
                GenericSettings = checkBoxGenericSettings.Checked,
                NetworkNamingSnapshot = checkBoxNetworkNamingSnapshot.Checked,
                NetworkNamingRules = checkBoxNetworkNamingRules.Checked,
                ScheduledActions = checkBoxScheduledActions.Checked,
                LayoutPages = checkBoxLayoutPages.Checked
            };

            // Se il restore della rete è andato a buon fine, allora segnaliamo a tutti i supervisori
            // precedentemente avviati che avremo bisogno di riavviarli
            var queryRestartNeeded = BackupAndRestore.RestoreFromBackup(settings);

            // Only a true result touches the supervisor flag; a false result leaves any earlier
            // restart-needed state as it was.
            if (queryRestartNeeded)
            {
                SignalRestartNeeded();
                RefreshRestartNeededMessageAndToolbarButton();
            }

            // Reloads the stored restore so the checkboxes, their enabled state and the panel
            // match the state after applying.
            DisplayInformationForPreviouslyLoadedRestore();

            generalMessage.Text = DictionaryConstants.SETTINGS_HAVE_BEEN_RESTORED[CultureCode];

            // Logs the apply with the restore file path and the selected sections as text from
            // settings.PrintAll.
            UserAction.Instance.Trace(Session["WebUser"] as User,
                                                UserActivityLoggingType.FileManager,
                                                UserActivityLoggingMessages.BackupRestoreApplyFile,
                                                new BackupRestoreInfo(BackupAndRestore.RestoreFilePath, settings.PrintAll));
        }

        protected void buttonDownloadBackup_Click(object sender, EventArgs e)
        {
            Send();
        }


        /// <summary>
        /// Reached from the "Cancel=1" query string and from the upload control's OnDeleting event.
        /// Exceptions from either delete are swallowed; the finally block then clears both session
        /// keys and sets the message, so those steps run whether or not deletion threw.
        /// </summary>
        private void DeleteFile()
        {
            try
            {
                // delete the uploaded file, if exist
                try
                {
                    FileSystemHelper.SafeDelete(Request.FilePath, false);
                    var file = Session["LastSentFile"] as string;

                    if (!String.IsNullOrEmpty(file))
                        FileSystemHelper.SafeDelete(file, false);
                }
                catch
                {
                    // do nothing
                }
            }
            finally
            {
                // resetting session
                Session["MustDeleteFile"] = false;
                Session["LastSentFile"] = string.Empty;

                // resetting stuff
                generalMessage.Text = Translate(DictionaryConstants.ERROR_UPLOADING_FILE_1);
            }
        }

        /// <summary>
        /// Called from Page_Load when acquisition is Running; turns off upload, apply and all eight
        /// section checkboxes so no restore can be started from this request.
        /// </summary>
        private void DisableControlsWhenAcquisitionRunning()
        {
            uploadRestoreFile.Enabled = false;
            buttonApplySelected.Enabled = false;

            var checkBoxes = new[]
                {
                checkBoxAlarmConfiguration,
                checkBoxDeviceDrivers,
                checkBoxDeviceTemplates,
                checkBoxGenericSettings,
                checkBoxNetworkNamingRules,
                checkBoxNetworkNamingSnapshot,
                checkBoxScheduledActions,
                checkBoxLayoutPages
            };

            foreach (var checkBox in checkBoxes)
            {
                checkBox.Enabled = false;
            }

        }
        /// <summary>
        /// Returns true only when the unzipped restore has at least one section. Each box is ticked
        /// when its section is present and enabled only when that section is present and the
        /// supervisor is stopped. Example: a restore holding only AlarmConfiguration with the
        /// supervisor stopped gives one ticked, enabled box, a visible panel, a remove row, and
        /// true; with the supervisor running the box is ticked but disabled and no remove row is
        /// built.
        /// </summary>
        private bool DisplayInformationForPreviouslyLoadedRestore()
        {
            var restoreSettings = BackupAndRestore.Unzip();

            // A null result returns false before any control is touched, so the panel stays hidden
            // as Page_Load left it.
            if (restoreSettings == null) // this is the case when there is no restore loaded in the session
                return false;

            // This value decides every Enabled flag below and whether the remove row is built.
            var supervisorIsRunning = SupervisorStatusHelper.GetValueIfRunning(true, false);

            checkBoxAlarmConfiguration.Checked = restoreSettings.AlarmConfiguration;
            checkBoxDeviceDrivers.Checked = restoreSettings.DeviceDrivers;
            checkBoxDeviceTemplates.Checked = restoreSettings.DeviceTemplates;
            checkBoxGenericSettings.Checked = restoreSettings.GenericSettings;
            checkBoxNetworkNamingRules.Checked = restoreSettings.NetworkNamingRules;
            checkBoxNetworkNamingSnapshot.Checked = restoreSettings.NetworkNamingSnapshot;
            checkBoxScheduledActions.Checked = restoreSettings.ScheduledActions;
            checkBoxLayoutPages.Checked = restoreSettings.LayoutPages;

            checkBoxAlarmConfiguration.Enabled = !supervisorIsRunning && restoreSettings.AlarmConfiguration;
            checkBoxDeviceDrivers.Enabled = !supervisorIsRunning && restoreSettings.DeviceDrivers;
            checkBoxDeviceTemplates.Enabled = !supervisorIsRunning && restoreSettings.DeviceTemplates;
            checkBoxGenericSettings.Enabled = !supervisorIsRunning && restoreSettings.GenericSettings;
            checkBoxNetworkNamingRules.Enabled = !supervisorIsRunning && restoreSettings.NetworkNamingRules;
            checkBoxNetworkNamingSnapshot.Enabled = !supervisorIsRunning && restoreSettings.NetworkNamingSnapshot;
            checkBoxScheduledActions.Enabled = !supervisorIsRunning && restoreSettings.ScheduledActions;
            checkBoxLayoutPages.Enabled = !supervisorIsRunning && restoreSettings.LayoutPages;

            // With no section in the restore the whole apply panel is hidden, matching the false
            // return.
            panelRestore.Visible = restoreSettings.AtLeastOne;

            // The remove button is built only while the supervisor is stopped, so the stored
            // restore cannot be deleted from here while it runs.
            if (!supervisorIsRunning)
                ManageRestoreDeletionSlot();

            return restoreSettings.AtLeastOne;
        }

        /// <summary>
        /// Runs on every Page_Load because event subscriptions do not survive between requests and
        /// must exist before postback events fire. Directory and forced file name both come from
        /// RestoreFilePath, so an upload always replaces the single file the rest of this page
        /// reads, lists and deletes; only ".zip" is accepted.
        /// </summary>
        private void InitializeControls()
        {
            uploadRestoreFile.OnUploaded += ucUpdateFileUpload_OnUploaded;
            uploadRestoreFile.OnNoFileSelected += uploadControl_OnNoFileSelected;
            uploadRestoreFile.OnUnsupportedExtension += uploadControl_OnUnsupportedExtension;
            uploadRestoreFile.OnDeleting += uploadControl_OnDeleting;
            uploadRestoreFile.OnFileCheckFailed += uploadControl_OnFileNameCheckFailed;
            uploadRestoreFile.Type = UpdateFileUpload.FileType.Undefined;
            uploadRestoreFile.FilePath = Path.GetDirectoryName(BackupAndRestore.RestoreFilePath);
            uploadRestoreFile.ForcedFileName = Path.GetFileName(BackupAndRestore.RestoreFilePath);
            uploadRestoreFile.FileChecker = RestoreFileChecker;
            uploadRestoreFile.SupportedExtension = ".zip";
        }

        /// <summary>
        /// Deletes the stored restore zip and then the restore folder, then logs the removal with
        /// an empty settings text.
        /// </summary>
        private void ManageDeletion(string queryString, FileInfo[] fileList)
        {
            var path = BackupAndRestore.RestoreFilePath;

            FileSystemHelper.SafeDelete(path, false);

            var restoreFolder = BackupAndRestore.RestoreFolderPath;

            FileSystemHelper.SafeDeleteFolder(restoreFolder);

            Request.QueryString[queryString] = null;

            UserAction.Instance.Trace(Session["WebUser"] as User,
                                                UserActivityLoggingType.FileManager,
                                                UserActivityLoggingMessages.BackupRestoreApplyFile,
                                                new BackupRestoreInfo(BackupAndRestore.RestoreFilePath, string.Empty));
        }

        /// <summary>
        /// Builds one table row per entry from Singleton, so zero or one row: file name, size with
        /// two decimals, last write time, and a button that navigates to
        /// BackupRestore.aspx?DeleteRestore=0.
        /// </summary>
        private void ManageRestoreDeletionSlot()
        {
            var stringBuilder = new StringBuilder();

            var fi = 0;
            // Cleared first so no stale row remains when the file is gone.
            litRestoreDeletion.TextUnsanitized = string.Empty;

            foreach (var fileInfo in Singleton(BackupAndRestore.RestoreFilePath))
            {
                stringBuilder.Append("<tr>" +
                                    "<td colspan=\"1\"></td>" +
                                    string.Format("<td class=\"inputfile\"><span id=\"spnRestoreName{0}\" name=\"spnRestoreName{1}\">", fi, fi) +
                                    fileInfo.Name + " [" + Translation.Bytes(CultureInfo, fileInfo.Length, 2) + ", " + Translation.Date(CultureInfo, fileInfo.LastWriteTime) + "]</span></td>" +
                                    string.Format("<td><input type=\"button\" id=\"btnRestoreExecute{0}\" name=\"btnRestoreExecute{1}\" ", fi, fi) +
                                    string.Format("onClick=\"javascript: window.location='BackupRestore.aspx?{0}={1}'\" ",
                                                  DeleteRestoreFile, fi) +
                                    "value=\"" + Translate(DictionaryConstants.REMOVE) + "\">" +
                                    "</input></td>" +
                                    "</tr>");
                // fi numbers the rows so each span and button gets its own id; with one file it is
                // always 0.
                fi++;
            }

            litRestoreDeletion.TextUnsanitized = stringBuilder.ToString();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Hidden by default; only DisplayInformationForPreviouslyLoadedRestore can show it
            // again in the same request.
            panelRestore.Visible = false;

            // disabling controls when DAQ is running
            if (TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running)
            {
                ToolBar1.EditPageWhenAcquisitionRunningVisible = true;
                // The toolbar flag and the disabled controls together mark the page read-only
                // while acquisition runs.
                DisableControlsWhenAcquisitionRunning();
            }

            // PopupStartStop
            PopupStartStop.IncludeModalPopupCss(modalPopupCSSLink, this);

            // widgets
            InitializeControls();

            // Controls are wired in InitializeControls before BuildScript, which reads the upload
            // control's script.
            BuildScript();
            SetLabels();
            SetImages();

            // deleting the file
            if (Request.QueryString["Cancel"] == "1")
                DeleteFile();

            // Deletion runs before the display call below, so a first load after removing the file
            // shows no sections.
            if (Request.QueryString[DeleteRestoreFile] != null)
                ManageDeletion(DeleteRestoreFile, Singleton(BackupAndRestore.RestoreFilePath));

            // On postbacks the upload and apply handlers call the display routine themselves after
            // changing the restore.
            if (!IsPostBack)
                DisplayInformationForPreviouslyLoadedRestore();

            warningMessage.Visible = true;
            // Refreshed on every request so the restart message and button follow
            // TheSupervisor.RestartNeeded even when nothing was applied.
            RefreshRestartNeededMessageAndToolbarButton();
            Tracer.Trace(TraceLevel.Debug.Scope(TraceScopes.Web), String.Format("0-Page_Load with downloadCounter: {0}", downloadCounter));
            // Sets the value Send checks; this runs in Load, before the click event of the same
            // postback.
            downloadCounter = 1;
            try
            {
                if (Session[SessionBackupInProcess] != null)
                {
                    bool backupInProcess = (bool)Session[SessionBackupInProcess];
                }


            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                
            }
        }
    

        /// <summary>
        /// The message is empty and the restart button hidden when no restart is pending;
        /// SetButtonVisibility applies the new flag to the toolbar.
        /// </summary>
        private void RefreshRestartNeededMessageAndToolbarButton()
        {
            // if the restart was needed and the service is requested again
            // we have to switch if off
            var restartNeeded = TheSupervisor.RestartNeeded;

            GeneralMessageRestartNeeded.Text = restartNeeded ? Translate(DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT) : "";
            ToolBar1.RestartServiceVisible = restartNeeded;
            ToolBar1.SetButtonVisibility();    
        }

        /// <summary>
        /// Only a null or empty path gets an InvalidFileMessage; any other path comes back with the
        /// message null.
        /// </summary>
        private UpdateFileUpload.FileCheckResult RestoreFileChecker(string filePath)
        {
            return new UpdateFileUpload.FileCheckResult()
                {
                    FilePath = filePath,
                    InvalidFileMessage = string.IsNullOrEmpty(filePath) ? Translate(30046) : null
                };
        }

        /// <summary>
        /// The session flag is tested and set first, so the backup is built at most once while the
        /// key stays in the session. A null path from CreateBackup only traces an error and sends
        /// nothing.
        /// </summary>
        private void Send()
        {
            if (Session[SessionBackupInProcess] == null)
                Session.Add(SessionBackupInProcess, true);
            else
                return;
           
            Tracer.Trace(TraceLevel.Debug.Scope(TraceScopes.Web), String.Format("1-Send with downloadCounter: {0}", downloadCounter));

            if (downloadCounter == 1)
            {

                var backupFilePath = BackupAndRestore.CreateBackup();
                

                Tracer.Trace(TraceLevel.Debug.Scope(TraceScopes.Web), String.Format("Backup Created 2-Send with downloadCounter: {0}", downloadCounter));
                if (backupFilePath == null)
                {
                    Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Web), "Error while creating backup file: no file has been created and downloaded on the client.");
                }
                else
                {
                    Tracer.Trace(TraceLevel.Debug.Scope(TraceScopes.Web), "Backup file path: " + backupFilePath);

                    try
                    {
                        // setting parameters
                        Response.ContentType = "application/zip";
                        // Download name is "Backup_", the plant name, "_", a lexicographic
                        // timestamp of the current time, and ".zip".
                        var contentDispositionValue = "attachment;filename=\"Backup_" +
                                                      GenericSettings.PlantName.Value + "_" +
                                                      StringHelper.LexicographicTimestampFormat(DateTime.Now) + ".zip\"";

                        Response.AddHeader("content-disposition", contentDispositionValue);
                        Response.Charset = "UTF-8";
                        // The whole backup is read into memory and written as the response body in
                        // one call.
                        var fileBytes = File.ReadAllBytes(backupFilePath);

                        Response.Write(fileBytes, 0, fileBytes.Length);

                        // Response.End ends the response after the zip bytes, so no page markup
                        // follows the file.
                        Response.End();

                        Session.Remove(SessionBackupInProcess);

                        downloadCounter++;

                        Tracer.Trace(TraceLevel.Debug.Scope(TraceScopes.Web), String.Format("Backup Created 3-Send with downloadCounter: {0}", downloadCounter));
                        // tracing
                        UserAction.Instance.Trace(Session["WebUser"] as User,
                                                           UserActivityLoggingType.FileManager,
                                                           UserActivityLoggingMessages.BackupRestoreDownload,
                                                           new BackupRestoreInfo(backupFilePath, string.Empty));
                    }
                    catch (Exception ex)
                    {
                        // Any failure while reading or writing the file is traced with the
                        // exception and not rethrown.
                        Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Web), "Error while downloaded the created backup file", ex);
                    }
                }
            }
                
        }
           

        /// <summary>
        /// Image paths are site-root relative and the same for every culture.
        /// </summary>
        protected override void SetImages()
        {
            uploadRestoreFile.ImageUrl = "/media/img/Entities/UploadRestore.png";
            imageDownloadBackup.ImageUrl = "/media/img/Entities/DownloadBackup.png";
        }

        /// <summary>
        /// Dictionary text is sanitized before going into literals that take raw markup; control
        /// Text properties take the dictionary value directly.
        /// </summary>
        protected override void SetLabels()
        {
            literalBoxtitleBackup.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.BACKUP[CultureCode]);
            buttonDownloadBackup.Text = DictionaryConstants.DOWNLOAD_CURRENT_SETTINGS[CultureCode];

            literalBoxTitleRestore.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.RESTORE[CultureCode]);
            litCancelUpgrade.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.CANCEL[CultureCode]);
            litLoadingInProgress.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.SENDING_FILE_TO_SERVER_PLEASE_WAIT[CultureCode]);

            uploadRestoreFile.Title = DictionaryConstants.RESTORE[CultureCode];

            litMessage.TextUnsanitized = "";

            warningMessage.Type = GeneralMessageType.Stop;
            warningMessage.Text = DictionaryConstants.WARNING_RESTORING_SETTINGS_CAUSES_THE_LOSS_OF_CURRENT_ONES[CultureCode];

            checkBoxNetworkNamingSnapshot.Text = DictionaryConstants.NETWORK_NAMING_SNAPSHOT[CultureCode];
            checkBoxNetworkNamingRules.Text = DictionaryConstants.NETWORK_NAMING_RULES[CultureCode];
            checkBoxDeviceTemplates.Text = DictionaryConstants.DEVICE_TEMPLATES[CultureCode];
            checkBoxAlarmConfiguration.Text = DictionaryConstants.ALARM_CONFIGURATION[CultureCode];
            checkBoxScheduledActions.Text = DictionaryConstants.SCHEDULE_ACTIONS[CultureCode];
            checkBoxGenericSettings.Text = DictionaryConstants.GENERIC_SETTINGS[CultureCode];
            checkBoxDeviceDrivers.Text = DictionaryConstants.DEVICE_DRIVERS[CultureCode];
            checkBoxLayoutPages.Text = DictionaryConstants.LAYOUT_PAGES[CultureCode];
            buttonApplySelected.Text = DictionaryConstants.APPLY[CultureCode];

        }

        /// <summary>
        /// Adds the breadcrumb levels in order, Computer first and then Backup and Restore.
        /// </summary>
        protected override void SetTitle()
        {
            PageTitle1.AddLevel(DictionaryConstants.COMPUTER[CultureCode]);
            PageTitle1.AddLevel(DictionaryConstants.BACKUP_AND_RESTORE[CultureCode]);
        }

        /// <summary>
        /// Sets the shared restart flag before RefreshSupervisorStatus so the refresh sees it.
        /// </summary>
        private void SignalRestartNeeded()
        {
            TheSupervisor.RestartNeeded = true;
            RefreshSupervisorStatus();
        }

        /// <summary>
        /// Prepares RestoreFolderPath with BrandNewFolder before reading the just-uploaded zip,
        /// then picks the success or "corrupted or no setting" message from the display routine's
        /// return value.
        /// </summary>
        private void ucUpdateFileUpload_OnUploaded(object sender, EventArgs<FileUpload> e)
        {
            if (!(sender is UpdateFileUpload))
                return;

            FileSystemHelper.BrandNewFolder(BackupAndRestore.RestoreFolderPath);
            generalMessage.Text = DisplayInformationForPreviouslyLoadedRestore()
                                                            ? DictionaryConstants.FILE_HAS_BEEN_UPLOADED[CultureCode]
                                                            : DictionaryConstants.UPLOADED_FILE_IS_CORRUPTED_OR_CONTAINS_NO_SETTING[CultureCode];

            UserAction.Instance.Trace(Session["WebUser"] as User,
                    UserActivityLoggingType.FileManager,
                    UserActivityLoggingMessages.BackupRestoreUploadExecute,
                    new BackupRestoreInfo(BackupAndRestore.RestoreFilePath, string.Empty));
           
        }

        private void uploadControl_OnDeleting(object sender, EventArgs e)
        {
            DeleteFile();
        }

        /// <summary>
        /// Shows the message produced by RestoreFileChecker for the failed file.
        /// </summary>
        private void uploadControl_OnFileNameCheckFailed(object sender, EventArgs<UpdateFileUpload.FileCheckResult> e)
        {
            if (!(sender is UpdateFileUpload))
                return;

            generalMessage.Text = e.Value.InvalidFileMessage;
        }

        private void uploadControl_OnNoFileSelected(object sender, EventArgs e)
        {
            generalMessage.Text = Translate(30046);
        }

        /// <summary>
        /// Senders that are not an UpdateFileUpload are ignored; otherwise the message names the
        /// accepted extension, here ".zip".
        /// </summary>
        private void uploadControl_OnUnsupportedExtension(object sender, EventArgs e)
        {
            var ucUpdateFileUpload = sender as UpdateFileUpload;
            if (ucUpdateFileUpload == null)
                return;

            generalMessage.Text = String.Format(Translate(DictionaryConstants.FILE_EXTENSION_IS_NOT_VALID), ucUpdateFileUpload.SupportedExtension);
        }

        protected override int BusinessFunctionId
        {
            get
            {
                return 6;
            }
        }
    }
}
