/*
 * Lets a user pick devices in a network grid and either run one device command on each checked
 * device or apply a scheduled parameter-writing action to them, then redraws the grid with
 * per-device results. On postback, Page_Load parses the posted command-or-action choice into
 * _postedElement, and the toolbar handler then acts on the devices whose "chkdev_" checkboxes came
 * back in the request. Each branch fills _siteDto with level-three grid DTOs and marks results on
 * them, and LoadNetworksGrid must run afterwards so those same DTOs are the ones bound. Write
 * failures are also kept in Session as ExecutionReportRow lists for the linked report page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalvato.Go.Business.Actions;
using Dalvato.Go.Business.Commands;
using Dalvato.Go.Business.Parameters;
using Dalvato.Go.Business.ScheduledActions.Actions;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Supervisor;
using static Dalvato.Go.Supervisor.ScheduledActions;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business;
using System.Web.Script.Serialization;
using Dalvato.Go.Business.UserActivityLogging;
using WriteReport = Dalvato.Go.Business.Parameters.WriteReport;

namespace Dalvato.Go.Presentation.Web.Tools
{
    using User = Dalvato.Go.Business.Users.User;

    public partial class Commands : WebPage
    {
        #region Constants

        /// <summary>
        /// Caps how many failed parameters are listed inline in a device's tooltip; with 8
        /// failures, 5 are listed and the overflow link is given 8 - 5 = 3 as the remaining count.
        /// </summary>
        private const int MAX_TOOLTIP_ERRORS = 5;

        #endregion

        #region Fields

        /// <summary>
        /// Built in Page_Load on postback only, so the toolbar handler, which runs later in the
        /// same request, can read the chosen command or action from it.
        /// </summary>
        private PostedElement _postedElement;

        /// <summary>
        /// Shared between the toolbar actions and LoadNetworksGrid: when an action has already
        /// built it and written results into its device DTOs, LoadNetworksGrid binds that instance
        /// instead of fetching a fresh level-two site.
        /// </summary>
        private NetworkGridSiteDTO _siteDto;

        #endregion

        #region Private Types

        /// <summary>
        /// One row per checked device that had any write failure; the list of rows is kept in
        /// Session under "ActionExceutionReport" for the page at /Tools/ActionExecutionReport.aspx.
        /// </summary>
        public class ExecutionReportRow
        {
            public ExecutionReportRow()
            {
                ExecutionReportParams = new List<ExecutionReportParam>();
            }

            /// <summary>
            /// Left null by construction; ExecuteParameterWritingAction sets it right after
            /// creating the row, before any ExecutionReportParam can read ParameterInfo through it.
            /// </summary>
            public IGeneralDevice Device { get; set; } = null;
            /// <summary>
            /// The null initializer runs before the constructor body, so after construction this
            /// holds the empty list created above.
            /// </summary>
            public List<ExecutionReportParam> ExecutionReportParams { get; set; } = null;
        }

        public class ExecutionReportParam
        {
            public ExecutionReportParam(ExecutionReportRow parent)
            {
                Parent = parent;
            }
            public ParameterWrite Parameter { get; set; } = null; // contains label and value (from command)
            /// <summary>
            /// Looked up by label on each read, so both Parent.Device and Parameter must be set
            /// before this property is read.
            /// </summary>
            public DeviceParameterAbstractInstance ParameterInfo { get { return Parent.Device.GetParameter(Parameter.Label); } } // gets params from device
            public ParameterWritingResult ParameterWritingResult { get; set; }


            /// <summary>
            /// this should not be serialized : to avoid it, this property is private so that serializer won't pick it
            /// </summary>
            private ExecutionReportRow Parent { get; set; } = null;

            /// <summary>
            /// converts the value of a WriteReport.ParameterWriteResultParameter into the corresponding ExecutionReportParam.ParameterWritingResult value
            /// </summary>
            /// <param name="result"></param>
            public void SetParameterWritingResult(WriteReport.ParameterWriteResultParameter result)
            {
                // NotAccessible and GwDisconnected both collapse to Error; any value not listed
                // throws, and ExecuteParameterWritingAction does not catch that exception.
                switch (result)
                {
                    case WriteReport.ParameterWriteResultParameter.Ok:
                        ParameterWritingResult = ParameterWritingResult.Successful;
                        break;
                    case WriteReport.ParameterWriteResultParameter.OutOfBounds:
                        ParameterWritingResult = ParameterWritingResult.Orange;
                        break;
                    case WriteReport.ParameterWriteResultParameter.ValueNotRequested:
                        ParameterWritingResult = ParameterWritingResult.Red;
                        break;
                    case WriteReport.ParameterWriteResultParameter.ValueNotCoherent:
                        ParameterWritingResult = ParameterWritingResult.Rejected;
                        break;
                    case WriteReport.ParameterWriteResultParameter.NotAccessible:
                    case WriteReport.ParameterWriteResultParameter.GwDisconnected:
                        ParameterWritingResult = ParameterWritingResult.Error;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(result));
                }
            }
        }


        /// <summary>
        /// Separates a device command, posted with a "C" prefix, from a scheduled action, posted
        /// with any other prefix.
        /// </summary>
        private enum PostType
        {
            Command,
            Action
        }

        private class PostedElement
        {
            /// <summary>
            /// Parses the posted DeviceCommandInstance value as prefix, delimiter and id; for
            /// example "A", the delimiter and "76" give Type Action and Id "76". An empty value, or
            /// one that does not split into exactly two parts, leaves Id null and Type at its
            /// default, Command.
            /// </summary>
            public PostedElement(string postedValue)
            {
                PostedValue = postedValue;

                if (!string.IsNullOrEmpty(PostedValue))
                {
                    string[] elements = PostedValue.Split(NetworkFilter.NetworkFilterCommandsSection.Delimiter);
                    if (elements.Length == 2)
                    {
                        // Only "C" means a command; every other prefix, not just "A", is treated
                        // as an action.
                        Type = elements[0] == "C" ? PostType.Command : PostType.Action;
                        Id = elements[1];
                    }
                }
            }

            public string Id { get; set; }
            public string PostedValue { get; set; }
            public PostType Type { get; set; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the chosen action's parameters to each checked device, either a whole parameter
        /// map or the listed ParameterWrite entries one by one. For each device it sets
        /// CommandResult and, on failure, an HTML tooltip in CommandExecutionMessage plus an
        /// ExecutionReportRow; the rows replace the session report even when the list is empty.
        /// </summary>
        private void ExecuteParameterWritingAction()
        {
            // A null Id converts to 0 and a non-numeric one throws FormatException; an id that
            // matches no action, or matches one that is not a ScheduledParameterWriting, leaves
            // action null and ends in the generic error message below.
            int actionId = Convert.ToInt32(_postedElement.Id);
            ScheduledParameterWriting action = Configuration.Actions.Find(a => a.Id == actionId) as ScheduledParameterWriting;
            if (action != null)
            {
                // Reset report from previously execution
                Session["ActionExceutionReport"] = null;
                // Initialize report list
                List<ExecutionReportRow> lst = new List<ExecutionReportRow>();

                // Set when any parameter on any device failed, and only then is the page-level
                // link to the full report shown.
                bool isError = false;

                // Level three is fetched so the device DTOs are present; LoadNetworksGrid later
                // reuses this instance, which is how the results set here reach the grid.
                _siteDto = NetworkGridProvider.GetSite(CultureInfo, true, GridLevel.Three);

                foreach (NetworkGridNetworkDto networkGridNetworkDto in _siteDto.Networks)
                {
                    foreach (NetworkGridDeviceDTO dummyDto in networkGridNetworkDto.Devices)
                    {
                        // Only devices whose checkbox came back in the form are processed.
                        if (Request["chkdev_" + dummyDto.Id] == null)
                        {
                            continue;
                        }
                        // Counts failures for this device only; it decides how many lines go
                        // inline and what number the overflow link shows.
                        int erreurList = 0; // Needed to control the tooltip error numbers
                        var sb = new System.Text.StringBuilder();
                        ExecutionReportRow executionReportRow = new ExecutionReportRow();
                        IGeneralDevice device = TheSupervisor.Instance.CurrentSite[
                            NetworkGridProvider.ConvertToDeviceCoordinates(dummyDto.Id)];

                        executionReportRow.Device = device; // Save device

                        // Starts as success so that any single failed parameter, in either branch,
                        // can flip it to false.
                        dummyDto.CommandResult = true; // ready to be set to false
                        if (action.Parameters.Map != null) // mapwriting
                        {
                            var result = device.WriteParameterMap(
                                action.Parameters.Map.FileName,
                                action.Filter.CultureInfo);
                            // In map mode the overall state sets the first result; a non-Ok
                            // overall with no failing parameter still marks the device failed and
                            // adds its row with no params, while isError stays false, so no
                            // page-level link appears for that case.
                            dummyDto.CommandResult = result.Overall == WriteParameterMapAction.MapWritingFeedback.MapWritingOverallState.Ok;

                            // The incompatibility text is added only when no per-parameter results
                            // came back, because otherwise those results are listed instead.
                            if (result.Overall == WriteParameterMapAction.MapWritingFeedback.MapWritingOverallState.MapIncompatible && result.ParameterResults.Count <= 0)
                            {
                                sb.Append(DictionaryConstants.PARAMETER_MAP_IS_INCOMPATIBLE.Translate(CultureInfo));
                            }

                            foreach (KeyValuePair<int, WriteParameterMapAction.MapWritingResult> writingResult in result.ParameterResults.Where(r => r.Value.Result != ParameterWritingResult.Successful))
                            {
                                // Falls back to the numeric key, formatted with the invariant
                                // culture, when the label is empty; key 12 with an empty label is
                                // reported as "12".
                                var label = string.IsNullOrEmpty(writingResult.Value.Label) ? writingResult.Key.ToString(System.Globalization.CultureInfo.InvariantCulture) : writingResult.Value.Label;

                                // Anomaly detected : set CommandExecutionMessage to something other than empty,
                                // so that an icon for clicking will show-up
                                dummyDto.CommandResult = false;
                                isError = true;
                                erreurList++;

                                string value = writingResult.Value.Value;
                                // Every failure goes into the report row, but only the first
                                // MAX_TOOLTIP_ERRORS are appended to the tooltip.
                                if (erreurList <= MAX_TOOLTIP_ERRORS)
                                    sb.Append(
                                        Translate(DictionaryConstants.LABEL) + "/" + Translate(DictionaryConstants.ID) + ": " +
                                        label + " | " +
                                        Translate(DictionaryConstants.VALUE) + ": " +
                                        value + " | " +
                                        Translate(DictionaryConstants.RESULT) + ": " +
                                        Translation.ParameterWritingResult(CultureInfo, writingResult.Value.Result).ToLower(CultureInfo) +
                                        "<br/>");
                                executionReportRow.ExecutionReportParams.Add(new ExecutionReportParam(executionReportRow)
                                {
                                    Parameter = new ParameterWrite()
                                    {
                                        Label = label,
                                        Value = value
                                    },
                                    ParameterWritingResult = writingResult.Value.Result
                                });
                            }
                        }
                        else // normal writing
                        {
                            // Foreach Params
                            foreach (ParameterWrite parameter in action.Parameters.Write)
                            {
                                // Each parameter is written on its own with the action filter's
                                // culture, while the result text below is translated with the
                                // page's culture.
                                WriteReport.ParameterResult parameterResult = device.WriteParameter(
                                    parameter.Label,
                                    parameter.Value,
                                    action.Filter.CultureInfo,
                                    false);
                                var writingResult = Translation.ParameterWritingResult(CultureInfo, parameterResult.Result).ToLower(CultureInfo);

                                // Only failed writes are recorded; successful ones add nothing to
                                // the row.
                                if (parameterResult.Result != WriteReport.ParameterWriteResultParameter.Ok)
                                {
                                    // Anomaly detected : set CommandExecutionMessage to something other than empty,
                                    // so that an icon for clicking will show-up
                                    dummyDto.CommandResult = false;
                                    isError = true;
                                    erreurList++;

                                    if (erreurList <= MAX_TOOLTIP_ERRORS)
                                        sb.Append(
                                            Translate(DictionaryConstants.LABEL) + ": " +
                                            parameter.Label + " | " +
                                            Translate(DictionaryConstants.VALUE) + ": " +
                                            parameter.Value + " | " +
                                            Translate(DictionaryConstants.RESULT) + ": " +
                                            writingResult + "<br/>");

                                    ExecutionReportParam portion = new ExecutionReportParam(executionReportRow)
                                    {
                                        Parameter = parameter
                                    };
                                    // Goes through SetParameterWritingResult, which throws for any
                                    // device result it does not map.
                                    portion.SetParameterWritingResult(parameterResult.Result);
                                    executionReportRow.ExecutionReportParams.Add(portion);
                                }
                            }
                        }

                        // Rows and tooltips are kept only for failed devices; successful devices
                        // keep an empty message.
                        if (!dummyDto.CommandResult.Value)
                        {
                            // For example, 7 failures put 5 lines in the tooltip and a link
                            // carrying the remaining 2.
                            if (erreurList > MAX_TOOLTIP_ERRORS)
                            {
                                sb.Append($"<a href='/Tools/ActionExecutionReport.aspx' target='_blank'>{string.Format(Translate(DictionaryConstants.WRITE_PARAMETER_TOOLTIP_MORE), erreurList - MAX_TOOLTIP_ERRORS)}</a>");
                            }

                            dummyDto.CommandExecutionMessage = sb.ToString();
                            lst.Add(executionReportRow); //Save row into list
                        }
                    }
                }

                // Overwrites whatever report an earlier run left, so the report page shows only
                // this execution.
                Session["ActionExceutionReport"] = lst; //Put the list into the session

                if (isError)
                {
                    GeneralMessage1.Text =
                        "<a href=\"/Tools/ActionExecutionReport.aspx\" target=\"_blank\">" +
                        Translate(DictionaryConstants.WRITE_PARAMETER_ERROR_MESSAGE) + "</a>";
                }
            }
            else
            {
                // Reached when the posted id does not resolve to a ScheduledParameterWriting.
                GeneralMessage1.Text = Translate(DictionaryConstants.AN_ERROR_HAS_OCCURRED);
            }
        }

        /// <summary>
        /// Binds _siteDto to the grid, fetching a level-two site only if no toolbar action built
        /// one in this request, then chooses which columns are visible.
        /// </summary>
        private void LoadNetworksGrid()
        {
            if (_siteDto == null)
                _siteDto = NetworkGridProvider.GetSite(CultureInfo, true, GridLevel.Two);

            NetworksGrid1.Networks = _siteDto.Networks;
            // On postbacks Page_Load turns this on, so the checkbox states the user submitted are
            // restored onto the freshly bound networks.
            if (NetworksGrid1.KeepPostedData)
                NetworksGrid1.PostedData = NetworkGridControl.LoadPostedItems(Request, _siteDto.Networks, (int)GridLevel.Two);

            NetworksGrid1.ShowLevel = VisibleLevel.OneTwo;

            NetworksGrid1.DisableDevicesWithoutCommands = true;

            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Interface.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1License.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Port.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Profile.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Protocol.ToString()].Visible = true;

            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.CommandSelect.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2CalculatedName.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2PhysicalShortName_aka_model.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2Address.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2CommandResult.ToString()].Visible = true;
        }

        #endregion

        #region Events

        protected internal override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Hooked in OnInit so the handler is in place before postback events are raised, which
            // in ASP.NET happens after Page_Load.
            ToolBar1.ButtonClick += PageToolbar1_ButtonClick;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // On the first request the grid is bound here; on postbacks it is bound by whichever
            // toolbar branch handles the click.
            if (!IsPostBack)
                LoadNetworksGrid();
            else
            {
                NetworksGrid1.KeepPostedData = true;

                // The posted choice is parsed here, before the toolbar event handler runs and
                // reads _postedElement.
                string lastAction = Request["DeviceCommandInstance"] != null ? Request["DeviceCommandInstance"].ToString() : string.Empty;
                _postedElement = new PostedElement(lastAction);

                // Writes the raw posted value back so the filter keeps the same command or action
                // selected after the postback.
                NetworkFilter1.CommandsSection.SelectedCommand = _postedElement.PostedValue;
            }

            EnableViewState = false;

            SetFilter();
            SetLabels();
        }

        private void PageToolbar1_ButtonClick(object sender, ToolbarEventArgs fea)
        {
            switch (fea.ToolbarButtonType)
            {
                case ToolbarButtonType.FilterCommands:
                    // The grid DTOs are loaded at level three so their devices can be checked
                    // against the posted checkboxes.
                    _siteDto = NetworkGridProvider.GetSite(CultureInfo, true, GridLevel.Three);

                    List<IGeneralDevice> lst = new List<IGeneralDevice>();

                    foreach (NetworkGridNetworkDto networkGridNetworkDto in _siteDto.Networks)
                    {
                        foreach (NetworkGridDeviceDTO dummyDto in networkGridNetworkDto.Devices)
                        {
                            // Reset the state of any pre-existing command execution
                            if (Request["chkdev_" + dummyDto.Id] == null)
                            {
                                continue;
                            }
                            // Clears any result from an earlier execution so filtered devices show
                            // no stale status.
                            dummyDto.CommandResult = null;

                            IGeneralDevice device = TheSupervisor.Instance.CurrentSite[
                                NetworkGridProvider.ConvertToDeviceCoordinates(dummyDto.Id)];
                            lst.Add(device);
                        }
                    }

                    // With no device checked the restriction is cleared rather than set to an
                    // empty list.
                    NetworkFilter1.CommandsSection.SelectedDevices = lst.Count > 0 ? new ReadOnlyList<IGeneralDevice>(lst) : null;

                    LoadNetworksGrid();

                    break;

                case ToolbarButtonType.UnfilterCommands:
                    NetworkFilter1.CommandsSection.SelectedDevices = null;

                    LoadNetworksGrid();

                    break;

                case ToolbarButtonType.ExecuteCommand:
                    // _postedElement is set here because this click arrives as a postback, and
                    // Page_Load built it earlier in the same request.
                    if (!string.IsNullOrEmpty(_postedElement.PostedValue))
                    {
                        if (_postedElement.Type == PostType.Command)
                        {
                            // Ids are compared as strings, so a null Id from a malformed posted
                            // value matches no descriptor and leads to the error message.
                            DeviceCommandDescriptor deviceCommandDescriptor =
                                TheSupervisor.Instance.CurrentSite.Commands.FirstOrDefault(
                                    d => d.Id.ToString() == _postedElement.Id);

                            if (deviceCommandDescriptor != null)
                            {
                                _siteDto = NetworkGridProvider.GetSite(CultureInfo, true, GridLevel.Three);

                                foreach (NetworkGridNetworkDto networkGridNetworkDto in _siteDto.Networks)
                                {
                                    foreach (NetworkGridDeviceDTO dummyDto in networkGridNetworkDto.Devices)
                                    {
                                        if (Request["chkdev_" + dummyDto.Id] == null)
                                        {
                                            continue;
                                        }

                                        IGeneralDevice device = TheSupervisor.Instance.CurrentSite[
                                            NetworkGridProvider.ConvertToDeviceCoordinates(dummyDto.Id)];
                                        DeviceCommandInstance deviceCommandInstance =
                                            device.GetCommandInstance(deviceCommandDescriptor);

                                        // Devices without an executable instance are skipped and
                                        // keep the CommandResult loaded with the site.
                                        if (deviceCommandInstance != null && deviceCommandInstance.CanExecute)
                                        {
                                            // Run the Command and get the result
                                            dummyDto.CommandResult =
                                                deviceCommandInstance.Execute(
                                                    (TimeSpan)GenericSettings.CommandExecutionTimeout);

                                            // The session user is logged with the command
                                            // description, the device names and the outcome, and
                                            // only for devices where the command actually ran.
                                            User user = Session["WebUser"] as User;

                                            UserAction.Instance.Trace(
                                                user,
                                                UserActivityLoggingType.UserActivity,
                                                UserActivityLoggingMessages.CommandsExecutions,
                                                new CommandsInfo(
                                                    deviceCommandInstance.Description.ToString(),
                                                    dummyDto.CalculatedName,
                                                    dummyDto.LogicalName,
                                                    dummyDto.CommandResult.Value));
                                        }
                                    }
                                }
                            }
                            else
                                GeneralMessage1.Text = Translate(DictionaryConstants.AN_ERROR_HAS_OCCURRED);
                        }
                        else
                        {
                            ExecuteParameterWritingAction();
                        }
                    }
                    else
                        GeneralMessage1.Text = Translate(1006);
                    {
                        // The braces stand alone after the if-else, so LoadNetworksGrid runs for
                        // every ExecuteCommand click and binds whatever _siteDto the branch above
                        // filled.
                        LoadNetworksGrid();
                    }

                    break;
            }
        }

        private void SetFilter()
        {
            NetworkFilter1.DevicesSection.Visible = true;
            NetworkFilter1.DevicesSection.ColumnDescriptionPosition1Based = 5;  // Masked , Logical name position

            NetworkFilter1.ResourcesSection.Visible = false;
            NetworkFilter1.MaintenanceSection.Visible = false;
            NetworkFilter1.AlarmsSection.Visible = false;
            NetworkFilter1.AlarmsSection.SleepingChecked = false;

            NetworkFilter1.VisualHelpersSection.Visible = true;
            NetworkFilter1.VisualHelpersSection.ShowTableHeadersChecked = true;

            NetworkFilter1.CommandsSection.Visible = true;
        }

        protected override int BusinessFunctionId
        {
            get { return 1; }
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
        }

        protected override void SetTitle()
        {
            // Adds breadcrumb levels in order, Tools first and Commands under it.
            PageTitle1.AddLevel(Translate(DictionaryConstants.TOOLS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.COMMANDS));
        }
        #endregion
    }
}
