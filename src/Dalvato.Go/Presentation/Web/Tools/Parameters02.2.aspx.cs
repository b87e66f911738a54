/*
 * Lets a user pick target devices on a network grid and copy parameter values from one source
 * device to them. A JSON payload names the source device, the labels and an all flag. It comes
 * from the "data" request value or, failing that, from session, and is written back to session. A
 * first load with a payload asks the backend for the eligible devices and builds the grid. A
 * WriteMulti toolbar click gathers the ticked devices from the posted form, sends one write
 * request and redraws the grid. The warning timeout passes between those calls through session,
 * and the last site through a field.
 */
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Backend.Shared.Dto.Business.Parameters;
using Dalvato.Go.Presentation.Web.Tools.Parameters;
using Dalvato.Go.Backend.Shared.Enums;
using Dalvato.Go.Constants;
using System.Web.Script.Serialization;

namespace Dalvato.Go.Presentation.Web.Tools
{
    internal sealed class PostedOrFromMapParameterInfo
    {
        public int Reference { get; set; }
        public bool Selected { get; set; }
        public string ValueToWrite { get; set; }
    }

    public sealed class ParameterToSerialize
    {
        public List<string> group;
        public bool isaddress;
        public bool isreadonly;
        public string recid;

        /// <summary>
        /// Copies the parameter's flags for the grid: recid is the Index as text, and isreadonly is
        /// the inverse of CanBeModified, so a modifiable parameter gets false.
        /// </summary>
        public ParameterToSerialize(DeviceParameterAbstractInstanceDto parameter)
        {
            recid = parameter.Index.ToString();
            group = parameter.Groups;
            isreadonly = !parameter.CanBeModified;
            isaddress = parameter.IsDeviceAddressPart;
        }
    }

    public class Parameters02Popup : WebPage
    {
        /// <summary>
        /// Held for the whole body of the write handler on this page instance.
        /// </summary>
        private readonly object _synchronization = new object();

        /// <summary>
        /// Site from the latest grid load; the write timeout fallback hands it back so that
        /// response still carries a site.
        /// </summary>
        private NetworkGridSiteDto _lastSiteDto;
        /// <summary>
        /// Raw JSON payload chosen in Page_Load. The toolbar handler deserializes it again, which
        /// works because Page_Load runs before control events on a postback.
        /// </summary>
        private string _valuesToCopySerialized;

        protected ToolBar ToolBar1;
        protected Label labelList;
        protected NetworkFilter NetworkFilter1;
        protected Label lblFilterPartially;
        protected Literal literalDeviceSearch;
        protected GeneralMessage GeneralMessage1;
        protected GeneralMessage GeneralMessage2;
        protected Literal litWaitingMessage;
        protected NetworkGridControl NetworksGrid1;

        /// <summary>
        /// Shape of the "data" payload: the source device, whether all parameters are copied, how
        /// many, and which labels.
        /// </summary>
        private class ValuesToCopy
        {
            public bool all { get; set; }
            public int count { get; set; }
            public string device { get; set; }
            public string[] labels { get; set; }
        }

        public override string RouteId => "no-route";

        protected override void OnInit(EventArgs e)
        {
            Master.FindControl("ReactAppLegacy").Visible = false;
            base.OnInit(e);
            // Hooked during init so the handler is attached before the page raises the posted
            // toolbar click.
            ToolBar1.ButtonClick += PageToolbar1_ButtonClick;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Read on every request, postbacks included, so the write handler finds the payload in
            // the field.
            ValuesToCopy valuesToCopy = GetOrSetLabelsToUpdateFromRequestOrSession();

            // Only a first load with a payload fetches the grid here. Postbacks, and loads without
            // a payload, set KeepPostedData so that a later LoadNetworksGrid call restores the
            // user's ticks from the form.
            if (!IsPostBack && valuesToCopy != null)
            {
                AskNetworkGrid(valuesToCopy);
            }
            else
            {
                NetworksGrid1.KeepPostedData = true;
            }

            labelList.Text = GetLabelList(valuesToCopy);

            // Turned off after the grid work; state comes from the session payload and the posted
            // form instead.
            this.EnableViewState = false;
            SetFilter();

            SetLabels();
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            litWaitingMessage.Text = Translate(DictionaryConstants.OPERATION_IN_PROGRESS);

            GeneralMessage2.Visible = false;
            GeneralMessage2.Text = string.Format(Translate(DictionaryConstants.MultipleParameterWritingRunningForTooLong), Translate(DictionaryConstants.VIEW_LAST_REPORT));
        }

        protected override void SetTitle()
        {
        }

        /// <summary>
        /// Sends the source device, labels and all flag to the multi endpoint and rebuilds the grid
        /// from the returned site and generic settings. labels must not be null, since ToList is
        /// called on it.
        /// </summary>
        private void AskNetworkGrid(ValuesToCopy valuesToCopy)
        {
            var request = new DeviceParameterMultiDeviceReqDto(){
                All = valuesToCopy.all,
                LabelsToUpdate = valuesToCopy.labels.ToList(),
                DeviceCoordinates = valuesToCopy.device
            };

            var response = Post<DeviceParameterMultiDeviceReqDto, DeviceParameterMultiDeviceRespDto>(request, "tools-parameters", "devices", "multi").Data;

            LoadNetworksGrid(response.Result.Site, response.GenericSettings);
        }

        private string GetLabelList(ValuesToCopy valuesToCopy)
        {
            // count is null only when there is no payload, which gives "*"; an int count always
            // yields text.
            string count = valuesToCopy?.count.ToString();
            if (count == null) count = "*";

            // With the all flag set, the labels are not listed, e.g. "5 ▶" followed by the
            // translated ALL text.
            if (valuesToCopy?.all == true)
            {
                return count + " ▶ " + Translate(DictionaryConstants.ALL);
            }

            // A missing payload or missing labels is treated as an empty list.
            var labels = valuesToCopy?.labels?.ToList() ?? new List<string>();

            if (labels.Count == 0)
            {
                return "0 ▶ " + Translate(DictionaryConstants.NONE);
            }

            // With 20 labels, the first 15 become "[a], [b], …", each HTML-encoded, and ", …" is
            // appended. The leading number is labels.Count (20), not the payload's count.
            const int take = 15;
            var inside = labels.Take(take).Select(l => "[" + HttpUtility.HtmlEncode(l) + "]").Aggregate("", (acc, l) => acc == "" ? l : acc + ", " + l);
            var extra = labels.Count <= take? "" : ", …";
            return $"{labels.Count} ▶ {inside}{extra}";
        }

        private ValuesToCopy GetOrSetLabelsToUpdateFromRequestOrSession()
        {
            // A non-empty request "data" value wins. An empty one falls back to the session copy,
            // so later posts without the value reuse the last payload.
            var sessionValuesToCopySerialized = Session["data"]?.ToString();

            var requestParameterValues = Request["data"];
            _valuesToCopySerialized = string.IsNullOrEmpty(requestParameterValues) && !string.IsNullOrEmpty(sessionValuesToCopySerialized)
                ? sessionValuesToCopySerialized
                : requestParameterValues;

            // With neither source, the first message is shown and the session copy is left as it
            // was.
            if (string.IsNullOrEmpty(_valuesToCopySerialized))
            {
                GeneralMessage1.Visible = true;
                GeneralMessage1.Text = "No devices found";
            }
            else
            {
                // Storing the chosen payload keeps it available for later postbacks of this page.
                Session["data"] = _valuesToCopySerialized;
            }
            return new JavaScriptSerializer().Deserialize<ValuesToCopy>(_valuesToCopySerialized ?? "");
        }

        /// <summary>
        /// Also saves the write warning timeout in session, where the toolbar handler reads it. So
        /// a grid load has to happen before a write for the configured value to be used.
        /// </summary>
        private void LoadNetworksGrid(NetworkGridSiteDto siteDto, Backend.Shared.Dto.BusinessObjects.Settings.GenericSettingsDto genericSettingsDto)
        {
            _lastSiteDto = siteDto;

            // Stored as whole milliseconds in text, e.g. a 90-second timeout becomes "90000".
            Session["timeout_ms"] = Convert.ToInt32(genericSettingsDto.MultiParameterWriteWarningTimeout.TotalMilliseconds).ToString();

            NetworksGrid1.Networks = siteDto.Networks;

            // Posted ticks are re-read from the request only when KeepPostedData is on.
            if (NetworksGrid1.KeepPostedData) NetworksGrid1.PostedData = NetworkGridControl.LoadPostedItems(Request, siteDto.Networks, 2, genericSettingsDto.AlgorithmsInterfaceIdentifier);

            NetworksGrid1.ShowLevel = VisibleLevel.OneTwo;

            // Devices without parameters can't be chosen. Level-two rows show a select column and
            // the command result column.
            NetworksGrid1.DisableDevicesWithoutParameters = true;

            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.Icon.ToString()].Visible = true;

            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.Level1Interface.ToString()].Visible = true;

            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.Level1License.ToString()].Visible = true;

            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.Level1Port.ToString()].Visible = true;

            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.Level1Profile.ToString()].Visible = true;

            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.Level1Protocol.ToString()].Visible = true;

            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.CommandSelect.ToString()].Visible = true;

            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.Icon.ToString()].Visible = true;

            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.Level2CalculatedName.ToString()].Visible = true;

            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.Level2PhysicalShortName_aka_model.ToString()].Visible = true;

            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.Level2Address.ToString()].Visible = true;

            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.Level2CommandResult.ToString()].Visible = true;
        }

        private void PageToolbar1_ButtonClick(object sender, ToolbarEventArgs fea)
        {
            // Any button other than WriteMulti is ignored.
            if (fea.ToolbarButtonType != ToolbarButtonType.WriteMulti) return;

            lock (_synchronization)
            {
                var deviceIds = new List<string>();
                // Each ticked device posts a field named chkdev_ followed by its id. Replace
                // strips the prefix, e.g. "chkdev_4.2" gives "4.2".
                foreach (string key in Request.Form.Keys)
                {
                    if (key == null || !key.StartsWith("chkdev_")) continue;

                    var deviceId = key.Replace("chkdev_", "");
                    deviceIds.Add(deviceId);
                }

                // A payload that deserializes to null ends the handler with no write.
                var valuesToCopy = new JavaScriptSerializer().Deserialize<ValuesToCopy>(_valuesToCopySerialized ?? "");
                if (valuesToCopy == null) return;
                var request = new DeviceParameterMultiDeviceWriteReqDto()
                {
                    SourceDeviceId = valuesToCopy.device,
                    TargetDeviceIds = deviceIds,
                    All = valuesToCopy.all,
                    Labels = valuesToCopy.labels.ToList()
                };

                // Uses the timeout saved by LoadNetworksGrid, or 60000 ms when session holds no
                // parsable value.
                if (!int.TryParse(Session["timeout_ms"]?.ToString(), out int timeout)) timeout = 60000;
                // On timeout the client returns this locally built response, holding the last site
                // and TimedOut set, in place of a server result.
                var options = new ApiClientOptions<DeviceParameterMultiDeviceWriteRespDto>()
                {
                    Timeout = timeout,
                    ResponseIfTimeout = () => new DeviceParameterMultiDeviceWriteRespDto()
                    {
                        Site = _lastSiteDto,
                        TimedOut = true
                    }
                };

                var response = Post<DeviceParameterMultiDeviceWriteReqDto, DeviceParameterMultiDeviceWriteRespDto>(options, request, "tools-parameters", "devices", "multi", "write").Data;
                // A real result carries the updated site. After a timeout, the grid is fetched
                // afresh through AskNetworkGrid instead of showing the stored site.
                if (!response.Result.TimedOut)
                {
                    LoadNetworksGrid(response.Result.Site, response.GenericSettings);
                }
                else
                {
                    AskNetworkGrid(valuesToCopy);
                }

                labelList.Text = GetLabelList(valuesToCopy);

                GeneralMessage1.Visible = false;

                // The long-running warning text built in SetLabels is shown only after a timeout,
                // overriding the hide done earlier in the same request.
                GeneralMessage2.Visible = response.Result.TimedOut;
            }
        }

        /// <summary>
        /// Shows only the devices section of the filter, with the description in column 5 counted
        /// from 1. The legend flags are set even though their section is hidden.
        /// </summary>
        private void SetFilter()
        {
            lblFilterPartially.Text = Translate(DictionaryConstants.FULLY_COMPATIBLE);

            NetworkFilter1.DevicesSection.Visible = true;
            NetworkFilter1.DevicesSection.ColumnDescriptionPosition1Based = 5;
            NetworkFilter1.ResourcesSection.Visible = false;
            NetworkFilter1.MaintenanceSection.Visible = false;

            NetworkFilter1.AlarmsSection.Visible = false;
            NetworkFilter1.AlarmsSection.SleepingChecked = false;

            NetworkFilter1.VisualHelpersSection.Visible = false;
            NetworkFilter1.VisualHelpersSection.ShowAlarmsStatusLegend = true;
            NetworkFilter1.VisualHelpersSection.ShowElementStatusLegend = true;
            NetworkFilter1.VisualHelpersSection.ShowControllingStatusLegend = true;
        }
    }
}
