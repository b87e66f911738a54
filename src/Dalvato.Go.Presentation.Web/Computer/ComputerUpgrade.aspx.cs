/*
 * Backs a web page where users upload and remove upgrade packages: the application installer, the
 * tools and upgrader self-extracting executables, and language dictionary text files. On each
 * request Page_Load wires the four upload controls and emits their client script and labels. It
 * then acts on query-string requests (cancel, or delete by index) before rendering the file tables
 * for the application and language folders. Each Remove button in those tables points back to this
 * page with the row's zero-based index, which ManageDeletion resolves against a new listing of the
 * same folder. Finished uploads come back through ucUpdateFileUpload_OnUploaded, which sends tools
 * and upgrader packages through signature checks, temporary extraction, a content check and a copy
 * to their destination folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Text;
using System.Web.UI.WebControls;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Encryption;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Dictionary;
using Dalvato.Go.DictionaryProvider.Text;
using Dalvato.Go.Persistence.Manager;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Trace;
using Dalvato.Go.Business.UserActivityLogging;
using TraceLevel = Dalvato.Go.Trace.TraceLevel;

namespace Dalvato.Go.Presentation.Web.Computer
{
    using User = Dalvato.Go.Business.Users.User;
    public partial class ComputerUpgrade : WebPage
    {
        /// <summary>
        /// Query-string keys shared by both sides of deletion: ManageSlot writes them into the
        /// Remove buttons' URLs and Page_Load reads them back.
        /// </summary>
        private const string DeleteApplicationUrlParamKey = "DeleteApplication";
        private const string DeleteLanguagesUrlParamKey = "DeleteLanguages";
        private const string DeleteUpgraderUrlParamKey = "DeleteUpgrader";
        /// <summary>
        /// Folders listed in the tables and targeted by the delete requests. The application table
        /// shows whatever sits in this path, while uploadApplication is configured with
        /// Paths.FileUploadDirectoryApplication.
        /// </summary>
        private readonly string _pathApplicationUpgradeDir = Path.Combine(Paths.FileUploadDirectoryBase, "Application");
        private readonly string _pathLanguagesUpgradeDir = Paths.DictionaryFolder;
        /// <summary>
        /// A single file rather than a folder; Singleton wraps it in a zero- or one-element array
        /// so the same index-based deletion applies to it.
        /// </summary>
        private readonly string _pathUpgraderFile = Path.Combine(Paths.BinFolder, "Upgrader.zip");

        /// <summary>
        /// Rebuilt by InitializeControls on each request; BuildScript iterates it, so it must run
        /// after InitializeControls.
        /// </summary>
        private List<UC.UpdateFileUpload> _uploadControls;

        protected override int BusinessFunctionId
        {
            get { return 6; }
        }

        /// <summary>
        /// Returns the files directly inside folderPath, without subfolders, in the order GetFiles
        /// yields them. ManageSlot numbers rows by that order and ManageDeletion indexes a fresh
        /// listing, so both depend on it. The folder is created first, so a missing folder gives an
        /// empty array rather than an exception.
        /// </summary>
        internal static FileInfo[] LoadFileList(string folderPath, LoadingType loadingType)
        {
            if (!Directory.Exists(folderPath))
                Directory.CreateDirectory(folderPath);

            // Driver drops names that contain the identifier setting anywhere, while Algorithm
            // keeps names that start with it. With an identifier "Alg", "AlgX.dll" is Algorithm,
            // "Drv.dll" is Driver, and "MyAlgX.dll" is in neither set.
            switch (loadingType)
            {
                case LoadingType.Other:
                    return new DirectoryInfo(folderPath).GetFiles();
                case LoadingType.Driver:
                    var driverFiles = new DirectoryInfo(folderPath).GetFiles()
                        .Where(NotAlgorithms)
                        .ToArray();

                    return driverFiles;
                case LoadingType.Algorithm:
                    return new DirectoryInfo(folderPath).GetFiles(Dalvato.Go.BusinessObjects.Settings.GenericSettings.GenericSettings.AlgorithmsDriversIdentifier.Value + "*");
                default:
                    // Any enum value outside the three handled cases is rejected here.
                    throw new ArgumentOutOfRangeException("loadingType", loadingType, null);
            }
        }

        /// <summary>
        /// Filter used for the Driver listing; string.Contains is an ordinal, case-sensitive
        /// substring test.
        /// </summary>
        internal static bool NotAlgorithms(FileInfo arg)
        {
            return !arg.Name.Contains(Dalvato.Go.BusinessObjects.Settings.GenericSettings.GenericSettings.AlgorithmsDriversIdentifier.Value);
        }

        /// <summary>
        /// Yields one FileInfo when the file exists and an empty array otherwise, so index 0 is out
        /// of range when nothing is there.
        /// </summary>
        internal static FileInfo[] Singleton(string path)
        {
            return File.Exists(path) ? new[] {new FileInfo(path)} : new FileInfo[0];
        }

        /// <summary>
        /// Generates the page's client script as raw markup and places it into
        /// javaScriptPlaceHolder. All of it, including each control's registration script, is
        /// emitted inside the domready handler.
        /// </summary>
        private void BuildScript()
        {
            var sb = new StringBuilder();
            sb.AppendLine("<script language=\"JavaScript\" type=\"text/JavaScript\">");
            sb.AppendLine("//<![CDATA[");
            // Starts the script when DomReady is complete.
            sb.AppendLine("window.addEvent('domready',function() {");
            // The progress indicator and the cancel cell start hidden until an upload is posted.
            sb.AppendLine("$('fileLoader').setStyle('display', 'none');");
            sb.AppendLine("$('tdCancel').setStyle('display', 'none');");

            // Registers upload buttons
            foreach (UC.UpdateFileUpload uploadControl in _uploadControls)
            {
                sb.AppendLine(uploadControl.GetScript());
            }

            // displayButtons('post') shows the progress indicator and the cancel cell, and any
            // other phase value hides them.
            sb.AppendLine("function displayButtons(phase) {");
            sb.AppendLine("if (phase == 'post') {");
            sb.AppendLine("$('fileLoader').setStyle('display', '');");
            sb.AppendLine("$('tdCancel').setStyle('display', '');}");
            sb.AppendLine("else {");
            sb.AppendLine("$('fileLoader').setStyle('display', 'none');");
            sb.AppendLine("$('tdCancel').setStyle('display', 'none');}");
            // These lines are emitted after the if/else block closes, so every control's disable
            // script runs whichever phase is passed.
            foreach (UC.UpdateFileUpload uploadControl in _uploadControls)
            {
                sb.AppendLine(uploadControl.GetDisableScript());
            }
            sb.AppendLine("}");

            // hideMenu hides every element matching div#menuGeneral and div#mngLev4.
            sb.AppendLine("function hideMenu() {");
            sb.AppendLine("document.getElements('div#menuGeneral').each(function(dmg) {");
            sb.AppendLine("dmg.setStyle('visibility', 'hidden');});");
            sb.AppendLine("document.getElements('div#mngLev4').each(function(dlf) {");
            sb.AppendLine("dlf.setStyle('visibility', 'hidden');});");
            sb.AppendLine("}");

            // Closes the domready handler opened above, then the CDATA wrapper and the script tag.
            sb.AppendLine("});");
            sb.AppendLine("//]]>");
            sb.AppendLine("</script>");

            // The unsanitized setter is used because the text is script markup built entirely
            // here.
            javaScriptPlaceHolder.TextUnsanitized = sb.ToString();
        }

        /// <summary>
        /// Cancel path, reached from Cancel=1 in the query string or from a control's OnDeleting
        /// event. It deletes the file at Request.FilePath if it exists, along with the path stored
        /// in Session["LastSentFile"], and ignores any error. The finally block always resets both
        /// session entries and shows the upload-error message, so a cancelled upload is reported as
        /// failed.
        /// </summary>
        private void DeleteFile()
        {
            try
            {
                if (File.Exists(Request.FilePath))
                    File.Delete(Request.FilePath);
                // The as-cast gives null when the session entry is missing or not a string, and
                // that value is passed to SafeDelete as is.
                var currentFile = Session["LastSentFile"] as string;
                FileSystemHelper.SafeDelete(currentFile, false);
            }
            catch
            {
                // Nothing to do, currently.
                // Could log this, but it has no real interest at the time being.
            }
            finally
            {
                Session["MustDeleteFile"] = false;
                Session["LastSentFile"] = "";
                GeneralMessage1.Text = Translate(DictionaryConstants.ERROR_UPLOADING_FILE_1);
            }
        }

        /// <summary>
        /// Lists every file in the folder (LoadingType.Other) and renders it through ManageSlot.
        /// </summary>
        private void DisplaySlot(string targetFolderPath, Literal literal, string prefix, string deleteAction)
        {
            var files = LoadFileList(targetFolderPath, LoadingType.Other);
            ManageSlot(files, literal, prefix, deleteAction);
        }

        private UC.UpdateFileUpload.FileCheckResult FileCheckerLanguage(string languageFilePath)
        {
            if (string.IsNullOrEmpty(languageFilePath))
            {
                return new UC.UpdateFileUpload.FileCheckResult
                {
                    FilePath = languageFilePath,
                    InvalidFileMessage = Translate(30046)
                };
            }

            var parentPath = Path.GetDirectoryName(languageFilePath);
            Debug.Assert(parentPath != null);
            var languageParams = TextFileDictionaryProvider.RetrieveLanguageParams(languageFilePath);
            if (languageParams == null)
            {
                return new UC.UpdateFileUpload.FileCheckResult
                {
                    FilePath = languageFilePath,
                    InvalidFileMessage = Translate(DictionaryConstants.UPLOADED_FILE_IS_NOT_A_VALID_LANGUAGE_FILE)
                };
            }

            string expectedPath = Path.Combine(parentPath,
                                               String.Format("Dictionary.{0}.txt", languageParams.Value.CultureCode));
            return new UC.UpdateFileUpload.FileCheckResult
            {
                FilePath = expectedPath,
                InvalidFileMessage = null
            };
        }

        /// <summary>
        /// FileChecker for the executable uploads. It only checks that a path was given; signature
        /// and content checks come later, in VerifyAndUpgradeSelfExtractor, for tools and upgrader.
        /// </summary>
        private UC.UpdateFileUpload.FileCheckResult FileCheckerSimplePresence(string applicationFilePath)
        {
            return new UC.UpdateFileUpload.FileCheckResult
            {
                FilePath = applicationFilePath,
                InvalidFileMessage = (String.IsNullOrEmpty(applicationFilePath)) ? Translate(30046) : null
            };
        }

        /// <summary>
        /// Runs on every request because control event subscriptions are not kept between requests
        /// in Web Forms. Each control gets the same handlers and is enabled from
        /// SupervisorStatusHelper.GetValueIfRunning(false, true). ManageSlot uses that same call to
        /// decide whether Remove buttons appear.
        /// </summary>
        private void InitializeControls()
        {
            _uploadControls = new List<UC.UpdateFileUpload>
                                  ()
                                  {
                                      uploadApplication,
                                      uploadTools,
                                      uploadLanguages,
                                      uploadUpgrader
                                  };
            foreach (UC.UpdateFileUpload uploadControl in _uploadControls)
            {
                uploadControl.OnUploaded += ucUpdateFileUpload_OnUploaded;
                uploadControl.OnNoFileSelected += uploadControl_OnNoFileSelected;
                uploadControl.OnUnsupportedExtension += uploadControl_OnUnsupportedExtension;
                uploadControl.OnDeleting += uploadControl_OnDeleting;
                uploadControl.OnFileCheckFailed += uploadControl_OnFileNameCheckFailed;
                // Reset to Undefined first. Each block below then sets the real type, which picks
                // the branch in the upload handler's switch.
                uploadControl.Type = UC.UpdateFileUpload.FileType.Undefined;
                uploadControl.Enabled = SupervisorStatusHelper.GetValueIfRunning(false, true);
            }

            // The upgrader executable is saved into the bin folder. After upload, the handler
            // verifies it and extracts it into Paths.UpgraderFolder.
            uploadUpgrader.FilePath = Paths.BinFolder;
            uploadUpgrader.Type = UC.UpdateFileUpload.FileType.Upgrader;
            uploadUpgrader.Accept = "vnd.microsoft.portable-executable";
            uploadUpgrader.SupportedExtension = ".exe";
            uploadUpgrader.FileChecker = FileCheckerSimplePresence;

            // On this page, only the application control sets NeedsRestart to true, so only an
            // application upload raises the supervisor's restart flag.
            uploadUpgrader.NeedsRestart = false;

            uploadApplication.Type = UC.UpdateFileUpload.FileType.ApplicationFile;
            uploadApplication.Accept = "vnd.microsoft.portable-executable";
            uploadApplication.SupportedExtension = ".exe";
            uploadApplication.FilePath = Paths.FileUploadDirectoryApplication;
            // The upload folder is emptied before each new upload, so the application table lists
            // at most the latest upload plus anything added outside this page.
            uploadApplication.EraseFolderBeforeUpload = true;
            uploadApplication.FileChecker = FileCheckerSimplePresence;

            uploadApplication.NeedsRestart = true;

            // No Accept filter is set for languages; only the .txt extension is enforced.
            uploadLanguages.Type = UC.UpdateFileUpload.FileType.Language;
            uploadLanguages.SupportedExtension = ".txt";
            uploadLanguages.FilePath = Paths.DictionaryFolder;
            uploadLanguages.FileChecker = FileCheckerLanguage;
            // Subscribed after the shared handler, so on a language upload the cache is cleared
            // after the slot is re-rendered and the message is set.
            uploadLanguages.OnUploaded += (_, __) => DictionaryFacade.ClearDictionaryCache();

            uploadLanguages.NeedsRestart = false;

            uploadTools.Type = UC.UpdateFileUpload.FileType.Tools;
            uploadTools.Accept = "vnd.microsoft.portable-executable";
            uploadTools.SupportedExtension = ".exe";
            // Like the application upload, the tools upload empties its folder first. Unlike it,
            // tools are afterwards extracted into Paths.ToolsFolder.
            uploadTools.FilePath = Paths.FileUploadDirectoryTools;
            uploadTools.EraseFolderBeforeUpload = true;
            uploadTools.FileChecker = FileCheckerSimplePresence;

            uploadTools.NeedsRestart = false;
        }

        private void ManageApplicationSlot()
        {
            DisplaySlot(_pathApplicationUpgradeDir, litApplication, "App", DeleteApplicationUrlParamKey);
        }

        /// <summary>
        /// Deletes the file at the zero-based index carried in the query string. For example, with
        /// three files, DeleteApplication=2 removes the third file and DeleteApplication=3 does
        /// nothing. An index past the end, or a file that no longer exists, returns before any
        /// logging.
        /// </summary>
        private void ManageDeletion(string queryString, FileInfo[] fileList, Action<FileInfo> onFileDeleted)
        {
            ushort indexToDelete = Convert.ToUInt16(Request.QueryString[queryString]);

            if (!(indexToDelete < fileList.Length))
                return;

            var toDelete = fileList[indexToDelete];

            if (!toDelete.Exists)
                return;

            try
            {
                // The activity log entry is written before the deletion, so it is recorded even
                // when Delete throws.
                UserAction.Instance.Trace(Session["WebUser"] as User, UserActivityLoggingType.Delete,
                                                   UserActivityLoggingMessages.RemoveFile,
                                                   new UploadFileInfo(queryString, toDelete.Name, toDelete.Name));
                toDelete.Delete();
                Tracer.Trace(TraceLevel.DebugInfo.Scope(TraceScopes.Web),
                             "Upgrade page. Delete file at: " + toDelete.FullName);
                // Errors from the callback are traced on their own and do not count as a deletion
                // failure. Page_Load passes null in each of its three calls.
                if (onFileDeleted != null)
                {
                    Tracer.Trace(TraceLevel.DebugInfo.Scope(TraceScopes.Web),
                                 "Upgrade page. Post-deletion actions of: " + toDelete.FullName + " detected.");
                    try
                    {
                        onFileDeleted(toDelete);
                        Tracer.Trace(TraceLevel.DebugInfo.Scope(TraceScopes.Web),
                                     "Upgrade page. Post-deletion actions of: " + toDelete.FullName + " succeeded.");
                    }
                    catch (Exception e)
                    {
                        Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Web),
                                     "Upgrade page. Post-deletion actions of: " + toDelete.FullName + " failed with exception.",
                                     e);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure in logging or deleting is traced and swallowed, so the page still
                // renders.
                Tracer.Trace(TraceLevel.Error, this, "Error deleting file at: " + toDelete.FullName, e);
            }
            finally
            {
                // Runs whether the deletion succeeded or failed, once past the early returns.
                Request.QueryString[queryString] = null;
            }
        }

        private void ManageLanguagesSlot()
        {
            DisplaySlot(_pathLanguagesUpgradeDir, litLanguages, "Lang", DeleteLanguagesUrlParamKey);
        }

        /// <summary>
        /// Renders the file list as table rows into the literal. The header row appears only when
        /// there are files. The Remove column appears only when GetValueIfRunning(false, true) is
        /// true, and that is checked again for each row. Display numbers start at 1, while button
        /// ids and URLs carry the zero-based index. For example, the second file shows "2", its
        /// button is btnAppExecute1, and it links to ComputerUpgrade.aspx?DeleteApplication=1.
        /// </summary>
        private void ManageSlot(FileInfo[] fileList, Literal literal, string prefix, string deleteAction)
        {
            var i = 0;
            literal.TextUnsanitized = "";

            StringBuilder sb = new StringBuilder();
            if (fileList != null && fileList.Any())
            {
                sb.Append("<tr>"
                          + "<th></th>"
                          + "<th>" + SanitizationHelper.Sanitize(DictionaryConstants.FILE_NAME[CultureCode]) +
                          "</th>"
                          + "<th>" + SanitizationHelper.Sanitize(DictionaryConstants.SIZE[CultureCode]) + "</th>"
                          + "<th>" + SanitizationHelper.Sanitize(DictionaryConstants.DATE[CultureCode]) + "</th>");
                if (SupervisorStatusHelper.GetValueIfRunning(false, true))
                    sb.Append("<th></th>");
                sb.Append("</tr>");
            }

            // A null list is treated as empty, giving a literal with no rows.
            foreach (FileInfo file in fileList ?? new FileInfo[0])
            {
                sb.Append("<tr class=\"highlightingRow\">"
                          + String.Format("<td>{0}</td>", i + 1)
                          + "<td>" + SanitizationHelper.Sanitize(file.Name) + "</td>"
                          + String.Format("<td>{0:N0} Bytes</td>", file.Length)
                          + String.Format("<td>{0}</td>", file.LastAccessTime));
                if (SupervisorStatusHelper.GetValueIfRunning(false, true))
                    sb.Append("<td>"
                              + String.Format(
                                              "<input type=\"button\" id=\"btn{0}Execute{1}\" ",
                                              prefix, i)
                              + String.Format(
                                              "name=\"btn{0}Execute{1}\" ",
                                              prefix, i)
                              + String.Format(
                                              "onClick=\"javascript: window.location='ComputerUpgrade.aspx?{0}={1}'\" ", deleteAction, i)
                              + "value=\"" + SanitizationHelper.Sanitize(DictionaryConstants.REMOVE[CultureCode]) +
                              "\"></input></td>");
                sb.Append("</tr>");
                ++i;
            }

            literal.TextUnsanitized = sb.ToString();
        }

        /// <summary>
        /// The order matters here. InitializeControls must precede BuildScript, which reads
        /// _uploadControls. Cancel and deletions run before the slots are rendered, so the tables
        /// show the state after deletion. Upload events fire later in the page lifecycle, and their
        /// handler re-renders the affected slot.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running)
                ToolBar1.EditPageWhenAcquisitionRunningVisible = true;

            UC.PopupStartStop.IncludeModalPopupCss(modalPopupCSSLink, this);

            InitializeControls();
            BuildScript();
            SetLabels();
            SetImages();                        

            if (Request.QueryString["Cancel"] == "1")
                DeleteFile();

            if (Request.QueryString[DeleteApplicationUrlParamKey] != null)
                ManageDeletion(DeleteApplicationUrlParamKey, LoadFileList(_pathApplicationUpgradeDir, LoadingType.Other), null);

            // The upgrader file has a delete key but no rendered table on this page, so this
            // branch is reached only through a hand-built URL.
            if (Request.QueryString[DeleteUpgraderUrlParamKey] != null)
                ManageDeletion(DeleteUpgraderUrlParamKey, Singleton(_pathUpgraderFile), null);

            if (Request.QueryString[DeleteLanguagesUrlParamKey] != null)
                ManageDeletion(DeleteLanguagesUrlParamKey, LoadFileList(_pathLanguagesUpgradeDir, LoadingType.Other), null);

            ManageApplicationSlot();
            ManageLanguagesSlot();
            RefreshRestartNeededMessageAndToolbarButton();
        }

        /// <summary>
        /// Shows the reboot message and the toolbar's restart button only while the supervisor's
        /// static RestartNeeded flag is set. It runs at the end of each load and again after an
        /// upload that needs a restart.
        /// </summary>
        private void RefreshRestartNeededMessageAndToolbarButton()
        {
            bool restartNeeded = TheSupervisor.RestartNeeded;
            String restartMessageToDisplay = Translate(DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT);
            this.GeneralMessageRestartNeeded.Text = restartNeeded ? restartMessageToDisplay : "";
            this.ToolBar1.RestartServiceVisible = restartNeeded;
            this.ToolBar1.SetButtonVisibility();
        }

        protected override void SetImages()
        {
            uploadApplication.ImageUrl = "/media/img/Others/Upgrade/Application.gif";
            uploadTools.ImageUrl = "/media/img/Others/Upgrade/Tools.gif";
            uploadLanguages.ImageUrl = "/media/img/Others/Upgrade/Languages.gif";
            uploadUpgrader.ImageUrl = "/media/img/Others/Upgrade/Upgrader.gif";
        }

        /// <summary>
        /// Literal texts are sanitized before being set through TextUnsanitized. The upload control
        /// titles are passed as translated.
        /// </summary>
        protected override void SetLabels()
        {
            literalBoxTitle.TextUnsanitized = SanitizationHelper.Sanitize(Translate(1144));
            litCancelUpgrade.TextUnsanitized = SanitizationHelper.Sanitize(Translate(DictionaryConstants.CANCEL));
            litLoadingInProgress.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.SENDING_FILE_TO_SERVER_PLEASE_WAIT[CultureCode]);

            uploadUpgrader.Title = DictionaryConstants.UPGRADER[CultureCode];
            uploadApplication.Title = Translate(30087);
            uploadTools.Title = DictionaryConstants.TOOLS[CultureCode];
            uploadLanguages.Title = Translate(DictionaryConstants.LANGUAGES);

            literalBoxTitleLanguages.TextUnsanitized = SanitizationHelper.Sanitize(Translate(DictionaryConstants.LANGUAGES));
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.COMPUTER));
            PageTitle1.AddLevel(Translate(1144));
        }

        /// <summary>
        /// Sets the supervisor's shared flag, which later requests also read, then refreshes the
        /// status display.
        /// </summary>
        private void SignalRestartNeeded()
        {
            TheSupervisor.RestartNeeded = true;
            RefreshSupervisorStatus();
        }

        /// <summary>
        /// Shared OnUploaded handler for all four controls; senders of any other type are ignored.
        /// A warning from the save is shown in stop style whatever the outcome. Only the Upgrader
        /// and Tools branches can report failure. The application and language branches re-render
        /// their tables. The last three branches, and AlarmCategories, match types that no control
        /// on this page is given.
        /// </summary>
        private void ucUpdateFileUpload_OnUploaded(object sender, EventArgs<FileUpload> e)
        {
            var updateFileUpload = sender as UC.UpdateFileUpload;
            if (updateFileUpload == null)
                return;
            var newFileName = e.Value.LastSavedFilePath;

            if (!String.IsNullOrEmpty(e.Value.LastSavedFileWarningMessage))
            {
                this.GeneralMessageWarning.Type = UC.GeneralMessageType.Stop;
                this.GeneralMessageWarning.Text = e.Value.LastSavedFileWarningMessage;
            }

            var everythingWentFine = true;

            switch (updateFileUpload.Type)
            {
                case UC.UpdateFileUpload.FileType.AlarmCategories:
                    bool alarmCategoriesAreApplied = TheSupervisor.Instance.ReplaceAlarmCategoryFramework();
                    this.GeneralMessage1.Text = alarmCategoriesAreApplied 
                        ? DictionaryConstants.ALARM_CATEGORIES_SUCCESSFULLY_APPLIED[CultureCode]
                        : DictionaryConstants.NON_CONFORM_OR_MISSING_ALARM_CATEGORY_FILE[CultureCode];
                    break;
                case UC.UpdateFileUpload.FileType.ApplicationFile:
                    ManageApplicationSlot();
                    break;
                case UC.UpdateFileUpload.FileType.Upgrader:
                    everythingWentFine = VerifyAndUpgradeSelfExtractor(newFileName, Paths.UpgraderFolder, VerifyUpgraderContent);
                    break;
                case UC.UpdateFileUpload.FileType.Tools:
                    everythingWentFine = VerifyAndUpgradeSelfExtractor(newFileName, Paths.ToolsFolder, VerifyToolsContent);
                    break;
                case UC.UpdateFileUpload.FileType.Language:
                    ManageLanguagesSlot();
                    break;
                case UC.UpdateFileUpload.FileType.ParameterPartialMap:
                    break;
                case UC.UpdateFileUpload.FileType.ScheduledActionsFileMap:
                    break;
                case UC.UpdateFileUpload.FileType.OperatingSystem:
                    break;
            }

            // NeedsRestart is set per control in InitializeControls; here it is true only for the
            // application upload.
            if (updateFileUpload.NeedsRestart)
            {
                SignalRestartNeeded();
                RefreshRestartNeededMessageAndToolbarButton();
            }

            // The final message depends only on everythingWentFine, which stays true for every
            // type except a failed tools or upgrader install.
            GeneralMessage1.Text = everythingWentFine
                                       ? DictionaryConstants.FILE_HAS_BEEN_UPLOADED[CultureCode]
                                       : DictionaryConstants.ERROR_UPLOADING_FILE_1[CultureCode];
        }

        private void uploadControl_OnDeleting(object sender, EventArgs e)
        {
            DeleteFile();
        }

        /// <summary>
        /// Shows the message produced by the control's FileChecker, such as the invalid-language
        /// text from FileCheckerLanguage.
        /// </summary>
        private void uploadControl_OnFileNameCheckFailed(object sender, EventArgs<UC.UpdateFileUpload.FileCheckResult> e)
        {
            var updateFileUpload = sender as UC.UpdateFileUpload;
            if (updateFileUpload == null)
                return;

            GeneralMessage1.Text = e.Value.InvalidFileMessage;
        }

        private void uploadControl_OnNoFileSelected(object sender, EventArgs e)
        {
            GeneralMessage1.Text = Translate(30046);
        }

        /// <summary>
        /// The message is formatted with the control's own extension, for example ".txt" for
        /// languages or ".exe" for the others.
        /// </summary>
        private void uploadControl_OnUnsupportedExtension(object sender, EventArgs e)
        {
            var updateFileUpload = sender as UC.UpdateFileUpload;
            if (updateFileUpload == null)
                return;

            GeneralMessage1.Text = String.Format(DictionaryConstants.FILE_EXTENSION_IS_NOT_VALID[CultureCode],
                                                  updateFileUpload.SupportedExtension);
        }

        /// <summary>
        /// Installs a self-extracting package into destinationFolder. The steps are: check the
        /// signature of the uploaded file, run it inside a new temporary folder, check the
        /// extracted content, optionally check the signature of each .exe and .dll, then copy
        /// everything out. It returns true only when every step passes; any exception is traced and
        /// gives false.
        /// </summary>
        private bool VerifyAndUpgradeSelfExtractor(string sfxFilePath, string destinationFolder, Func<string, bool> verificationOnContent)
        {
            try
            {
                string executableFileName = Path.GetFileName(sfxFilePath);

                // The signature is checked before the file is ever executed; an unsigned upload
                // stops here.
                if (!DigitalSignatureVerification.VerifyWithX509ZallanexElectricOnly(sfxFilePath, s => Tracer.Trace(TraceLevel.DebugVerbose, s)))
                {
                    Tracer.Trace(TraceLevel.Error, executableFileName + " is not a valid signed file.");
                    return false;
                }

                // Step 1 - Deflating.
                // Deflate the loaded file into a temporary folder.
                // Not particularly sensitive to race conditions, because it will be deleted just below.
                var temporaryFolderPath = FileSystemHelper.BrandNewFolder(Paths.GetNewUploadDeflatingPath());
                var copiedSFXFilePath = Path.Combine(temporaryFolderPath, executableFileName);
                // The file is moved rather than copied, so it is no longer at sfxFilePath
                // afterwards.
                File.Move(sfxFilePath, copiedSFXFilePath);
                // The working directory is the temporary folder so the output lands there.
                // CreateNoWindow only takes effect with UseShellExecute false.
                var processStartInfo = new ProcessStartInfo(copiedSFXFilePath)
                {
                    Arguments = "-Y",
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    WorkingDirectory = temporaryFolderPath
                };
                var process = Process.Start(processStartInfo); // Deflate.
                if (process == null)
                {
                    Tracer.Trace(TraceLevel.Error, "Error while deflating the " + executableFileName + " file. Couldn't start the process.");
                    return false;
                }
                var procTimeout = TimeSpan.FromMinutes(2);
                // Two minutes is 120000 ms. If the extractor has not exited by then, the install
                // is abandoned as failed.
                if (!process.WaitForExit((int)procTimeout.TotalMilliseconds))
                {
                    Tracer.Trace(TraceLevel.Error, $"Error while deflating the {executableFileName} file. The process is taking more than the {procTimeout}. Operation canceled.");
                    return false; // Process not responding for far too long (longer than some timespan dozens time longer than the duration of this operation).
                }
                // A nonzero exit code from the extractor is treated as a failed extraction.
                if (process.ExitCode != 0)
                {
                    Tracer.Trace(TraceLevel.Error, $"Error while deflating the {executableFileName} file. Exit code: {process.ExitCode}");
                    return false;
                }
                // The extractor itself is removed so it is neither scanned in step 3 nor copied to
                // the destination.
                FileSystemHelper.SafeDelete(copiedSFXFilePath, false);

                // Step 2 - Checking for some specific file, to make sure that we're loading the right file.
                if (!verificationOnContent(temporaryFolderPath))
                {
                    Tracer.Trace(TraceLevel.Warning, "Error while verifying soundness for the given file: " + executableFileName + ". Wrong file?");
                    return false;
                }

                // Step 3 - Validating sign
                var files = new Set<string>();
                FileSystemHelper.CollectFiles(temporaryFolderPath, files, "*.exe");
                if (files.Count == 0)
                {
                    Tracer.Trace(TraceLevel.Warning, "No executable files found in the upgrade.");
                }
                if (DigitalSignatureVerification.AlsoCheckExeAndDllSignaturesDuringUpgrade)
                {
                    FileSystemHelper.CollectFiles(temporaryFolderPath, files, "*.dll");
                    bool allFilesMatched = true;
                    foreach (var file in files)
                    {
                        if (!DigitalSignatureVerification.VerifyWithX509ZallanexElectricOnly(file, s => Tracer.Trace(TraceLevel.DebugVerbose, s)))
                        {
                            Tracer.Trace(TraceLevel.Warning, "'" + file + "' file can't be trusted.");
                            allFilesMatched = false;
                        }
                    }
                    if (!allFilesMatched)
                        return false;
                }

                // Step 4 - Copying files.
                int copiedFiles = FileSystemHelper.RecursiveCopyFiles(temporaryFolderPath,
                                                                      destinationFolder, null);
                // RecursiveCopyFiles returns the number of files copied, which is only traced. The
                // temporary folder is removed after the copy.
                Tracer.Trace(TraceLevel.DebugVerbose,
                             $"{copiedFiles} files have been copied in {destinationFolder}");

                FileSystemHelper.SafeDeleteFolder(temporaryFolderPath);
            }
            catch (Exception e)
            {
                // Catches failures anywhere in the steps, including the move, the process start
                // and the copy.
                Tracer.Trace(TraceLevel.Error, this, $"{e} - {e.Message}\n{e.StackTrace}");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Content check for tools packages: the top level of the extraction must contain a
        /// LayoutDesigner folder or a ModbusTcpConfigurator folder. Their contents are not
        /// inspected.
        /// </summary>
        private bool VerifyToolsContent(string temporaryFolder)
        {
            var layoutDesignerFolder = Path.Combine(temporaryFolder, "LayoutDesigner");
            var physicalFolderExplorerFolder = Path.Combine(temporaryFolder, "ModbusTcpConfigurator");
            // Test ok if at least one folder exists.
            return Directory.Exists(layoutDesignerFolder)
                   || Directory.Exists(physicalFolderExplorerFolder);
        }

        /// <summary>
        /// Content check for upgrader packages: only the top level of the extraction is searched
        /// for Upgrader.exe.
        /// </summary>
        private bool VerifyUpgraderContent(string temporaryFolder)
        {
            return File.Exists(Path.Combine(temporaryFolder, "Upgrader.exe"));
        }
    }
}
