/*
 * Serves one graphic layout, picked by the layoutId query value, and shows it with an optional
 * device from the device value. Page_Load sends the user back to Layout01 when the id is missing
 * or unknown. It hooks the toolbar events on every request and renders only on the first GET.
 * RenderLayout checks the user and group permission, fills the toolbar device list for
 * device-scoped layouts, and then renders the shared LayoutCollection handler under a lock. A
 * device picked later in the toolbar renders the same layout again with the new coordinates.
 */
#region Using Directives

using System;
using System.Globalization;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Network;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.Tools.Layout;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Trace;

#endregion

namespace Dalvato.Go.Presentation.Web.Tools
{
    public partial class Layout02 : WebPage
    {
        #region Private properties

        /// <summary>
        /// Kept only for this request's page instance; Page_Load sets both fields before any
        /// toolbar event handler reads them.
        /// </summary>
        private DeviceCoordinates coordinates;
        private int? layoutId;

        #endregion

        #region Protected Methods

        /// <summary>
        /// Rebuilds this page's address from the current id and device so it can be navigated back
        /// to; a missing value becomes an empty string, not the text "null".
        /// </summary>
        protected override WebPageNavigationInfo GetNavigationInfo
        {
            get
            {
                return new WebPageNavigationInfo(
                    "/Tools/Layout02.aspx",
                    "layoutId",
                    this.LayoutId.HasValue ? this.LayoutId.Value.ToString(CultureInfo.InvariantCulture) : string.Empty,
                    "device",
                    this.Coordinates != null ? this.Coordinates.ToString() : string.Empty);
            }
        }

        #endregion Protected Methods

        #region Private Methodss

        protected void Page_Load(object sender, EventArgs e)
        {
            // Recupera solo id del layout grafico
            string requestedLayoutId = this.Request["layoutId"] as string ?? string.Empty;
            // A missing or unparsable device leaves Coordinates null, which RenderLayout treats as
            // "no device chosen".
            string requestedDeviceString = this.Request["device"] as string ?? string.Empty;
            // TryParse yields null for an empty or non-numeric value, so a URL without a usable id
            // goes back to the layout list.
            this.LayoutId = requestedLayoutId.TryParse<int>();
            if (!this.LayoutId.HasValue)
            {
                Response.Redirect("/Tools/Layout01.aspx");
                return;
            }

            // recupera layout list dal Singleton
            var layout = LayoutCollection.Instance.Get(this.LayoutId.Value);
            if (layout == null)
            {
                Response.Redirect("/Tools/Layout01.aspx");
                return;
            }

            // The parsed coordinates are written both to this page and to the shared handler, so
            // GetNavigationInfo and the handler agree from here on.
            this.Coordinates = layout.DeviceCoordinates = DeviceCoordinates.TryParse(requestedDeviceString);
            // Carica pagina primavolta
            this.ToolBar1.ButtonClick += this.PageToolbar1_ButtonClick;
            // Both handlers are attached on every request, before the postback check, so toolbar
            // events raised by a postback reach this page.
            this.ToolBar1.DeviceSelected += this.ToolBar1_DeviceSelected;
            this.SetLabels();
            // On a postback the canvas is not rendered here; a device selection renders it through
            // ToolBar1_DeviceSelected instead.
            if (this.IsPostBack)
            {
                return;
            }

            this.RenderLayout(layout, this.Coordinates);
        }

        private void PageToolbar1_ButtonClick(object sender, ToolbarEventArgs e)
        {
            switch (e.ToolbarButtonType)
            {
                case ToolbarButtonType.Back:
                    Response.Redirect("/Tools/Layout01.aspx");
                    break;
                // These buttons are accepted but need no server-side action, so they are not
                // traced as unhandled.
                case ToolbarButtonType.LayoutReplay:
                case ToolbarButtonType.LayoutPause:
                case ToolbarButtonType.LayoutReloadParameters:
                    break;
                default:
                    Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Web), this, "PageToolbar1_ButtonClick(Object, ToolbarEventArgs)", 
                        new object[] { sender, e }, string.Format("An unhandled ToolbarButtonType ({0}) was provided.", e.ToolbarButtonType));
                    break;
            }
        }

        private void RenderLayout(LayoutHandler layout, DeviceCoordinates deviceCoordinates)
        {
            // Runs before the permission check, because that check reads User.Group.
            if (this.User == null)
            {
                this.Response.Redirect("/Login.aspx");
                return;
            }

            // Without permission the canvas literal is left unset and only the translated message
            // shows.
            if (layout.EvaluatePermissionOn(this.User.Group) == false)
            {
                this.GeneralMessage.Text = DictionaryConstants.YOU_DONT_HAVE_THE_PERMISSION_LEVEL_FOR_VIEWING_THIS_LAYOUT[this.CultureCode];
                this.GeneralMessage.Visible = true;
                return;
            }

            this.GeneralMessage.Visible = false;
            if (layout.IsDeviceScoped)
            {
                // Set before PartitionDevices and SelectDevice so both work with the device asked
                // for.
                layout.DeviceCoordinates = deviceCoordinates;
                layout.PartitionDevices(
                    TheSupervisor.Instance.CurrentSite.OnLine.Devices,
                    out var compatibleDevices,
                    out var partiallyCompatibleDevices);
                this.ToolBar1.DeviceListClear();
                var currentDevice = default(IGeneralDevice);
                // The assignment inside the condition looks up the device only when coordinates
                // exist; a device that is found but scores 0 or less is listed disabled with a
                // "not applicable" suffix.
                if (deviceCoordinates != null && (currentDevice = TheSupervisor.Instance.CurrentSite[deviceCoordinates]) != null)
                {
                    if (layout.GetCompatibility(currentDevice) <= 0)
                    {
                        this.ToolBar1.DeviceListAddDisabled(currentDevice, " (" + DictionaryConstants.NOT_APPLICABLE[this.CultureInfo] + ")");
                    }
                }
                else
                {
                    // With no device found, a header entry shows either the coordinates marked
                    // "not found" or "undefined" when none were given.
                    this.ToolBar1.DeviceListAddSection(layout.DeviceCoordinates != null ? 
                            string.Format("{0} ({1})", layout.DeviceCoordinates, DictionaryConstants.NOT_FOUND[this.CultureCode].ToLowerInvariant()) : 
                            DictionaryConstants.UNDEFINED[this.CultureCode], null);
                }

                // Appended to a section title when its list is empty; for example, with no fully
                // compatible devices the first header ends in the translated "(none)" before the
                // closing dashes.
                var empty = " (" + DictionaryConstants.NONE[this.CultureInfo].ToLowerInvariant() + ")";
                this.ToolBar1.DeviceListAddSection("--- " + DictionaryConstants.FULLY_COMPATIBLE[this.CultureInfo] + (compatibleDevices.Count > 0 ? "" : empty) + " ---", compatibleDevices);
                this.ToolBar1.DeviceListAddSection("--- " + DictionaryConstants.PARTIALLY_COMPATIBLE[this.CultureInfo] + (partiallyCompatibleDevices.Count > 0 ? "" : empty) + " ---", partiallyCompatibleDevices);

                // Always true inside this branch, since it runs only for device-scoped layouts.
                this.ToolBar1.DeviceListVisible = layout.IsDeviceScoped;
                this.ToolBar1.SelectDevice(layout.DeviceCoordinates);
            }
            else
            {
                this.ToolBar1.DeviceListVisible = false;
            }

            // Device, culture and read/write permission are set on the shared handler and Render
            // runs under its lock, so another request cannot change them in between.
            lock (layout)
            {
                layout.DeviceCoordinates = deviceCoordinates;
                layout.Culture = this.CultureInfo;
                layout.SetLayoutReadWritePermission(this.User.Group);
                this.layoutCanvasPlacement.Text = layout.Render(this.CultureInfo);
            }
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
        }

        protected override void SetTitle()
        {
        }

        private void ToolBar1_DeviceSelected(object sender, EventArgs<DeviceCoordinates> e)
        {
            // The layout is fetched again from the singleton, using the id that Page_Load set on
            // this request.
            var layout = this.LayoutId.HasValue ? LayoutCollection.Instance.Get(this.LayoutId.Value) : null;
            // A null selection or a layout that has since gone sends the user back to the list
            // instead of rendering.
            if (e.Value == null || layout == null)
            {
                Response.Redirect("/Tools/Layout01.aspx");
                return;
            }

            this.RenderLayout(layout, e.Value);
        }

        protected override int BusinessFunctionId => 14;

        #region Properties

        private DeviceCoordinates Coordinates
        {
            get
            {
                return this.coordinates;
            }

            set
            {
                this.coordinates = value;
            }
        }

        private int? LayoutId
        {
            get
            {
                return this.layoutId;
            }

            set
            {
                this.layoutId = value;
            }
        }

        #endregion

        #endregion Private Methodss
    }
}
