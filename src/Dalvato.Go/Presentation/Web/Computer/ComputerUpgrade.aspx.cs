/*
 * Runs the computer upgrade page. It loads the current upgrade state from the backend, connects
 * three upload controls (tools, languages and upgrade package) to one shared upload callback, and
 * lists the language files with a remove button on each row. Page_Load must store the application
 * and tools upload statuses before SetLabels runs, because SetLabels ends by calling
 * UpdateUploadStateMessages, which reads those two fields. A removal takes a round trip: the
 * button reloads the page with a slot id in the query string, and ManageDeletion posts the
 * matching file to the backend and then redirects to the same page. After an upload,
 * ucUpdateFileUpload_OnUploaded replaces the stored statuses and refreshes the messages, the
 * language list and the restart notice.
 */
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Backend.Shared.Dto.Enums;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Presentation.Web.UC;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.UI.WebControls;

namespace Dalvato.Go.Presentation.Web.Computer
{
    public partial class ComputerUpgrade : Go.Presentation.Web.WebPage
    {
        /// <summary>
        /// Status of the application package upload. Page_Load sets it from the backend, an upload
        /// replaces it, and UpdateUploadStateMessages reads it.
        /// </summary>
        private PackageUploadStatus _applicationUploadStatus;

        /// <summary>
        /// Status of the tools upload. It is set and read at the same points as
        /// _applicationUploadStatus.
        /// </summary>
        private PackageUploadStatus _toolsUploadStatus;

        public override string RouteId => "computer-upgrade";

        protected override int BusinessFunctionId { get { return 6; } }

        /// <summary>
        /// Query-string keys that select what Page_Load deletes. ManageSlot also puts the languages
        /// key into the URL of each remove button.
        /// </summary>
        private const string DeleteApplicationUrlParamKey = "DeleteApplication";

        private const string DeleteLanguagesUrlParamKey = "DeleteLanguages";

        private const string DeleteUpgraderUrlParamKey = "DeleteUpgrader";

        /// <summary>
        /// Rebuilt on every InitializeControls call. It holds the three upload controls that get
        /// the same handlers and the same upload callback.
        /// </summary>
        private List<UploadFileControl> _uploadControls;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Fetches the whole upgrade state, including the file lists, both upload statuses, the
            // supervisor restart flag and the algorithm licence status.
            var result = Get<Dto<ComputerUpgradeDto>>("computer", "upgrade");
            ComputerUpgradeDto lResult = result.Data.Result;
            _applicationUploadStatus = lResult.ApplicationUploadStatus;
            _toolsUploadStatus = lResult.ToolsUploadStatus;

            // When AlgorithmStatus is null, the null-conditional and ?? give false, so the
            // algorithm subtab is hidden.
            var isAlgorithmEnabled = result.Data.AlgorithmStatus?.IsAlgorithmEnabledByLicence ?? false;
            SubtabComputerUpgrade1.ShowAlgorithmTab(isAlgorithmEnabled);

            // Runs on every request, because event handlers added in code are not kept between
            // requests. Without this call, upload events after a postback would reach no handler.
            InitializeControls(true);
            SetLabels();
            SetImages();
            // The list is drawn from the data loaded at the start. A language deletion further
            // down draws it again from the response to the delete.
            ManageLanguagesSlot(lResult.LanguagesFiles);
            RefreshRestartNeededMessageAndToolbarButton(result.Data.SupervisorStatus.RestartNeeded);

            // se l'utente ha premuto il bottone Cancel
            if (Request.QueryString["Cancel"] == "1")
                DeleteFile();

            // Call Api with data of deleted slot
            if (Request.QueryString[DeleteApplicationUrlParamKey] != null)
                ManageDeletion(DeleteApplicationUrlParamKey, lResult.ApplicationFiles, "application");

            // Call Api with data of deleted slot
            if (Request.QueryString[DeleteUpgraderUrlParamKey] != null)
                ManageDeletion(DeleteUpgraderUrlParamKey, lResult.UpgraderFiles, "upgrader");

            // Call Api with data of deleted slot
            if (Request.QueryString[DeleteLanguagesUrlParamKey] != null)
            {
                // Pass the list loaded on this request. ManageDeletion finds the file to post by
                // its SlotId in that list.
                ManageDeletion(DeleteLanguagesUrlParamKey, lResult.LanguagesFiles, "language");

                // Clear dictionary cache to update static names
                DictionaryFacade.ClearDictionaryCache();
            }
        }

        protected override void SetImages()
        {
            uploadTools.ImageUrl = "/media/img/Others/Upgrade/Tools.gif";
            uploadLanguages.ImageUrl = "/media/img/Others/Upgrade/Languages.gif";
            uploadPackage.ImageUrl = "/media/img/Others/Upgrade/Application.gif";
        }

        protected override void SetLabels()
        {
            // Translated texts are passed through Sanitize before they are put in the page.
            literalBoxTitle.Text = Translate(DictionaryConstants.UPGRADE).Sanitize();

            litCancelUpgrade.Text = Translate(DictionaryConstants.CANCEL).Sanitize();
            litLoadingInProgress.Text = DictionaryConstants.SENDING_FILE_TO_SERVER_PLEASE_WAIT[CultureCode].Sanitize();
            uploadPackage.Title = Translate(30087).Sanitize();
            uploadTools.Title = DictionaryConstants.TOOLS[CultureCode.Sanitize()];
            uploadLanguages.Title = Translate(DictionaryConstants.LANGUAGES).Sanitize();
            literalBoxTitleLanguages.Text = Translate(DictionaryConstants.LANGUAGES).Sanitize();

            // Reads _applicationUploadStatus and _toolsUploadStatus, so both must already be set.
            // Page_Load sets them before it calls SetLabels.
            UpdateUploadStateMessages();
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.COMPUTER));
            PageTitle1.AddLevel(Translate(DictionaryConstants.UPGRADE));
        }

        /// <summary>
        /// Used both for the Cancel=1 query value and for an upload control's OnDeleting event. In
        /// both cases it clears the session values of the last sent file and shows the upload-error
        /// text.
        /// </summary>
        private void DeleteFile()
        {
            try
            {
            }
            finally
            {
                Session["MustDeleteFile"] = false;
                Session["LastSentFile"] = "";
                GeneralMessage1.Text = Translate(DictionaryConstants.ERROR_UPLOADING_FILE_1);
            }
        }

        /// <summary>
        /// Turns a status into user text in four groups. Pending gives an empty string. The two
        /// success states share one text, and the four running steps share a "checking" text. The
        /// three invalid states share one text, and every error, including any value that is not
        /// listed, gets the generic error text. For example, ExtractionTimeout falls into the error
        /// group.
        /// </summary>
        private string GetUploadStateMessage(PackageUploadStatus status)
        {
            switch (status)
            {
                case PackageUploadStatus.Pending:
                    return "";

                case PackageUploadStatus.PackageCheckSucceeded:
                case PackageUploadStatus.UpgradeSucceded:
                    return Translate(I18N.Api.PackageUploadOk);

                case PackageUploadStatus.PackageChecking:
                case PackageUploadStatus.ExtractionRunning:
                case PackageUploadStatus.ContentValidation:
                case PackageUploadStatus.ContentCheckInProgress:
                    return Translate(I18N.Api.PackageUploadChecking);

                case PackageUploadStatus.PackageInvalid:
                case PackageUploadStatus.BoardContentInvalid:
                case PackageUploadStatus.ServiceContentInvalid:
                    return Translate(I18N.Api.PackageUploadInvalid);

                case PackageUploadStatus.ExtractionStartError:
                case PackageUploadStatus.ExtractionTimeout:
                case PackageUploadStatus.ExtractionFailed:
                case PackageUploadStatus.UnknownError:
                case PackageUploadStatus.Interrupted:
                default:
                    return Translate(I18N.Api.PackageUploadError);
            }
        }

        /// <summary>
        /// Gives each status its own English text with a symbol, with a separate text for each
        /// error cause. An unlisted value gets "Unexpected status value".
        /// </summary>
        private string GetUploadStateMessageDebug(PackageUploadStatus status)
        {
            switch (status)
            {
                case PackageUploadStatus.Pending:
                    return "";

                case PackageUploadStatus.PackageChecking:
                    return "💭 Verifying package signature…";

                case PackageUploadStatus.PackageInvalid:
                    return "🛑 Invalid package signature.";

                case PackageUploadStatus.ExtractionRunning:
                    return "💭 Extracting package…";

                case PackageUploadStatus.ExtractionStartError:
                    return "🛑 Extraction couldn't start.";

                case PackageUploadStatus.ExtractionTimeout:
                    return "🛑 Extraction timeout expired.";

                case PackageUploadStatus.ExtractionFailed:
                    return "🛑 Extraction failed.";

                case PackageUploadStatus.ContentValidation:
                    return "💭 Validating content…";

                case PackageUploadStatus.BoardContentInvalid:
                    return "🛑 Content validation failed.";

                case PackageUploadStatus.ContentCheckInProgress:
                    return "💭 Verifying content signatures…";

                case PackageUploadStatus.ServiceContentInvalid:
                    return "🛑 Invalid content signature.";

                case PackageUploadStatus.UnknownError:
                    return "🛑 Unknown error.";

                case PackageUploadStatus.Interrupted:
                    return "🛑 Process has been interrupted.";

                case PackageUploadStatus.PackageCheckSucceeded:
                    return "✅ Success.";

                case PackageUploadStatus.UpgradeSucceded:
                    return "✅ Success. You may reboot the system now.";

                default:
                    return "🛑 Unexpected status value.";
            }
        }

        /// <summary>
        /// Picks the style of the message box. Pending and both success states show as Info, and
        /// the running steps show as InProgress. Invalid content, errors and any unlisted value all
        /// show as Stop. For example, ExtractionTimeout gives Stop.
        /// </summary>
        private GeneralMessageType GetUploadStateType(PackageUploadStatus status)
        {
            switch (status)
            {
                case PackageUploadStatus.Pending:
                    return GeneralMessageType.Info;

                case PackageUploadStatus.PackageCheckSucceeded:
                case PackageUploadStatus.UpgradeSucceded:
                    return GeneralMessageType.Info;

                case PackageUploadStatus.PackageChecking:
                case PackageUploadStatus.ExtractionRunning:
                case PackageUploadStatus.ContentValidation:
                case PackageUploadStatus.ContentCheckInProgress:
                    return GeneralMessageType.InProgress;

                case PackageUploadStatus.PackageInvalid:
                case PackageUploadStatus.BoardContentInvalid:
                case PackageUploadStatus.ServiceContentInvalid:
                    return GeneralMessageType.Stop;

                case PackageUploadStatus.ExtractionStartError:
                case PackageUploadStatus.ExtractionTimeout:
                case PackageUploadStatus.ExtractionFailed:
                case PackageUploadStatus.UnknownError:
                case PackageUploadStatus.Interrupted:
                default:
                    return GeneralMessageType.Stop;
            }
        }

        private void InitializeControls(bool uploadEnabled)
        {
            _uploadControls = new List<UploadFileControl>
            {
                uploadTools,
                uploadLanguages,
                uploadPackage
            };

            // Each control gets the same five handlers. The handlers tell controls apart through
            // the sender's Type.
            foreach (var uploadControl in _uploadControls)
            {
                uploadControl.OnFileCheckedAndUploaded += ucUpdateFileUpload_OnUploaded;
                uploadControl.OnNoFileSelected += uploadControl_OnNoFileSelected;
                uploadControl.OnUnsupportedExtension += uploadControl_OnUnsupportedExtension;
                uploadControl.OnDeleting += uploadControl_OnDeleting;
                uploadControl.OnFileCheckAndUploadFailed += uploadControl_OnFileNameCheckFailed;

                // A neutral default. The Type of all three controls is set to its real value after
                // this loop.
                uploadControl.Type = UploadFileType.Undefined;
                uploadControl.Enabled = uploadEnabled;
                // The lambda captures the loop variable, and since C# 5 that is a new variable on
                // each pass. It reads uploadControl.Type when the upload runs, not when the loop
                // runs, so it sees the types set at the end of this method.
                uploadControl.FileCheckerUploader =
                    (frontedTempStoreResult) =>
                    {
                        // The path of the temporary copy stored by the frontend is sent as the
                        // source, and only its last part is sent as the file name.
                        var fileUpload = new FileUploadDto
                        {
                            FullSourceFilePath = frontedTempStoreResult.FullTempStoredFilePath,
                            FileName = Path.GetFileName(frontedTempStoreResult.FullTempStoredFilePath)
                        };

                        // For OperatingSystem, ParameterPartialMap, ScheduledActionsFileMap or any
                        // other type, this stays empty and is sent as the last route segment.
                        string uploadType = "";

                        switch (uploadControl.Type)
                        {
                            case UploadFileType.Language:
                                uploadType = "language";
                                break;

                            case UploadFileType.ApplicationFile:
                                uploadType = "application";
                                break;

                            case UploadFileType.Upgrader:
                                uploadType = "upgrader";
                                break;

                            case UploadFileType.AlarmCategories:
                                uploadType = "alarm-categories";
                                break;

                            case UploadFileType.Tools:
                                uploadType = "tools";
                                break;

                            case UploadFileType.OperatingSystem:
                            case UploadFileType.ParameterPartialMap:
                            case UploadFileType.ScheduledActionsFileMap:
                                break;

                            default:
                                break;
                        }

                        // For example, uploadPackage has Type Upgrader, so it calls
                        // computer/upgrade/upload/upgrader and returns the Data of the response.
                        return UploadFile<Dto<ComputerUpgradeDto>>(fileUpload, "computer", "upgrade", "upload", uploadType).Data;
                    };
            }

            uploadLanguages.Type = UploadFileType.Language;
            uploadLanguages.SupportedExtension = ".txt";
            // Picking a new file hides the message left from the last attempt in that upload box.
            // For languages that is GeneralMessage1.
            uploadLanguages.OnFileSelected += (object sender, EventArgs args) => GeneralMessage1.Visible = false;

            uploadPackage.Type = UploadFileType.Upgrader;
            // Accept limits the browser's file picker. SupportedExtension is the extension the
            // control checks, and uploadControl_OnUnsupportedExtension shows it in its message.
            uploadPackage.Accept = ".exe, vnd.microsoft.portable-executable";
            uploadPackage.SupportedExtension = ".exe";
            uploadPackage.OnFileSelected += (object sender, EventArgs args) => GeneralMessageUploadApplicationState.Visible = false;

            uploadTools.Type = UploadFileType.Tools;
            uploadTools.SupportedExtension = ".exe";
            uploadTools.Accept = ".exe, vnd.microsoft.portable-executable";
            uploadTools.OnFileSelected += (object sender, EventArgs args) => GeneralMessageUploadToolsState.Visible = false;
        }

        /// <summary>
        /// Parses the slot id from the query value as an unsigned 16-bit number (0 to 65535) and
        /// looks it up in the given list. If no file has that SlotId, it returns without posting
        /// and without redirecting.
        /// </summary>
        private void ManageDeletion(string queryString, List<ComputerControllerFileInfoDto> fileList, string actionName)
        {
            var slotToDelete = Convert.ToUInt16(Request.QueryString[queryString]);
            var selectedFile = fileList.FirstOrDefault(x => x.SlotId == slotToDelete);
            if (selectedFile == null)
            {
                return;
            }

            try
            {
                // actionName becomes the last route segment, for example
                // computer/upgrade/delete/language.
                var deletedResponse = Post<ComputerControllerFileInfoDto, ComputerUpgradeDto>(selectedFile, "computer", "upgrade", "delete", actionName);
                if (deletedResponse.Data.IsError)
                {
                    // Throwing here sends the backend's error text to the catch block, which shows
                    // it in GeneralMessageWarning.
                    throw new ApplicationException(deletedResponse.Data.Message);
                }

                // Only language deletion draws its list again from the response. The other
                // deletions draw nothing.
                if (actionName == "language")
                {
                    ManageLanguagesSlot(deletedResponse.Data.Result.LanguagesFiles);
                }
            }
            catch (Exception ex)
            {
                GeneralMessageWarning.Type = GeneralMessageType.Stop;
                GeneralMessageWarning.Text = ex.Message;
            }
            finally
            {
                // Runs after both success and failure, so the page is reloaded without the delete
                // key in the query string.
                SamePageRedirectWithoutQueryString();
            }
        }

        private void ManageLanguagesSlot(List<ComputerControllerFileInfoDto> languagesFiles)
        {
            ManageSlot(languagesFiles, litLanguages, "Lang", DeleteLanguagesUrlParamKey);
        }

        /// <summary>
        /// Builds the HTML rows of a file table into the literal. The header row is added only when
        /// the list has entries, and a null list is treated as empty, so an empty list gives an
        /// empty literal. The prefix and a zero-based counter make up the button id, for example
        /// btnLangExecute0 for the first row.
        /// </summary>
        private void ManageSlot(List<ComputerControllerFileInfoDto> fileList, Literal literal, string prefix, string deleteAction)
        {
            int slot = 0;
            // Clearing the literal first means a list that becomes empty removes the rows drawn
            // before.
            literal.Text = "";

            // costruzione stringa della riga di intestazione
            System.Text.StringBuilder s = new System.Text.StringBuilder();

            if (fileList != null && fileList.Any())
            {
                s.Append("<tr><th></th><th>" + DictionaryConstants.FILE_NAME[CultureCode].Sanitize() + "</th><th>" + DictionaryConstants.SIZE[CultureCode].Sanitize() + "</th><th>" + DictionaryConstants.DATE[CultureCode].Sanitize() + "</th>");
                s.Append("<th></th>");
                s.Append("</tr>");
            }

            // costruzione stringa dell'elenco dei file
            foreach (var file in fileList ?? new List<ComputerControllerFileInfoDto>())
            {
                // The first column is one-based for display, while the button below sends the
                // file's SlotId, which is the value ManageDeletion matches.
                s.Append("<tr class=\"highlightingRow\">"
                    + string.Format("<td>{0}</td>", slot + 1)
                    + "<td>" + file.Name.Sanitize() + "</td>"
                    + string.Format("<td>{0:N0} Bytes</td>", file.Length)
                    + string.Format("<td>{0}</td>", file.LastAccessTime));

                // The button's click sends the browser to this page with deleteAction set to the
                // file's SlotId, for example ComputerUpgrade.aspx?DeleteLanguages=3, which
                // Page_Load passes to ManageDeletion.
                s.Append("<td>"
                    + string.Format("<input type=\"button\" id=\"btn{0}Execute{1}\" ", prefix, slot)
                    + string.Format("name=\"btn{0}Execute{1}\" ", prefix, slot)
                    + string.Format("onClick=\"javascript: window.location='ComputerUpgrade.aspx?{0}={1}'\" ", deleteAction, file.SlotId)
                    + "value=\"" + DictionaryConstants.REMOVE[CultureCode].Sanitize() + "\"></input></td>");

                s.Append("</tr>");

                slot += 1;
            }

            literal.Text = s.ToString();
        }

        /// <summary>
        /// When no restart is needed, the text is set to empty and the toolbar's restart button is
        /// hidden. SetButtonVisibility is called after the flag is set so that the change takes
        /// effect.
        /// </summary>
        private void RefreshRestartNeededMessageAndToolbarButton(bool isRestartNeeded)
        {
            string restartMessage = Translate(DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT);
            GeneralMessageRestartNeeded.Text = isRestartNeeded ? restartMessage : "";
            ToolBar1.RestartServiceVisible = isRestartNeeded;
            ToolBar1.SetButtonVisibility();
        }

        /// <summary>
        /// Ignores the event if the sender is not an UploadFileControl or the payload is not a
        /// Dto&lt;ComputerUpgradeDto&gt;. Otherwise it replaces both stored statuses, whichever
        /// control sent the upload.
        /// </summary>
        private void ucUpdateFileUpload_OnUploaded(object sender, BaseDto e)
        {
            UploadFileControl uploadControl = sender as UploadFileControl;
            if (uploadControl == null)
            {
                return;
            }

            var withData = e as Dto<ComputerUpgradeDto>;
            if (withData == null)
            {
                return;
            }

            _applicationUploadStatus = withData.Result.ApplicationUploadStatus;
            _toolsUploadStatus = withData.Result.ToolsUploadStatus;
            UpdateUploadStateMessages();

            switch (uploadControl.Type)
            {
                // The dictionary cache is cleared before the language list is drawn again, so
                // translated names come from the new files.
                case UploadFileType.Language:
                    DictionaryFacade.ClearDictionaryCache();
                    ManageLanguagesSlot(withData.Result.LanguagesFiles);
                    break;

                case UploadFileType.ApplicationFile:
                case UploadFileType.OperatingSystem:
                case UploadFileType.Upgrader:
                case UploadFileType.NetworkNamingSnapshotOrRules:
                case UploadFileType.LayoutFile:
                case UploadFileType.Tools:
                    break;
            }

            // This only shows the notice. An upload whose response says no restart is needed
            // leaves a notice already shown by Page_Load in place.
            if (withData.SupervisorStatus.RestartNeeded)
            {
                RefreshRestartNeededMessageAndToolbarButton(withData.SupervisorStatus.RestartNeeded);
            }

            // A backend message goes to GeneralMessageWarning. Errors are always shown, but info
            // messages are shown only for language uploads. For example, a tools upload with
            // IsError false and a message sets the Info type but stays hidden. With no message,
            // GeneralMessage1 gets a plain success or failure text. withData is the same object as
            // e, so both checks read the same IsError.
            if (!string.IsNullOrEmpty(e.Message))
            {
                GeneralMessageWarning.Type = e.IsError ? GeneralMessageType.Stop : GeneralMessageType.Info;
                GeneralMessageWarning.Text = e.Message;
                GeneralMessageWarning.Visible = e.IsError || uploadControl.Type == UploadFileType.Language;
            }
            else
            {
                GeneralMessage1.Text = withData.IsError
                        ? DictionaryConstants.ERROR_UPLOADING_FILE_1[CultureCode]
                        : DictionaryConstants.FILE_HAS_BEEN_UPLOADED[CultureCode];
            }
        }

        /// <summary>
        /// A box is hidden while its status is Pending. Text and type still follow the status, so
        /// the two mapping methods decide the look of every status that is not Pending.
        /// </summary>
        private void UpdateUploadStateMessages()
        {
            GeneralMessageUploadApplicationState.Visible = _applicationUploadStatus != PackageUploadStatus.Pending;
            GeneralMessageUploadApplicationState.Text = GetUploadStateMessage(_applicationUploadStatus);
            GeneralMessageUploadApplicationState.Type = GetUploadStateType(_applicationUploadStatus);

            GeneralMessageUploadToolsState.Visible = _toolsUploadStatus != PackageUploadStatus.Pending;
            GeneralMessageUploadToolsState.Text = GetUploadStateMessage(_toolsUploadStatus);
            GeneralMessageUploadToolsState.Type = GetUploadStateType(_toolsUploadStatus);
        }

        private void uploadControl_OnDeleting(object sender, EventArgs e)
        {
            DeleteFile();
        }

        /// <summary>
        /// Shows the message that came back from the failed check or upload. The sender is checked
        /// only for its type.
        /// </summary>
        private void uploadControl_OnFileNameCheckFailed(object sender, BaseDto e)
        {
            if (!(sender is UploadFileControl))
            {
                return;
            }
            GeneralMessage1.Text = e.Message;
        }

        private void uploadControl_OnNoFileSelected(object sender, EventArgs e)
        {
            GeneralMessage1.Text = Translate(DictionaryConstants.SELECT_A_FILE);
        }

        private void uploadControl_OnUnsupportedExtension(object sender, EventArgs e)
        {
            UploadFileControl uploadControl = sender as UploadFileControl;
            if (uploadControl == null)
            {
                return;
            }
            // The control's own SupportedExtension is put into the format string, so
            // uploadLanguages reports ".txt" and the other two report ".exe".
            GeneralMessage1.Text = string.Format(DictionaryConstants.FILE_EXTENSION_IS_NOT_VALID[CultureCode], uploadControl.SupportedExtension);
        }
    }
}
