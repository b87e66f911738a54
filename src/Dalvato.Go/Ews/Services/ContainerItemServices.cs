/*
 * Builds container listings for the service, either a root server node that lists every device the
 * backend reports, or one container per requested ID for a device or one of its Variables, Trends,
 * Alarms or Parameters subfolders. GetContainerItems parses each ID with a regex, picks an Add*
 * helper by the folder group, and throws on the first error any helper returns. Each helper
 * fetches the device header through GetDeviceInfo and appends one ContainerItemType to the shared
 * list. Subfolder contents come from GetDeviceResources or GetDeviceParameters, which query the
 * backend again for the same device.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Text.RegularExpressions;
using Dalvato.Go.Backend.Shared.Dto.Business.Ews;
using Dalvato.Go.Backend.Shared.Dto.Business.Lean;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Ews.Helpers;
using Dalvato.Go.Ews.Models;
using Dalvato.Go.Ews.Models.Ews;

namespace Dalvato.Go.Ews.Services
{
    /// <summary>
    /// Stateless; every call passes the output list in, so concurrent requests share nothing here.
    /// </summary>
    public static class ContainerItemServices
    {
        /// <summary>
        /// Unwraps the message, answers either the root listing or one container per requested ID,
        /// and always reports MoreDataAvailable false because everything is returned in one
        /// response.
        /// </summary>
        public static GetContainerItemsResponse1 GetContainerItems(GetContainerItemsRequest1 getContainerItemsRequest)
        {
            var actualRequest = getContainerItemsRequest.GetContainerItemsRequest;
            // The one-line form is built before the null check so that the invalid-request fault
            // can still log what was received.
            var requestParams = actualRequest.ToOneLiner();

            if (actualRequest == null)
            {
                throw LogHelper.LogAndGetException(FaultCodes.InvalidRequest, requestParams);
            }
            
            var actualResponse = new GetContainerItemsResponse();
            var containerItems = new List<ContainerItemType>();

            // A root request takes its own path and returns early, so any IDs in the same request
            // are not processed.
            if (actualRequest.IsRequestForRoot())
            {
                // Fetches all device headers in one call; a transport failure is turned into a
                // logged backend exception by the mapping lambda.
                var backendResponse = BackEndServices
                    .BackEndGetRequest<LeanResponseSuccess<List<EwsDeviceHeaderDto>>>("ews", "equipment")
                    .GetOrThrow(inner => LogHelper.LogAndGetBackendException(requestParams, inner));
                if (backendResponse?.Result == null)
                {
                    throw LogHelper.LogAndGetBackendException(requestParams);
                }
                AddRootNodeContainer(backendResponse, containerItems);
                actualResponse.GetContainerItemsItems = containerItems.ToArray();
                actualResponse.GetContainerItemsStatus = new SimpleResponseStatusType { MoreDataAvailable = false };
                
                LogHelper.LogRequestAndResponse(requestParams, actualResponse.ToOneLiner());
                return new GetContainerItemsResponse1(actualResponse);
            }

            // IDs are handled in request order and results are appended in that order; an
            // exception on any ID discards the containers already built for earlier ones.
            foreach (var containerId in actualRequest.GetContainerItemsIds)
            {
                if (containerId == null)
                {
                    throw LogHelper.LogAndGetException(FaultCodes.InvalidId, requestParams, "Requested ID <null> is not valid.");
                }
                
                // The pattern exposes a "coordinates" group and an optional "folder" group; an ID
                // that does not match at all is rejected as InvalidId.
                var match = CoordinateSetModel.ContainerId.Match(containerId);
                if (!match.Success)
                {
                    throw LogHelper.LogAndGetException(FaultCodes.InvalidId, requestParams
                        , $"Requested ID '{containerId}' is not valid.");
                }
                var folderGroup = match.Groups["folder"];
                var deviceCoordinates = match.Groups["coordinates"].Value;
                
                // When no folder suffix is present the group does not succeed, the value becomes
                // null, and the switch picks the whole-device container.
                var folderValue = folderGroup.Success ? folderGroup.Value : null;
                var error = folderValue switch 
                {
                    "val" => AddValuesSubfolderContainer(deviceCoordinates, containerItems),
                    "hst" => AddTrendsSubfolderContainer(deviceCoordinates, containerItems),
                    "alm" => AddAlarmsSubfolderContainer(deviceCoordinates, containerItems),
                    "par" => AddParametersSubfolderContainer(deviceCoordinates, containerItems),
                    null => AddDeviceContainer(deviceCoordinates, containerItems),
                    _ => null
                };

                // Helpers return rather than throw, so the fault kind is kept: fault exceptions
                // such as InvalidId or OperationFailed are rethrown as faults, and anything else,
                // such as a backend failure, is wrapped as a backend exception.
                if (error is FaultException fe)
                {
                    throw LogHelper.LogAndGetFault(fe, requestParams);
                }
                if (error != null)
                {
                    throw LogHelper.LogAndGetBackendException(requestParams, error);   
                }
            }

            actualResponse.GetContainerItemsItems = containerItems.ToArray();
            actualResponse.GetContainerItemsStatus = new SimpleResponseStatusType { MoreDataAvailable = false };
            
            LogHelper.LogRequestAndResponse(requestParams, actualResponse.ToOneLiner());
            return new GetContainerItemsResponse1(actualResponse);
        }

        /// <summary>
        /// Checks only that the wrapped request is present, then logs and returns a new
        /// GetItemsResponse without setting any of its fields.
        /// </summary>
        public static GetItemsResponse1 GetItems(GetItemsRequest1 getItemsRequest)
        {
            var actualRequest = getItemsRequest?.GetItemsRequest;
            var requestParams = actualRequest.ToOneLiner();

            if (actualRequest == null)
            {
                throw LogHelper.LogAndGetException(FaultCodes.InvalidRequest, requestParams);
            }

            var actualResponse = new GetItemsResponse();
            
            LogHelper.LogRequestAndResponse(requestParams, "Empty response (endpoint yet to be developed). " + actualResponse.ToOneLiner());
            return new GetItemsResponse1(actualResponse);
        }

        /// <summary>
        /// Appends the "Alarms" subfolder: the device must exist, and its items are those points
        /// that the helper classifies as alarms.
        /// </summary>
        private static Exception AddAlarmsSubfolderContainer(
            string deviceCoordinates, 
            List<ContainerItemType> containerItems)
        {
            // The coordinates are checked against the stricter device pattern here because the
            // container regex alone does not guarantee a well-formed device address.
            if (!DeviceCoordinates.DeviceCoordinatesPattern.IsMatch(deviceCoordinates))
            {
                return FaultCodes.InvalidId.ToFaultException();
            }
            
            // Set from inside the Match callbacks; null after Match means the container was added.
            Exception error = null;
            GetDeviceInfo(deviceCoordinates)
                .Match(deviceHeaderDto =>
                    {
                        // A successful backend call with no header means the device is unknown,
                        // reported as OperationFailed rather than InvalidId.
                        if (deviceHeaderDto == null)
                        {
                            error = FaultCodes.OperationFailed.ToFaultException();
                            return;
                        }

                        var containerUnit = new ContainerItemType
                        {
                            Id = CoordinateSetModel.ToAlarmsSubfolderId(deviceCoordinates),
                            Name = "Alarms",
                            Description = $"Alarms of {deviceCoordinates}",
                            Type = Mapper.MapDeviceContainerItemType(),
                            Items = GetDeviceResources(deviceCoordinates, false, false, true),
                        };
                        containerItems.Add(containerUnit);
                    }
                    , failure => error = failure);
            return error;
        }

        /// <summary>
        /// Appends the device's own container, built by the mapper from the fetched header, with no
        /// backend query for points.
        /// </summary>
        private static Exception AddDeviceContainer(string deviceCoordinates, List<ContainerItemType> containerItems)
        {
            if (!DeviceCoordinates.DeviceCoordinatesPattern.IsMatch(deviceCoordinates))
            {
                return FaultCodes.InvalidId.ToFaultException();
            }

            Exception error = null;
            GetDeviceInfo(deviceCoordinates)
                .Match(deviceHeaderDto =>
                    {
                        if (deviceHeaderDto == null)
                        {
                            error = FaultCodes.OperationFailed.ToFaultException();
                            return;
                        }
                        var containerUnit = Mapper.MapDeviceContainerItem(deviceCoordinates, deviceHeaderDto);
                        containerItems.Add(containerUnit);
                    }
                    , failure => error = failure);
            return error;
        }

        /// <summary>
        /// Appends the "Parameters" subfolder, whose value items come from the backend's parameters
        /// endpoint instead of the points list.
        /// </summary>
        private static Exception AddParametersSubfolderContainer(
            string deviceCoordinates, 
            List<ContainerItemType> containerItems)
        {
            if (!DeviceCoordinates.DeviceCoordinatesPattern.IsMatch(deviceCoordinates))
            {
                return FaultCodes.InvalidId.ToFaultException();
            }
            
            Exception error = null;
            GetDeviceInfo(deviceCoordinates)
                .Match(deviceHeaderDto =>
                    {
                        if (deviceHeaderDto == null)
                        {
                            error = FaultCodes.OperationFailed.ToFaultException();
                            return;
                        }
                        var containerUnit = new ContainerItemType
                        {
                            Id = CoordinateSetModel.ToParametersSubfolderId(deviceCoordinates),
                            Name = "Parameters",
                            Description = $"Parameters of {deviceCoordinates}",
                            Type = Mapper.MapDeviceContainerItemType(),
                            Items = GetDeviceParameters(deviceCoordinates),
                        };
                        containerItems.Add(containerUnit);
                    }
                    , failure => error = failure);
            return error;
        }

        /// <summary>
        /// Adds a single server-type node whose children are simple containers, one per device
        /// header, in the order the backend returned them.
        /// </summary>
        private static void AddRootNodeContainer(
            LeanResponseSuccess<List<EwsDeviceHeaderDto>> backendResponse, 
            List<ContainerItemType> containerItems)
        {
            if (backendResponse == null)
            {
                return;
            }
            var rootNode = new ContainerItemType
            {
                Id = "", // for root node, Dalvato demands blank ID
                Name = "TelevisGo",
                Description = "Dalvato TelevisGo supervisor",
                Type = "server",
                Metadata = GetNoMetadata(),
            };

            // Each device becomes a lightweight entry, so browsing the root costs one backend call
            // regardless of the number of devices.
            var childNodes = new List<ContainerItemSimpleType>();
            foreach (var device in backendResponse.Result)
            {
                childNodes.Add(Mapper.MapDeviceContainerItemSimple(device));
            }

            rootNode.Items = new ItemType { ContainerItems = childNodes.ToArray() };
            containerItems.Add(rootNode);
        }

        /// <summary>
        /// Appends the "Trends" subfolder; only the history items of GetDeviceResources are filled
        /// in.
        /// </summary>
        private static Exception AddTrendsSubfolderContainer(
            string deviceCoordinates, 
            ICollection<ContainerItemType> containerItems)
        {
            if (!DeviceCoordinates.DeviceCoordinatesPattern.IsMatch(deviceCoordinates))
            {
                return FaultCodes.InvalidId.ToFaultException();
            }
            
            Exception error = null;
            GetDeviceInfo(deviceCoordinates)
                .Match(deviceHeaderDto =>
                    {
                        if (deviceHeaderDto == null)
                        {
                            error = FaultCodes.OperationFailed.ToFaultException();
                            return;
                        }

                        var containerUnit = new ContainerItemType
                        {
                            Id = CoordinateSetModel.ToTrendsSubfolderId(deviceCoordinates),
                            Name = "Trends",
                            Description = $"Trend logs of {deviceCoordinates}",
                            Type = Mapper.MapDeviceContainerItemType(),
                            Items = GetDeviceResources(deviceCoordinates, false, true, false),
                        };
                        containerItems.Add(containerUnit);
                    }
                    , failure => error = failure);
            return error;
        }
        
        /// <summary>
        /// Appends the "Variables" subfolder; only the value items are filled in, and these include
        /// every enabled point of the device.
        /// </summary>
        private static Exception AddValuesSubfolderContainer(
            string deviceCoordinates, 
            ICollection<ContainerItemType> containerItems)
        {
            if (!DeviceCoordinates.DeviceCoordinatesPattern.IsMatch(deviceCoordinates))
            {
                return FaultCodes.InvalidId.ToFaultException();
            }
            
            Exception error = null;
            GetDeviceInfo(deviceCoordinates)
                .Match(deviceHeaderDto =>
                    {
                        if (deviceHeaderDto == null)
                        {
                            error = FaultCodes.OperationFailed.ToFaultException();
                            return;
                        }

                        var containerUnit = new ContainerItemType
                        {
                            Id = CoordinateSetModel.ToValuesSubfolderId(deviceCoordinates),
                            Name = "Variables",
                            Description = $"Variables of {deviceCoordinates}",
                            Type = Mapper.MapDeviceContainerItemType(),
                            Items = GetDeviceResources(deviceCoordinates, true, false, false),
                        };
                        containerItems.Add(containerUnit);
                    }
                    , failure => error = failure);
            return error;
        }
        
        /// <summary>
        /// Wraps the single-device lookup as a Result: a success carries the header, which may be
        /// null, and a failure carries the backend exception.
        /// </summary>
        private static Result<EwsDeviceHeaderDto, Exception> GetDeviceInfo(string deviceId)
        {
            Result<EwsDeviceHeaderDto, Exception> result = default;
            // The device ID is escaped because it becomes a path segment of the backend URL.
            BackEndServices.BackEndGetRequest<LeanResponseSuccess<EwsDeviceHeaderDto>>(
                    "ews", 
                    $"equipment/{BusinessModelHelper.Escape(deviceId)}")
                .Match(
                    success => result = success.Result,
                    failure => result = failure);
            return result;
        }

        /// <summary>
        /// Queries parameters for one device; a response with no result yields an empty ItemType
        /// whose ValueItems stay unset.
        /// </summary>
        private static ItemType GetDeviceParameters(string deviceCoordinates)
        {
            var backendResponse = BackEndServices
                .BackEndGetRequest<LeanResponseSuccess<List<EwsDeviceContainerDto>>>(
                    "ews", 
                    "equipment/parameters", 
                    new { deviceIds = BusinessModelHelper.Escape(deviceCoordinates) }).GetOrThrow();
            
            var containerUnitItem = new ItemType();
            
            var valueItems = new List<ValueItemTypeBase>();
            
            if (backendResponse?.Result == null)
            {
                return containerUnitItem;
            }
            // Only one device ID is sent, so only the first container in the result is read.
            foreach (var modelPoint in System.Linq.Enumerable.First(backendResponse.Result).Parameters)
            {
                valueItems.Add(Mapper.MapValueItemTypeBase(deviceCoordinates, modelPoint));
            }
            containerUnitItem.ValueItems = valueItems.ToArray();
            return containerUnitItem;
        }

        /// <summary>
        /// Fetches enabled points for one device once and sorts them into three lists, and the
        /// flags decide which lists are copied onto the result. For example the Trends subfolder
        /// passes (false, true, false), so only HistoryItems is set, and the other arrays are left
        /// unassigned rather than empty.
        /// </summary>
        private static ItemType GetDeviceResources(string deviceCoordinates, bool addValues, bool addHistory, bool addAlarms)
        {
            var backendResponse = BackEndServices
                .BackEndGetRequest<LeanResponseSuccess<List<EwsDeviceContainerDto>>>(
                    "ews", 
                    "equipment/points", 
                    new { deviceIds = BusinessModelHelper.Escape(deviceCoordinates), flags = "enabled" }).GetOrThrow();
            
            var containerUnitItem = new ItemType();
            
            var valueItems = new List<ValueItemTypeBase>();
            var historyItems = new List<HistoryItemType>();
            var alarmItems = new List<AlarmItemType>();
            
            if (backendResponse?.Result == null)
            {
                return containerUnitItem;
            }
            var modelPoints = System.Linq.Enumerable.First(backendResponse.Result).Points;
            // Points are sorted by their Order value, so every output array follows that order.
            foreach (var modelPoint in System.Linq.Enumerable.OrderBy(modelPoints, p => p.Order))
            {
                // A point can land in more than one list: every point becomes a value item, and it
                // is also added as an alarm or history item when the helper classifies it as one.
                if (BusinessModelHelper.IsAlarm(modelPoint))
                {
                    alarmItems.Add(Mapper.MapAlarmItemType(deviceCoordinates, modelPoint));
                }

                if (BusinessModelHelper.IsHistory(modelPoint))
                {
                    historyItems.Add(Mapper.MapHistoryItemType(deviceCoordinates, modelPoint));
                }
                valueItems.Add(Mapper.MapValueItemTypeBase(deviceCoordinates, modelPoint));
            }
            if (addAlarms)
            {
                containerUnitItem.AlarmItems = alarmItems.ToArray();
            }
            if (addHistory)
            {
                containerUnitItem.HistoryItems = historyItems.ToArray();
            }
            if (addValues)
            {
                containerUnitItem.ValueItems = valueItems.ToArray();
            }
            return containerUnitItem;
        }
        
        /// <summary>
        /// An empty array is returned instead of null, so the root node always carries a metadata
        /// element with no entries.
        /// </summary>
        private static MetaModelType[] GetNoMetadata()
        {
            return Array.Empty<MetaModelType>();
        }

        private static MetaModelType[] GetTestMetadata()
        {
            return Array.Empty<MetaModelType>();
        }
    }
}
