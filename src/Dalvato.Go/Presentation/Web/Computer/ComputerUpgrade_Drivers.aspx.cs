/*
 * Renders and manages the table of device driver slots on a computer upgrade page. Page_Load first
 * fetches the driver list from the backend, wires the upload control, sets labels, images and
 * filter, builds the table into litDeviceDrivers and shows the restart notice. Only afterwards
 * does it read a Delete, TakeOffline or TakeOnline query command; if the command names a known
 * slot, it posts it to the backend and rebuilds the table from the reply. The table's checkboxes
 * and buttons issue those commands by sending the browser to this page with the slot in the query
 * string. Upload results arrive through control events, which also rebuild the table and refresh
 * the restart notice.
 */
namespace Dalvato.Go.Presentation.Web.Computer
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Web;
    using System.Web.UI.WebControls;
    using Dalvato.Go.Constants;
    using Dalvato.Go.Dictionary;
    using Dalvato.Go.Presentation.Helpers;
    using Dalvato.Go.Backend.Shared.Dto;
    using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
    using Dalvato.Go.Presentation.Web.NetworkFilter;
    using Dalvato.Go.Presentation.Web.UC;
    public partial class ComputerUpgrade_Drivers : WebPage
    {
        /// <summary>
        /// Defines the <see cref="FileDriverAction"/> enum operations on Driver file
        /// </summary>
        private enum FileDriverAction
        {
            /// <summary>
            /// (0)
            /// </summary>
            Undefined,

            /// <summary>
            /// (1)
            /// </summary>
            Delete,

            /// <summary>
            /// (2)
            /// </summary>
            TakeOnline,

            /// <summary>
            /// (3)
            /// </summary>
            TakeOffline
        }

        /// <summary>
        /// Defines the <see cref="DeleteDriverUrlParamKey"/> constant for URL query parameters
        /// </summary>
        private const string DeleteDriverUrlParamKey = "DeleteDriver";

        /// <summary>
        /// Defines the <see cref="TakeOfflineDriverUrlParamKey"/> constant for URL query parameters
        /// </summary>
        private const string TakeOfflineDriverUrlParamKey = "TakeOfflineDriver";

        /// <summary>
        /// Defines the <see cref="TakeOnlineDriverUrlParamKey"/> constant for URL query parameters
        /// </summary>
        private const string TakeOnlineDriverUrlParamKey = "TakeOnlineDriver";

        /// <summary>
        /// Gets the BusinessFunctionId - Security Id of the current page.
        /// </summary>
        protected override int BusinessFunctionId { get { return 6; } }

        /// <summary>
        /// Gets the Route ID (base path will be added using the value retrieved via route_add_base_path_token replacement).
        /// </summary>
        public override string RouteId { get { return "computer-upgrade"; } }

        /// <summary>
        /// Defines the <see cref="_uploadControls"/> - list of Upload Control used on the page, the list is set in the InitializeUploadControl() method
        /// </summary>
        private List<UploadFileControl> _uploadControls;

        /// <summary>
        /// The BuildDeviceDriversSlotsTable
        /// </summary>
        /// <param name="drivers">The drivers<see cref="List{ComputerControllerDriverInfoDto}"/>.</param>
        private void BuildDeviceDriversSlotsTable(List<ComputerControllerDriverInfoDto> drivers)
        {
            // Writes the caption, header and body markup into one string and assigns it to
            // litDeviceDrivers.Text, so each call replaces any table built earlier in the same
            // request.
            StringBuilder result = new StringBuilder();
            string filterOptionHideNotInUse = DictionaryFacade.WithModuleAndKey(SessionHelper.CultureCode, 1, 1209, null);

            // The caption starts hidden and holds the dictionary text next to a clear-filter
            // image.
            result.Append("<caption id=\"driversGridCaption\" style=\"display:none;\">");
            result.Append("<img class=\"imgCommandClearFilter\" src=\"/media/img/Toolbar/ClearFilter.png\" style=\"margin: -3px 0 -3px 10px;float:left;cursor:pointer\">");
            result.Append(filterOptionHideNotInUse);
            result.Append("</caption>");

            result.Append("<thead>");
            result.Append("<tr>");

            // The seven header cells line up with the seven cells of each row: index, models, file
            // name, protocol, in-use marker, the online checkbox under the sixth header, and the
            // Remove button under the empty seventh.
            result.Append("<th>" + Translate(DictionaryConstants.ID).Sanitize() + "</th>" + "<th>" + Translate(DictionaryConstants.MODEL).Sanitize() + "</th>" + "<th>" + Translate(DictionaryConstants.FILE_NAME).Sanitize() + "</th>" + "<th>" + Translate(DictionaryConstants.PROTOCOL).Sanitize() + "</th>" + "<th>" + Translate(DictionaryConstants.IN_USE).Sanitize() + "</th>" + "<th>" + Translate((short)1017).Sanitize() + "</th>");
            result.Append("<th></th>");
            result.Append("</tr></thead>");

            result.Append("<tbody>");

            var counter = 0;
            // In-use drivers come first, because false sorts before true on !IsItInUse; each group
            // is then ordered by slot. For example, slot 3 (in use), slot 1 (not in use) and slot
            // 2 (in use) appear as 2, 3, 1.
            foreach (ComputerControllerDriverInfoDto item in drivers.OrderBy(d => !d.IsItInUse).ThenBy(x => x.SlotId))
            {
                counter++;

                // Backend values are HTML-encoded before they go into the markup, and a null
                // Models list gives an empty cell instead of throwing.
                var driverFileName = HttpUtility.HtmlEncode(item.DriverName);
                var slot = item.SlotId;
                var models = string.Join(" <br />", (item.Models ?? new List<string>()).Select(m => HttpUtility.HtmlEncode(m)));
                var id = HttpUtility.HtmlEncode(Convert.ToString(item.Id));
                var networkProtocol = HttpUtility.HtmlEncode(Convert.ToString(item.NetworkProtocol));
                var disabledClass = item.IsOffline ? " disabled" : string.Empty;

                result.Append("<tr class=\"highlightingRow" + disabledClass + "\">");

                // The index is the row's position after sorting, not the slot. A non-driver entry
                // gets an asterisk and a tooltip, so the second row of a non-driver shows "2*".
                var indexStr = counter.ToString();
                var itemIsADriverStr = item.IsItADriver ? string.Empty : "Not a driver";
                var driverIndexStr = item.IsItADriver ? indexStr : indexStr + "*";
                var cssInUse = item.IsItInUse ? "in-use" : "not-in-use";

                // The in-use cell has no text; its state shows only through the in-use or
                // not-in-use class.
                result.Append("<td title=\"" + itemIsADriverStr + "\">" + driverIndexStr + "</td>" + "<td>" + models + "</td>" + "<td title=\"" + id + "\">" + driverFileName + "</td>" + "<td>" + networkProtocol + "</td>" + "<td style=\"text-align:center\" class=\"" + cssInUse + "\"></td>");

                // The checkbox is ticked when the driver is online, and clicking it asks for the
                // opposite state. For example, online slot 5 navigates to
                // ComputerUpgrade_Drivers.aspx?TakeOfflineDriver=5.
                var onUrlCommand = item.IsOffline ? CreateRemoveDriverUrlCommand(slot, TakeOnlineDriverUrlParamKey) : CreateRemoveDriverUrlCommand(slot, TakeOfflineDriverUrlParamKey);

                var checkedClass = (item.IsOffline) ? string.Empty : "checked";

                result.Append("<td style=\"text-align:center\">");
                result.Append("<input type=\"checkbox\" " + checkedClass + " onClick=\"javascript: window.location='" + onUrlCommand + "'\">");
                result.Append("</td>");

                // The Remove button navigates to the DeleteDriver command for this row's slot.
                var urlCommand = CreateRemoveDriverUrlCommand(slot, DeleteDriverUrlParamKey);
                result.Append("<td><input type=\"button\" onClick=\"javascript: window.location='" + urlCommand + "'\" value=\"" + Translate(DictionaryConstants.REMOVE) + "\"></input></td>");

                result.Append("</tr>");

                string modelsAndId = models + " <br />Id: " + id;

                // Each driver gets a second, hidden row spanning all seven columns that repeats
                // the models and the id.
                result.Append("<tr class=\"highlightingRow\" style=\"display:none;\"/><td colspan=\"7\" >" + modelsAndId + "</td></tr>");
            }

            result.Append("</tbody>");
            this.litDeviceDrivers.Text = result.ToString();
        }

        /// <summary>
        /// The CreateRemoveDriverUrlCommand - creates the URL command for removing the driver specified with the Slot parameter
        /// </summary>
        /// <param name="slot">The slot<see cref="int"/>.</param>
        /// <param name="urlParameterKeyForCommand">The commandKey<see cref="string"/>.</param>
        /// <returns>The <see cref="string"/>.</returns>
        private string CreateRemoveDriverUrlCommand(int slot, string urlParameterKeyForCommand)
        {
            // Builds a relative URL that resolves against this page's folder. For example, slot 4
            // with DeleteDriver gives ComputerUpgrade_Drivers.aspx?DeleteDriver=4, which Page_Load
            // reads back.
            return $"ComputerUpgrade_Drivers.aspx?{urlParameterKeyForCommand}={slot}";
        }

        /// <summary>
        /// The DeleteDeviceDriverFile - handles file deletion of device driver file
        /// </summary>
        private void DeleteDeviceDriverFile()
        {
            // Any exception from the existence check or the delete is swallowed. The finally block
            // runs either way, clearing the MustDeleteFile and LastSentFile session entries and
            // setting GeneralMessage1 to the ERROR_UPLOADING_FILE_1 text.
            try
            {
                if (File.Exists(this.Request.FilePath))
                {
                    File.Delete(this.Request.FilePath);
                }
            }
            catch
            {
                return;
            }
            finally
            {
                Session["MustDeleteFile"] = false;
                Session["LastSentFile"] = string.Empty;
                GeneralMessage1.Text = Translate(DictionaryConstants.ERROR_UPLOADING_FILE_1);
            }
        }

        /// <summary>
        /// The InitializeUploadControl - creates the list of Upload Controls and sets event callback methods
        /// </summary>
        private void InitializeUploadControl()
        {
            // The list holds only uploadDeviceDrivers. The loop gives every entry the same
            // handlers and uploader, so a control added here is wired without further code.
            _uploadControls = new List<UploadFileControl>()
            {
                uploadDeviceDrivers,
            };

            foreach (UploadFileControl uploadControl in _uploadControls)
            {
                // Handlers are attached again on every request because Page_Load calls this each
                // time and event subscriptions do not last beyond the page instance. Attaching
                // them in Load is early enough, since ASP.NET raises postback control events after
                // Page_Load.
                uploadControl.OnFileCheckedAndUploaded += ucUpdateFileUpload_OnUploaded;
                uploadControl.OnNoFileSelected += uploadControl_OnNoFileSelected;
                uploadControl.OnUnsupportedExtension += uploadControl_OnUnsupportedExtension;
                uploadControl.OnDeleting += uploadControl_OnDeleting;
                uploadControl.OnFileCheckAndUploadFailed += uploadControl_OnFileNameCheckFailed;
                uploadControl.Type = UploadFileType.Undefined;
                uploadControl.Enabled = true;

                // Receives the control's temp-store result and sends the stored file path and its
                // bare file name to the backend upgrade-drivers endpoint. It returns the reply's
                // Data, which is the type ucUpdateFileUpload_OnUploaded casts back.
                uploadControl.FileCheckerUploader = (frontedTempStoreResult) =>
                {
                    var fileUploadDto = new FileUploadDto()
                    {
                        FullSourceFilePath = frontedTempStoreResult.FullTempStoredFilePath,
                        FileName = Path.GetFileName(frontedTempStoreResult.FullTempStoredFilePath)
                    };

                    var actionUrlPart = string.Empty;

                    // Type is read when the delegate runs. With Type set to Undefined above, the
                    // action segment is "upload"; any other Type leaves it empty.
                    if (uploadControl.Type == UploadFileType.Undefined)
                    {
                        actionUrlPart = "upload";
                    }

                    var responseResultFromUpload = this.UploadFile<Dto<ComputerUpgradeDriversDto>>(fileUploadDto, "computer", "upgrade-drivers", actionUrlPart);

                    return responseResultFromUpload.Data;
                };
            }

            uploadDeviceDrivers.SupportedExtension = ".bin";
        }

        /// <summary>
        /// The ManageDriverFileDeletionOrMove - Executes a backend call to the Computer Upgrade drivers controller to delete the driver file or take it online or offline
        /// </summary>
        /// <param name="fileInfo">The fileInfo<see cref="ComputerControllerDriverInfoDto"/>.</param>
        private void ManageDriverFileDeletionOrMove(string urlParameterKey, ComputerControllerDriverInfoDto fileInfo, FileDriverAction fileDriverAction)
        {
            // Page_Load passes null when no driver has the requested slot, so an unknown slot does
            // nothing.
            if (fileInfo == null)
            {
                return;
            }

            try
            {
                var actionUrlPart = string.Empty;
                // Maps each action to the backend URL segment. Undefined keeps the empty string,
                // which the check below turns into an early return with no backend call.
                switch (fileDriverAction)
                {
                    case FileDriverAction.Delete:
                        actionUrlPart = "delete";
                        break;
                    case FileDriverAction.TakeOnline:
                        actionUrlPart = "take-online";
                        break;
                    case FileDriverAction.TakeOffline:
                        actionUrlPart = "take-offline";
                        break;
                    default:
                        break;
                }

                if (string.IsNullOrWhiteSpace(actionUrlPart))
                {
                    return;
                }

                // The reply carries the updated driver list, so the table is rebuilt from it. This
                // replaces the table Page_Load built from data fetched before the command ran.
                var dto = Post<ComputerControllerDriverInfoDto, ComputerUpgradeDriversDto>(fileInfo, "computer", "upgrade-drivers", actionUrlPart).Data;
                this.BuildDeviceDriversSlotsTable(dto.Result.Drivers);
                RefreshRestartNeededMessageAndToolbarButton(dto.SupervisorStatus.RestartNeeded);
            }
            catch (Exception ex)
            {
                // Any failure, including a null Result or SupervisorStatus in the reply, is shown
                // as the exception message instead of propagating.
                GeneralMessage1.Text = ex.Message;
            }
        }

        /// <summary>
        /// The PageLoad
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="e">The e<see cref="EventArgs"/>.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            #region "Getting Data"
            // Fetched on every request, including postbacks and command navigations, before any
            // command is applied.
            var dto = Get<Dto<ComputerUpgradeDriversDto>>(
                "computer",
                "upgrade-drivers").Data;
            #endregion

            #region "Setting up page"
            // A missing AlgorithmStatus counts as not enabled.
            bool isAlgorithmEnabledByLicence = dto.AlgorithmStatus?.IsAlgorithmEnabledByLicence ?? false;
            SubtabComputerUpgrade1.ShowAlgorithmTab(isAlgorithmEnabledByLicence);

            InitializeUploadControl();

            SetLabels();
            SetImages();
            SetFilter();
            // This table reflects the state before any query command.
            // ManageDriverFileDeletionOrMove may overwrite it below.
            BuildDeviceDriversSlotsTable(dto.Result.Drivers);
            RefreshRestartNeededMessageAndToolbarButton(dto.SupervisorStatus.RestartNeeded);
            #endregion

            #region "Handling actions"
            // Handle cancel command
            if (Request.QueryString["Cancel"] == "1")
            {
                // Cancel is handled independently and can run in the same request as a driver
                // command.
                DeleteDeviceDriverFile();
            }

            var fileDriverAction = FileDriverAction.Undefined;

            // When several command keys are present, TakeOffline wins over TakeOnline, and either
            // wins over Delete, because later checks overwrite earlier ones.
            string slotAsStringFromCommand = null;
            // Handle delete driver command
            if (!string.IsNullOrEmpty(Request.QueryString[DeleteDriverUrlParamKey]))
            {
                slotAsStringFromCommand = Request.QueryString[DeleteDriverUrlParamKey];
                fileDriverAction = FileDriverAction.Delete;
            }
            // Handle taking driver offline command
            if (!string.IsNullOrEmpty(Request.QueryString[TakeOfflineDriverUrlParamKey]))
            {
                slotAsStringFromCommand = Request.QueryString[TakeOfflineDriverUrlParamKey];
                fileDriverAction = FileDriverAction.TakeOffline;
            }
            // Handle taking driver online command
            else if (!string.IsNullOrEmpty(Request.QueryString[TakeOnlineDriverUrlParamKey]))
            {
                slotAsStringFromCommand = Request.QueryString[TakeOnlineDriverUrlParamKey];
                fileDriverAction = FileDriverAction.TakeOnline;
            }

            // The !IsPostBack guard means a postback, which keeps the page URL with its query
            // string, does not repeat a command already applied on navigation.
            if (!IsPostBack && !string.IsNullOrEmpty(slotAsStringFromCommand) && fileDriverAction != FileDriverAction.Undefined)
            {
                // A non-numeric value or one outside 0 to 65535 throws here, outside any try
                // block.
                var slotToDeleteOrMove = Convert.ToUInt16(slotAsStringFromCommand);
                var fileInfo = dto.Result.Drivers.FirstOrDefault(x => x.SlotId == slotToDeleteOrMove);
                // fileInfo is null when no driver matches the slot; the callee then returns
                // without acting.
                this.ManageDriverFileDeletionOrMove(DeleteDriverUrlParamKey, fileInfo, fileDriverAction);
            }
            #endregion
        }

        /// <summary>
        /// Sets message and button visibility.
        /// </summary>
        /// <param name="isRestartNeeded"></param>
        private void RefreshRestartNeededMessageAndToolbarButton(bool isRestartNeeded)
        {
            // An empty message hides the restart notice, and the toolbar's restart button follows
            // the same flag.
            var restartNeededString = Translate(DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT);
            GeneralMessageRestartNeeded.Text = isRestartNeeded ? restartNeededString : string.Empty;
            ToolBar1.RestartServiceVisible = isRestartNeeded;
            ToolBar1.SetButtonVisibility();
            if (isRestartNeeded)
            {
                // The script is emitted only when a restart is needed. It sets the message for
                // $userLeavingPageMessage.
                this.litJsStartupParameters.Text = "<script type=\"text/JavaScript\"> $userLeavingPageMessage = \"" + restartNeededString + "\"; </script>";
            }
        }

        /// <summary>
        /// SetFilter - Customizes the behavior of the filter of the page
        /// </summary>
        private void SetFilter()
        {
            // Define the filter object, specifying which column has to be filtered
            NetworkFilterDriversSection filter = new NetworkFilterDriversSection
            {
                Visible = true,
                ColumnDescriptionPosition1Based = 2,
                CultureInfo = this.CultureInfo
            };

            // Column 2, counted from 1, is the Model column, so search text filters rows by model
            // names.
            this.literalDriverSearch.Text = filter.RenderInline();
        }

        /// <summary>
        /// The SetImages
        /// </summary>
        protected override void SetImages()
        {
            this.uploadDeviceDrivers.ImageUrl = "/media/img/Others/Upgrade/Device.gif";
        }

        /// <summary>
        /// The SetLabels
        /// </summary>
        protected override void SetLabels()
        {
            this.litCancelUpgrade.Text = Translate(DictionaryConstants.CANCEL).Sanitize();

            // Reads the culture-specific text by indexing with CultureCode instead of going
            // through Translate.
            this.litLoadingInProgress.Text = DictionaryConstants.SENDING_FILE_TO_SERVER_PLEASE_WAIT[CultureCode].Sanitize();

            this.literalBoxTitle.Text = Translate(DictionaryConstants.DEVICE_DRIVERS).Sanitize();
            this.uploadDeviceDrivers.Title = null;
        }

        /// <summary>
        /// The SetTitle
        /// </summary>
        protected override void SetTitle()
        {
            // Levels are added in order, so Computer comes before Upgrade in the page title.
            PageTitle1.AddLevel(Translate(DictionaryConstants.COMPUTER));
            PageTitle1.AddLevel(Translate(DictionaryConstants.UPGRADE));
        }

        /// <summary>
        /// The ucUpdateFileUpload_OnUploaded
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="e">The e<see cref="EventArgs"/>.</param>
        private void ucUpdateFileUpload_OnUploaded(object sender, BaseDto e)
        {
            // Ignores raisers other than an upload control.
            if (!(sender is UploadFileControl))
            { return; }

            // The cast expects the type that FileCheckerUploader returns; any other BaseDto type
            // throws InvalidCastException.
            var callbackDto = (Dto<ComputerUpgradeDriversDto>)e;
            this.BuildDeviceDriversSlotsTable(callbackDto.Result.Drivers);
            // Unlike Page_Load, a missing SupervisorStatus is tolerated here and treated as no
            // restart needed.
            RefreshRestartNeededMessageAndToolbarButton(callbackDto.SupervisorStatus?.RestartNeeded ?? false);
            GeneralMessage1.Text = DictionaryConstants.FILE_HAS_BEEN_UPLOADED[CultureCode].Sanitize();
        }

        /// <summary>
        /// The uploadControl_OnDeleting
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="e">The e<see cref="EventArgs"/>.</param>
        private void uploadControl_OnDeleting(object sender, EventArgs e)
        {
            // Reuses the cancel path, so deleting through the control also resets the session
            // entries and the message.
            DeleteDeviceDriverFile();
        }

        /// <summary>
        /// The uploadControl_OnFileNameCheckFailed
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="e">The e<see cref="EventArgs"/>.</param>
        private void uploadControl_OnFileNameCheckFailed(object sender, BaseDto e)
        {
            if (!(sender is UploadFileControl))
            {
                return;
            }

            // Shows the message carried by the DTO from the failed check or upload.
            GeneralMessage1.Text = e.Message;
        }

        /// <summary>
        /// The uploadControl_OnNoFileSelected
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="e">The e<see cref="EventArgs"/>.</param>
        private void uploadControl_OnNoFileSelected(object sender, EventArgs e)
        {
            GeneralMessage1.Text = Translate(DictionaryConstants.SELECT_A_FILE);
        }

        /// <summary>
        /// The uploadControl_OnUnsupportedExtension
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="e">The e<see cref="EventArgs"/>.</param>
        private void uploadControl_OnUnsupportedExtension(object sender, EventArgs e)
        {
            UploadFileControl uploadControl = sender as UploadFileControl;
            if (uploadControl == null)
            {
                return;
            }

            // Inserts the control's extension into the translated text, so the page reports ".bin"
            // as the expected extension.
            GeneralMessage1.Text = string.Format(Translate(DictionaryConstants.FILE_EXTENSION_IS_NOT_VALID), uploadControl.SupportedExtension);
        }
    }
}
