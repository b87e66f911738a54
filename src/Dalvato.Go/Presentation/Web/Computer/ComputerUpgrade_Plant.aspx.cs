/*
 * Shows and changes the plant upgrade files of a computer through the backend
 * "computer/upgrade-plant" endpoints. Page_Load fetches the current state, wires five upload
 * controls and five parameter-map slot controls, and renders three file tables: parameter maps,
 * scheduled actions and layout pages. An upload runs through each control's FileCheckerUploader
 * delegate, which posts to an action chosen from the control's Type; the returned DTO reaches
 * ucUpdateFileUpload_OnUploaded, which redraws the matching table. Deletions arrive as slot
 * OnDelete events or as query-string keys written into the generated Remove buttons, and
 * ManageDeletion posts them, redraws and redirects. After load, upload and delete, the
 * restart-needed message and toolbar button follow SupervisorStatus.RestartNeeded.
 */
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Communication.Mime;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Presentation.Web.UC.Upgrade;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using System.Web.UI.WebControls;

namespace Dalvato.Go.Presentation.Web.Computer
{
    public class ComputerUpgrade_Plant : WebPage
    {
        /// <summary>
        /// Query-string key that layout Remove buttons write into their URL and that Page_Load
        /// reads back; the two sides must use the same text.
        /// </summary>
        private const string DELETE_LAYOUT_URL_PARAM_KEY = "DeleteLayout";
        /// <summary>
        /// Same pairing for scheduled-action Remove buttons: ManageScheduledActionsFileSlots writes
        /// this key and Page_Load reads it.
        /// </summary>
        private const string DELETE_SCHEDULED_ACTIONS_URL_PARAM_KEY = "DeleteSchedActions";

        /// <summary>
        /// Built on first use by Map, so it never holds slot controls that are not yet assigned.
        /// </summary>
        private Dictionary<ParameterMapFileSlot, int> _map;
        /// <summary>
        /// Filled in InitializeControls with the five upload controls that share the same event
        /// handlers and uploader delegate.
        /// </summary>
        private List<UploadFileControl> _uploadControls;

        public override string RouteId
        {
            get { return "computer-upgrade"; }
        }


        protected override int BusinessFunctionId
        {
            get
            {
                return 6;
            }
        }


        #region WEB CONTROLS

        protected Dalvato.Go.Presentation.Web.UC.ToolBar ToolBar1;

        protected System.Web.UI.WebControls.Literal modalPopupCSSLink;
         
        protected System.Web.UI.WebControls.Literal javaScriptPlaceHolder;
         
        protected Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;
         
        protected Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessageRestartNeeded;
         
        protected System.Web.UI.WebControls.Literal litLoadingInProgress;
         
        protected System.Web.UI.WebControls.Literal litCancelUpgrade;
         
        protected System.Web.UI.WebControls.Literal literalBoxTitleUploadParameterPartialMap;
         
        protected Dalvato.Go.Presentation.Web.UC.UploadFileControl uploadParameterPartialMap;
         
        protected Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessageForParametersMaps;
         
        protected System.Web.UI.WebControls.Literal litParameterMapFileSlotTableHeader;
         
        protected Dalvato.Go.Presentation.Web.UC.ParameterMapFileSlot parameterMapFileSlot_0;
         
        protected Dalvato.Go.Presentation.Web.UC.ParameterMapFileSlot parameterMapFileSlot_1;
         
        protected Dalvato.Go.Presentation.Web.UC.ParameterMapFileSlot parameterMapFileSlot_2;
         
        protected Dalvato.Go.Presentation.Web.UC.ParameterMapFileSlot parameterMapFileSlot_3;
         
        protected Dalvato.Go.Presentation.Web.UC.ParameterMapFileSlot parameterMapFileSlot_4;
         
        protected System.Web.UI.WebControls.Literal literalBoxTitleUploadLayout;
         
        protected Dalvato.Go.Presentation.Web.UC.UploadFileControl uploadLayout;
         
        protected System.Web.UI.WebControls.Literal litLayout;
         
        protected System.Web.UI.WebControls.Literal literalBoxTitle;
         
        protected Dalvato.Go.Presentation.Web.UC.UploadFileControl uploadGenericSettings;
         
        protected Dalvato.Go.Presentation.Web.UC.UploadFileControl uploadScheduledActionsFile;
         
        protected Dalvato.Go.Presentation.Web.UC.UploadFileControl uploadAlarmCategories;
         
        protected System.Web.UI.WebControls.Literal litScheduledActionsFile;
         
        protected Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;

        protected Dalvato.Go.Presentation.Web.UC.SubtabMenuComputerUpgrade SubtabComputerUpgrade1;

        #endregion

        /// <summary>
        /// The order matters: InitializeControls must set each control's Type before the uploader
        /// delegates run, and the tables are drawn from this request's DTO before any deletion in
        /// the query string is handled.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            var payLoad = Get<Dto<ComputerUpgradePlantDto>>("computer", "upgrade-plant");
            var dto = payLoad.Data;

            // A missing AlgorithmStatus counts as not licensed, so the algorithm tab stays hidden.
            var isAlgorithmEnabledByLicence = dto.AlgorithmStatus?.IsAlgorithmEnabledByLicence ?? false;
            
            SubtabComputerUpgrade1.ShowAlgorithmTab(isAlgorithmEnabledByLicence);

            InitializeControls();

            // Every slot is enabled here, but ManageParametersMapFileSlots then clears and
            // disables all five and re-enables only those that receive a file.
            foreach (var parameterMapFileSlot in Map.Keys)
            {
                parameterMapFileSlot.Enable(true);
                // The handler captures the dto fetched on this load, so the deletion matches
                // ev.Value.Key against the file list this request received.
                parameterMapFileSlot.OnDelete += (s, ev) =>
                            ManageDeletion(ev.Value.Key, dto.Result.ParametersMapFiles, "parameters-partial-map");
            }

            SetLabels();

            SetImages();

            // These three calls draw the tables from the load result; an upload or deletion later
            // in the request redraws the affected table from its own response.
            ManageParametersMapFileSlots(dto.Result.ParametersMapFiles, dto.Result.MaxParametersSlotReachedMessage);
            ManageScheduledActionsFileSlots(dto.Result.ScheduledActionsFiles);
            ManageLayoutSlot(dto.Result.LayoutFiles);
            RefreshRestartNeededMessageAndToolbarButton(dto.SupervisorStatus.RestartNeeded);

            // Cancel=1 runs the same cleanup as the upload control's OnDeleting event.
            if (Request.QueryString["Cancel"] == "1")
            {
                DeleteFile_UsedOnlyOnUserCancelDuringUpload();
            }

            if (Request.QueryString[DELETE_SCHEDULED_ACTIONS_URL_PARAM_KEY] != null)
            {
                // The row buttons put the file's SlotId in the URL, and ManageDeletion
                // matches that value against SlotId. A missing match does nothing. A value that is
                // not numeric, or is above 65535, makes Convert.ToUInt16 throw before
                // ManageDeletion is reached.
                ManageDeletion(Convert.ToUInt16(Request.QueryString[DELETE_SCHEDULED_ACTIONS_URL_PARAM_KEY]),
                                dto.Result.ScheduledActionsFiles, "scheduled-actions");
            }

            // Same path as scheduled actions: the SlotId from the layout Remove button is
            // converted and matched against the layout list.
            if (Request.QueryString[DELETE_LAYOUT_URL_PARAM_KEY] != null)
            {
                ManageDeletion(Convert.ToUInt16(Request.QueryString[DELETE_LAYOUT_URL_PARAM_KEY]),
                                dto.Result.LayoutFiles, "layout");
            }
        }

        /// <summary>
        /// Icon paths for the five upload boxes; the parameter-map slot controls get none here.
        /// </summary>
        protected override void SetImages()
        {
            uploadGenericSettings.ImageUrl = "/media/img/Others/Upgrade/Settings.gif";
            uploadAlarmCategories.ImageUrl = "/media/img/Others/Upgrade/AlarmCategories.gif";
            uploadParameterPartialMap.ImageUrl = "/media/img/Others/Upgrade/ParametersMap.gif";
            uploadScheduledActionsFile.ImageUrl = "/media/img/Others/Upgrade/ScheduledActions.gif";
            uploadLayout.ImageUrl = "/media/img/Others/Upgrade/Layout.gif";
        }

        /// <summary>
        /// Each text goes through Sanitize before it is assigned. Some entries use Translate and
        /// others index the dictionary directly by CultureCode.
        /// </summary>
        protected override void SetLabels()
        {
            literalBoxTitle.Text = Translate(DictionaryConstants.SETTINGS).Sanitize();
            litCancelUpgrade.Text = Translate(DictionaryConstants.CANCEL).Sanitize();

            litLoadingInProgress.Text = DictionaryConstants.SENDING_FILE_TO_SERVER_PLEASE_WAIT[CultureCode].Sanitize();

            uploadGenericSettings.Title = Translate(DictionaryConstants.GENERIC_SETTINGS).Sanitize();
            uploadAlarmCategories.Title = DictionaryConstants.ALARM_CATEGORIES[CultureCode].Sanitize();

            uploadScheduledActionsFile.Title = Translate(DictionaryConstants.SCHEDULE_ACTIONS).Sanitize();


            literalBoxTitleUploadParameterPartialMap.Text = Translate(DictionaryConstants.PARAMETER_MAP).Sanitize();
            uploadParameterPartialMap.Title = Translate(DictionaryConstants.PARAMETER_MAP).Sanitize();


            literalBoxTitleUploadLayout.Text = DictionaryConstants.LAYOUT_PAGES[CultureCode].Sanitize();
            uploadLayout.Title = DictionaryConstants.LAYOUT_PAGES[CultureCode].Sanitize();

            // Passing null blanks the parameter-map message; ManageParametersMapFileSlots sets it
            // again from the backend value later in Page_Load.
            RenderMessageParameterMapFileSlotIsFull(null);
        }

        /// <summary>
        /// Both null and empty input leave the message text null, so only a non-empty backend
        /// message is shown.
        /// </summary>
        internal void RenderMessageParameterMapFileSlotIsFull(string maxParametersSlotReachedMessage)
        {
            GeneralMessageForParametersMaps.Text = !string.IsNullOrEmpty(maxParametersSlotReachedMessage)
                                                    ? maxParametersSlotReachedMessage
                                                    : null;
        }

        #region Page level functions

        /// <summary>
        /// Adds two breadcrumb levels in order: computer, then upgrade.
        /// </summary>
        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.COMPUTER));
            PageTitle1.AddLevel(Translate(DictionaryConstants.UPGRADE));
        }

        #endregion

        /// <summary>
        /// Pairs each parameter-map slot control with its zero-based display position. For example,
        /// parameterMapFileSlot_2 maps to 2 and shows the third file in the list.
        /// </summary>
        private Dictionary<ParameterMapFileSlot, int> Map
        {
            get
            {
                // Reuses the existing dictionary when there is one, so every access during a
                // request sees the same instance.
                _map = _map ?? new Dictionary<ParameterMapFileSlot, int>
                {
                     { parameterMapFileSlot_0, 0 },
                     { parameterMapFileSlot_1, 1 },
                     { parameterMapFileSlot_2, 2 },
                     { parameterMapFileSlot_3, 3 },
                     { parameterMapFileSlot_4, 4 }
                };
                return _map;
            }
        }


        /// <summary>
        /// Permette di eliminare il file selezionato in alcuni scenari non banali, motivati da un'anomalia SW, dovuta a un architettura SW delle pagine di upgrade di Plant1:
        /// quando l'operatore sceglie un file e poi cambia tab, prima di usare il file (ad esempio, sceglie un file di layout e poi va ad alarm categories),
        /// al read successivo di Plant1 del file di caldaia, si trova un file con nome corretto, ma senza corrispondenza sul file system
        /// </summary>
        private void DeleteFile_UsedOnlyOnUserCancelDuringUpload()
        {
            // Removes a file left behind when an upload is cancelled. It runs on Cancel=1 and on
            // any upload control's OnDeleting event.
            try
            {
                if (File.Exists(Request.FilePath))
                {
                    File.Delete(Request.FilePath);
                }
                // The path comes from Session under "LastSentFile"; a null, empty or already
                // missing path skips the delete.
                var fileName = Session["LastSentFile"] as string;
                if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
            }
            catch { 
            }
            finally
            {
                // The finally block runs whether or not a delete threw, so both session keys are
                // reset and the upload error message is shown on every call, including successful
                // cleanups.
                Session["MustDeleteFile"] = false;
                Session["LastSentFile"] = string.Empty;

                GeneralMessage1.Text = Translate(DictionaryConstants.ERROR_UPLOADING_FILE_1);
            }
        }


        /// <summary>
        /// Resets all five slots before a redraw, so a slot whose file was removed does not keep
        /// stale values or stay enabled.
        /// </summary>
        private void DisableAndClearParametersMapValues()
        {
            foreach (ParameterMapFileSlot parameterMapFileSlot in Map.Keys)
            {
                parameterMapFileSlot.ClearValue();
                parameterMapFileSlot.Enable(false);
            }
        }

        /// <summary>
        /// Permette di inizializzare le variabili di controllo prima dell'utilizzo di essi
        /// </summary>
        private void InitializeControls()
        {
            // All five controls get the same handlers and the same uploader delegate, and their
            // Type is first reset to Undefined. Only the four specific controls get a real Type
            // after the loop, so uploadGenericSettings stays Undefined.
            _uploadControls = new List<UploadFileControl> { uploadGenericSettings, uploadAlarmCategories, uploadParameterPartialMap, uploadScheduledActionsFile, uploadLayout };
            foreach (var uploadControl in _uploadControls)
            {
                uploadControl.OnFileCheckedAndUploaded += new EventHandler<BaseDto>(ucUpdateFileUpload_OnUploaded);
                uploadControl.OnNoFileSelected += new EventHandler<EventArgs>(uploadControl_OnNoFileSelected);
                uploadControl.OnUnsupportedExtension += new EventHandler<EventArgs>(uploadControl_OnUnsupportedExtension);
                uploadControl.OnDeleting += new EventHandler<EventArgs>(uploadControl_OnDeleting);
                uploadControl.OnFileCheckAndUploadFailed += new EventHandler<BaseDto>(uploadControl_OnFileNameCheckFailed);
                uploadControl.Type = UploadFileType.Undefined;
                uploadControl.Enabled = true;
                uploadControl.FileCheckerUploader = new Func<FrontendTempFileStoreResult, BaseDto>(
                    (FrontendTempFileStoreResult frontedTempStoreResult) => {
                        var fileuploadDto = new FileUploadDto()
                        {
                            FullSourceFilePath = frontedTempStoreResult.FullTempStoredFilePath,
                            FileName = Path.GetFileName(frontedTempStoreResult.FullTempStoredFilePath)
                        };
                        var action = "";
                        // Maps the control type to the backend action name. Undefined selects
                        // "generic-settings", which is how the generic settings box reaches its
                        // endpoint. The network naming types and any other value leave action as
                        // initialized.
                        switch(uploadControl.Type)
                        {
                            case UploadFileType.AlarmCategories:
                                action = "alarm-categories";
                                break;
                            case UploadFileType.ParameterPartialMap:
                                action = "parameters-partial-map";
                                break;
                            case UploadFileType.ScheduledActionsFileMap:
                                action = "scheduled-actions";
                                break;
                            case UploadFileType.LayoutFile:
                                action = "layout";
                                break;
                            case UploadFileType.Undefined:
                                action = "generic-settings";
                                break;
                            case UploadFileType.NetworkNamingSnapshot:
                            case UploadFileType.NetworkNamingRules:
                            default:
                                break;
                        }

                        // Posts the stored temp file to computer/upgrade-plant/upload/{action}.
                        // The Data returned here is what ucUpdateFileUpload_OnUploaded later casts
                        // to Dto<ComputerUpgradePlantDto>.
                        var responsePayload = UploadFile<Dto<ComputerUpgradePlantDto>>(
                          dto: fileuploadDto,
                          mainController: "computer",
                          parentController: "upgrade-plant",
                          commandName: "upload",
                          action: action
                        );
                        return responsePayload.Data; // BaseDto
                    }
                );
            }
            // These assignments must follow the loop, which has just reset every Type to
            // Undefined.
            uploadAlarmCategories.Type = UploadFileType.AlarmCategories;
            uploadParameterPartialMap.Type = UploadFileType.ParameterPartialMap;
            uploadScheduledActionsFile.Type = UploadFileType.ScheduledActionsFileMap;
            uploadLayout.Type = UploadFileType.LayoutFile;
            // Extensions the controls check against. uploadAlarmCategories gets none here, so any
            // message about it uses whatever value the control already has.
            uploadParameterPartialMap.SupportedExtension = ".dat";
            uploadLayout.SupportedExtension = ".xml";
            uploadScheduledActionsFile.SupportedExtension = ".xml";
            uploadGenericSettings.SupportedExtension = ".txt";

        }

        /// <summary>
        /// Deletes the file in a given slot and redraws from the backend response. A slot with no
        /// matching SlotId returns before the try block, so nothing is posted and no redirect
        /// happens.
        /// </summary>
        private void ManageDeletion(int slotToDelete, List<ComputerControllerFileInfoDto> fileList, string actionName)
        {
            var fileToDelete = fileList.FirstOrDefault(x => x.SlotId == slotToDelete);

            if (fileToDelete == null)
            {
                return;
            }

            try
            {
                // The whole file info object is sent, and actionName picks the backend delete
                // action, which is also used below to choose the table to redraw.
                var payLoad = Post<ComputerControllerFileInfoDto, ComputerUpgradePlantDto>(
                    fileToDelete,
                    "computer",
                    "upgrade-plant",
                    "delete",
                    actionName
                    );

                var dto = payLoad.Data;
                // A backend error becomes an exception so the catch block shows dto.Message in the
                // Stop style.
                if (dto.IsError)
                {
                    throw new ApplicationException(dto.Message);
                }

                // Only the table for this action is redrawn. Any other actionName redraws nothing,
                // but the restart state is still refreshed.
                switch (actionName)
                {
                    case "layout":
                        ManageLayoutSlot(dto.Result.LayoutFiles);
                        break;

                    case "scheduled-actions":
                        ManageScheduledActionsFileSlots(dto.Result.ScheduledActionsFiles);
                        break;

                    case "parameters-partial-map":
                        ManageParametersMapFileSlots(dto.Result.ParametersMapFiles, dto.Result.MaxParametersSlotReachedMessage);
                        break;
                }
                RefreshRestartNeededMessageAndToolbarButton(dto.SupervisorStatus.RestartNeeded);
            }
            catch (Exception ex)
            {
                GeneralMessage1.Type = GeneralMessageType.Stop;
                GeneralMessage1.Text = ex.Message;
            }
            finally
            {
                // The redirect runs after both success and error. It drops the delete key from the
                // URL, so reloading the page does not send the deletion again.
                SamePageRedirectWithoutQueryString();
            }
        }

        /// <summary>
        /// Layout files use the shared table builder with the "Lay" button prefix and the layout
        /// delete key.
        /// </summary>
        private void ManageLayoutSlot(List<ComputerControllerFileInfoDto> fileList)
        {
            ManageSlotLayout(fileList, litLayout, "Lay", DELETE_LAYOUT_URL_PARAM_KEY);
        }

        /// <summary>
        /// A non-empty "max slots reached" message also disables the parameter-map upload box.
        /// Example: with three files, the header is written, slots 0-2 are enabled and numbered
        /// 1-3, and slots 3 and 4 stay cleared and disabled.
        /// </summary>
        private void ManageParametersMapFileSlots(List<ComputerControllerFileInfoDto> parametersMapFileList, string maxParametersSlotReachedMessage)
        {
            RenderMessageParameterMapFileSlotIsFull(maxParametersSlotReachedMessage);
            uploadParameterPartialMap.Enabled = string.IsNullOrEmpty(maxParametersSlotReachedMessage);

            DisableAndClearParametersMapValues();

            var rightHtml = new StringBuilder();
            // The header row goes into its own literal, and a null or empty list leaves it empty.
            if (parametersMapFileList != null && parametersMapFileList.Count > 0)
            {
                rightHtml.Append("<tr>");
                rightHtml.Append("<th></th>");
                rightHtml.AppendFormat("<th>{0}</th>", Translate(DictionaryConstants.FILE_NAME).Sanitize());
                rightHtml.AppendFormat("<th>{0}</th>", Translate(DictionaryConstants.SIZE).Sanitize());
                rightHtml.AppendFormat("<th>{0}</th>", Translate(DictionaryConstants.DATE).Sanitize());
                rightHtml.Append("<th></th>");
                rightHtml.Append("</tr>");
            }
            litParameterMapFileSlotTableHeader.Text = rightHtml.ToString();

            // slotIndex counts every file, including files past the fifth. Those find no slot in
            // Map and are not shown.
            var slotIndex = (short)0;

            if (parametersMapFileList != null)
            {
                // --> gestione visualizzazione parameter map
                foreach (var fileInfo in parametersMapFileList)
                {
                    // The short value is widened to int, so it compares with the dictionary values
                    // 0 to 4.
                    if (Map.Values.Contains(slotIndex))
                    {
                        var parameterMapFileSlot = Map.FirstOrDefault(x => x.Value == slotIndex).Key;
                        parameterMapFileSlot.Enable(true);
                        parameterMapFileSlot.Slot = fileInfo.SlotId;
                        // The displayed number is the one-based position, while Slot is the file's
                        // SlotId, which deletion matches.
                        parameterMapFileSlot.StoreValue((slotIndex + 1).ToString(), fileInfo);
                    }
                    slotIndex++;
                }
            }
        }

        /// <summary>
        /// Builds the scheduled-actions table as raw HTML. Each row has a Remove button that
        /// reloads the page with DeleteSchedActions set to the file's SlotId. Example: SlotId 7
        /// gives id btnSchedExecute7 and navigates to
        /// ComputerUpgrade_Plant.aspx?DeleteSchedActions=7.
        /// </summary>
        private void ManageScheduledActionsFileSlots(List<ComputerControllerFileInfoDto> fileList)
        {
            var rightHtml = new StringBuilder();

            if (fileList != null && fileList.Count > 0)
            {
                rightHtml.Append("<tr>");
                rightHtml.Append("<th></th>");
                rightHtml.AppendFormat("<th>{0}</th>", Translate(DictionaryConstants.FILE_NAME).Sanitize());
                rightHtml.AppendFormat("<th>{0}</th>", Translate(DictionaryConstants.SIZE).Sanitize());
                rightHtml.AppendFormat("<th>{0}</th>", Translate(DictionaryConstants.DATE).Sanitize());
                rightHtml.Append("<th></th>");
                rightHtml.Append("</tr>");
            }

            var rowCount = 0;
            // Cleared first so the literal is empty until the finished HTML is assigned at the
            // end.
            litScheduledActionsFile.Text = string.Empty;
            if (fileList != null)
            {
                // --> gestione visualizzazione ScheduledActions
                foreach (var fileInfo in fileList)
                {
                    rightHtml.Append("<tr class=\"highlightingRow\">");
                    // The first column is the one-based row number. The SlotId appears only in the
                    // button URL.
                    rightHtml.AppendFormat("<td>{0}</td>", rowCount + 1);
                    rightHtml.AppendFormat("<td>{0}</td>", fileInfo.Name.Sanitize());
                    // "N0" formats with group separators and no decimals in the current culture,
                    // for example 12345 becomes "12,345 Bytes" under en-US.
                    rightHtml.AppendFormat("<td>{0}</td>", fileInfo.Length.ToString("N0") + " Bytes");
                    rightHtml.AppendFormat("<td>{0}</td>", fileInfo.LastAccessTime);

                    var pageActual = "ComputerUpgrade_Plant.aspx";
                    rightHtml.Append("<td>");
                    rightHtml.Append(
                        string.Format(
                            "<input type=\"button\" id=\"btnSchedExecute{1}\" name=\"btnSchedExecute{1}\" onClick=\"javascript: window.location='{3}?{0}={1}'\" value=\"{2}\"></button>",
                            DELETE_SCHEDULED_ACTIONS_URL_PARAM_KEY, fileInfo.SlotId, Translate(DictionaryConstants.REMOVE), pageActual));
                    rightHtml.Append("</td>");
                    rightHtml.Append("</tr>");
                    rowCount++;
                }
            }

            litScheduledActionsFile.Text = rightHtml.ToString();
        }

        /// <summary>
        /// Generic table builder: literal receives the HTML, prefix keeps button ids unique, and
        /// deleteAction is the query-string key that Page_Load reads to delete by SlotId.
        /// </summary>
        private void ManageSlotLayout(List<ComputerControllerFileInfoDto> fileList, Literal literal, string prefix, string deleteAction)
        {
            var rowCount = 0;
            literal.Text = string.Empty;

            var sb = new StringBuilder();
            if (fileList != null && fileList.Count > 0)
            {
                sb.Append("<tr>");
                sb.Append("<th></th>");
                sb.Append($"<th>{Translate(DictionaryConstants.FILE_NAME).Sanitize()}</th>");
                sb.Append($"<th>{Translate(DictionaryConstants.SIZE).Sanitize()}</th>");
                sb.Append($"<th>{Translate(DictionaryConstants.DATE).Sanitize()}</th>");
                sb.Append("<th></th>");
                sb.Append("</tr>");
            }

            if (fileList != null)
            {
                // --> gestione visualizzazione file
                foreach (var fileInfo in fileList)
                {
                    sb.Append("<tr class=\"highlightingRow\">");
                    sb.AppendFormat("<td>{0}</td>", rowCount + 1);
                    sb.AppendFormat("<td>{0}</td>", fileInfo.Name.Sanitize());
                    sb.AppendFormat("<td>{0}</td>", fileInfo.Length.ToString("N0") + " Bytes");
                    sb.AppendFormat("<td>{0}</td>", fileInfo.LastAccessTime);

                    var pageActual = "ComputerUpgrade_Plant.aspx";
                    sb.Append("<td>");
                    // The prefix only keeps button ids apart between tables. For example, the
                    // layout table yields "btnLayExecute0" for the file in slot 0.
                    sb.AppendFormat(
                        "<input type=\"button\" id=\"btn{3}Execute{1}\" name=\"btn{3}Execute{1}\" onClick=\"javascript: window.location='{4}?{0}={1}'\" value=\"{2}\"></button>",
                        deleteAction, fileInfo.SlotId, Translate(DictionaryConstants.REMOVE), prefix, pageActual);
                    sb.Append("</ td>");
                    sb.Append("</tr>");
                    rowCount++;
                }
            }

            literal.Text = sb.ToString();
        }

        /// <summary>
        /// Handles a successful upload. It redraws only the table for the uploading control's type,
        /// and the generic settings control (Undefined) just gets the success message.
        /// </summary>
        private void ucUpdateFileUpload_OnUploaded(object sender, BaseDto e)
        {
            UploadFileControl uploadFileControl = sender as UploadFileControl;
            if (uploadFileControl == null) { return; }

            // The cast relies on the uploader delegate returning the upload response's Data as a
            // Dto<ComputerUpgradePlantDto>.
            var payLoad = (Dto<ComputerUpgradePlantDto>)e;

            switch (uploadFileControl.Type)
            {
                case UploadFileType.AlarmCategories:
                    // This message stays: FILE_HAS_BEEN_UPLOADED at the end of the method is set
                    // for the other types only.
                    GeneralMessage1.Text = payLoad.Message;
                    break;
                case UploadFileType.ParameterPartialMap:
                    ManageParametersMapFileSlots(payLoad.Result.ParametersMapFiles, payLoad.Result.MaxParametersSlotReachedMessage);
                    break;
                case UploadFileType.ScheduledActionsFileMap:
                    ManageScheduledActionsFileSlots(payLoad.Result.ScheduledActionsFiles);
                    break;
                case UploadFileType.LayoutFile:
                    ManageLayoutSlot(payLoad.Result.LayoutFiles);
                    break;
            }
            // Only a true flag refreshes the restart state, so a false result leaves what
            // Page_Load set.
            if (payLoad.SupervisorStatus.RestartNeeded)
              RefreshRestartNeededMessageAndToolbarButton(payLoad.SupervisorStatus.RestartNeeded);
            if (uploadFileControl.Type != UploadFileType.AlarmCategories)
              GeneralMessage1.Text = DictionaryConstants.FILE_HAS_BEEN_UPLOADED[CultureCode];
        }

        /// <summary>
        /// Cancelling during upload reuses the cleanup, which also shows the upload error message.
        /// </summary>
        private void uploadControl_OnDeleting(object sender, EventArgs e)
        {
            DeleteFile_UsedOnlyOnUserCancelDuringUpload();
        }

        /// <summary>
        /// Shows the message returned by the backend check or upload.
        /// </summary>
        private void uploadControl_OnFileNameCheckFailed(object sender, BaseDto e)
        {
            UploadFileControl uploadFileControl = sender as UploadFileControl;
            if (uploadFileControl == null) { return; }

            GeneralMessage1.Text = e.Message;
        }

        private void uploadControl_OnNoFileSelected(object sender, EventArgs e)
        {
            GeneralMessage1.Text = Translate(DictionaryConstants.SELECT_A_FILE);
        }

        /// <summary>
        /// The message is filled in with the extension set on the control that raised the event.
        /// </summary>
        private void uploadControl_OnUnsupportedExtension(object sender, EventArgs e)
        {
            UploadFileControl uploadFileControl = sender as UploadFileControl;
            if (uploadFileControl == null) { return; }

            GeneralMessage1.Text =
                string.Format(Translate(DictionaryConstants.FILE_EXTENSION_IS_NOT_VALID),
                uploadFileControl.SupportedExtension);
        }

        /// <summary>
        /// Sets the restart message and the toolbar restart button from the same flag.
        /// SetButtonVisibility is called after the flag is set so the toolbar uses the new value.
        /// </summary>
        private void RefreshRestartNeededMessageAndToolbarButton(bool isRestartNeeded)
        {
            string msg = Translate(DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT);
            GeneralMessageRestartNeeded.Text = isRestartNeeded ? msg : "";
            ToolBar1.RestartServiceVisible = isRestartNeeded;
            ToolBar1.SetButtonVisibility();
        }
    }
}
