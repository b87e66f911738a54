/*
 * Defines the lean persistence contract that FileSystemBasedLeanPersistenceManager implements. It
 * covers saving and reading equipment, devices, networks and resources, logging acquired values,
 * and reading historical and lean data. It also manages the Dalvato and custom device template
 * libraries. Startup, StartupNew and Reset return the manager itself, so calls can be chained, as
 * the file-based implementation does by running Reset after Startup.
 */
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Lean;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Business.Lean;
using System;
using System.Collections.Generic;

namespace Dalvato.Go.Persistence.Manager.Lean
{
    public interface ILeanPersistenceManager
    {
        bool ClearDevicesAndResources();

        bool ClearLogHistory();

        /// <summary>
        /// The delete and save members here and below take an asynchronous flag that defaults to
        /// false and report the outcome as a bool.
        /// </summary>
        bool DeleteDevices(IEnumerable<DeviceCoordinates> deviceCoordinates, bool asynchronous = false);

        bool DeleteDalvatoTemplates(Predicate<LeanDeviceTemplate> criteria, bool asynchronous = false);

        bool DeleteNetworks(IEnumerable<InterfaceCoordinates> coordinates, bool asynchronous = false);

        bool DeleteResources(IEnumerable<ResourceCoordinates> resourceCoordinates, bool asynchronous = false);

        IEnumerable<LeanDeviceTemplate> GetCustomTemplates();

        IEnumerable<LeanDeviceRuntimeInfo> GetDeviceRuntimeInfo();

        IEnumerable<LeanDeviceTemplate> GetDalvatoTemplates();

        /// <summary>
        /// interval is nullable and optional, and retrievalOption chooses among All, Current and
        /// DataOnInterval.
        /// </summary>
        LeanEquipment GetEquipment(EquipmentRetrievalOption retrievalOption, TimeInterval? interval = null);

        IEnumerable<HistoricalResourceValueTimed> GetHistoricalData(IGeneralResource resource, TimeInterval timeInterval, bool quick = false);

        IEnumerable<IHistoricalCoalescence> GetLeanData(IHistoricalDataRequest request);

        LeanHierarchyResource GetResource(ResourceCoordinates coordinates);

        IEnumerable<LeanResourcePoint> GetResourcePoints();

        /// <summary>
        /// Unlike the other writers, every flag here, asynchronous included, has to be passed
        /// explicitly.
        /// </summary>
        bool LogValues(DateTime timestamp, IReadOnlyCollection<AcquiredValue> values, bool shortLived, bool isVariation, bool asynchronous);

        ILeanPersistenceManager Reset();

        bool SaveDevice(LeanDevice device, bool asynchronous = false);

        bool SaveDeviceRuntimeInfo(IEnumerable<LeanDeviceRuntimeInfo> info);

        bool SaveEquipment(LeanEquipment equipment, bool asynchronous = false);

        bool SaveNetwork(LeanNetworkDefinition network, bool asynchronous = false);

        bool SaveResources(DeviceCoordinates deviceCoordinates, List<LeanResourceDescriptor> resources, bool asynchronous = false);

        ILeanPersistenceManager Startup(string folderPath = null);

        ILeanPersistenceManager StartupNew(string folderPath = null);
    }
}
