/*
 * Shows one layout chosen by the "layoutId" query value, optionally for a device given by
 * "device". Page_Load parses both into properties, sends the user back to the list if the id is
 * missing or unparseable, wires the toolbar events and on a first request calls RequestLayout.
 * RequestLayout posts to "tools-layout/single-layout", sets up the toolbar's device list through
 * RenderLayout, then fetches the rendered canvas from the "render" endpoint. Picking a device in
 * the toolbar repeats RequestLayout; picking the blank entry returns to the list.
 */
using System;

using Dalvato.Go.Constants;
using Dalvato.Go.Trace;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Backend.Shared.Dto.Business.Network;
using Dalvato.Go.Backend.Shared.Dto.BusinessObjects.Layout;

using RestSharp;

using Dalvato.Go.Backend.Shared.Dto.ControllersDto;

namespace Dalvato.Go.Presentation.Web.Tools
{
    public partial class Layout02 : WebPage
    {
        /// <summary>
        /// Returns the same route id as the Commands page.
        /// </summary>
        public override string RouteId
        {
            get { return "commands"; }
        }

        protected override WebPageNavigationInfo GetNavigationInfo
        {
            get
            {
                // Parameters alternate name and value; missing values become empty strings, and
                // the id is formatted with the invariant culture, so 42 becomes "42".
                return new WebPageNavigationInfo(@"/Tools/Layout02.aspx", new string[] { 
                    "layoutId", LayoutId.HasValue ?  LayoutId.Value.ToString(System.Globalization.CultureInfo.InvariantCulture): "",
                    "device", Coordinates != null ?  Coordinates.ToString(): ""
                });
            }
        }

		protected void Page_Load(object sender, EventArgs e)
		{
            int layoutId_LocalVariable;
            // "12" gives 12, while a missing or non-numeric value such as "abc" gives null and the
            // redirect below.
            LayoutId = int.TryParse(Request["layoutId"] ?? string.Empty, out layoutId_LocalVariable) ? (int?)layoutId_LocalVariable : null;

            // After this line Coordinates is never null; an absent value becomes an empty string.
            Coordinates = Request["device"] ?? string.Empty;

            if (LayoutId == null)
            {
                // Response.Redirect(string) ends the response, and the return keeps the rest of
                // the method from running either way.
                Response.Redirect("/Tools/Layout01.aspx");
                return;
            }

            ToolBar1.ButtonClick += PageToolbar1_ButtonClick;
            ToolBar1.DeviceSelected += ToolBar1_DeviceSelected;

			SetLabels();
            
			// On postbacks the layout is loaded again only through the DeviceSelected handler.
			if (!IsPostBack)
			{
                RequestLayout(Coordinates, true);
            }
        }

        #region BusinessLogic

        /// <summary>
        /// Back returns to the layout list; any button type not listed is traced as a warning.
        /// </summary>
        void PageToolbar1_ButtonClick(object sender, ToolbarEventArgs e)
		{
			switch (e.ToolbarButtonType)
			{
				case ToolbarButtonType.Back:
                    Response.Redirect("/Tools/Layout01.aspx");
                    break;

                case ToolbarButtonType.LayoutExportToExcel:
                    break;
                
                case ToolbarButtonType.LayoutPrint:
                    break;

                case ToolbarButtonType.LayoutReloadParameters:
                    break;
        
				default:
					Tracer.Trace(
						 TraceScopeExtender.Scope(TraceLevel.Warning, TraceScopes.Web),
						 this,
						 "PageToolbar1_ButtonClick(Object, ToolbarEventArgs)",
						 new object[] { sender, e },
						 string.Format("An unhandled ToolbarButtonType ({0}) was provided.", e.ToolbarButtonType));
					break;
			}
		}

        /// <summary>
        /// Without a signed-in user, redirects to login with the current raw URL, URL-encoded, as
        /// the target. On a failed permission check it shows a message and leaves the toolbar
        /// alone; otherwise it rebuilds the device list for device-scoped layouts or hides it.
        /// </summary>
        void RenderLayout(LayoutHandlerDto layout)
        {
            if (SessionHelper.User == null)
            {
                var target = string.Format("?target={0}", System.Web.HttpUtility.UrlEncode(Request.RawUrl));
                Response.Redirect(@"/Login.aspx" + target);
                return;
            }

            if (layout.EvaluatePermissionOnUserGroupFailed)
            {
                GeneralMessage.Text = DictionaryConstants.YOU_DONT_HAVE_THE_PERMISSION_LEVEL_FOR_VIEWING_THIS_LAYOUT[CultureCode];
                GeneralMessage.Visible = true;
                return;
            }
            else
            {
                GeneralMessage.Visible = false;
            }

            var layout_IsDeviceScoped = layout.IsDeviceScoped;
            if (layout_IsDeviceScoped)
            {
                var none = " (" + DictionaryConstants.NONE[CultureInfo].ToLowerInvariant() + ")";

                // The list is cleared first because this runs again on each device change.
                ToolBar1.DeviceListClear();
                if (!layout.ScopedDevice_DeviceExists)
                {
                    // A missing scoped device appears as an entry-less section labelled with its
                    // coordinates plus "not found", or with "undefined" when no coordinates were
                    // given.
                    string coordsString;
                    if (layout.ScopedDevice_DeviceCoordinates != null)
                        coordsString = layout.ScopedDevice_DeviceCoordinates.DeviceCoordinatesString + " (" + DictionaryConstants.NOT_FOUND[CultureCode].ToLowerInvariant() + ")";
                    else
                        coordsString = DictionaryConstants.UNDEFINED[CultureCode];

                    ToolBar1.DeviceListAddSection(coordsString, null);
                }
                else
                {
                    // An existing but incompatible device is listed disabled with a "not
                    // applicable" suffix.
                    if (layout.ScopedDevice_IsDeviceNotCompatible)
                        ToolBar1.DeviceListAddDisabled(layout.ScopedDevice_NotCompatibleDevice, " (" + DictionaryConstants.NOT_APPLICABLE[CultureInfo] + ")");
                }

                // An empty group keeps its heading with a "(none)" suffix, for example "--- <fully
                // compatible> (none) ---".
                ToolBar1.DeviceListAddSection("--- " + DictionaryConstants.FULLY_COMPATIBLE[CultureInfo] + (layout.FullCompatibilityDevices.Count > 0 ? "" : none) + " ---", layout.FullCompatibilityDevices);
                ToolBar1.DeviceListAddSection("--- " + DictionaryConstants.PARTIALLY_COMPATIBLE[CultureInfo] + (layout.PartialCompatibilityDevices.Count > 0 ? "" : none) + " ---", layout.PartialCompatibilityDevices);

                ToolBar1.DeviceListVisible = layout_IsDeviceScoped;

                // Selects the scoped device's coordinates even when that device was not found.
                ToolBar1.SelectDevice(layout.ScopedDevice_DeviceCoordinates);
            }
            else
            {
                ToolBar1.DeviceListVisible = false;
            }
        }

        #endregion

        #region UI

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
        }

        protected override void SetTitle()
        {
        }

        #endregion

        protected override int BusinessFunctionId
        {
            get { return 14; }
        }

        /// <summary>
        /// Both properties are set in Page_Load on every request, before any toolbar event handler
        /// runs.
        /// </summary>
        private string Coordinates { get; set; }
        private int? LayoutId { get; set; }

        void ToolBar1_DeviceSelected(object sender, Common.DataTypes.EventArgs<string> e)
        {
            // Choosing the blank entry leaves the layout and returns to the list.
            if (string.IsNullOrEmpty(e.Value))
            {
                Response.Redirect("/Tools/Layout01.aspx");
                return;
            }

            RequestLayout(e.Value);
        }

        /// <summary>
        /// LayoutId.Value is set here because Page_Load redirects when it is null. Only the
        /// first-request call asks to be redirected when the result is null or reports a layout not
        /// found.
        /// </summary>
        void RequestLayout(string deviceCoordinates, bool redirectWhenNotFound = false)
        {
            var dto = new SingleLayoutRequestDto
            {
                DeviceCoordinates = deviceCoordinates,
                LayoutId = LayoutId.Value,
            };

            var dto2 = Post<SingleLayoutRequestDto, LayoutHandlerDto>(dto, "tools-layout", "single-layout").Data;

            if (redirectWhenNotFound && (dto2 == null || dto2.Result.LayoutNotFound))
            {
                Response.Redirect("/Tools/Layout01.aspx");
                return;
            }

            RenderLayout(dto2.Result);

            // Sends the same request object to the "render" endpoint, and the response body text
            // becomes the canvas markup.
            var response = RawRequest("tools-layout", "single-layout", true, dto, "render");

            layoutCanvasPlacement.Text = response.Content;
        }
    }
}
