/*
 * Drives the second step of a device remote-view tool page. On each load it posts the chosen
 * device's coordinates string to the tools-rvd device endpoint, fills the toolbar device list from
 * the reply and shows the selected device's address, model and description. The selected device is
 * kept in session under SelectedDevice, where later requests read it. The Back button posts a stop
 * for it and returns to the first step, and requests carrying an exec value are answered by
 * Process with a load, poll or func command for it. Picking another device in the toolbar
 * redirects to this page with that device in the query string.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Business.Network;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Presentation.Web.UC;
using Newtonsoft.Json;
using Constants = Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.Tools
{
    public class RVD02 : WebPage
    {
        public override string RouteId => "rvd";

        /// <summary>
        /// Returns null for a missing device or one flagged IsNoLink; otherwise it returns the URL
        /// that the string overload builds from the device's coordinates string.
        /// </summary>
        internal static string GetLink(NetworkGridDeviceDto device)
        {
            if (device == null || device.IsNoLink)
            {
                return null;
            }

            return GetLink(device.Coordinates.DeviceCoordinatesString);
        }

        /// <summary>
        /// Puts the coordinates string in the device query value, so coordinates s give
        /// /Tools/RVD02.aspx?device=s, which GetDeviceFromUrlRequest reads back on the next first
        /// load.
        /// </summary>
        internal static string GetLink(string deviceCoordinatesString)
        {
            return $"{"/Tools/RVD02.aspx"}?device={deviceCoordinatesString}";
        }

        #region Private (non synthetized) Declarations and Setting Specific for Derived Page

        protected override int BusinessFunctionId => 12;

        #endregion

        #region Declarations

        protected System.Web.UI.WebControls.Content Script1;
        protected System.Web.UI.WebControls.Content Css1;
        protected System.Web.UI.WebControls.Content Content1;
        protected ToolBar ToolBar1;
        protected System.Web.UI.WebControls.Content Content3;
        protected System.Web.UI.WebControls.Literal litLoadingInProgress;
        protected Label deviceSelected;
        protected System.Web.UI.WebControls.Content Content5;
        protected PageTitle PageTitle1;
        /// <summary>
        /// Description that comes with the selected device; SetLabels shows it only when a device
        /// is selected.
        /// </summary>
        private string _deviceDescription = "";
        /// <summary>
        /// Backing field for Device; it is set only through the property, so the toolbar selection
        /// follows it.
        /// </summary>
        private CompactDeviceDto _device = null;

        #endregion


        #region User Event Handler

        protected void Page_Load(object sender, EventArgs e)
        {
            // Requests with an exec value are answered by Process, whose Response.End stops the
            // request, so the rest of this method runs only for normal page requests.
            if(IsRemoteInvocation()) 
                Process();

            var deviceCoordinatesString = null as string;

            // A first load takes the device from the query string, while a postback takes the
            // toolbar's current dropdown selection, so a changed selection reaches the backend.
            if (!IsPostBack)
                deviceCoordinatesString = GetDeviceFromUrlRequest();
            else
                deviceCoordinatesString = ToolBar1.ddlSelectedDevice.SelectedValue;

            // The reply carries both the device list for the toolbar and the device the backend
            // selected, with its description.
            var dto = Post<string, RvdDeviceDto>(deviceCoordinatesString, "tools-rvd", "device", null);
            var dtoData = dto.Data;

            ToolBar1.DeviceListVisible = true;

            ToolBar1.DeviceListFill(dtoData.Result.Devices);
            // Each request builds a new page instance, so the handlers are attached on every load,
            // before the postback events fire.
            ToolBar1.ButtonClick += PageToolbar1_ButtonClick;
            ToolBar1.DeviceSelected += ToolBar1_DeviceSelected;

            Device = dtoData.Result.SelectedDevice;
            _deviceDescription = dtoData.Result.SelectedDeviceDescription;

            // Only a non-null device replaces the session entry, so a reply with no selection
            // keeps the device that an earlier request stored for Back and Process.
            if (Device != null)
            {
                Session["SelectedDevice"] = Device;
            }

            SetLabels();
        }

        #endregion

        #region Private (non synthetized) Setting for Derived Page

        /// <summary>
        /// Sets Images used by the Control.
        /// </summary>
        protected override void SetImages()
        {
        }

        /// <summary>
        /// Sets Labels used by the Control.
        /// </summary>
        protected override void SetLabels()
        {
            if (Device != null)
            {
                var addressLabel = "{0}: {1}";
                var modelLabel = " - {2}: {3}";
                var descriptionLabel = " - {4}: {5}";

                // Joins the three pieces into one format string with slots 0 to 5, giving text
                // like Address: coordinates - Model: name - Description: text, with translated
                // label words.
                deviceSelected.Text = string.Format(
                    addressLabel + modelLabel + descriptionLabel,
                    Translate(Constants.DictionaryConstants.ADDRESS), Device.Coordinates.DeviceCoordinatesString,
                    Translate(Constants.DictionaryConstants.MODEL), Device.ModelName,
                    Translate(Constants.DictionaryConstants.DESCRIPTION), _deviceDescription);
            }

            litLoadingInProgress.Text = Translate((short)DictionaryPages.LoadingInProgress);
        }

        /// <summary>
        /// Sets Title of the user Control.
        /// </summary>
        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(Constants.DictionaryConstants.TOOLS));
            PageTitle1.AddLevel(Translate(Constants.DictionaryConstants.RVD));
            PageTitle1.AddStep(Constants.DictionaryConstants.Step[CultureCode] + " 2");
        }

        #endregion Private (non synthetized) Setting for Derived Page

        #region Private (non synthetized) Handling for Derived Page

        /// <summary>
        /// Setting the device also selects its coordinates in the toolbar list; a null device
        /// passes null coordinates.
        /// </summary>
        private CompactDeviceDto Device
        {
            get => _device;
            set
            {
                _device = value;
                ToolBar1.SelectDevice(value?.Coordinates);
            }
        }

        #endregion

        private string GetDeviceFromUrlRequest()
        {
            return Request["device"];
        }

        private void PageToolbar1_ButtonClick(object sender, ToolbarEventArgs e)
        {
            switch (e.ToolbarButtonType)
            {

                case ToolbarButtonType.Back:

                    // Reads the device from session, where earlier requests stored it, because the
                    // field may not hold it on this postback.
                    Device = Session["SelectedDevice"] as CompactDeviceDto;

                    if (Device != null)
                    {
                        var rvdCommand = new RvdCommandDto
                        {
                            DeviceCoordinatesString = Device.Coordinates.DeviceCoordinatesString
                        };

                        // Sends a stop command for the device and marks the session as not started
                        // before going back to step one.
                        Post<RvdCommandDto, string>(rvdCommand, "tools-rvd", "device", "stop");
                        Session["RVDStarted"] = false;
                    }

                    Response.Redirect("/Tools/RVD01.aspx");

                    break;
            }
        }

        private void ToolBar1_DeviceSelected(object sender, EventArgs<string> e)
        {
            var link = GetLink(e.Value);

            if (string.IsNullOrEmpty(link))
            {
                return;
            }

            // The redirect reloads this page as a first load, so the chosen device is read back
            // from the query string.
            Response.Redirect(link);
        }

        #region REMOTE INVOCATION

        internal bool IsRemoteInvocation() { return !String.IsNullOrEmpty(Request["exec"]); }

        protected void Process()
        {
            var selectedDevice = Session["SelectedDevice"] as CompactDeviceDto;

            // With no device in session there is nothing to send a command for, so the error reply
            // is written and the request ends.
            if (selectedDevice == null)
            {
                Response.Write("{'error': true}");
                Response.End();
                return;
            }

            var rvdCommand = new RvdCommandDto
            {
                DeviceCoordinatesString = selectedDevice.Coordinates.DeviceCoordinatesString
            };

            switch (Request.Form["exec"])
            {
                case "load":
                    // The load command also carries the physical path of the site's Rvd folder,
                    // built from the application root.
                    rvdCommand.RvdWebFolder = Server.MapPath("~") + "/Rvd";
                    RemoteInvocation("tools-rvd", "device", rvdCommand, "load");
                    break;
                case "poll":
                    RemoteInvocation("tools-rvd", "device", rvdCommand, "poll");
                    break;
                case "func":
                    // A missing or non-numeric code value makes int.Parse throw before any command
                    // is sent.
                    rvdCommand.EventCode = int.Parse(Request.Form["code"]);
                    rvdCommand.EventName = Request.Form["event"];
                    RemoteInvocation("tools-rvd", "device", rvdCommand, "func");
                    break;
                default:
                    Response.Write("{'error': true}");
                    break;
            }

            Response.End();
        }



        #endregion REMOTE INVOCATION
    }
}
