/*
 * Shows networks and their devices in a two-level grid, lets the user narrow the command list to
 * the devices they checked, and runs a chosen command on those devices. Page_Load first handles an
 * "exec=getdevices" query. On a first request it fetches page data, scoped to the "device" query
 * value if one is given, loads the grid and pre-checks that device. On a postback it parses the
 * posted "DeviceCommandInstance" value into _postedElement, and the toolbar handler, wired in
 * OnInit and raised after Page_Load, then refetches data or posts an execution request. Every
 * toolbar path ends in LoadNetworksGrid.
 */
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.NetworkFilter;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Presentation.Web.UC;
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Web.UI.WebControls;

namespace Dalvato.Go.Presentation.Web.Tools
{
    public partial class Commands : WebPage
	{
        /// <summary>
        /// Set only in Page_Load's postback branch and read by the ExecuteCommand case, which runs
        /// later in the same request; on a first request it stays null.
        /// </summary>
        PostedElement _postedElement;
        /// <summary>
        /// Site data from the most recent LoadNetworksGrid call; its Networks feed both the grid
        /// and the posted-item reload.
        /// </summary>
        NetworkGridSiteDto _siteDto;


        public override string RouteId
		{
			get { return "commands"; }
		}

        /// <summary>
        /// Binds one backend result to the grid and the filter, then fixes which columns show at
        /// each grid level. It reads dto.Result.Site and dto.Result.NetworkFilterCommands directly,
        /// so callers pass results whose Result is set.
        /// </summary>
        void LoadNetworksGrid(Dto<CommandsDto> dto)
        {
            _siteDto = dto.Result.Site;
            NetworksGrid1.Networks = _siteDto.Networks;

            // KeepPostedData is set only on postbacks, so the grid's posted state is rebuilt from
            // Request against the freshly loaded networks; this must follow the Networks
            // assignment because it reads the same list.
            if (NetworksGrid1.KeepPostedData)
                NetworksGrid1.PostedData = NetworkGridControl.LoadPostedItems(Request, _siteDto.Networks, 2, dto.GenericSettings.AlgorithmsInterfaceIdentifier);

            NetworkFilter1.NetworkFilterCommands = dto.Result.NetworkFilterCommands;

            NetworksGrid1.ShowLevel = VisibleLevel.OneTwo;
            NetworksGrid1.DisableDevicesWithoutCommands = true;

            // Level 1 rows get the icon, interface, licence, port, profile and protocol columns,
            // looked up by the ColumnType name as a string key.
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Interface.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1License.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Port.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Profile.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Protocol.ToString()].Visible = true;

            // Level 2 rows add the command checkbox, icon, name, model, address and command-result
            // columns.
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.CommandSelect.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2CalculatedName.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2PhysicalShortName_aka_model.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2Address.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2CommandResult.ToString()].Visible = true;

            // Pairs with PreCheckDevice, which sets the PreCheck flag on the device named in the
            // query string.
            NetworksGrid1.Level2CheckedOnPreCheck = true;
        }


        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Attached during init so the handler is in place before ASP.NET raises postback
            // events.
            ToolBar1.ButtonClick += PageToolbar1_ButtonClick;
        }


        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postback or not, before any grid work.
            HandleRix_CommandInvocation();

            string deviceCoordinatesString = Request["device"];

            if (!IsPostBack)
            {
                // On a first visit, a value such as "a:b" is sent to the backend as "a_b"; with no
                // "device" value an empty id list is sent.
                var dto = GetPreselectedDeviceDto(deviceCoordinatesString);

                LoadNetworksGrid(dto);

                // Gets the raw value with colons, matching the device coordinate strings in the
                // grid rather than the underscore form.
                PreCheckDevice(deviceCoordinatesString);
            }
            else
            {
                // The grid is not loaded here on postback; only the toolbar handler reloads it,
                // and this flag makes that reload restore the posted data.
                NetworksGrid1.KeepPostedData = true;

                // A missing field becomes an empty string, so PostedElement keeps Id unset and
                // ExecuteCommand shows message 1006.
                var deviceCommandInstance_postedValue = Request["DeviceCommandInstance"] != null ? Request["DeviceCommandInstance"] : string.Empty;

                _postedElement = new PostedElement(deviceCommandInstance_postedValue);

                NetworkFilter1.CommandsSection.SelectedCommand = _postedElement.PostedValue;
            }

            // View state is off; grid and filter state are rebuilt from posted form values and
            // backend data on each request.
            EnableViewState = false;

            SetFilter();
            SetLabels();
        }

        /// <summary>
        /// Converts colon-separated coordinates to underscore form and requests page data filtered
        /// to that single device. The filter's selected devices become the returned
        /// SelectedDevices, or null when there are none.
        /// </summary>
        Dto<CommandsDto> GetPreselectedDeviceDto(string deviceCoordinatesString)
        {
            var device = (deviceCoordinatesString == null) ? null : deviceCoordinatesString.Replace(":", "_");

            var list = device == null ? new List<string>() : new List<string>(1) { device };

            var dto = GetPageData(list);

            // If dto or any link in the chain is null, the lifted comparison null > 0 is false, so
            // null is assigned.
            NetworkFilter1.CommandsSection.SelectedDevices = dto?.Result?.NetworkFilterCommands?.SelectedDevices?.Count > 0 ? dto?.Result?.NetworkFilterCommands?.SelectedDevices?.ToArray() : null;

            return dto;
        }

        /// <summary>
        /// Sets PreCheck true only on devices whose coordinate string equals the given value and
        /// false on all others; networks without a device list are skipped.
        /// </summary>
        void PreCheckDevice(string deviceCoordinatesString)
        {
            // Null or empty means no device was requested, so existing PreCheck values stay as
            // they are.
            if (string.IsNullOrEmpty(deviceCoordinatesString))
                return;

            foreach (var e in NetworksGrid1.Networks)
            {
                if (e.Devices == null)
                    continue;

                foreach (var ee in e.Devices)
                    ee.PreCheck = ee.Coordinates.DeviceCoordinatesString == deviceCoordinatesString;
            }
        }

        void PageToolbar1_ButtonClick(object sender, ToolbarEventArgs fea)
        {
            switch (fea.ToolbarButtonType)
            {
                case ToolbarButtonType.FilterCommands:
                    {
                        // Each checked device posts a form key "chkdev_<id>"; unchecked checkboxes
                        // post nothing. Replace removes every occurrence of the prefix, not only
                        // the leading one.
                        var chkdev_prefix = "chkdev_";

                        var list = new List<string>();
                        foreach (var e in Request.Form.Keys)
                        {
                            var eee = e?.ToString() ?? "";

                            if (eee.StartsWith(chkdev_prefix))
                                list.Add(eee.Replace(chkdev_prefix, ""));
                        }

                        // The backend receives the checked ids; with none checked it gets an empty
                        // list.
                        var dto = GetPageData(list);

                        NetworkFilter1.CommandsSection.SelectedDevices = dto?.Result?.NetworkFilterCommands?.SelectedDevices?.Count > 0 ? dto?.Result?.NetworkFilterCommands?.SelectedDevices?.ToArray() : null;

                        LoadNetworksGrid(dto);
                    }
                    break;

                // Clears the device selection and refetches with an empty id list.
                case ToolbarButtonType.UnfilterCommands:
                    {
                        NetworkFilter1.CommandsSection.SelectedDevices = null;

                        var dto = GetPageData();

                        LoadNetworksGrid(dto);
                    }
                    break;

                case ToolbarButtonType.ExecuteCommand:
                    {
                        // The break inside this if leaves the switch, so no request is posted when
                        // no command is selected.
                        if (string.IsNullOrEmpty(_postedElement.PostedValue))
                        {
                            GeneralMessage1.Text = Translate(1006);
                            break;
                        }

                        switch (_postedElement.Type)
                        {
                            case PostType.Command:
                                {
                                    var chkdev_prefix = "chkdev_";

                                    var list = new List<string>();
                                    foreach (var e in Request.Form.Keys)
                                    {
                                        var eee = e?.ToString() ?? "";

                                        if (eee.StartsWith(chkdev_prefix))
                                            list.Add(eee.Replace(chkdev_prefix, ""));
                                    }

                                    // Uses the command id parsed from the posted value and the ids
                                    // of the devices checked in this postback.
                                    var dto1 = new CommandExecutionRequestDto()
                                    {
                                        CommandId = _postedElement.Id,
                                        DeviceIds = list
                                    };

                                    // The grid is reloaded from this result even when it reports
                                    // an error, after the message is shown.
                                    var dto2 = Post<CommandExecutionRequestDto, CommandsDto>(dto1, "tools-commands").Data;

                                    if (dto2.IsError)
                                        GeneralMessage1.Text = dto2.Message;

                                    LoadNetworksGrid(dto2);
                                }
                                break;

                            // Values parsed as PostType.Action reach only this message.
                            default:
                                GeneralMessage1.Text = Translate(DictionaryConstants.NOT_IMPLEMENTED);
                                break;
                        }
                    }
                    break;
            }
        }

        #region UI

        /// <summary>
        /// Shows the devices, visual-helper and commands sections and hides the resources,
        /// maintenance and alarms sections. Table headers are turned on and the device description
        /// is set to the fifth column, counted from 1.
        /// </summary>
        void SetFilter()
        {
            NetworkFilter1.DevicesSection.Visible = true;
            NetworkFilter1.DevicesSection.ColumnDescriptionPosition1Based = 5;

            NetworkFilter1.ResourcesSection.Visible = false;
            NetworkFilter1.MaintenanceSection.Visible = false;

            NetworkFilter1.AlarmsSection.Visible = false;
            NetworkFilter1.AlarmsSection.SleepingChecked = false;

            NetworkFilter1.VisualHelpersSection.Visible = true;
            NetworkFilter1.VisualHelpersSection.ShowTableHeadersChecked = true;

            NetworkFilter1.CommandsSection.Visible = true;
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
        }

        /// <summary>
        /// Builds a two-level title: tools, then commands.
        /// </summary>
        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.TOOLS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.COMMANDS));
        }

        #endregion

        protected override int BusinessFunctionId
        {
            get { return 1; }
        }

        /// <summary>
        /// Turns a null id list into an empty one, wraps the ids in an InputListDto and GETs
        /// "tools-commands"; the Data it returns goes back unchanged.
        /// </summary>
        private Dto<CommandsDto> GetPageData(List<string> deviceIdsForCommandFiltering = null)
        {
            deviceIdsForCommandFiltering = deviceIdsForCommandFiltering ?? new List<string>();

            var inputListrDto = new InputListDto<string>()
            {
                list = deviceIdsForCommandFiltering.ToArray()
            };

            var dto = Get<Dto<CommandsDto>, InputListDto<string>>(inputListrDto, "tools-commands").Data;

            return dto;
        }

        /// <summary>
        /// Acts only when "exec" equals "getdevices" after trimming and lower-casing, so "
        /// GetDevices " matches. It writes a JSON array into the response; since the list built
        /// here has no items, the output is "[]".
        /// </summary>
        private void HandleRix_CommandInvocation()
        {
            var exec = Request["exec"];
            if (string.IsNullOrEmpty(exec))
                return;

            exec = exec.Trim().ToLowerInvariant();
            if (exec != "getdevices")
                return;

            var result = new List<string>();

            var encoder = new JavaScriptSerializer();
            _ = Request.Form["actionId"];

            Response.Write(encoder.Serialize(result));
        }

        /// <summary>
        /// Parses "&lt;kind&gt;&lt;delimiter&gt;&lt;id&gt;": a first part of "C" gives Command, and
        /// any other first part gives Action. A value that does not split into exactly two parts
        /// keeps Id null and Type at its default.
        /// </summary>
        class PostedElement
        {
            public PostedElement(string postedValue)
            {
                PostedValue = postedValue;

                if (string.IsNullOrEmpty(PostedValue))
                    return;

                var split = PostedValue.Split(NetworkFilterCommandsSection.Delimiter);
                if (split.Length != 2)
                    return;

                Type = split[0] == "C" ? PostType.Command : PostType.Action;
                Id = split[1];
            }

            public string Id { get; }

            public string PostedValue { get; }

            public PostType Type { get; }
        }

        enum PostType
        {
            Command,
            Action
        }
	}
}
