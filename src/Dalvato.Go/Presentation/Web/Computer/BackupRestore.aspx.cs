/*
 * Serves the page for backing up and restoring the computer's settings: it downloads the current
 * settings as a file, uploads a .zip restore file, lets the user pick which categories of that
 * restore to apply, and lists stored restore files with a remove button for each. Page_Load first
 * GETs the backup-restore state from the "computer" API. It then wires the upload control, sets
 * texts and images, fills the checkboxes and the deletion list from that state, and handles a
 * pending deletion from the query string. The upload callback, the apply button and the load all
 * feed the returned state through DisplayInformationForPreviouslyLoadedRestore and
 * RefreshRestartNeededMessageAndToolbarButton. As a result, the checkboxes, restore panel, file
 * list and restart notice always reflect the latest backend response.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Frontend.Web.ApiClient;
using Dalvato.Go.Frontend.Web.Common;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Presentation.Web.Utils;
using RestSharp;

namespace Dalvato.Go.Presentation.Web.Computer
{
    /// <summary>
    /// Backup Restore Computer Page implementation
    /// </summary>
    public partial class BackupRestore : WebPage
    {
        public override String RouteId => "computer-backup-restore";

        protected override Int32 BusinessFunctionId => 6;
        /// <summary>
        /// The delete restore file
        /// </summary>
        private const String DeleteRestoreFile = "DeleteRestore";

        /// <summary>
        /// Handles the Click event of the buttonApplySelected control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        protected void buttonApplySelected_Click(Object sender, EventArgs e)
        {
            // Build the selection from the eight checkboxes.
            // DisplayInformationForPreviouslyLoadedRestore checks and enables only the categories
            // present in the loaded restore, so the user can narrow that set but not add a
            // category the restore lacks.
            var dto = new ComputerControllerRestoreSettingsDto
            {
                AlarmConfiguration = checkBoxAlarmConfiguration.IsChecked(),
                DeviceTemplates = checkBoxDeviceTemplates.IsChecked(),
                DeviceDrivers = checkBoxDeviceDrivers.IsChecked(),
                GenericSettings = checkBoxGenericSettings.IsChecked(),
                NetworkNamingSnapshot = checkBoxNetworkNamingSnapshot.IsChecked(),
                NetworkNamingRules = checkBoxNetworkNamingRules.IsChecked(),
                ScheduledActions = checkBoxScheduledActions.IsChecked(),
                LayoutPages = checkBoxLayoutPages.IsChecked(),
            };
            // The response carries both the updated restore state and the supervisor status, and
            // both are used below.
            var response = Post<ComputerControllerRestoreSettingsDto, ComputerControllerBackupRestoreDto>(dto, "computer", "backup-restore", "apply");
            // Page_Load has already shown the restart status from its own GET, so this only needs
            // to refresh the notice when applying the restore made a restart necessary.
            if (response.Data.SupervisorStatus.RestartNeeded)
            {
                SignalRestartNeeded();
                RefreshRestartNeededMessageAndToolbarButton(response.Data.SupervisorStatus.RestartNeeded);
            }
            // Redisplay from the state returned after applying, so the checkboxes, panel and file
            // list match the backend rather than the values posted.
            DisplayInformationForPreviouslyLoadedRestore(response.Data);

            // This overwrites any message set earlier in the request, such as one from the upload
            // handlers.
            generalMessage.Text = DictionaryConstants.SETTINGS_HAVE_BEEN_RESTORED[this.CultureCode];
        }

        /// <summary>
        /// Handles the Click event of the buttonDownloadBackup control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        protected void buttonDownloadBackup_Click(Object sender, EventArgs e)
        {
            try
            {
                // Asks the backend for the raw backup content; only RawBytes and the headers of
                // the result are used.
                var response = this.RawRequest<String>("computer", "backup-restore", true, "", "download");
                // With no bytes, nothing is written and the page renders normally without a
                // message.
                if (response.RawBytes == null)
                {
                    return;
                }
                // The backend's headers go out with the bytes, so the browser receives the file as
                // the backend described it, not as page HTML.
                Response.CopyCustomHeader(response);
                Response.BinaryWrite(response.RawBytes);
                // Response.End stops page processing so no page markup is appended to the file. It
                // raises ThreadAbortException, which the catch below sees but the runtime
                // re-raises when that catch ends.
                Response.End();
            }
            catch (Exception ex)
            {
                // A failure in the request or while writing the file is reported through the
                // general message instead of an error page.
                generalMessage.Text = ex.Message;
            }
        }

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        protected void Page_Load(Object sender, EventArgs e)
        {
            // The state is fetched first because its RestoreFiles list drives both the displayed
            // deletion rows and the index used by ManageDeletion below.
            var backupRestore = this.Get<Dto<ComputerControllerBackupRestoreDto>>("computer", "backup-restore").Data;
            // The panel starts hidden on every load and becomes visible only when
            // DisplayInformationForPreviouslyLoadedRestore finds at least one restorable category.
            this.panelRestore.Visible = false;
            // The upload events and callback are attached here on each request, before the
            // control's postback events run, because a page instance does not keep handlers
            // between requests.
            this.InitializeControls();
            this.SetLabels();
            this.SetImages();

            this.warningMessage.Visible = true;

            this.DisplayInformationForPreviouslyLoadedRestore(backupRestore);
            this.RefreshRestartNeededMessageAndToolbarButton(backupRestore.SupervisorStatus.RestartNeeded);

            // A "DeleteRestore" parameter comes from the remove buttons built in
            // ManageRestoreDeletionSlot. ManageDeletion redirects to the page without it, so
            // reloading the result does not delete again.
            if (Request.QueryString[DeleteRestoreFile] != null)
            {
                ManageDeletion(DeleteRestoreFile, backupRestore.Result.RestoreFiles);
            }

        }



        /// <summary>
        /// Sets the images.
        /// </summary>
        protected override void SetImages()
        {
            this.uploadRestoreFile.ImageUrl = "/media/img/Entities/UploadRestore.png";
            this.imageDownloadBackup.ImageUrl = "/media/img/Entities/DownloadBackup.png";
        }

        /// <summary>
        /// Sets the labels.
        /// </summary>
        protected override void SetLabels()
        {
            // Texts written into literals and titles are passed through
            // SanitizationHelper.Sanitize before display.
            this.literalBoxtitleBackup.Text = SanitizationHelper.Sanitize(DictionaryConstants.BACKUP[this.CultureCode]);
            this.buttonDownloadBackup.Text = SanitizationHelper.Sanitize(DictionaryConstants.DOWNLOAD_CURRENT_SETTINGS[this.CultureCode]);
            this.literalBoxTitleRestore.Text = SanitizationHelper.Sanitize(DictionaryConstants.RESTORE[this.CultureCode]);
            this.litCancelUpgrade.Text = SanitizationHelper.Sanitize(DictionaryConstants.CANCEL[this.CultureCode]);
            this.litLoadingInProgress.Text = SanitizationHelper.Sanitize(DictionaryConstants.SENDING_FILE_TO_SERVER_PLEASE_WAIT[this.CultureCode]);
            this.uploadRestoreFile.Title = SanitizationHelper.Sanitize(DictionaryConstants.RESTORE[this.CultureCode]);
            // litMessage is cleared on every load, so it never carries text over from a previous
            // request.
            this.litMessage.Text = String.Empty;
            this.warningMessage.Type = GeneralMessageType.Stop;
            this.warningMessage.Text = SanitizationHelper.Sanitize(DictionaryConstants.WARNING_RESTORING_SETTINGS_CAUSES_THE_LOSS_OF_CURRENT_ONES[this.CultureCode]);
            this.checkBoxNetworkNamingSnapshot.Text = DictionaryConstants.NETWORK_NAMING_SNAPSHOT[this.CultureCode];
            this.checkBoxNetworkNamingRules.Text = DictionaryConstants.NETWORK_NAMING_RULES[this.CultureCode];
            this.checkBoxDeviceTemplates.Text = DictionaryConstants.DEVICE_TEMPLATES[this.CultureCode];
            this.checkBoxAlarmConfiguration.Text = DictionaryConstants.ALARM_CONFIGURATION[this.CultureCode];
            this.checkBoxScheduledActions.Text = DictionaryConstants.SCHEDULE_ACTIONS[this.CultureCode];
            this.checkBoxGenericSettings.Text = DictionaryConstants.GENERIC_SETTINGS[this.CultureCode];
            this.checkBoxDeviceDrivers.Text = DictionaryConstants.DEVICE_DRIVERS[this.CultureCode];
            this.checkBoxLayoutPages.Text = DictionaryConstants.LAYOUT_PAGES[this.CultureCode];
            this.buttonApplySelected.Text = DictionaryConstants.APPLY[this.CultureCode];
        }


        /// <summary>
        /// Sets the title.
        /// </summary>
        protected override void SetTitle()
        {
            // Levels are added in order, giving the title path Computer followed by Backup and
            // restore.
            this.PageTitle1.AddLevel(DictionaryConstants.COMPUTER[this.CultureCode]);
            this.PageTitle1.AddLevel(DictionaryConstants.BACKUP_AND_RESTORE[this.CultureCode]);
        }

        /// <summary>
        /// Displays the restore file information and the settings that can be applied.
        /// </summary>
        private bool DisplayInformationForPreviouslyLoadedRestore(Dto<ComputerControllerBackupRestoreDto> dto)
        {
            // A null RestoreSettings means no restore file is loaded. In that case the method
            // returns false, leaves the panel as the caller set it, and does not rebuild the
            // deletion list.
            var restoreSettings = dto.Result.RestoreSettings;
            if (restoreSettings == null)
            {
                return false;
            }
            // Each flag sets both Checked and Enabled. A category missing from the restore is
            // therefore shown unchecked and cannot be ticked, while an available one starts
            // ticked.
            checkBoxAlarmConfiguration.Checked = restoreSettings.AlarmConfiguration;
            checkBoxDeviceDrivers.Checked = restoreSettings.DeviceDrivers;
            checkBoxDeviceTemplates.Checked = restoreSettings.DeviceTemplates;
            checkBoxGenericSettings.Checked = restoreSettings.GenericSettings;
            checkBoxNetworkNamingRules.Checked = restoreSettings.NetworkNamingRules;
            checkBoxNetworkNamingSnapshot.Checked = restoreSettings.NetworkNamingSnapshot;
            checkBoxScheduledActions.Checked = restoreSettings.ScheduledActions;
            checkBoxLayoutPages.Checked = restoreSettings.LayoutPages;
            checkBoxAlarmConfiguration.Enabled = restoreSettings.AlarmConfiguration;
            checkBoxDeviceDrivers.Enabled = restoreSettings.DeviceDrivers;
            checkBoxDeviceTemplates.Enabled = restoreSettings.DeviceTemplates;
            checkBoxGenericSettings.Enabled = restoreSettings.GenericSettings;
            checkBoxNetworkNamingRules.Enabled = restoreSettings.NetworkNamingRules;
            checkBoxNetworkNamingSnapshot.Enabled = restoreSettings.NetworkNamingSnapshot;
            checkBoxScheduledActions.Enabled = restoreSettings.ScheduledActions;
            checkBoxLayoutPages.Enabled = restoreSettings.LayoutPages;
            // AtLeastOne decides visibility, so a restore that offers no category keeps the apply
            // panel hidden.
            panelRestore.Visible = restoreSettings.AtLeastOne;

            // The deletion rows are rebuilt from the same response, so their indexes match this
            // response's RestoreFiles order.
            this.ManageRestoreDeletionSlot(dto.Result.RestoreFiles);

            // Returns the same value that set the panel's visibility.
            return restoreSettings.AtLeastOne;
        }

        /// <summary>
        /// Initializes the controls.
        /// </summary>
        private void InitializeControls()
        {
            // Each outcome of the upload control has its own handler: success, no file, wrong
            // extension and failed check or upload.
            this.uploadRestoreFile.OnFileCheckedAndUploaded += this.ucUpdateFileUpload_OnUploaded;
            this.uploadRestoreFile.OnNoFileSelected += this.uploadControl_OnNoFileSelected;
            this.uploadRestoreFile.OnUnsupportedExtension += this.uploadControl_OnUnsupportedExtension;
            this.uploadRestoreFile.OnFileCheckAndUploadFailed += this.uploadControl_OnFileNameCheckFailed;
            this.uploadRestoreFile.Type = UploadFileType.Undefined;
            // Only files ending in ".zip" are accepted; any other extension raises
            // OnUnsupportedExtension instead of uploading.
            this.uploadRestoreFile.SupportedExtension = ".zip";
            // The control first stores the file in a frontend temp location, then calls this
            // function with that location to send the file to the backend.
            this.uploadRestoreFile.FileCheckerUploader = frontedTempStoreResult =>
            {
                // FileName keeps only the last path segment; for example, a stored path ending in
                // "settings.zip" gives "settings.zip".
                var fileUpload = new FileUploadDto
                {
                    FullSourceFilePath = frontedTempStoreResult.FullTempStoredFilePath,
                    FileName = System.IO.Path.GetFileName(frontedTempStoreResult.FullTempStoredFilePath)
                };
                // Returns the backend's restore state after the upload, including the loaded
                // RestoreSettings and the updated RestoreFiles.
                return this.UploadFile<Dto<ComputerControllerBackupRestoreDto>>(fileUpload, "computer", "backup-restore", "upload").Data;
            };
        }

        /// <summary>
        /// Manages the deletion.
        /// </summary>
        private void ManageDeletion(String queryString, List<ComputerControllerFileInfoDto> fileList)
        {
            // The value must be numeric text in the UInt16 range, 0 to 65535; other text makes
            // Convert.ToUInt16 throw. For example, "DeleteRestore=1" selects the second file.
            var objectIndexToDelete = Convert.ToUInt16(Request.QueryString[queryString]);
            // The index matches a row in ManageRestoreDeletionSlot only because both walk
            // RestoreFiles from a GET of the same backend list, in the same order.
            var fileToDelete = fileList[objectIndexToDelete];

            // The whole file info object, not just its index, is posted to the delete endpoint.
            var response = Post<ComputerControllerFileInfoDto, ComputerControllerBackupRestoreDto>(fileToDelete, "computer", "backup-restore", "delete");
            // Reloading the page without the query string shows the list after deletion and drops
            // the deletion parameter.
            this.SamePageRedirectWithoutQueryString();
        }

        /// <summary>
        /// Manages the restore deletion slot.
        /// </summary>
        private void ManageRestoreDeletionSlot(List<ComputerControllerFileInfoDto> restoreFiles)
        {
            var sb = new StringBuilder();
            var i = 0;
            // The literal is cleared first, so an empty list renders no rows instead of the
            // previous ones.
            this.litRestoreDeletion.Text = String.Empty;

            // Each file's position i becomes its row suffix and delete index. For example, the
            // second file gets i = 1, "spnRestoreName1" and "btnRestoreExecute1", and its button
            // navigates to "BackupRestore.aspx?DeleteRestore=1".
            foreach (var file in restoreFiles)
            {
                // Placeholders {0}, {1}, {5}, {6} and {8} all take i. {2} is the file name, {3}
                // and {4} are shown in brackets after it, {7} is the query key read by Page_Load
                // and {9} is the button caption.
                sb.AppendFormat("<tr>\r\n" +
                    "    <td colspan=\"1\"></td>\r\n" +
                    "    <td class=\"inputfile\">\r\n" +
                    "       <span id=\"spnRestoreName{0}\" name=\"spnRestoreName{1}\">\r\n" +
                    "           {2} [{3}, {4}]\r\n" +
                    "       </span>\r\n" +
                    "    </td>\r\n" +
                    "    <td>\r\n" +
                    "       <input type=\"button\" id=\"btnRestoreExecute{5}\" name=\"btnRestoreExecute{6}\" \r\n" +
                    "           onClick=\"javascript: window.location='BackupRestore.aspx?{7}={8}'\" \r\n" +
                    "           value=\"{9}\"/>\r\n" +
                    "    </td>\r\n" +
                    "</tr>",
                    i,
                    i,
                    file.Name,
                    file.TranslationBytes,
                    file.TranslationDate,
                    i,
                    i,
                    DeleteRestoreFile,
                    i,
                    Translate(DictionaryConstants.REMOVE));

                i++;
            }
            this.litRestoreDeletion.Text = sb.ToString();
        }

        /// <summary>
        /// With false, the notice text is emptied and the toolbar's restart button is hidden.
        /// SetButtonVisibility applies the new flag to the toolbar.
        /// </summary>
        private void RefreshRestartNeededMessageAndToolbarButton(bool isRestartNeeded)
        {
            var restartNeededString = Translate(DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT);
            this.GeneralMessageRestartNeeded.Text = isRestartNeeded ? restartNeededString : "";

            this.ToolBar1.RestartServiceVisible = isRestartNeeded;
            this.ToolBar1.SetButtonVisibility();
        }

        private void SignalRestartNeeded()
        {
        }
        #region Event => *_On* 

        /// <summary>
        /// Event is raised to communicate that a file has been stored on the backend.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void ucUpdateFileUpload_OnUploaded(object sender, BaseDto e)
        {
            // Events raised by anything other than an UploadFileControl are ignored.
            if (!(sender is UploadFileControl))
            {
                return;
            }

            this.generalMessage.Text = e.Message;
            // The cast requires the event data to be the Dto<ComputerControllerBackupRestoreDto>
            // returned by FileCheckerUploader; any other BaseDto type throws InvalidCastException
            // here.
            var dto = (Dto<ComputerControllerBackupRestoreDto>)e;
            // Refreshing from the upload response shows the categories of the file just uploaded
            // and its new row in the deletion list.
            DisplayInformationForPreviouslyLoadedRestore(dto);
            RefreshRestartNeededMessageAndToolbarButton(dto.SupervisorStatus.RestartNeeded);

        }

        /// <summary>
        /// File check or upload failed event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void uploadControl_OnFileNameCheckFailed(object sender, BaseDto e)
        {
            // The backend's message is shown without changing the checkboxes or the file list.
            if (!(sender is UploadFileControl))
            {
                return;
            }

            this.generalMessage.Text = e.Message;
        }

        /// <summary>
        /// Event raised when no file is selected when clicking upload.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void uploadControl_OnNoFileSelected(object sender, EventArgs e)
        {
            this.generalMessage.Text = Translate(DictionaryConstants.SELECT_A_FILE);
        }

        /// <summary>
        /// Event raised when the selected file is not the correct extension.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void uploadControl_OnUnsupportedExtension(object sender, EventArgs e)
        {
            // The pattern match both filters the sender and gives access to SupportedExtension for
            // the message.
            if (!(sender is UploadFileControl ctrl))
            {
                return;
            }
            // The translated text is a format string. SupportedExtension fills its placeholder, so
            // ".zip" appears in the message.
            this.generalMessage.Text = String.Format(
                Translate(DictionaryConstants.FILE_EXTENSION_IS_NOT_VALID),
                ctrl.SupportedExtension);
        }

        #endregion
    }
}
