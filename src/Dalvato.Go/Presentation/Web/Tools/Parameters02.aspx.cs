/*
 * Drives the second step of a device-parameter editor in ASP.NET Web Forms. On every request
 * Page_Load posts the device coordinates and the stored session id to the tools-parameters
 * backend, keeps the returned session id in Session, and receives the device list, the parameters
 * and the filter and command data. Button and toolbar handlers then work from that response, held
 * in Dto on postbacks, and call the backend to read, write, export or load parameter maps and to
 * run device commands. Form fields named chkPar{index} and valPar{index} carry selection and
 * values back. _postedOrFromMapInfo and _validationAndWritingErrors carry them into RenderTable,
 * which builds the parameter table as HTML, while RenderFilterArea builds the side panel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Business.Network;
using Dalvato.Go.Backend.Shared.Dto.Business.Parameters;
using Dalvato.Go.Backend.Shared.Dto.BusinessObjects.Ids;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using Dalvato.Go.Business.Parameters.AlgorithmParameter;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Presentation.Web.NetworkFilter;
using Dalvato.Go.Presentation.Web.UC;
using RestSharp;
using HttpCookie = System.Web.HttpCookie;

namespace Dalvato.Go.Presentation.Web.Tools
{
    public class Parameters02 : WebPage
    {
        public override string RouteId => "parameters";
        /// <summary>
        /// Receives the device coordinates string on each load: the device query value on the first
        /// request, and the dropdown's posted value on postbacks.
        /// </summary>
        public HiddenField    hiddenFieldDeviceCoordinatesString;
        public DropDownList   ddlSelectedDevice;

        protected PopupFilterAdaptive adaptiveFilter;
        protected PopupFilterSubsidiary subsidiaryFilter;
        protected ToolBar ToolBar1;
        protected Content topForm;
        protected Literal litFilterPostDevice;
        protected Literal litFilterCommands;
        protected Literal litFilterPreDevice;
        protected Button btnExecuteCommand;
        protected Button btnSaveData;
        protected Button btnLoadData;
        protected Button btnWriteMap;
        protected Button btnCloseFile;
        protected Literal litUploadTitle;
        protected Label labelEdit;
        protected Label labelSet;
        protected Label labelLoadMapFile;
        protected Literal litTable;
        protected PageTitle PageTitle1;
        protected FileUpload fuParameters;
        protected GeneralMessage GeneralMessage1;

        /// <summary>
        /// Backing field for CommandsSection, created on first use.
        /// </summary>
        private NetworkFilterCommandsSection _commandsSection;

        /// <summary>
        /// Holds a selection and value per parameter index. LoadPostedInfo rebuilds it from the
        /// posted form and LoadMap from an uploaded map; both clear it first and use Add, so
        /// parameter indexes must be unique or Add throws.
        /// </summary>
        private readonly Dictionary<int, PostedOrFromMapParameterInfo> _postedOrFromMapInfo = new Dictionary<int, PostedOrFromMapParameterInfo>();

        /// <summary>
        /// Maps a parameter index to the value that failed to write. btnWriteMap_ButtonClick fills
        /// it; it and btnCloseFile_ButtonClick clear it. The row renderers read it to add the error
        /// class, and RenderTable reads it to count errors.
        /// </summary>
        private readonly Dictionary<int, string> _validationAndWritingErrors = new Dictionary<int, string>();

        /// <summary>
        /// Maps a filter algorithm type to the CSS class added to its row in RenderRowFilter; the
        /// indexer there throws for any filter type that is not one of these three keys.
        /// </summary>
        private static readonly Dictionary<AlgorithmFilterType, string> FilterTypeClassMap = new Dictionary<AlgorithmFilterType, string>
        {
            {AlgorithmFilterType.Device, "filterDevice" },
            {AlgorithmFilterType.SubsidiaryInput, "filterInput" },
            {AlgorithmFilterType.SubsidiaryOutput, "filterOutput" }
        };

        /// <summary>
        /// CommandResult is not persisted in session
        /// so the view result is lost after a post.
        /// However, after the DeviceCommands the request becomes a POST.
        /// </summary>
        private string CommandResult { get; set; }

        /// <summary>
        /// Created on first access with the session's culture and reused for the rest of the
        /// request. Page_Load sets its selected device and command before RenderFilterArea renders
        /// it.
        /// </summary>
        private NetworkFilterCommandsSection CommandsSection => _commandsSection ?? (_commandsSection = new NetworkFilterCommandsSection
        {
            CultureInfo = new SessionHelper(Context).CultureInfo
        });

        /// <summary>
        /// True while the dropdown items are being rebuilt; deviceList_SelectedIndexChanged returns
        /// early while it is set.
        /// </summary>
        private bool _isFilling;
        private CompactDeviceDto _device;

        /// <summary>
        /// Setting the device also moves the dropdown selection to its coordinates string; a null
        /// device or null coordinates leave the dropdown as it is.
        /// </summary>
        private CompactDeviceDto Device
        {
            get => _device;
            set
            {
                _device = value;
                SelectDevice(value?.Coordinates);
            }
        }

        /// <summary>
        /// Holds the backend session response, saved by Page_Load only on postbacks. The click
        /// handlers, which Web Forms runs after Page_Load, read parameters and filter data from it.
        /// It stays null on the first request.
        /// </summary>
        private Dto<DeviceParametersSessionDto> Dto { get; set; }

        const short ColumnDescription0BasedPosition = 3;
        const short ColumnLabel0BasedPosition = 2;

        /// <summary>
        /// Built fresh on each access from the session id in Session and the current Device, so a
        /// handler gets the id Page_Load stored during this request; a null Device gives null
        /// coordinates.
        /// </summary>
        private DeviceParametersSessionCoordinatesDto SessionCoordinates
        {
            get
            {
                var deviceParameterSessionId = Session["ParameterSession"] as string;
                var deviceCoordinates = Device?.Coordinates?.DeviceCoordinatesString;
                return new DeviceParametersSessionCoordinatesDto
                {
                    DeviceParameterSessionId = deviceParameterSessionId,
                    DeviceCoordinates = deviceCoordinates
                };
            }
        }

        #region event handlers

        /// <summary>
        /// Drops the loaded-map state. Write errors are cleared and every LastWriteResult is reset
        /// to 0, so no row is marked as an error or force-unchecked, and the table is rendered
        /// without map values, so the file column stays empty.
        /// </summary>
        protected void btnCloseFile_ButtonClick(object sender, EventArgs e)
        {
            _validationAndWritingErrors.Clear();
            foreach (var parameter in Dto.Result.Parameters)
            {
                parameter.LastWriteResult = 0;
            }

            RenderFilterArea(Dto.Result.NetworkFilterCommands, Dto.Result.NetworkFilterSingleDeviceCommands);
            RenderTable(Dto.Result.Parameters);
        }

        /// <summary>
        /// Runs the device command chosen in the commands section, identified by the posted
        /// DeviceCommandInstance value.
        /// </summary>
        protected void btnExecuteCommand_Click(object sender, EventArgs e)
        {
            var commandInstance = Request["DeviceCommandInstance"];
            if (!string.IsNullOrEmpty(commandInstance))
            {
                // The instance value is split on the section's delimiter and its second part is
                // taken as the command id; a value without the delimiter has a single part, and
                // reading parts[1] then throws.
                var parts = commandInstance.Split(NetworkFilterCommandsSection.Delimiter);
                var commandId = parts[1];

                var request = new DeviceParametersCommandRequestDto
                {
                    SessionCoordinates = SessionCoordinates,
                    CommandId = commandId
                };

                // Posted to the backend with the current session coordinates; the returned Dto
                // carries IsError and a message for the user.
                var result = Post<DeviceParametersCommandRequestDto, string>(request, "tools-parameters", "device", "command").Data;

                var isError = result.IsError;
                var message = result.Message;
                var cssClass = isError ? "highlightWrong" : "highlightRight";
                // The result goes into CommandResult, which RenderFilterArea appends after the
                // commands HTML, so it must be set before that render call; highlightWrong marks
                // an error and highlightRight a success.
                CommandResult = $"<table><tbody><tr><td><span class=\"{cssClass}\">{message}</span></td></tr></td></table>";

            } else
            {
                // With no command chosen, only a translated message is shown and nothing is posted
                // to the backend.
                GeneralMessage1.Text = Translate((short)1006);
            }

            // Page_Load does not render on postbacks, so the handler redraws both areas from the
            // stored Dto.
            RenderTable(Dto.Result.Parameters);
            RenderFilterArea(Dto.Result.NetworkFilterCommands, Dto.Result.NetworkFilterSingleDeviceCommands);
        }

        protected void btnLoadData_ButtonClick(object sender, EventArgs e)
        {
            // Loading is handed to LoadMap, which reads the file from fuParameters, posts it to
            // the backend and redraws the page.
            LoadMap(Dto.Result);
        }

        protected void btnSaveData_ButtonClick(object sender, EventArgs e)
        {
            // Only parameters whose chkPar{index} checkbox came back in the form are exported;
            // unchecked checkboxes are not posted at all, so presence alone means selected.
            var selectedParameterIndexes = GetSelectedParametersFromRequest(Dto.Result.Parameters).Select(x => x.Index).ToList();

            var request = new DeviceParametersExportDatDto
            {
                SessionCoordinates = SessionCoordinates,
                ParameterIndexesToExport = selectedParameterIndexes
            };


            // The raw response's Content string becomes the body of the downloaded file.
            var response = RawRequest<DeviceParametersExportDatDto>("tools-parameters", "device",
                                        true, request, "export-dat");

            
            if (response.IsSuccessful)
            {
                // On success the page output is replaced by the download and ended inside
                // ExportToDat, so nothing else renders. The file name is Msk plus the model name;
                // a model named X10 gives MskX10.dat. Only the failure branch redraws the page.
                ExportToDat(response.Content, "Msk" + Dto.Result.SelectedDevice.ModelName, Context);
            }
            else
            {
                GeneralMessage1.Text = Translate(DictionaryConstants.CommunicationWithDeviceIsImpossibleOrUnsafe);
                RenderFilterArea(Dto.Result.NetworkFilterCommands, Dto.Result.NetworkFilterSingleDeviceCommands);
                RenderTable(Dto.Result.Parameters);
            }
            
        }

        protected void btnWriteMap_ButtonClick(object sender, EventArgs e)
        {

            // Selection comes from the posted checkboxes. GetParameterValuesFromRequest then keeps
            // only the selected parameters that CanBeModified and reads each value from
            // valPar{index}, sending an empty string for a missing field.
            var selectedParameters = GetSelectedParametersFromRequest(Dto.Result.Parameters);
            _validationAndWritingErrors.Clear();

            var parametersToWrite = GetParameterValuesFromRequest(selectedParameters);

            var request = new DeviceParametersWriteDto
            {
                SessionCoordinates = SessionCoordinates,
                ParameterIndexAndValues = parametersToWrite
            };

            // The backend answer replaces the parameter list, which now carries each
            // LastWriteResult. LoadPostedInfo then rebuilds selection and values from the same
            // form, so the table keeps what the user entered.
            var dto = Post<DeviceParametersWriteDto, DeviceParametersWriteResponseDto>(request,
                "tools-parameters", "device", "write").Data;
            Dto.Result.Parameters = dto.Result.Parameters;
            LoadPostedInfo(Dto.Result.Parameters);

            foreach (var pair in parametersToWrite)
            {
                var parameter = Dto.Result.Parameters.FirstOrDefault(x => x.Index == pair.Id);
                // A write counts as successful when the parameter is not in the returned list or
                // its LastWriteResult is 0 or 1. Because a missing parameter counts as success,
                // parameter is never null when its Index is read below. Example: index 7 written
                // with 15 that comes back with LastWriteResult 2 records 7 → 15 as an error.
                var isWritingSuccessful = parameter == null || parameter.LastWriteResult == 0 || parameter.LastWriteResult == 1;

                // The ContainsKey check skips an index already recorded, since Add would throw on
                // a duplicate key. The value comes from _postedOrFromMapInfo, which LoadPostedInfo
                // has just filled for every returned parameter.
                if (!isWritingSuccessful && !_validationAndWritingErrors.ContainsKey(parameter.Index))
                {
                    _validationAndWritingErrors.Add(parameter.Index, _postedOrFromMapInfo[parameter.Index].ValueToWrite);
                }
            }

            RenderFilterArea(Dto.Result.NetworkFilterCommands, Dto.Result.NetworkFilterSingleDeviceCommands);
            RenderTable(Dto.Result.Parameters);
        }

        /// <summary>
        /// Search and execute a new page configuration whenever the device callout item changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void deviceList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns early during list rebuilds and when no value is selected. Otherwise the page
            // is reloaded for the chosen device through a redirect instead of being refreshed in
            // place.
            if (_isFilling || ddlSelectedDevice.SelectedValue == null) return;

            var selectedValue = ddlSelectedDevice.SelectedValue;
            RedirectToDevice(selectedValue);
        }

        protected void Page_Load(object sender, EventArgs e)
        {

            // On the first request the device comes from the query string. On postbacks it comes
            // from the dropdown's posted value, so a changed selection already reaches the backend
            // here, before the change handler redirects.
            var deviceString = !IsPostBack ? Request["device"]?.ToString() : ddlSelectedDevice.SelectedValue;
            hiddenFieldDeviceCoordinatesString.Value = deviceString;

            var deviceParametersSessionId = Session["ParameterSession"] as string;
            DeviceParametersSessionRequestDto request = new DeviceParametersSessionRequestDto
            {
                SessionCoordinates = new DeviceParametersSessionCoordinatesDto
                {
                    DeviceCoordinates = deviceString,
                    DeviceParameterSessionId = deviceParametersSessionId
                }
            };

            // Posted on every request, first load and postback alike, with the session id from
            // Session, which is null on a first visit. The backend returns the session id to keep,
            // together with devices, parameters, and filter and command data.
            var dto = Post<DeviceParametersSessionRequestDto, DeviceParametersSessionDto>(request, 
                "tools-parameters", "device").Data;
            deviceParametersSessionId = dto.Result.SessionCoordinates.DeviceParameterSessionId;

            // Without a session id the user is sent back to step one; Response.Redirect ends the
            // response by default, so the code below does not run in that case.
            if (string.IsNullOrEmpty(deviceParametersSessionId))
            {
                Response.Redirect("/Tools/Parameters01.aspx");
            }

            // Stored for later requests; SessionCoordinates reads it again in the click handlers.
            Session["ParameterSession"] = deviceParametersSessionId;

            subsidiaryFilter.SetDto(dto.Result.FilterPopup);
            adaptiveFilter.SetDto(dto.Result.FilterPopup);
            
            SetLabels();

            ToolBar1.DeviceListVisible = false;
            DeviceListFill(dto.Result.Devices);

            // Event subscriptions do not survive between requests, so the toolbar handler is
            // attached again on every load.
            ToolBar1.ButtonClick += PageToolbar1_ButtonClick;

            Device = dto.Result.SelectedDevice; // Cascade effect: Setting Device will also set ddlSelectedDevice.Selected = Device.Address
            // Cleared on each request, so a command result shows only on the postback that ran the
            // command.
            CommandResult = string.Empty;

            CommandsSection.SelectedDevice = dto.Result.SelectedDevice;

            if (IsPostBack)
            {
                // On postbacks the posted command instance is handed back to the commands section,
                // so its selection survives the round trip.
                if ((Request["DeviceCommandInstance"] ?? "").Length > 0)
                {
                    CommandsSection.SelectedCommand = Request["DeviceCommandInstance"];
                }
            }

            // Captures the posted selection and values for every parameter; on the first request
            // the form has no such fields, so every parameter starts unselected with an empty
            // value.
            LoadPostedInfo(dto.Result.Parameters);
            
            // Multi-parameter commands are offered only when no parameter has a filter algorithm;
            // an empty parameter list also yields true from All.
            ToolBar1.ParametersCommandsMultiVisible = dto.Result.Parameters.All(p => p.Algorithm == null);

            // The first request renders here. On postbacks the response is kept in Dto, and each
            // handler renders after doing its own work.
            if (!IsPostBack)
            {
                RenderTable(dto.Result.Parameters);
                RenderFilterArea(dto.Result.NetworkFilterCommands, dto.Result.NetworkFilterSingleDeviceCommands);
            }
            else
            {
                this.Dto = dto;
            }
        }

        protected override void SetImages()
        {
        }

        /// <summary>
        /// Texts come from DictionaryConstants, indexed by the current culture code; the edit and
        /// set labels are lower-cased with the invariant culture.
        /// </summary>
        protected override void SetLabels()
        {
            labelEdit.Text = DictionaryConstants.EDIT[CultureCode].ToLowerInvariant();
            labelSet.Text = DictionaryConstants.SET[CultureCode].ToLowerInvariant();
            litUploadTitle.Text = DictionaryConstants.PARAMETER_MAP[CultureCode];
        }

        protected override void SetTitle()
        {
            // Builds the title path Tools, then Parameters, and marks the page as step 2.
            PageTitle1.AddLevel(Translate(DictionaryConstants.TOOLS)); 
            PageTitle1.AddLevel(Translate(DictionaryConstants.PARAMETERS));
            PageTitle1.AddStep(DictionaryConstants.Step[CultureCode] + " 2");
        }

        #endregion

        private void CleanPostedOrFromMapInfo()
        {
            _postedOrFromMapInfo.Clear();
        }

        /// <summary>
        /// Add a group of element to the dropdown list defining it as a group with a name or without.
        /// If have defined a list to show in the group then add it to the dropdown list.
        /// Is used by deviceListFill to add different list of device in the same dropdown list.
        /// </summary>
        /// <param name="sectionTitle">the name of the group</param>
        /// <param name="list">the ListItem collection of the group</param>
        /// <param name="disabled">determinates if the ListItem collection are disabled</param>
        private void DeviceListAddSection(string sectionTitle, IEnumerable<CompactDeviceDto> list, bool disabled = false)
        {
            _isFilling = true;
            // A disabled blank item separates this section from the items already in the list, so
            // the first section added gets no separator.
            if (ddlSelectedDevice.Items.Count > 0)
            {
                var separator = new ListItem("")
                {
                    Attributes =
                    {
                        ["disabled"] = "disabled"
                    }
                };
                ddlSelectedDevice.Items.Add(separator);
            }

            // A title becomes a disabled header item; a null or empty title adds no header.
            if (!string.IsNullOrEmpty(sectionTitle))
            {
                var sectionHeader = new ListItem(sectionTitle)
                {
                    Attributes =
                    {
                        ["disabled"] = "disabled"
                    }
                };
                ddlSelectedDevice.Items.Add(sectionHeader);
            }

            if (list != null)
            {
                var listItems = list.Select(d =>
                {
                    // Each device item shows its name and carries its coordinates string as its
                    // value, the same string that RedirectToDevice puts in the query and
                    // SelectDevice matches.
                    var listItem = new ListItem(d.Name, d.Coordinates.DeviceCoordinatesString);
                    // Disabled items cannot be chosen in the browser, so devices in an unsafe
                    // section are listed but cannot be selected.
                    if (disabled) listItem.Attributes["disabled"] = "disabled";
                    return listItem;
                }).ToArray();
                ddlSelectedDevice.Items.AddRange(listItems);
            }

            _isFilling = false;
        }

        /// <summary>
        /// Empty the value list
        /// </summary>
        private void DeviceListClear()
        {
            _isFilling = true;
            ddlSelectedDevice.Items.Clear();
            _isFilling = false;
        }

        /// <summary>
        /// Insert the required optional values in the dropdown list, separate the bad connected devices from the ok ones.
        /// If someone is present, create different sections for the same dropdown list for better readability.
        /// Called from page load after the generic devicelist render.
        /// </summary>
        /// <param name="list"></param>
        private void DeviceListFill(IList<CompactDeviceDto> list)
        {
            // The dropdown is rebuilt from scratch on each load.
            DeviceListClear();
            var compactDeviceDtos = list.Where(d => !d.AreOperationUnsafe).ToList();
            var badCompactDeviceDtos = list.Where(d => d.AreOperationUnsafe).ToList();
            var matchLbl = Translate(new TranslationEntry("equipment", "match"));
            // Safe devices come first. Their section gets a match header only when an unsafe
            // section follows, so a list with only safe devices has no headers. Example: 3 safe
            // and 1 unsafe device give the match header and 3 items, then a separator, the unsafe
            // header and 1 disabled item.
            DeviceListAddSection(badCompactDeviceDtos.Count > 0 ? $"--- {matchLbl} ---" : null, compactDeviceDtos);
            if (badCompactDeviceDtos.Count > 0)
            {
                var mismatchLbl = Translate(new TranslationEntry("equipment", "mismatch"));
                var partialMatchLbl = Translate(new TranslationEntry("equipment", "partialMatch"));
                var idleLbl = Translate(new TranslationEntry("equipment", "idle"));
                var noLinkLbl = Translate(new TranslationEntry("equipment", "noLink"));
                // The unsafe section header joins four translated device states into one line.
                var unsafeLbl = $"--- {noLinkLbl} / {mismatchLbl} / {partialMatchLbl} / {idleLbl} ---";

                DeviceListAddSection(unsafeLbl, badCompactDeviceDtos, true);
            }
        }

        private List<IdNameDto<int, string>> GetParameterValuesFromRequest(List<DeviceParameterAbstractInstanceDto> parameters)
        {
            var result = new List<IdNameDto<int, string>>();
            foreach (var p in parameters)
            {
                // Parameters that cannot be modified are skipped, so they are never sent for
                // writing.
                if (!p.CanBeModified) continue;
                // A missing field becomes an empty string rather than null; each result pairs the
                // parameter index with the posted text.
                var value = (Request.Form.Get($"valPar{p.Index}") ?? "").ToString();
                result.Add(new IdNameDto<int, string>(p.Index, value));
            }
            return result;
        }

        private List<DeviceParameterAbstractInstanceDto> GetSelectedParametersFromRequest(List<DeviceParameterAbstractInstanceDto> parameters)
        {
            // A parameter counts as selected when chkPar{index} is present in the form, whatever
            // its value; FindAll keeps the order of the input list.
            return parameters.FindAll(p => Request.Form.Get($"chkPar{p.Index}") != null);
        }


        private void LoadMap(DeviceParametersSessionDto dto)
        {
            // Cleared first, so when no file is given or the upload fails, every row renders
            // unselected.
            CleanPostedOrFromMapInfo();
            Dictionary<int, string> parameterIndexAndValueLoadedFromMap = null;
            if (fuParameters.HasFile)
            {
                Stream filestream = fuParameters.FileContent;

                Dto<DeviceParametersLoadDatRespDto> result;
                try
                {
                    // The stream goes to the backend's load-dat endpoint with the session
                    // coordinates, file name and length. Any exception becomes an error result
                    // carrying the exception message, so the page still renders.
                    result = UploadStream<Dto<DeviceParametersLoadDatRespDto>>(dto.SessionCoordinates,
                        filestream, fuParameters.PostedFile.FileName, fuParameters.PostedFile.ContentLength,
                        "tools-parameters", "device", "load-dat").Data;
                }
                catch (Exception ex)
                {
                    result = new Dto<DeviceParametersLoadDatRespDto>
                    {
                        IsError = true,
                        Message = ex.Message
                    };
                }
                // The backend or exception message is shown whether or not the load succeeded.
                GeneralMessage1.Text = result.Message;
                if (!result.IsError)
                {
                    // Map entries are keyed by parameter index, with the user value in Name;
                    // ToDictionary throws if the map holds the same index twice.
                    parameterIndexAndValueLoadedFromMap = result.Result.ParameterIndexAndUserValueLoaded.ToDictionary(x => x.Id, y => y.Name);

                    foreach (var parameter in dto.Parameters)
                    {
                        // Previous write results and read values are cleared on every parameter,
                        // so rows show no earlier write errors or device values after a load.
                        parameter.LastWriteResult = 0;
                        parameter.LastRead = "";

                        var pInfo = new PostedOrFromMapParameterInfo { Reference = parameter.Index };
                        // Parameters found in the map are preselected with the map value to write,
                        // and all others are unselected with an empty value. Example: a map
                        // holding only index 4 with value 10 checks row 4 and leaves every other
                        // row unchecked.
                        if (parameterIndexAndValueLoadedFromMap.TryGetValue(parameter.Index, out var val))
                        {
                            pInfo.Selected = true;
                            pInfo.ValueToWrite = val;
                        }
                        else
                        {
                            pInfo.Selected = false;
                            pInfo.ValueToWrite = string.Empty;
                        }

                        _postedOrFromMapInfo.Add(pInfo.Reference, pInfo);
                    }
                }
            }
            else
            {
                GeneralMessage1.Text = Translate(DictionaryConstants.SELECT_A_FILE);
            }
            RenderFilterArea(dto.NetworkFilterCommands, dto.NetworkFilterSingleDeviceCommands);
            // The map dictionary is passed on so that standard rows show the loaded values in the
            // file column; it is null when nothing was loaded.
            RenderTable(dto.Parameters, parameterIndexAndValueLoadedFromMap);
        }

        private void LoadPostedInfo(List<DeviceParameterAbstractInstanceDto> parameters)
        {
            CleanPostedOrFromMapInfo();

            foreach (var parameter in parameters) // Render
            {
                // One entry is added for every parameter, including those whose checkbox was not
                // posted, so later lookups by index find an entry.
                var pInfo = new PostedOrFromMapParameterInfo { Reference = parameter.Index };

                var value = Request.Form.Get("chkPar" + pInfo.Reference.ToString());
                // A present chkPar{index} means selected; a missing valPar{index} gives an empty
                // value.
                pInfo.Selected = value != null;

                var parValue = Request.Form.Get($"valPar{parameter.Index}");
                pInfo.ValueToWrite = parValue != null ? parValue.ToString() : string.Empty;

                _postedOrFromMapInfo.Add(pInfo.Reference, pInfo);
            }
        }

        /// <summary>
        /// Manages events of PageToolBar 
        /// If I really have selected something on the list, I upload the session and
        /// I open the report page Parameters02Report.aspx
        /// The print page find the selected element directly from the session
        /// </summary>
        private void PageToolbar1_ButtonClick(object sender, ToolbarEventArgs eventArgs)
        {

            // Selection is computed once for all toolbar buttons from the posted checkboxes.
            var selectedParameters = GetSelectedParametersFromRequest(Dto.Result.Parameters);

            switch (eventArgs.ToolbarButtonType)
            {
                case ToolbarButtonType.Back:
                    Response.Redirect("/Tools/Parameters01.aspx");
                    RenderTable(Dto.Result.Parameters);
                    RenderFilterArea(Dto.Result.NetworkFilterCommands, Dto.Result.NetworkFilterSingleDeviceCommands);
                    break;

                case ToolbarButtonType.Print:
                    if (selectedParameters.Count > 0)
                    {
                        // The report page reads the selection from this session key and gets the
                        // device coordinates from its query string. The window is opened by a
                        // script block registered under a fixed key, so at most one such block is
                        // added per request.
                        Session["SelectedParameters"] = selectedParameters;

                        var u =
                            "/Tools/Parameters02Report.aspx?device=" + Device.Coordinates.DeviceCoordinatesString;
                        var jsappendstr = WebHelper.NewReportWindow(u);
                        ClientScript.RegisterClientScriptBlock(typeof(string), "PARAMETERS02SCRIPTKEY", jsappendstr);
                    }
                    else
                    {
                        // With nothing selected, only a message is shown and no report window is
                        // opened.
                        GeneralMessage1.Text = Translate(DictionaryConstants.SELECT_AT_LEAST_ONE_PARAMETER);
                    }

                    RenderTable(Dto.Result.Parameters);
                    RenderFilterArea(Dto.Result.NetworkFilterCommands, Dto.Result.NetworkFilterSingleDeviceCommands);
                    break;

                case ToolbarButtonType.Read:
                    // Only the selected parameters are sent to the read endpoint, and the returned
                    // list replaces the whole stored list. LoadPostedInfo then rebuilds the posted
                    // state so the table keeps the user's selection and entries.
                    var request = new DeviceParametersReadDto { SessionCoordinates = SessionCoordinates, Parameters = selectedParameters };
                    Dto.Result.Parameters = Post<DeviceParametersReadDto, DeviceParametersReadDto>(request, "tools-parameters", "device", "read").Data.Result.Parameters;
                    LoadPostedInfo(Dto.Result.Parameters);
                    RenderTable(Dto.Result.Parameters);
                    RenderFilterArea(Dto.Result.NetworkFilterCommands, Dto.Result.NetworkFilterSingleDeviceCommands);
                    break;

                // These toolbar buttons leave the handler without calling the backend or
                // rendering.
                case ToolbarButtonType.Load:
                    break;

                case ToolbarButtonType.CopyFromDefault:
                case ToolbarButtonType.CopyFromDevice:
                    break;

                case ToolbarButtonType.FilterCommands:
                case ToolbarButtonType.UnfilterCommands:
                case ToolbarButtonType.SelectAll:
                case ToolbarButtonType.UnselectAll:
                case ToolbarButtonType.WriteMulti:
                case ToolbarButtonType.ViewLastReport:
                    break;
                // These buttons only redraw the table and filter area from the stored response.
                case ToolbarButtonType.ExecuteCommand:
                case ToolbarButtonType.Write:
                case ToolbarButtonType.Save:
                    RenderTable(Dto.Result.Parameters);
                    RenderFilterArea(Dto.Result.NetworkFilterCommands, Dto.Result.NetworkFilterSingleDeviceCommands);
                    break;
            }
        }

        private void RedirectToDevice(string deviceAddress)
        {
            // An empty address goes back to step one. Otherwise the page is reloaded with the
            // address as the device query value, which Page_Load reads on that non-postback
            // request.
            if (string.IsNullOrEmpty(deviceAddress)) {
                Response.Redirect("/Tools/Parameters01.aspx");
                return;
            }

            var newUrl = "/Tools/Parameters02.aspx?device=" + deviceAddress;
            Response.Redirect(newUrl);
        }

        private void RenderFilterArea(NetworkFilterCommandsDto networkFilterCommandsDto, NetworkFilterSingleDeviceCommandsDto networkFilterSingleDeviceCommandsDto)
        {
            // Three builders feed three literals: the commands section with any command result,
            // the device heading shown before the device area, and the filter, state and legend
            // controls shown after it.
            var filterCommands = new StringBuilder();
            var filterPostDev = new StringBuilder();
            var filterPreDev = new StringBuilder();


            // Labels for this panel and its action buttons are translated on every render, so they
            // follow the current culture.
            var labelDevice = Translate(DictionaryConstants.DEVICE);
            var filter = Translate((short)30016);
            var labelGroup = Translate(DictionaryConstants.GROUP);
            var labelsParamFilter = Translate(DictionaryConstants.LABEL_PARAM_FILTER);
            var description = Translate(DictionaryConstants.DESCRIPTION);
            var isModified = Translate((short)30017);
            var isReadOnly = Translate((short)30042);
            var isWritable = Translate((short)30018);
            var isNotWritable = Translate((short)30019);
            var emptydefault = Translate((short)30043);
            var error = Translate((short)30052);
            var legend = Translate(DictionaryConstants.Legend);
            var visible = Translate((short)595);
            var readOnly = Translate(DictionaryConstants.READ_ONLY);

            btnExecuteCommand.Text = Translate((short)305);    
            btnSaveData.Text = Translate((short)948);
            labelLoadMapFile.Text = Translate((short)947);
            btnLoadData.Text = Translate((short)947);
            btnWriteMap.Text = Translate(DictionaryConstants.ParametersWriteFromFile);
            btnCloseFile.Text = Translate(DictionaryConstants.ParametersCloseFile);

            // CommandResult is appended directly after the command markup, so a result appears
            // only when it was set earlier in the same request.
            var commandsHtml = CommandsSection.Render(false, networkFilterCommandsDto);
            filterCommands.Append($"{commandsHtml}{CommandResult}");

            filterPreDev.Append(
                $"<div>"+
                    $"<h6><span>{labelDevice}</span></h6>");

            var selectHtml = new StringBuilder();
            // One option is added per parameter group; the group whose id equals SelectedGroupId
            // is marked selected, so the list opens on that group.
            foreach (var group in networkFilterSingleDeviceCommandsDto.GroupIdAndNames)
            {
                var selectedOption = group.Id == networkFilterSingleDeviceCommandsDto.SelectedGroupId ? " selected=\"selected\"" : string.Empty;
                selectHtml.Append("<option value=\"" + group.Id + "\"" + selectedOption + ">" + group.Name + "</option>");
            }

            // The filter controls use fixed sptFilterShow_ ids and names. The hidden refParLabel
            // and refParDescription inputs are written with the values 2 and 3. All state
            // checkboxes start checked, and some of their rows are hidden. The legend shows black
            // for visible and blue for read-only.
            filterPostDev.Append(
                $"<h6>" + 
                    $"<span>{filter}</span>" +
                    $"<a class='btn-clear-filters' href='#'></a>" + // Reset all filters
                $"</h6>" +
                $"<table class=\"selectors\">" +
                    $"<tr><td><label for=\"sptFilterShow_selParGroup\">{labelGroup}</label></td></tr>" +
                    $"<tr><td>" +
                        $"<select name=\"sptFilterShow_selParGroup\" id=\"sptFilterShow_selParGroup\">" +
                            $"{selectHtml.ToString()}" +
                        $"</select>" +
                    $"</td></tr>" +
                $"</table>" +
                $"<table class=\"inputs\" >" +
                    $"<tr><td><label for=\"sptFilterShow_inpParLabel\">{labelsParamFilter}</label></td></tr>" +
                    $"<tr><td>" +
                        $"<input id=\"sptFilterShow_inpParLabel\" name=\"sptFilterShow_inpParLabel\" type=\"text\" value=\"\"/>" +
                        $"<input id=\"sptFilterShow_refParLabel\" name=\"sptFilterShow_refParLabel\" type=\"hidden\"" + $"value=\"{(short)2}\" />" +
                    $"</td></tr>" +
                    $"<tr><td>" +
                        $"<label for=\"sptFilterShow_inpParDescription\">{description}</label>" +
                    $"</td></tr>" +
                    $"<tr><td>" +
                        $"<input id=\"sptFilterShow_inpParDescription\" name=\"sptFilterShow_inpParDescription\" type=\"text\"" + $"value=\"\" />" +
                        $"<input id=\"sptFilterShow_refParDescription\" name=\"sptFilterShow_refParDescription\" type=\"hidden\"" + $"value=\"{(short)3}\")) />" +
                    $"</td></tr>" +
                $"</table>" +
                $"<table id=\"sptFilterShow_chkParStates\">" +
                    $"<tr><td>" +
                        $"<input id=\"sptFilterShow_chkParChecked\" name=\"sptFilterShow_chkParChecked\" " + $"type=\"checkbox\"" + $"checked=\"checked\" />" +
                        $"<label for=\"sptFilterShow_chkParChecked\">{isModified}</label>" +
                    $"</td></tr>" +
                    $"<tr><td>" +
                        $"<input id=\"sptFilterShow_chkParUnchecked\" name=\"sptFilterShow_chkParUnchecked\" " + $"type=\"checkbox\"" + $"checked=\"checked\" />" +
                        $"<label for=\"sptFilterShow_chkParUnchecked\">{isReadOnly}</label>" +
                    $"</td></tr>" +
                    $"<tr style=\"display:none\"><td>&nbsp;</td></tr>" +
                    $"<tr style=\"display:none\"><td>" +
                        $"<input id=\"sptFilterShow_chkParEmpty\" name=\"sptFilterShow_chkParEmpty\"" + $"type=\"checkbox\" checked=\"checked\" />" +
                        $"<label for=\"sptFilterShow_chkParEmpty\">{isWritable}</label>" +
                    $"</td></tr>" +
                    $"<tr style=\"display:none\"><td>" +
                        $"<input id=\"sptFilterShow_chkParFilled\" name=\"sptFilterShow_chkParFilled\"" + $"type=\"checkbox\" checked=\"checked\" />" +
                        $"<label for=\"sptFilterShow_chkParFilled\">{isNotWritable}</label>" +
                    $"</td><tr>" +
                    $"<tr><td>&nbsp;</td></tr>" +
                    $"<tr><td>" +
                        $"<input id=\"sptFilterShow_chkParValid\" name=\"sptFilterShow_chkParValid\" " + $"type=\"checkbox\"" + $"checked=\"checked\" />" +
                        $"<label for=\"sptFilterShow_chkParValid\">{error}</label>" +
                    $"</td></tr>" +
                    $"<tr><td>" +
                        $"<input id=\"sptFilterShow_chkParError\" name=\"sptFilterShow_chkParError\" " + $"type=\"checkbox\"" + $"checked=\"checked\" />" +
                        $"<label for=\"sptFilterShow_chkParError\">{emptydefault}</label>" +
                    $"</td></tr>" +
               $"</table>" +

               $"<h6 class=\"legend\">{legend}</h6>" +
               $"<table class=\"legend charts\">" +
                    $"<tr><td>" +
                        $"<table class=\"keys\"><tbody>" +
                        $"<tr>" +
                            $"<th><span class=\"swatch\" style=\"background-color: black;\">&nbsp;</span></th>" +
                            $"<td>{visible}</td>" +
                        $"</tr>" +
                        $"<tr>" +
                            $"<th><span class=\"swatch\" style=\"background-color: blue;\">&nbsp;</span></th>" +
                            $"<td>{readOnly}</td>" +
                        $"</tr>" +
                      $"</tbody></table>" +
                    $"</td></tr>" +
                $"</table>"+
            $"</div>"
            );

            // Each literal's Text is replaced wholesale, so every call rebuilds the whole panel.
            litFilterPreDevice.Text = filterPreDev.ToString();
            litFilterPostDevice.Text = filterPostDev.ToString();
            litFilterCommands.Text = filterCommands.ToString();
        }

        /// <summary>
        /// Manage the render of the single row accordingly to the parameterAlgoritmSection status
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="userValueByIndex"></param>
        /// <returns></returns>
        private string RenderRow(DeviceParameterAbstractInstanceDto parameter, Dictionary<int, string> userValueByIndex = null)
        {
            // A parameter that is neither readable nor writable gets no row; RenderTable skips the
            // null.
            if (!parameter.IsReadable && !parameter.IsWritable)
            {
                return null;
            }

            // Parameters with an algorithm get the filter row, and all others get the standard
            // input row.
            return parameter.Algorithm == null
                ? RenderRowStandard(parameter, userValueByIndex)
                : RenderRowFilter(parameter);
        }

        /// <summary>
        /// Render the elements when the parameter is a filter type 
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private string RenderRowFilter(DeviceParameterAbstractInstanceDto parameter)
        {
            var algorithm = parameter.Algorithm;
            // idIndex, for example Par12 for index 12, prefixes every element id in the row
            // (chkPar12, valPar12, defPar12, devPar12), matching the names the form is read back
            // by.
            var idIndex = $"Par{parameter.Index}";
            // The sanitized description is used both in its cell and inside the view and edit link
            // arguments.
            var description = SanitizationHelper.Sanitize(parameter.Description);
            var label = parameter.Label;
            var imageFilter = Images.AlgorithmFilterType((AlgorithmFilterType)algorithm.FilterType);
            // For the image title, filter type 0 is the device filter, 1 a subsidiary input
            // filter, and any other value a subsidiary output filter.
            var imageFilterTitle = algorithm.FilterType == 0 ? DictionaryConstants.DEVICE_FILTER[CultureInfo] : (algorithm.FilterType == 1 ? DictionaryConstants.SUBSIDIARY_INPUT_FILTER[CultureInfo] : DictionaryConstants.SUBSIDIARY_OUTPUT_FILTER[CultureInfo]);
            var minimumValue = algorithm.Min;
            var maximumValue = algorithm.Max;
            var valueFromDevice = algorithm.XmlLastRead;

            PostedOrFromMapParameterInfo pInfo = null;
            if (_postedOrFromMapInfo != null && _postedOrFromMapInfo.TryGetValue(parameter.Index, out var pInfoFromMapOrPosted))
            {
                pInfo = pInfoFromMapOrPosted;
            }
            
            // Checks whether the checkbox must be checked
            var checkValue = string.Empty;
            if (pInfo != null)
            {
                checkValue = pInfo.Selected ? "checked='checked'" : string.Empty;
            }
            // A write result of 1 clears the checkbox, overriding any posted or map selection.
            if (parameter.LastWriteResult == 1) checkValue = string.Empty;

            // Take the css class based on the kind of error that has happened
            var trCssClass = string.Empty;
            // A recorded write error marks the row as an error; otherwise any write result other
            // than 0 and 1 marks it too.
            if (_validationAndWritingErrors.ContainsKey(parameter.Index))
            {
                trCssClass = "error";
            }
            else
            {
                int wrStatus = parameter.LastWriteResult;
                if (wrStatus != 0 && wrStatus != 1)
                {
                    trCssClass = "error";
                }
            }

            // Crea l'oggetto json con le informazioni del parametro corrente
            var javaScriptSerializer = new JavaScriptSerializer();
            // The parameter is serialized to JSON and HTML-encoded so that it fits in the value
            // attribute of the hidden rec input.
            var rec = Context.Server.HtmlEncode(javaScriptSerializer.Serialize(new ParameterToSerialize(parameter)));
            var valueDefault = algorithm.XmlDefault;

            // Get the visualization and edit states
            var tViewLink = DictionaryConstants.VIEW[CultureCode].ToLowerInvariant();
            var tEditLink = DictionaryConstants.EDIT[CultureCode].ToLowerInvariant();
            var outActionLink = GetActionLink(parameter, idIndex, description, tEditLink, tViewLink);

            // The value to write comes from the posted form or the loaded map; without an entry it
            // is empty.
            var selectedValue = pInfo != null ? pInfo.ValueToWrite : string.Empty;

            var txtFilter = string.Empty;
            // The view link and hidden file textarea appear only for modifiable parameters with a
            // non-empty value; device filters (type 0) call filterManager, and all other types
            // call subsidiaryFilter.
            if (parameter.CanBeModified && !string.IsNullOrEmpty(selectedValue))
            {
                var textAreaOut = $"<textarea class='text-file' style='display:none' id='file{idIndex}' name='file{idIndex}'>{HttpUtility.HtmlEncode(selectedValue)}</textarea>";
                txtFilter = (algorithm.FilterType == 0 ?
                    $"<a href='#' onclick=\"javascript:window.filterManager.viewData('file{idIndex}','{description}')\">{tViewLink}</a>" :
                    $"<a href='#' onclick=\"javascript:window.subsidiaryFilter.viewData('file{idIndex}','{description}')\">{tViewLink}</a>") + textAreaOut;
            }

            // Default, last-read and user values travel in hidden textareas with HTML-encoded
            // content. The def and dev ids are the ones the edit links pass to the client editor,
            // and the val textarea is posted back as valPar{index}.
            var textXmlDefault = $"<textarea style='display:none' id='def{idIndex}' name='def{idIndex}'>{HttpUtility.HtmlEncode(valueDefault)}</textarea>";
            var textXmlLastRead = $"<textarea style='display:none' id='dev{idIndex}' name='dev{idIndex}'>{HttpUtility.HtmlEncode(valueFromDevice)}</textarea>";
            var textUserValue = $"<textarea style='display:none' data-index='{parameter.Index}' class='input-filter-param' id='val{idIndex}' name='val{idIndex}'>{HttpUtility.HtmlEncode(selectedValue)}</textarea>";

            // The row carries the error class, if any, plus the CSS class of its filter type; the
            // map indexer throws for a filter type outside FilterTypeClassMap.
            return $"<tr id='row{idIndex}' class='{trCssClass} {FilterTypeClassMap[(AlgorithmFilterType)algorithm.FilterType]}'>\r\n" +
                   "   <th class='sep'>\r\n" +
                   $"       <input type='checkbox' name='chk{idIndex}' id='chk{idIndex}' value='' {checkValue}/>\r\n" +
                   $"           <input name='rec{idIndex}' id='rec{idIndex}' type='hidden' value='{rec}' />\r\n" +
                   "   </th>\r\n" +
                   $"   <td>{label}</td>\r\n" +
                   $"   <td class='sep'>{description}</td>\r\n" +
                   $"   <td class='valfilefilter valfilecell'>{txtFilter}</td>\r\n" + 
                   $"   <td class='valusr'>{outActionLink}{textUserValue}{textXmlLastRead}{textXmlDefault}</td>\r\n" +
                   $"   <td><img src='{imageFilter}' alt='{imageFilterTitle}'/></td>\r\n" +
                   $"   <td class='valmin'>{minimumValue}</td>\r\n" +
                   $"   <td class='valmax sep'>{maximumValue}</td>\r\n" +
                   $"   </td>\r\n" +
                   "</tr>";
        }

        /// <summary>
        /// Render the elements when the parameter is not a filter type 
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="userValueByIndex"></param>
        /// <returns></returns>
        private string RenderRowStandard(DeviceParameterAbstractInstanceDto parameter, Dictionary<int, string> userValueByIndex = null)
        {
            var idIndex = $"Par{parameter.Index}";
            var description = parameter.Description;
            var label = parameter.Label;
            var unit = parameter.Unit;
            var unitMinimum = parameter.Min;
            var unitMaximum = parameter.Max;
            var unitFactoryDefault = parameter.DefaultValue;
            var valueFromDevice = parameter.LastRead;

            // valUser fills the file column. It starts as the map value and is replaced below by
            // the failed-write value when there is one.
            var valUser = string.Empty;
            if (userValueByIndex != null && userValueByIndex.TryGetValue(parameter.Index, out var userValue))
            {
                valUser = userValue;
            }

            PostedOrFromMapParameterInfo pInfo = null;
            if (_postedOrFromMapInfo != null && _postedOrFromMapInfo.TryGetValue(parameter.Index, out var pInfoFromMapOrPosted))
            {
                pInfo = pInfoFromMapOrPosted;
            }

            var checkValue = string.Empty;
            if (pInfo != null)
            {
                checkValue = pInfo.Selected ? "checked='checked'" : string.Empty;
            }

            // Non-modifiable parameters get a disabled select or a readonly, disabled text box.
            var isReadOnly = !parameter.CanBeModified ? "disabled='disabled'" : string.Empty;

            // As in the filter row, a write result of 1 clears the checkbox whatever was posted or
            // loaded.
            if (parameter.LastWriteResult == 1) checkValue = string.Empty;

            var trCssClass = string.Empty;
            // A recorded write error shows the value that failed; any other write result except 0
            // and 1 shows the posted or map value. Example: index 5 posted as abc and rejected
            // shows abc in the file column with the error class.
            if (_validationAndWritingErrors.TryGetValue(parameter.Index, out var result))
            {
                trCssClass = "error";
                valUser = result;
            }
            else
            {
                int wrStatus = parameter.LastWriteResult;
                if (wrStatus != 0 && wrStatus != 1)
                {
                    trCssClass = "error";
                    valUser = pInfo != null ? pInfo.ValueToWrite : string.Empty;
                }
            }

            var javaScriptSerializer = new JavaScriptSerializer();
            var rec = Context.Server.HtmlEncode(javaScriptSerializer.Serialize(new ParameterToSerialize(parameter)));

            // A parameter with a transcoding gets a select. Any other gets a text box rendered
            // with an empty value, so the input never starts pre-filled; the user value appears
            // only in the file column.
            var txtCodified = RenderTransCodifiedChoice(parameter, idIndex, "", isReadOnly) ??
                              $"<input class='input-param' {(parameter.CanBeModified ? "" : "readonly disabled")} " +
                              $"data-index='{parameter.Index}' type='text' id='val{idIndex}' name='val{idIndex}' value=''/>";

            // The factory default and last-read values go into the hidden valpre and valdev cells
            // at the end of the row.
            return $"<tr id='row{idIndex}' class='{trCssClass}'>\r\n" +
                   "                        <th class='sep'>\r\n" +
                   $"                            <input type='checkbox' name='chk{idIndex}' id='chk{idIndex}' value='' {checkValue}/>\r\n" +
                   $"                            <input name='rec{idIndex}' id='rec{idIndex}' type='hidden' value='{rec}' />\r\n" +
                   "                        </th>\r\n" +
                   $"                        <td>{label}</td>\r\n" +
                   $"                        <td class='sep'>{description}</td>\r\n" +
                   $"                        <td class='valfile valfilecell'>{HttpUtility.HtmlEncode(valUser)}</td>\r\n" +
                   $"                        <td class='valusr'>{txtCodified}</td>\r\n" +
                   $"                        <td class='valunit'>{unit}</td>\r\n" +
                   $"                        <td class='valmin'>{unitMinimum}</td>\r\n" +
                   $"                        <td class='valmax sep'>{unitMaximum}</td>\r\n" +
                   $"                        <td style='display:none' class='valpre'>{unitFactoryDefault}</td>\r\n" +
                   $"                        <td style='display:none' class='valdev'>{valueFromDevice}</td>\r\n" +
                   "                    </tr>";
        }

        /// <summary>
        /// Manage the complete render of the table not filtering the records, called from btnWriteMap_ButtonClick ; btnSaveData_ButtonClick and Page_Load
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="userValueByIndex"></param>
        private void RenderTable(List<DeviceParameterAbstractInstanceDto> parameters, Dictionary<int, string> userValueByIndex = null)
        {
            var tLabel = SanitizationHelper.Sanitize(Translate(DictionaryConstants.LABEL));
            var tDescription = SanitizationHelper.Sanitize(Translate(DictionaryConstants.DESCRIPTION));
            var tMin = SanitizationHelper.Sanitize(Translate((short)224));
            var tMax = SanitizationHelper.Sanitize(Translate((short)226));
            var tDef = SanitizationHelper.Sanitize(Translate((short)227));
            var tValue = SanitizationHelper.Sanitize(Translate(DictionaryConstants.VALUE));
            var tFile = Translate(DictionaryConstants.FILE).ToLower();
            // Capitalizes the lower-cased file translation, so FILE or file gives File; the
            // translation must not be empty, since tFile[0] is read.
            var tMapTitle = SanitizationHelper.Sanitize((tFile[0] + "").ToUpper() + tFile.Substring(1));

            // Read back the errors to display the right number
            var errorsCount = _validationAndWritingErrors.Count;
            // The count is the number of recorded write errors, so two failed parameters append
            // (2) to the translated text; with none, the message is left as set elsewhere.
            if (errorsCount > 0)
            {
                GeneralMessage1.Text = $"{Translate(DictionaryConstants.THERE_ARE_ERRORS)} ({errorsCount})";
            }

            var outHTML = new StringBuilder();
            // The header columns follow the row cells: checkbox, label, description, file value,
            // input, then min and max. The checkbox header has the class thToggleSelectAll.
            outHTML.Append(@"<table class='preformatted bluebased'>
    <thead>
      <tr>
        <th scope='col'><input type='checkbox' class='thToggleSelectAll'></th>
        <th scope='col'>" + tLabel + @"</th>
        <th scope='col'>" + tDescription + @"</th>
        <th scope='col' class='valfilecell'>" + tMapTitle + @"</th>
        <th scope='col'>" + tValue + @"</th>
        <th scope='col'>" + tMin + @"</th>
        <th scope='col'>" + tMax + @"</th>
        <th scope='col'>" + tDef + @"</th>
      </tr>
     </thead>
     <tbody>");
            // Rows follow the order of the parameter list; null or empty rows are skipped.
            foreach (var parameter in parameters)
            {
                string row = RenderRow(parameter, userValueByIndex);
                if (!string.IsNullOrEmpty(row))
                {
                    outHTML.Append(row);
                }
            }

            outHTML.Append(@"  </tbody>
</table>");

            litTable.Text = outHTML.ToString();
        }

        /// <summary>
        /// Render the part of the value that if present, needs a transcoding
        /// </summary>
        /// <param name="parameter">The parameter on work</param>
        /// <param name="id">The name of the element in the DOM, same of the one used in renderRow</param>
        /// <param name="displayedValue">The value of the selected element, used to mark it as selected</param>
        /// <param name="isDisabled">Used to determinate if the current element is disabled or not, same used in the rendeRow</param>
        /// <returns></returns>
        private string RenderTransCodifiedChoice(DeviceParameterAbstractInstanceDto parameter, string id, string displayedValue, string isDisabled)
        {
            // Only parameters with a transcoding list get a select. A null parameter or a null
            // list returns null, and the caller then falls back to a text box.
            if (parameter?.Transcoding == null)
            {
                return null;
            }

            // If a fault was selected because the user loaded or set an invalid parameter, show it as selected
            var selectedFaultChoice = displayedValue == "" ? "selected='selected'" : string.Empty;

            var selectorItemsStr = "";
            foreach (var idNamePair in parameter.Transcoding)
            {
                var pair = idNamePair;
                var pairId = pair.Id;
                var pairName = pair.Name;
                // An option is also marked selected when its name equals displayedValue. Option
                // values are the transcoding ids, so the id is what gets posted.
                var isSelected = displayedValue == pairName ? "selected=\"selected\"" : string.Empty;

                selectorItemsStr += $"<option value=\"{pairId}\" {isSelected}>{pairName}</option>";
            }

            var txtCodified = $@"<select data-index='{parameter.Index}' class='input-param' id='val{id}' name='val{id}' {isDisabled}>
   <option value='' {selectedFaultChoice} disabled='disabled'></option>
   {selectorItemsStr}
</select>";

            return txtCodified;

        }

        /// <summary>
        /// Selects a specific device from the device dropdown list (but doesn't redirect!)
        /// </summary>
        /// <param name="deviceCoordinates"></param>
        private void SelectDevice(DeviceCoordinatesDto deviceCoordinates)
        {
            // Null coordinates leave the dropdown unchanged. Otherwise the value is set directly,
            // and a DropDownList throws if none of its items has that value.
            if (deviceCoordinates == null)
            {
                return;
            }
            ddlSelectedDevice.SelectedValue = deviceCoordinates.DeviceCoordinatesString;
        }

        /// <summary>
        /// Export to dat file the params loaded
        /// </summary>
        /// <param name="content">the params selected to export</param>
        /// <param name="fileName">the name of the file</param>
        /// <param name="context">httpcontext</param>
        private static void ExportToDat(string content, string fileName, HttpContext context)
        {
            // Replaces any buffered page output with the file: the attachment name plus .dat,
            // text/plain content, a UTF-8 byte order mark, then the content.
            context.Response.Clear();
            context.Response.AddHeader("content-disposition", "attachment;filename=\"" + fileName + ".dat\"");
            context.Response.Cache.SetCacheability(HttpCacheability.Public);
            context.Response.ContentType = "text/plain";
            context.Response.BinaryWrite(Encoding.UTF8.GetPreamble());
            // Adds a downloadStarted cookie that expires 20 seconds after the server's current
            // time.
            context.Response.Cookies.Add(new HttpCookie("downloadStarted", "1") { Expires = DateTime.Now.AddSeconds(20) });
            context.Response.Write(content);
            // Response.End stops the page here, so no page HTML follows the file.
            context.Response.End();
        }

        /// <summary>
        /// Gets the appropriate onclick action, for opening the integrated viewer, after clicking viewData
        /// If it's a device filter, the link is different
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="id"></param>
        /// <param name="description"></param>
        /// <param name="edit"></param>
        /// <param name="view"></param>
        /// <returns></returns>
        private static string GetActionLink(DeviceParameterAbstractInstanceDto parameter, string id, string description, string edit, string view)
        {
            // Filter type 0 gets the device filter link, and every other type gets the subsidiary
            // link.
            return parameter.Algorithm.FilterType == 0 ?
                GetDeviceFilterActionLink(parameter, id, description, edit, view) : // Device filter
                GetSubsidiaryFilterActionLink(parameter, id, description, edit, view); // Subsidiary filter
        }

        /// <summary>
        /// Gets the view or edit action link for device filters
        /// Dispatch the editing or viewing of files filter json
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="id"></param>
        /// <param name="description"></param>
        /// <param name="edit"></param>
        /// <param name="view"></param>
        /// <returns></returns>
        private static string GetDeviceFilterActionLink(DeviceParameterAbstractInstanceDto parameter, string id,
            string description, string edit, string view)
        {
            // Read-only parameters get only a view link. Modifiable ones get an edit link that
            // passes a save callback with the parameter index, plus the val, def and dev element
            // ids that RenderRowFilter emits.
            if (!parameter.CanBeModified)
            {
                return $"<a id='viewLink{id}' name='viewLink{id}' href='#' class='view filter-view-btn' " +
                       $"onclick=\"javascript:paramFunctions.filterManagerViewData('val{id}','{description}', {parameter.Index})\">\r\n" +
                       $" {view}\r\n" +
                       "</a>";
            }

            // Doubled braces produce literal braces in the interpolated string, giving an inline
            // function(){...} argument in the onclick.
            var functionStr = $"function(){{paramFunctions.filterSaveData({parameter.Index});}}";
            return $"<a id='editLink{id}' name='editLink{id}' href='#' class='edit filter-edit-btn' " +
                   $"onclick=\"javascript:paramFunctions.filterManagerEditData('val{id}'," +
                   $"{functionStr},'{description}','def{id}','dev{id}', {parameter.Index})\">\r\n" +
                   $" {edit}\r\n" +
                   "</a>";
        }

        /// <summary>
        /// Gets the view or edit action link for subsidiary filters
        /// Check what kind of subsidiary filter must create and dispatch the editing or viewing of files filter json
        ///
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="id"></param>
        /// <param name="description"></param>
        /// <param name="edit"></param>
        /// <param name="view"></param>
        /// <returns></returns>
        private static string GetSubsidiaryFilterActionLink(DeviceParameterAbstractInstanceDto parameter, string id,
            string description, string edit, string view)
        {
            // As for device filters, read-only parameters get only a view link that opens the
            // subsidiary viewer on their val element.
            if (!parameter.CanBeModified)
            {
                return $"<a id='viewLink{id}' name='viewLink{id}' href='#' class='view filter-view-btn' " +
                       $"onclick=\"javascript:paramFunctions.subsidiaryFilterViewData('val{id}','{description}', {parameter.Index})\">\r\n" +
                       $" {view}\r\n" +
                       "</a>";
            }

            // Type 1 opens the editor in input mode, and any other subsidiary type uses output
            // mode.
            var filterType = parameter.Algorithm.FilterType == 1 ? "input" : "output";
            var functionStr = $"function(){{paramFunctions.filterSaveData({parameter.Index});}}";

            return $"<a id='editLink{id}' name='editLink{id}' href='#' class='edit filter-edit-btn' " +
                   $"onclick=\"javascript:paramFunctions.subsidiaryFilterEditData('val{id}'," +
                   $"{functionStr},'{description}','{filterType}','def{id}','dev{id}', {parameter.Index})\">\r\n" +
                   $" {edit}\r\n" +
                   "</a>";
        }
    }
}
