/*
 * Exposes HTTP endpoints under api/tools-layout for listing layouts, describing one layout,
 * rendering its HTML, serving its images, and handling the page's live calls: polling widget
 * values, running device commands, refreshing a device, starting parameter reads and writing
 * parameters. Every endpoint that takes a layout id looks the handler up in the shared
 * LayoutCollection singleton and checks the caller's user group with EvaluatePermissionOn before
 * using it. Device-scoped layouts are matched against the online devices of the supervisor's
 * current hierarchy, and the results are mapped into compact device DTOs. The invocation endpoints
 * collect widget values through AddWidget into a set that is serialized to JSON and sent with
 * SimpleRixResponse.
 */
using Dalvato.Go.Backend.Api.Filters;
using Dalvato.Go.Backend.Api.Mappers.Business.Network;
using Dalvato.Go.Backend.Api.Mappers.BusinessObjects.Ids;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.BusinessObjects.Layout;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Business.Network;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.Tools.Layout;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Trace;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using static Dalvato.Go.Constants.DictionaryConstants;

namespace Dalvato.Go.Backend.Api.Controllers.Tools
{
    /// <summary>
    /// Routes below are relative to this prefix, so LayoutList answers GET
    /// api/tools-layout/layouts.
    /// </summary>
    [RoutePrefix("api/tools-layout")]
    public class LayoutController : BaseApiController
    {
        /// <summary>
        /// Turns devices into compact DTOs. It is built in the constructor on top of the
        /// coordinates mapper, so both share one instance.
        /// </summary>
        private readonly CompactDeviceMapper _compactDeviceMapper;
        /// <summary>
        /// Also used directly by SingleLayout to map the requested coordinates back to a DTO.
        /// </summary>
        private readonly DeviceCoordinatesMapper _deviceCoordinatesMapper;

        /// <summary>
        /// Wires the mappers by hand: the coordinates mapper feeds the compact device mapper, and
        /// the resource coordinates mapper feeds the compact resource mapper, which the compact
        /// device mapper also takes.
        /// </summary>
        public LayoutController() : base()
        {
            _deviceCoordinatesMapper = new DeviceCoordinatesMapper();
            var _deviceIdMapper = new DeviceIdMapper();
            var _resourceCoordinatesMapper = new ResourceCoordinatesMapper();
            var _compactResourceMapper = new CompactResourceMapper(_resourceCoordinatesMapper);
            _compactDeviceMapper = new CompactDeviceMapper(_deviceIdMapper, _deviceCoordinatesMapper, _compactResourceMapper);
        }


        /// <summary>
        /// Builds the list returned by both LayoutList and LayoutListRebuild. Every layout in the
        /// collection is listed, including ones the user's group may not use; that is reported per
        /// entry through MayIUseThisLayout instead of being filtered out.
        /// </summary>
        public LayoutListControllerDto GetLayoutListControllerDto()
        {
            var layouts = new List<LayoutDto>();

            // Read once, so every device-scoped handler partitions the same snapshot of online
            // devices.
            ReadOnlyList<IGeneralDevice> devices = TheSupervisor.Instance.GetCurrentHierarchy().OnLine.Devices;
            // Sorting by the boolean puts layouts that are not device-scoped (false) first, then
            // device-scoped ones, each group by name; general "B" with scoped "A" and "C" gives B,
            // A, C.
            var layoutHandlers = LayoutCollection.Instance.OrderBy(h => h.IsDeviceScoped).ThenBy(h => h.Name);
            foreach (LayoutHandler handler in layoutHandlers)
            {
                var layout = new LayoutDto();
                // Added before it is filled; the list holds the reference, so the assignments
                // below still reach it.
                layouts.Add(layout);

                layout.MayIUseThisLayout = handler.EvaluatePermissionOn(BusinessUser.Group);
                layout.Id = handler.Id;
                layout.Name = handler.Name;
                layout.IsDeviceScoped = handler.IsDeviceScoped;
                // Both lists start empty, so layouts that are not device-scoped serialize empty
                // lists rather than null.
                layout.FullCompatibilityDevices = new List<Shared.Dto.Business.Network.CompactDeviceDto>();
                layout.PartialCompatibilityDevices = new List<Shared.Dto.Business.Network.CompactDeviceDto>();

                if (handler.IsDeviceScoped)
                {
                    // Splits the online devices into those the layout fully supports and those it
                    // partly supports; each list is then mapped with the request's MapperSettings.
                    handler.PartitionDevices(devices,
                        out List<IGeneralDevice> fullCompatibilityDevices,
                        out List<IGeneralDevice> partialCompatibilityDevices);

                    layout.FullCompatibilityDevices.AddRange(
                        fullCompatibilityDevices.Select(d => _compactDeviceMapper.Map(d, MapperSettings))
                    );
                    layout.PartialCompatibilityDevices.AddRange(
                        partialCompatibilityDevices.Select(d => _compactDeviceMapper.Map(d, MapperSettings))
                    );
                }
            }

            return new LayoutListControllerDto { Layouts = layouts };
        }

        [HttpGet]
        [Route("layouts")]
        [SupervisorStatusOutputFilter]
        [GenericSettingsOutputFilter]
        public IHttpActionResult LayoutList()
        {
            // Same response shape as LayoutListRebuild, which reuses the same builder.
            LayoutListControllerDto dto = GetLayoutListControllerDto();
            return Ok(new Dto<LayoutListControllerDto>(dto));
        }


        [HttpPost]
        [Route("layouts/rebuild")]
        [SupervisorStatusOutputFilter]
        [GenericSettingsOutputFilter]
        [UserPermission(UserPermissionDictionary.LayoutEditingCanRebuildList)]
        public IHttpActionResult LayoutListRebuild(DtoReq<string> request)
        {
            // PRE: user made a request to rebuild layout list.
            LayoutCollection.Instance.Reset();

            // Built after Reset, so the returned list reflects the rebuilt collection. The request
            // body is not read.
            LayoutListControllerDto dto = GetLayoutListControllerDto();
            return Ok(new Dto<LayoutListControllerDto>(dto));
        }


        [HttpPost]
        [Route("single-layout")]
        [SupervisorStatusOutputFilter]
        [GenericSettingsOutputFilter]
        public IHttpActionResult SingleLayout(DtoReq<SingleLayoutRequestDto> request)
        {
            // The parsed coordinates may be null; that case is checked below and treated as a
            // device that does not exist.
            int layoutId = request.Data.LayoutId;
            DeviceCoordinates deviceCoordinates = DeviceCoordinates.TryParse(request.Data.DeviceCoordinates);

            // Three outcomes follow: unknown id, group without permission, or a full description.
            // The first two return a DTO with only one flag set.
            LayoutHandler handler = LayoutCollection.Instance.Get(layoutId);

            LayoutHandlerDto dto;
            if (handler == null)
            {
                dto = new LayoutHandlerDto { LayoutNotFound = true };
            }
            else if (!handler.EvaluatePermissionOn(BusinessUser.Group))
            {
                dto = new LayoutHandlerDto { EvaluatePermissionOnUserGroupFailed = true };
            }
            else
            {
                // These defaults describe a layout that is not device-scoped; only the branch
                // below changes them.
                bool isDeviceScopedAndDeviceExists = false;
                bool isDeviceScopedAndDeviceIsNotCompatible = false;
                IGeneralDevice deviceIsNotCompatible = null;
                List<IGeneralDevice> fullCompatibilityDevices = new List<IGeneralDevice>();
                List<IGeneralDevice> partialCompatibilityDevices = new List<IGeneralDevice>();

                if (handler.IsDeviceScoped)
                {
                    // Stored on the shared handler before PartitionDevices runs, so the handler
                    // holds the requested device from here on.
                    handler.DeviceCoordinates = deviceCoordinates;

                    handler.PartitionDevices(TheSupervisor.Instance.GetCurrentHierarchy().OnLine.Devices,
                        out List<IGeneralDevice> fullCompatibilityDevices_local,
                        out List<IGeneralDevice> partialCompatibilityDevices_local);

                    fullCompatibilityDevices = fullCompatibilityDevices_local;
                    partialCompatibilityDevices = partialCompatibilityDevices_local;

                    IGeneralDevice device = null;
                    // The assignment inside the condition runs only when the coordinates parsed,
                    // so device stays null otherwise. The lookup goes through LogicalSpace, not
                    // through the online device list used for partitioning.
                    isDeviceScopedAndDeviceExists = deviceCoordinates != null
                                    && (device = TheSupervisor.Instance.GetCurrentHierarchy().LogicalSpace[deviceCoordinates]) != null;

                    if (isDeviceScopedAndDeviceExists)
                    {
                        // A compatibility score of zero or less counts as incompatible; a score of
                        // 0, for example, sets both flags below and reports that device back.
                        bool deviceIsCompatible = handler.GetCompatibility(device) > 0;
                        if (!deviceIsCompatible)
                        {
                            isDeviceScopedAndDeviceIsNotCompatible = true;
                            deviceIsNotCompatible = device;
                        }
                    }
                }

                // Set even for layouts that are not device-scoped, although for those the DTO
                // returned just below carries no data.
                handler.Culture = Culture;
                handler.SetLayoutReadWritePermission(BusinessUser.Group);

                dto = new LayoutHandlerDto();
                // Layouts that are not device-scoped get an empty DTO with every flag at its
                // default.
                if (!handler.IsDeviceScoped)
                {
                    return Ok(new Dto<LayoutHandlerDto>(dto));
                }

                dto.IsDeviceScoped = true;
                // Mapped whether or not the device was found, so the client sees which coordinates
                // it asked for.
                dto.ScopedDevice_DeviceCoordinates = _deviceCoordinatesMapper.MapToDto(deviceCoordinates);
                dto.ScopedDevice_DeviceExists = isDeviceScopedAndDeviceExists;

                if (isDeviceScopedAndDeviceIsNotCompatible)
                {
                    dto.ScopedDevice_IsDeviceNotCompatible = true;
                    dto.ScopedDevice_NotCompatibleDevice = _compactDeviceMapper.Map(deviceIsNotCompatible, MapperSettings);
                }

                dto.FullCompatibilityDevices = new List<Shared.Dto.Business.Network.CompactDeviceDto>();
                dto.PartialCompatibilityDevices = new List<Shared.Dto.Business.Network.CompactDeviceDto>();

                // Uses the same mapper and settings as the list builder, so both endpoints
                // describe devices alike.
                foreach (IGeneralDevice device in fullCompatibilityDevices)
                {
                    dto.FullCompatibilityDevices.Add(
                        _compactDeviceMapper.Map(device, MapperSettings)
                    );
                }

                foreach (IGeneralDevice device in partialCompatibilityDevices)
                {
                    dto.PartialCompatibilityDevices.Add(
                        _compactDeviceMapper.Map(device, MapperSettings)
                    );
                }
            }

            return Ok(new Dto<LayoutHandlerDto>(dto));
        }

        /// <summary>
        /// Returns raw HTML rather than a Dto wrapper: 404 for an unknown id, the forbidden message
        /// from IsPermissionDenied for a group without access.
        /// </summary>
        [HttpPost]
        [Route("single-layout/render")]
        public HttpResponseMessage SingleLayoutRender(SingleLayoutRequestDto request)
        {
            int layoutId = request.LayoutId;
            DeviceCoordinates deviceCoordinates = DeviceCoordinates.TryParse(request.DeviceCoordinates);

            LayoutHandler handler = LayoutCollection.Instance.Get(layoutId);
            if (handler == null)
            {
                return new HttpResponseMessage(HttpStatusCode.NotFound);
            }

            if (IsPermissionDenied(handler, out var permissionDeniedMessage))
            {
                return permissionDeniedMessage;
            }

            string html;
            // The handler is a shared instance from LayoutCollection. Holding its lock keeps the
            // assignments and Render together, so another request that locks the same handler
            // cannot swap coordinates or culture between them.
            lock (handler)
            {
                // Layouts that are not device-scoped keep whatever coordinates they already had.
                if (handler.IsDeviceScoped)
                {
                    handler.DeviceCoordinates = deviceCoordinates;
                }
                handler.Culture = Culture;
                handler.SetLayoutReadWritePermission(BusinessUser.Group);

                html = handler.Render(Culture);
            }

            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(html)
            };
        }


        /// <summary>
        /// Shared permission gate for endpoints that take a layout id. When the group is allowed it
        /// returns false with a null message; otherwise it joins the translated permission name, ".
        /// ", and the localized no-access sentence into a forbidden response with reason
        /// FeaturePermission.
        /// </summary>
        private bool IsPermissionDenied(LayoutHandler layout, out HttpResponseMessage permissionDeniedMessage)
        {
            if (layout.EvaluatePermissionOn(BusinessUser.Group))
            {
                permissionDeniedMessage = null;
                return false;
            }
            string message =
                layout.Permission.Translator(Culture) +
                ". " +
                YOU_DONT_POSSESS_PERMISSION_TO_ACCESS_THIS_PAGE[Culture];
            permissionDeniedMessage = ResponseMessageComposer.ForbiddenMessage(
                Constants.Enums.ApiNotAllowedReasonType.FeaturePermission, message);
            return true;
        }

        /// <summary>
        /// Serves a file from the layout's images folder; the query string binds to LayoutImageDto.
        /// </summary>
        [HttpGet]
        [Route("image")]
        public IHttpActionResult LayoutImage([FromUri] LayoutImageDto image)
        {
            LayoutHandler layout = LayoutCollection.Instance.Get(image.LayoutId);
            if (layout == null)
            {
                return NotFound();
            }

            if (IsPermissionDenied(layout, out var permissionDeniedMessage))
            {
                return ResponseMessage(permissionDeniedMessage);
            }

            // ImageName comes from the query string and may contain ".." parts or be rooted. The
            // folder check below runs before the existence check and turns any result outside
            // ImagesFolder into 404.
            string imageFilePath = System.IO.Path.Combine(layout.ImagesFolder, image.ImageName);
            if (!IsInsideFolder(layout.ImagesFolder, imageFilePath) || !System.IO.File.Exists(imageFilePath))
            {
                return NotFound();
            }

            try
            {
                // The stream is handed to StreamContent, which disposes it when the content is
                // disposed.
                var fileStream = System.IO.File.OpenRead(imageFilePath);

                var imageResponseMessage = new HttpResponseMessage(HttpStatusCode.OK);
                imageResponseMessage.Content = new StreamContent(fileStream);
                // The media type is fixed, whatever the file's extension.
                imageResponseMessage.Content.Headers.ContentType = new MediaTypeHeaderValue("image/jpg");
                imageResponseMessage.Content.Headers.ContentLength = fileStream.Length;

                return ResponseMessage(imageResponseMessage);
            }
            catch
            {
                // Any failure opening or measuring the file becomes a bare 500.
                return InternalServerError();
            }
        }


        /// <summary>
        /// Polling endpoint. Keys holds a widget key range "start-stop" or a single key, and the
        /// widgets in range are returned as their text, numeric and image values.
        /// </summary>
        [HttpPost]
        [Route("single-layout/invocation/chevron")]
        public HttpResponseMessage SingleLayoutInvocation_ProcessChevronRequest(DtoReq<SingleLayoutInvocationDto> request)
        {
            LayoutHandler layout = LayoutCollection.Instance.Get(request.Data.LayoutId);
            if (layout == null)
            {
                // An unknown layout gets an empty body rather than an error status, as in the
                // other invocation endpoints.
                return SimpleRixResponse("");
            }

            if (IsPermissionDenied(layout, out var permissionDeniedMessage))
            {
                return permissionDeniedMessage;
            }

            try
            {
                var range = request.Data.Keys.Split('-');
                // The defaults cover 0 up to the widget count.
                int startIndex = 0, stopIndex = layout.WidgetMap.Count;
                switch (range.Length)
                {
                    case 0:
                        break;
                    // A single key such as "7" makes both start and stop 7.
                    case 1:
                        startIndex = stopIndex = Convert.ToInt32(range[0]);
                        break;
                    // Only the first two parts are read, so "3-9-12" is treated as 3 to 9. A
                    // non-numeric part makes Convert throw; the catch traces it and sends the
                    // exception message as the body.
                    default:
                        startIndex = Convert.ToInt32(range[0]);
                        stopIndex = Convert.ToInt32(range[1]);
                        break;
                }

                // AcceleratePolling mirrors whether the layout is reading parameters, which the
                // parameter-read endpoint starts.
                var set = new ResponseResourceValueSet { AcceleratePolling = layout.IsReadingParameters };
                // The successor function lets the set step through the integers one at a time.
                var indices = new RangeSet<int>(i => i + 1);
                if (startIndex <= stopIndex)
                {
                    indices.AddRange(startIndex, stopIndex);
                }
                else
                {
                    // Wrap-around case: Keys "8-2" with 10 widgets adds 8 to 10 and then 0 to 2,
                    // so polling can cycle past the end of the map.
                    indices.AddRange(startIndex, layout.WidgetMap.Count);
                    indices.AddRange(0, stopIndex);
                }
                // Each key goes through AddWidget, which adds only the values that widget has.
                foreach (int key in indices)
                {
                    AddWidget(layout, key, set);
                }

                return SimpleRixResponse(JsonConvert.SerializeObject(set));
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Web), this, "ProcessChevronRequest()", null, "An error has occurred.", ex);
                return SimpleRixResponse(ex.Message);
            }
        }


        /// <summary>
        /// Runs the device command bound to a command button widget. It needs the execute-actions
        /// permission attribute on top of the layout permission.
        /// </summary>
        [HttpPost]
        [Route("single-layout/invocation/command")]
        [UserPermission(UserPermissionDictionary.LayoutEditingCanExecuteActions)]
        public HttpResponseMessage SingleLayoutInvocation_ProcessCommandRequest(DtoReq<SingleLayoutInvocationDto> request)
        {
            LayoutHandler layout = LayoutCollection.Instance.Get(request.Data.LayoutId);
            if (layout == null)
            {
                return SimpleRixResponse("");
            }

            if (IsPermissionDenied(layout, out var permissionDeniedMessage))
            {
                return permissionDeniedMessage;
            }

            // Starts as failed; only a successful execution below switches it to done.
            var response = new ResponseCommandExecution { Result = FAILED[Culture], CssClass = "error" };

            try
            {
                int key = request.Data.Key;

                bool operationOverDevice = false;
                LayoutWidget widget = layout.WidgetMap[key];

                // Other widget kinds and buttons without a device leave the failed response as it
                // is.
                if (widget is LayoutCommandButton commandButton && commandButton.Device != null)
                {
                    var commandInstance = commandButton.Device.GetCommandInstance(commandButton.DeviceCommandDescriptor);
                    if (commandInstance != null && commandInstance.CanExecute)
                    {
                        // Runs only when an instance exists and reports it can execute. The
                        // generic timeout setting bounds the wait, and the returned boolean is
                        // taken as success.
                        operationOverDevice = commandInstance.Execute((TimeSpan)GenericSettings.CommandExecutionTimeout);
                    }

                    if (operationOverDevice)
                    {
                        // Resources are refreshed first, so the widget values collected below are
                        // read after the command.
                        commandButton.Device.UpdateResources();

                        response.Result = DictionaryConstants.DONE[Culture];
                        response.CssClass = "ok";

                        // Every widget on the same device coordinates is returned, not only the
                        // button, so all widgets bound to that device update together.
                        var widgetKeys = layout.WidgetMap.Where(w => w.DeviceCoordinates == commandButton.DeviceCoordinates).Select(w => w.Key);
                        foreach (int k in widgetKeys)
                        {
                            AddWidget(layout, k, response.ResourceValues);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only traced; the client still gets the failed response.
                Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Web), this, "ProcessCommandRequest()", null, "An error has occurred.", ex);
            }

            return SimpleRixResponse(JsonConvert.SerializeObject(response));
        }


        /// <summary>
        /// Refreshes one widget's device on demand and returns the current values of every widget
        /// bound to that device.
        /// </summary>
        [HttpPost]
        [Route("single-layout/invocation/device-update")]
        public HttpResponseMessage SingleLayoutInvocation_ProcessDeviceUpdateRequest(DtoReq<SingleLayoutInvocationDto> request)
        {
            LayoutHandler layout = LayoutCollection.Instance.Get(request.Data.LayoutId);
            if (layout == null)
            {
                return SimpleRixResponse("");
            }

            if (IsPermissionDenied(layout, out var permissionDeniedMessage))
            {
                return permissionDeniedMessage;
            }

            try
            {
                int key = request.Data.Key;
                LayoutWidget widget = layout.WidgetMap[key];
                if (widget == null)
                {
                    return SimpleRixResponse("");
                }

                widget.Device.UpdateResources();

                // Widgets are matched by Device here, while the command and write endpoints match
                // by DeviceCoordinates.
                var widgets = layout.WidgetMap.Where(w => w.Device == widget.Device);
                var set = new ResponseResourceValueSet { AcceleratePolling = layout.IsReadingParameters };
                foreach (LayoutWidget w in widgets)
                {
                    AddWidget(layout, w.Key, set);
                }

                return SimpleRixResponse(JsonConvert.SerializeObject(set));
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Web), this, "ProcessDeviceUpdateRequest()", null, "An error has occurred.", ex);
                // The exception message becomes the body, as in the chevron endpoint.
                return SimpleRixResponse(ex.Message);
            }
        }


        /// <summary>
        /// Starts parameter reading on the layout and answers with an empty body; later chevron
        /// responses show it through AcceleratePolling.
        /// </summary>
        [HttpPost]
        [Route("single-layout/invocation/parameter-read")]
        public HttpResponseMessage SingleLayoutInvocation_ProcessForcedParameterReading(DtoReq<SingleLayoutInvocationDto> request)
        {
            LayoutHandler layout = LayoutCollection.Instance.Get(request.Data.LayoutId);
            if (layout == null)
            {
                return SimpleRixResponse("");
            }

            if (IsPermissionDenied(layout, out var permissionDeniedMessage))
            {
                return permissionDeniedMessage;
            }

            try
            {
                layout.StartReadingParameters();
            }
            catch (Exception ex)
            {
                // Failures are only traced; the body is empty either way.
                Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Web), this, "ProcessForcedParameterReading()", null, "An error has occurred.", ex);
            }

            return SimpleRixResponse("");
        }


        /// <summary>
        /// Writes one parameter shown by a widget, using the text the user typed. It needs the same
        /// permission attribute as the command endpoint.
        /// </summary>
        [HttpPost]
        [Route("single-layout/invocation/parameter-write")]
        [UserPermission(UserPermissionDictionary.LayoutEditingCanExecuteActions)]
        public HttpResponseMessage SingleLayoutInvocation_ProcessParameterWritingRequest(DtoReq<SingleLayoutInvocationDto> request)
        {
            LayoutHandler layout = LayoutCollection.Instance.Get(request.Data.LayoutId);
            if (layout == null)
            {
                return SimpleRixResponse("");
            }

            if (IsPermissionDenied(layout, out var permissionDeniedMessage))
            {
                return permissionDeniedMessage;
            }

            int key = request.Data.Key;
            string text = request.Data.ValueAsText;

            // The default result is the localized error text. Each early return below either keeps
            // it or replaces it with a more specific message.
            var response = new ResponseParameterReadingExecution { Result = ERROR[Culture], CssClass = "error" };

            try
            {
                LayoutWidget widget = layout.WidgetMap[key];
                if (widget == null)
                {
                    return SimpleRixResponse(JsonConvert.SerializeObject(response));
                }

                var parameter = widget.Parameter;
                if (parameter == null)
                {
                    // The message names the widget's parameter label, so the user sees which label
                    // did not resolve to a parameter.
                    response.Result = String.Format(NO_VALID_PARAMETER_FOUND_FOR_LABEL_X[CultureCode], widget.ParameterLabel);

                    return SimpleRixResponse(JsonConvert.SerializeObject(response));
                }

                if (!parameter.CanBeModified)
                {
                    response.Result = PARAMETER_IS_READONLY[CultureCode];

                    return SimpleRixResponse(JsonConvert.SerializeObject(response));
                }

                // The localized unit is removed from the input: with unit "bar", the text "2.5
                // bar" becomes "2.5 " before it is written. An empty unit leaves the text as
                // typed.
                string measurementUnit = Presentation.Common.ResourceFormatter.MeasurementUnit(Culture, parameter.MeasurementUnit).Trim();
                if (!String.IsNullOrEmpty(measurementUnit))
                {
                    text = text.Replace(measurementUnit, String.Empty);
                }

                var result = GeneralHierarchyHelper.WriteParameter(widget.Device, parameter.Label, text, Culture, true);

                // Only Ok counts as success; any other result keeps the error text but still
                // reports the value below.
                bool writeSuccess = result.Result == Business.Parameters.WriteReport.ParameterWriteResultParameter.Ok;

                // The device's value is echoed only when the device is online and linked;
                // otherwise the client sees "---".
                response.Value = widget.Device.IsOnline && !widget.Device.IsNoLink ? result.Value : "---";
                if (writeSuccess)
                {
                    widget.Device.UpdateResources();

                    response.Result = DictionaryConstants.DONE[CultureCode];
                    response.CssClass = "ok";

                    // Widgets are found through the widget's own handler map, matched by
                    // coordinates, and added through the layout from the request.
                    var widgetKeys = widget.Handler.WidgetMap.Where(w => w.DeviceCoordinates == widget.DeviceCoordinates).Select(w => w.Key);
                    foreach (int k in widgetKeys)
                    {
                        AddWidget(layout, k, response.ResourceValues);
                    }
                }
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Web), this, "SingleLayoutInvocation_ProcessParameterWritingRequest", null, "An error has occurred.", ex);
            }

            return SimpleRixResponse(JsonConvert.SerializeObject(response));
        }


        /// <summary>
        /// Path containment test for image requests. Both paths are resolved to full form, and an
        /// empty folder means the current directory. A folder resolving to "...\img\" and a path
        /// "img\..\x.jpg" resolving to "...\x.jpg" gives false.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            try
            {
                string baseFull = System.IO.Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
                // The trailing separator stops a sibling folder such as "img2" from matching the
                // prefix "img".
                if (!baseFull.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    baseFull += System.IO.Path.DirectorySeparatorChar;
                }
                string full = System.IO.Path.GetFullPath(path);
                // The comparison ignores case.
                return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // Paths that GetFullPath cannot resolve count as outside.
                return false;
            }
        }


        /// <summary>
        /// Copies one widget's current values into the response set under its key as a string, so
        /// key 5 becomes "5". Keys with no widget are skipped.
        /// </summary>
        private void AddWidget(LayoutHandler layout, int widgetKey, ResponseResourceValueSet set)
        {
            LayoutWidget widget = layout[widgetKey];

            if (widget == null)
            {
                return;
            }


            var key = widgetKey.ToString();

            string text = widget.VariantText;
            string numeric = widget.VariantNumeric;
            string image = widget.VariantImage;

            // Each variant is added only when present, so a widget can appear in any combination
            // of the three maps.
            if (text != null)
            {
                set.Text.Add(key, text);
            }
            if (numeric != null)
            {
                set.Numeric.Add(key, numeric);
            }
            if (image != null)
            {
                set.Image.Add(key, image);
            }
        }
    }
}
