using System;
using System.Collections.Generic;
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.Business.Lean;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Lean;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Persistence.Manager.Lean
{
    /// <summary>
    ///     Represents the Lean persistence manager.
    /// </summary>
    public interface ILeanPersistenceManager
    {
        /// <summary>
        ///     Clears the devices and resources.
        /// </summary>
        bool ClearDevicesAndResources();

        /// <summary>
        ///     Clears the log history.
        /// </summary>
        bool ClearLogHistory();

        /// <summary>
        ///     Deletes the devices.
        /// </summary>
        /// <param name="deviceCoordinates">The device coordinates.</param>
        /// <param name="asynchronous">if set to <c>true</c> [asynchronous].</param>
        bool DeleteDevices(IEnumerable<DeviceCoordinates> deviceCoordinates, bool asynchronous = false);

        /// <summary>
        ///     Deletes the templates.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        /// <param name="asynchronous">if set to <c>true</c> [asynchronous].</param>
        bool DeleteDalvatoTemplates(Predicate<LeanDeviceTemplate> criteria, bool asynchronous = false);

        /// <summary>
        ///     Deletes the networks.
        /// </summary>
        /// <param name="coordinates">The coordinates.</param>
        /// <param name="asynchronous">if set to <c>true</c> [asynchronous].</param>
        bool DeleteNetworks(IEnumerable<InterfaceCoordinates> coordinates, bool asynchronous = false);

        /// <summary>
        ///     Deletes the resources.
        /// </summary>
        /// <param name="resourceCoordinates">The resource coordinates.</param>
        /// <param name="asynchronous">if set to <c>true</c> [asynchronous].</param>
        bool DeleteResources(IEnumerable<ResourceCoordinates> resourceCoordinates, bool asynchronous = false);

        /// <summary>
        ///     Gets the custom templates.
        /// </summary>
        IEnumerable<LeanDeviceTemplate> GetCustomTemplates();

        /// <summary>
        ///     Gets the device runtime information.
        /// </summary>
        IEnumerable<LeanDeviceRuntimeInfo> GetDeviceRuntimeInfo();

        /// <summary>
        ///     Gets the Dalvato templates.
        /// </summary>
        IEnumerable<LeanDeviceTemplate> GetDalvatoTemplates();

        /// <summary>
        ///     Gets the equipment.
        /// </summary>
        /// <param name="retrievalOption">The retrieval option.</param>
        /// <param name="interval">The interval.</param>
        LeanEquipment GetEquipment(EquipmentRetrievalOption retrievalOption, TimeInterval? interval = null);

        /// <summary>
        ///     Gets the historical data of a resource.
        /// </summary>
        /// <param name="resource">The resource.</param>
        /// <param name="timeInterval">The time interval to obtain.</param>
        /// <param name="quick">if set to <c>true</c> [quick].</param>
        IEnumerable<HistoricalResourceValueTimed> GetHistoricalData(IGeneralResource resource, TimeInterval timeInterval,
            bool quick = false);

        /// <summary>
        ///     Gets the historical lean resource values across many resources.
        /// </summary>
        /// <param name="request">The historical lean request.</param>
        IEnumerable<IHistoricalCoalescence> GetLeanData(IHistoricalDataRequest request);

        /// <summary>
        ///     Gets the resource.
        /// </summary>
        /// <param name="coordinates">The coordinates.</param>
        LeanHierarchyResource GetResource(ResourceCoordinates coordinates);

        /// <summary>
        ///     Gets the resource points.
        /// </summary>
        IEnumerable<LeanResourcePoint> GetResourcePoints();

        /// <summary>
        ///     Logs a set of acquired values.
        /// </summary>
        /// <param name="timestamp">The timestamp to use when logging the values.</param>
        /// <param name="values">The acquired values.</param>
        /// <param name="shortLived">if set to <c>true</c> [short lived].</param>
        /// <param name="isVariation">if set to <c>true</c> [is variation].</param>
        /// <param name="asynchronous">if set to <c>true</c> [asynchronous].</param>
        bool LogValues(DateTime timestamp, IReadOnlyCollection<AcquiredValue> values, bool shortLived, bool isVariation,
            bool asynchronous);

        /// <summary>
        ///     Resets this instance.
        /// </summary>
        ILeanPersistenceManager Reset();

        /// <summary>
        ///     Saves the specified device.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="asynchronous">if set to <c>true</c> [asynchronous].</param>
        bool SaveDevice(LeanDevice device, bool asynchronous = false);

        /// <summary>
        ///     Saves the device runtime information.
        /// </summary>
        /// <param name="info">The information.</param>
        bool SaveDeviceRuntimeInfo(IEnumerable<LeanDeviceRuntimeInfo> info);

        /// <summary>
        ///     Saves the specified equipment.
        /// </summary>
        /// <param name="equipment">The equipment.</param>
        /// <param name="asynchronous">if set to <c>true</c> [asynchronous].</param>
        bool SaveEquipment(LeanEquipment equipment, bool asynchronous = false);

        /// <summary>
        ///     Saves the specified network.
        /// </summary>
        /// <param name="network">The network.</param>
        /// <param name="asynchronous">if set to <c>true</c> [asynchronous].</param>
        bool SaveNetwork(LeanNetworkDefinition network, bool asynchronous = false);

        /// <summary>
        ///     Saves the resources.
        /// </summary>
        /// <param name="deviceCoordinates">The device coordinates.</param>
        /// <param name="resources">The resources.</param>
        /// <param name="asynchronous">if set to <c>true</c> [asynchronous].</param>
        bool SaveResources(DeviceCoordinates deviceCoordinates, List<LeanResourceDescriptor> resources,
            bool asynchronous = false);

        /// <summary>
        ///     Starts this instance.
        /// </summary>
        /// <param name="folderPath">The folder path.</param>
        ILeanPersistenceManager Startup(string folderPath = null);

        /// <summary>
        ///     Starts a new instance.
        /// </summary>
        /// <param name="folderPath">The folder path.</param>
        ILeanPersistenceManager StartupNew(string folderPath = null);
    }
}
