/*
 * Backs the RVD tool under api/tools-rvd. Devices returns the network grid site. Device lists the
 * devices that have RVD and are online and linked, and optionally selects one by coordinates and
 * logs the access. Load, Poll, Func and Stop resolve a device from a coordinate string through
 * ToolsControllerHelpers.GetDevice. Load asks the device for a new handler and returns the layout
 * JSON built by RVDManager. Poll and Func work on the device's cached handler and return status
 * JSON or an acknowledgement.
 */
using Dalvato.Go.Business;
using Dalvato.Go.Backend.Api.Filters;
using Dalvato.Go.Backend.Api.Mappers.BusinessObjects.Ids;
using Dalvato.Go.Backend.Api.Mappers.NetworkGrid;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Backend.Shared.Dto.Business.Network;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Presentation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using Dalvato.Go.BusinessObjects.RVD;
using Dalvato.Go.Business.UserActivityLogging;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Supervisor;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Newtonsoft.Json;
using Dalvato.Go.Constants;
using System.Text;
using Dalvato.Go.Backend.Api.Mappers.Business.Network;

namespace Dalvato.Go.Backend.Api.Controllers.Tools
{
    [RoutePrefix("api/tools-rvd")]
    public class RvdController : BaseApiController
    {
        /// <summary>
        /// Used only by Devices to map the whole grid site.
        /// </summary>
        private readonly NetworkGridSiteDtoMapper _networkGridSiteDtoMapper;
        /// <summary>
        /// Used by Device for both the device list and the selected device.
        /// </summary>
        private readonly CompactDeviceMapper _compactDeviceMapper;

        public RvdController()
        {
            // Builds the mapper chain site → network → device → resource. One
            // DeviceCoordinatesMapper instance is shared by the grid device mapper and the compact
            // device mapper.
            var resourceMapper = new NetworkGridResourceDtoMapper(new ResourceCoordinatesMapper());
            var deviceCoordinatesMapper = new DeviceCoordinatesMapper();
            var networkMapper = new NetworkGridNetworkDtoMapper(new NetworkGridDeviceDtoMapper(resourceMapper, deviceCoordinatesMapper));
            _networkGridSiteDtoMapper = new NetworkGridSiteDtoMapper(networkMapper);
            var deviceIdMapper = new DeviceIdMapper();
            var resourceMapperLean = new CompactResourceMapper(new ResourceCoordinatesMapper());
            _compactDeviceMapper = new CompactDeviceMapper(deviceIdMapper, deviceCoordinatesMapper, resourceMapperLean);
        }

        [HttpGet, Route("devices"), SupervisorStatusOutputFilter, GenericSettingsOutputFilter]
        public IHttpActionResult Devices()
        {
            var networkGridSite = NetworkGridProvider.GetSite(Culture, true,
                GridLevel.Two);
            var networkGridSiteDto = _networkGridSiteDtoMapper.Map(networkGridSite, MapperSettings);
            return Ok(new Dto<NetworkGridSiteDto>(networkGridSiteDto));
        }

        [HttpPost, Route("device"), SupervisorStatusOutputFilter, GenericSettingsOutputFilter]
        public IHttpActionResult Device(DtoReq<string> request)
        {
            // Only devices with RVD that are online and not in the no-link state are offered. The
            // list is materialized because it is searched and then mapped.
            var devicesWithRvd = TheSupervisor.Instance.GetCurrentHierarchy().Devices()
                .Where(d => d.HasRvd && d.IsOnline && !d.IsNoLink).ToList();

            // Null or unparsable request data gives no match. A device whose coordinates parse but
            // that fails the filter above is also never selected.
            var deviceCoordinates = DeviceCoordinates.TryParse(request?.Data);
            var selectedIDevice = devicesWithRvd.FirstOrDefault(d => d.Coordinates == deviceCoordinates);



            var compactDeviceDtos = new List<CompactDeviceDto>();
            foreach (IGeneralDevice dev in devicesWithRvd)
            {
                CompactDeviceDto dto = _compactDeviceMapper.Map(dev, MapperSettings);
                compactDeviceDtos.Add(dto);
            }

            var rvdDeviceDto = new RvdDeviceDto
            {
                Devices = compactDeviceDtos
            };

            // With no selection, only the device list is returned and no access is traced.
            if (selectedIDevice == null)
                return Ok(new Dto<RvdDeviceDto>(rvdDeviceDto));



            // Builds the display name, preferring the long alias over the long name.
            string selectedDeviceDescription = DeviceFormatter.Name(selectedIDevice, NamingPriority.LongAliasThenLongName, false);
            // Logs an RvdAccessed activity for the current user with the device coordinates and
            // model name.
            UserAction.Instance.Trace(BusinessUser, UserActivityLoggingType.RvdAccessed, "{{{0}}} {1} {{{2}}} {3} {{{4}}} {5}", new RvdAccessInfo(selectedIDevice.Coordinates.ToString(), selectedIDevice.ModelName, "0", "0", "0", "0"));
            var compactSelectedDeviceDto = _compactDeviceMapper.Map(selectedIDevice, MapperSettings);
            rvdDeviceDto.SelectedDevice = compactSelectedDeviceDto;
            rvdDeviceDto.SelectedDeviceDescription = selectedDeviceDescription;


            return Ok(new Dto<RvdDeviceDto>(rvdDeviceDto));
        }

        [HttpPost, Route("device/stop"), SupervisorStatusOutputFilter, GenericSettingsOutputFilter]
        public IHttpActionResult Stop(DtoReq<RvdCommandDto> request)
        {
            // The null-conditional chain makes missing data, unparsable coordinates or an
            // unresolved device a silent no-op, and the response is Ok in every case.
            ToolsControllerHelpers.GetDevice(request?.Data?.DeviceCoordinatesString)?.StopRvd();

            return Ok();
        }

        [HttpPost, Route("device/load"), SupervisorStatusOutputFilter, GenericSettingsOutputFilter]
        public HttpResponseMessage Load(DtoReq<RvdCommandDto> request)
        {
            // A new handler is requested here, unlike Poll and Func, which take the cached one.
            IRVDHandler hand = ToolsControllerHelpers.GetDevice(request?.Data?.DeviceCoordinatesString)?.GetNewRvdHandler();
            if (hand == null)
            {
                return SimpleRixResponse(DictionaryConstants.DEVICE_HAS_NO_RVD.Translate(CultureCode));
            }
            // This check comes after handler creation, so a device without RVD reports that
            // message even when the folder is missing.
            if (request?.Data?.RvdWebFolder == null)
            {
                return SimpleRixResponse(ActionResult.Error());
            }

            // Starting the handler with the web folder yields the layout, which RVDManager
            // serializes for the client.
            var layout = hand.Start(request.Data.RvdWebFolder);
            return SimpleRixResponse(RVDManager.GetLayoutJson(layout));
        }

        [HttpPost, Route("device/poll"), SupervisorStatusOutputFilter, GenericSettingsOutputFilter]
        public HttpResponseMessage Poll(DtoReq<RvdCommandDto> request)
        {
            IRVDHandler hand = ToolsControllerHelpers.GetDevice(request?.Data?.DeviceCoordinatesString)?.GetCachedRvdHandler();
            if (hand == null)
            {
                return SimpleRixResponse(DictionaryConstants.DEVICE_HAS_NO_RVD.Translate(CultureCode));
            }
            // Reads the current on/blink state of each graphic item and turns it into the display
            // JSON.
            var status = hand.GetDisplayStatus();
            return SimpleRixResponse(RVDManager.GetStatusJson(status));
        }

        /// <summary>
        /// Two UserPermission attributes, 107 and 106, are applied to this action.
        /// </summary>
        [HttpPost, Route("device/func"), SupervisorStatusOutputFilter, GenericSettingsOutputFilter, UserPermission(107), UserPermission(106)]
        public HttpResponseMessage Func(DtoReq<RvdCommandDto> request)
        {
            // Data is checked first because the lines below dereference request.Data directly.
            if (request?.Data == null)
            {
                return SimpleRixResponse(ActionResult.Error());
            }
            IRVDHandler hand = ToolsControllerHelpers.GetDevice(request.Data.DeviceCoordinatesString)?.GetCachedRvdHandler();
            var ack = "ack";

            string eventName = request.Data.EventName;
            int eventCode = request.Data.EventCode;

            if (hand == null)
            {
                return SimpleRixResponse(DictionaryConstants.DEVICE_HAS_NO_RVD.Translate(CultureCode));
            }

            // Only "mdown" and "click" reach the handler, and both pass the event code through.
            // Any other name leaves the handler untouched and answers with the state "err".
            switch (eventName)
            {
                case "mdown":
                    hand.Down(eventCode);
                    break;
                case "click":
                    hand.Click(eventCode);
                    break;

                default:
                    ack = "err";
                    break;
            }
            return SimpleRixResponse("{'state':'" + ack + "'}");
        }

    }


    /// <summary>
    /// Ici on code en dure les fonctionnalités RVD.
    /// </summary>
    internal static class RVDManager
    {

        /// <summary>
        /// Builds the client layout. Every image path is prefixed with "/rvd/", and every button
        /// and item position is shifted by the background offset. Example: XOffset 10 and XPos 25
        /// give x = 35.
        /// </summary>
        internal static string GetLayoutJson(IRVDLayout layout)
        {
            var output = new DisplayRVD();

            // The general offsets and position are fixed at zero because each button and item
            // below already carries the background offset.
            var general = new GeneralInfoRVD
            {
                bitmap = "/rvd/" + layout.Background.BackgroundImage,
                emptyimageurl = "/media/img/Others/EmptySmall.gif",
                blink = layout.GeneralInfo.BlinkTime,
                keypress = layout.GeneralInfo.KeyPressedTime,
                offset_x = 0,
                offset_y = 0,
                x = 0,
                y = 0,
            };

            output.general = general;

            IDictionary<string, ButtonRVD> buttons = new Dictionary<string, ButtonRVD>();

            foreach (IRVDButton btn in layout.Buttons)
            {
                // Removes the last five characters of DownImage. A DownImage shorter than five
                // characters makes Substring throw ArgumentOutOfRangeException.
                var image = "/rvd/" + btn.DownImage.Substring(0, btn.DownImage.Length - 5);
                var b = new ButtonRVD
                {
                    bitmap = image,
                    function = btn.FunctionCode,
                    h = btn.YDim,
                    w = btn.XDim,
                    x = layout.Background.XOffset + btn.XPos,
                    y = layout.Background.YOffset + btn.YPos,
                };

                // Buttons are keyed by their Id string, and Dictionary.Add throws
                // ArgumentException when two buttons share an Id.
                buttons.Add(btn.Id.ToString(), b);
            }
            output.buttons = buttons;
            IDictionary<string, ElementRVD> display = new Dictionary<string, ElementRVD>();
            foreach (IRVDGraphicItem item in layout.GraphicItems)
            {
                // The blink image becomes bitmap_off and the on image becomes bitmap_on. Items are
                // keyed by Id, with the same duplicate rule as buttons.
                var i = new ElementRVD
                {
                    bitmap_off = "/rvd/" + item.BlinkImage,
                    bitmap_on = "/rvd/" + item.OnImage,
                    x = layout.Background.XOffset + item.XPos,
                    y = layout.Background.YOffset + item.YPos,
                };

                display.Add(item.Id.ToString(), i);
            }
            output.display = display;


            var json = JsonConvert.SerializeObject(output);
            return json;
        }

        /// <summary>
        /// Builds the status text by hand. The first flag puts a comma before every entry except
        /// the first. A null or empty status gives an empty display object.
        /// </summary>
        internal static string GetStatusJson(IEnumerable<IRVDGraphicItemStatus> status)
        {
            // 2000 is only the initial capacity, and the builder grows past it as needed.
            var statusSb = new StringBuilder(2000);
            var first = true;
            statusSb.Append("{'display': {");
            if (status != null)
            {
                foreach (IRVDGraphicItemStatus curr in status)
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        statusSb.Append(",");
                    }
                    var blink = curr.IsBlinking;
                    // A blinking item always counts as on. Example: IsOn false and IsBlinking true
                    // give view 1 and blink 1, while IsOn true and IsBlinking false give view 1
                    // and blink 0.
                    var on = curr.IsOn || blink;
                    // The doubled braces emit literal braces around each item's view and blink
                    // values, which are written as 1 or 0.
                    statusSb.AppendFormat("\"{0}\":{{\"view\":{1},\"blink\":{2}}}", curr.Id, on ? 1 : 0, blink ? 1 : 0);
                }
            }
            statusSb.Append("}}");
            return statusSb.ToString();
        }
    }
}
