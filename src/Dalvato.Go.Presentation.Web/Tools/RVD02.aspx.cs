/*
 * Runs the second step of the RVD tool for one physical device named by the device query value.
 * Page_Load fills the toolbar with online, linked devices that have RVD, and on the first GET
 * takes the device from the URL. It stores that device in Session["SelectedDevice"] and logs the
 * access. RvdInvocation reads that session entry to serve load, poll and button calls for the
 * browser. Picking another device redirects to this page with new coordinates. Back stops the RVD
 * session and returns to RVD01.
 */
using System;
using System.Linq;
using System.Web.UI.WebControls;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Physical;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Trace;
using Dalvato.Go.Business.UserActivityLogging;

namespace Dalvato.Go.Presentation.Web.Tools
{
    public partial class RVD02 : WebPage
    {
        /// <summary>
        /// A new page instance is made for each request, so this is null on a postback until the
        /// Back handler assigns it.
        /// </summary>
        private PhysicalDevice _device;

        protected override int BusinessFunctionId
        {
            get { return BusinessFunctionConstants.RVD; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The list is refilled on every request with devices that have RVD, are online and are
            // not marked IsNoLink.
            this.ToolBar1.DeviceListVisible = true;
            this.ToolBar1.ButtonClick += this.PageToolbar1_ButtonClick;
            this.ToolBar1.DeviceSelected += this.ToolBar1_DeviceSelected;
            this.ToolBar1.DeviceListFill(TheSupervisor.Instance.CurrentSite.Devices.Where(d =>
                d.HasRvd && d.IsOnline && !d.IsNoLink));
            // On a postback Device stays null here, so the session write and the access log happen
            // only on a first load whose URL names a physical device.
            if (!IsPostBack) Device = GetDeviceFromUrlRequest();
            if (Device != null)
            {
                // The device is kept in session so that RvdInvocation and the Back button can
                // reach it on later requests.
                Session["SelectedDevice"] = Device;
                // Inserimento log operazioni utente
                UserAction.Instance.Trace(
                    User,
                    UserActivityLoggingType.RvdAccess,
                    UserActivityLoggingMessages.RvdAccess,
                    new RvdAccessInfo(
                        Device.Coordinates.ToString(),
                        Device.ModelName,
                        "0",
                        "0",
                        "0",
                        "0"
                    )
                );
            }
            SetLabels();
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            if (Device != null)
            {
                this.deviceSelected.Text = string.Format(
                    "{0}: {1} - {2}: {3} - {4}: {5}",
                    this.Translate(DictionaryConstants.ADDRESS),
                    Device.Coordinates,
                    this.Translate(DictionaryConstants.MODEL),
                    Device.ModelName,
                    this.Translate(DictionaryConstants.DESCRIPTION),
                    DeviceFormatter.Name(Device, NamingPriority.LongAliasThenLongName));
            }

            // Sets the loading text on every request, even when no device was found.
            this.litLoadingInProgress.Text = this.Translate((short)1177);
        }

        protected override void SetTitle()
        {
            this.PageTitle1.AddLevel(this.Translate(DictionaryConstants.TOOLS));
            this.PageTitle1.AddLevel(this.Translate((short)15));
            this.PageTitle1.AddStep(DictionaryConstants.Step[this.CultureCode] + " 2");
        }

        /// <summary>
        /// Shared with RVD01's grid and this page's device picker, which both treat a null result
        /// as no link. For example, valid coordinates c give "/Tools/RVD02.aspx?device=" followed
        /// by c.ToString().
        /// </summary>
        internal static string GetLink(DeviceCoordinates coordinates)
        {
            var dev = TheSupervisor.Instance.CurrentSite[coordinates];
            if (dev == null || dev.IsNoLink) return null;
            return string.Format("{0}?device={1}", "/Tools/RVD02.aspx", coordinates);
        }

        /// <summary>
        /// The setter also moves the toolbar selection, or clears it when the value is null, so the
        /// shown device follows this field.
        /// </summary>
        private PhysicalDevice Device
        {
            get { return _device; }
            set
            {
                _device = value;
                ToolBar1.SelectDevice(value != null ? value.Coordinates : null);
            }
        }

        /// <summary>
        /// Each read parses the request again; a missing or malformed value gives null.
        /// </summary>
        private DeviceCoordinates RequestedDeviceCoordinates
        {
            get
            {
                var str = Request["device"] as string;
                return DeviceCoordinates.TryParse(str);
            }
        }

        /// <summary>
        /// The as cast gives null for a device that exists but is not a PhysicalDevice.
        /// </summary>
        private PhysicalDevice GetDeviceFromUrlRequest()
        {
            return RequestedDeviceCoordinates != null
                ? TheSupervisor.Instance.CurrentSite[RequestedDeviceCoordinates] as PhysicalDevice
                : null;
        }

        private void PageToolbar1_ButtonClick(object sender, ToolbarEventArgs e)
        {
            switch (e.ToolbarButtonType)
            {
                case ToolbarButtonType.RvdMaximize:
                    break;
                case ToolbarButtonType.RvdMinimize:
                    break;
                case ToolbarButtonType.Back:
                    // Taken from session because Device is null on this postback; assigning it
                    // also updates the toolbar before the redirect.
                    Device = Session["SelectedDevice"] as PhysicalDevice;
                    if (Device != null)
                    {
                        // Stops the device's RVD and marks the session flag false before leaving
                        // for the device list.
                        Device.StopRvd();
                        Session["RVDStarted"] = false;
                    }

                    Response.Redirect("/Tools/RVD01.aspx");
                    break;
                case ToolbarButtonType.DataSheet:
                    break;
                default:
                    Tracer.Trace(
                        TraceLevel.Error.Scope(TraceScopes.Web),
                        this,
                        "PageToolbar1_ButtonClick(Object sender, ToolbarEventArgs e)",
                        new object[] { sender, e },
                        string.Format("An unhandled ToolbarButtonType ({0}) was provided.", e.ToolbarButtonType));
                    break;
            }
        }

        private void ToolBar1_DeviceSelected(object sender, EventArgs<DeviceCoordinates> e)
        {
            var coordinates = e.Value;
            // Devices that are unknown or not physical are ignored and the page stays as it is.
            var dev = TheSupervisor.Instance.CurrentSite[coordinates] as PhysicalDevice;
            if (dev == null)
                return;
            var link = GetLink(coordinates);
            if (string.IsNullOrEmpty(link))
                return;
            // Redirecting issues a new GET with the device value, so Page_Load takes the
            // first-load path for the new device.
            Response.Redirect(link);
        }
    }
}
