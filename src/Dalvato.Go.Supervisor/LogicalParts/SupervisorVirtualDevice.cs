/*
 * Builds the supervisor's own virtual device at the system device coordinates and keeps it in
 * step, creating the system interface alongside it. Its resources come from two sources: a lazily
 * created table of fixed system inputs and alarms, and one network-performance input for each
 * non-system network. Both are turned into LeanResourceDescriptor objects whose Computed
 * expression the logical producer provider resolves later. Setup creates what is missing and
 * reconciles the whole template. AlignNetworkPerformanceResources reconciles only the network
 * part. Both add missing resources, refresh order indexes and remove leftovers, marking the device
 * as edited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Business.Data.Living;
using Dalvato.Go.Business.Lean;
using Dalvato.Go.Business.Network;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;

namespace Dalvato.Go.Supervisor.LogicalParts
{
    /// <summary>
    /// Static definition of one fixed system-device resource, which GetDescriptors turns into a
    /// LeanResourceDescriptor.
    /// </summary>
    internal struct LogicalResourceDescriptor
    {
        /// <summary>
        /// Whole minutes: GetDescriptors applies TimeSpan.FromMinutes, so 10 becomes a ten-minute
        /// delay.
        /// </summary>
        public int AlarmDelay { get; set; }

        public DataValueStructure HistoricalMetadata { get; set; }

        /// <summary>
        /// When true the resource is created with Acquired and Pinned both false.
        /// </summary>
        public bool InitializeAsOffline { get; set; }

        public string MeasurementUnitCode { get; set; }

        /// <summary>
        /// Copied to OrderIndex. The table uses 0 and 1 for inputs and 100 to 106 for alarms, while
        /// network-performance inputs use 10 plus the interface value.
        /// </summary>
        public decimal Order { get; set; }

        public LogicalValueProducer Producer { get; set; }

        public ResourceType ResourceType { get; set; }

        public TranslationEntry Translation { get; set; }

        public bool UsesSystemMinimumAlarmDelay { get; set; }

        public DataValueType ValueType { get; set; }
    }

    internal static class SupervisorVirtualDevice
    {
        /// <summary>
        /// Cache for the fixed table, filled on first access of Descriptors.
        /// </summary>
        private static Dictionary<ResourceCoordinates, LogicalResourceDescriptor>? descriptors = null;

        /// <summary>
        /// Returns without change when the system device or its template is missing. Unlike Setup,
        /// it only removes INP49999 resources that no current network produced, so the fixed
        /// resources are left alone.
        /// </summary>
        public static void AlignNetworkPerformanceResources(LeanEquipment equipment)
        {
            var systemDevice = equipment[DeviceCoordinates.SystemDeviceCoordinates];
            if (systemDevice?.Template is null)
                return;

            var owned = new HashSet<ResourceId>();
            // Resources are processed in TheoreticalResourceType order. A new id is added. An
            // existing one only gets its order index refreshed and keeps its other settings. The
            // device is marked edited for every resource, changed or not.
            foreach (var resource in GetNetworkPerformanceResourceDescriptors(equipment.GetNetworks()).OrderBy(r => r.TheoreticalResourceType))
            {
                owned.Add(resource.Id);
                var existingResource = systemDevice.Template[resource.Id];
                if (existingResource is null)
                    systemDevice.Template.AddResource(resource);
                else
                    existingResource.OrderIndex = resource.OrderIndex;
                systemDevice.EditingState.Stain();
            }

            // Starts from all INP49999 resources and drops every id just produced, so only stale
            // ones remain to be removed.
            var inputToRemove = systemDevice.Template.GetResources().Where(r => r.Id.TypeCode == "INP49999").Select(r => r.Id).ToHashSet();
            inputToRemove.ExceptWith(owned);
            foreach (var id in inputToRemove)
            {
                systemDevice.Template.RemoveResource(id);
                systemDevice.EditingState.Stain();
            }
        }

        /// <summary>
        /// With regenerateVirtualDevice true the device is removed first and rebuilt from the
        /// current definitions, so any changes made to its template are lost.
        /// </summary>
        public static void Setup(LeanEquipment equipment, bool regenerateVirtualDevice)
        {
            if (regenerateVirtualDevice)
            {
                equipment.RemoveDevice(DeviceCoordinates.SystemDeviceCoordinates);
            }

            // The system interface is created if absent, before the system device is looked up.
            var systemInterface = equipment[InterfaceCoordinates.SystemInterfaceCoordinates];
            if (systemInterface is null)
            {
                systemInterface = new LeanNetworkDefinition(InterfaceCoordinates.SystemInterfaceCoordinates, null);
                equipment.AddNetwork(systemInterface);
            }

            var systemDevice = equipment[DeviceCoordinates.SystemDeviceCoordinates];
            if (systemDevice is null)
            {
                // A new device starts from the supervisor template and is marked virtual. The loop
                // below still reconciles its resources.
                systemDevice = new LeanDevice() { IsVirtual = true, Coordinates = DeviceCoordinates.SystemDeviceCoordinates, Template = LeanDeviceTemplate.GetSupervisorDeviceTemplate(), OriginalTemplateId = LeanDeviceTemplate.SupervisorDeviceGuid };
                equipment.AddDevice(systemDevice);
                systemDevice.EditingState.Stain();
            }

            var owned = new HashSet<ResourceId>();
            // The fixed and network-performance resources are merged. They are then added or
            // reordered in TheoreticalResourceType order, as in AlignNetworkPerformanceResources.
            foreach (var resource in GetDescriptors().Union(GetNetworkPerformanceResourceDescriptors(equipment.GetNetworks())).OrderBy(r => r.TheoreticalResourceType))
            {
                owned.Add(resource.Id);
                var existingResource = systemDevice.Template[resource.Id];
                if (existingResource is null)
                    systemDevice.Template.AddResource(resource);
                else
                    existingResource.OrderIndex = resource.OrderIndex;
                systemDevice.EditingState.Stain();
            }

            // Every template resource not produced above is removed, whatever its type, so the
            // device ends with exactly the generated set. A network that is gone, or whose name
            // now gives a different id, loses its old resource here.
            var names = systemDevice.Template.GetResources().Select(r => r.Id).ToHashSet();
            names.ExceptWith(owned);
            foreach (var toRemove in names)
            {
                systemDevice.Template.RemoveResource(toRemove);
                systemDevice.EditingState.Stain();
            }
        }

        /// <summary>
        /// Builds the table on first access and returns that same instance afterwards.
        /// </summary>
        internal static Dictionary<ResourceCoordinates, LogicalResourceDescriptor> Descriptors => descriptors ?? (descriptors = CreateDescriptors());

        /// <summary>
        /// Each key is the system device coordinates plus a resource id. Each Order value is
        /// distinct, ordering disk free space and modem signal before the alarms.
        /// </summary>
        private static Dictionary<ResourceCoordinates, LogicalResourceDescriptor> CreateDescriptors()
        {
            return new Dictionary<ResourceCoordinates, LogicalResourceDescriptor>() {
                { DeviceCoordinates.SystemDeviceCoordinates + new ResourceId("INP99999"), new LogicalResourceDescriptor() { ResourceType = ResourceType.AnalogInput, ValueType = DataValueType.Int, HistoricalMetadata = new DataValueStructure(2, -2, false), MeasurementUnitCode = "VMU00086", Translation = DictionaryConstants.DiskFreeSpace, Order = 0, Producer = LogicalProducersLibrary.DiskFreeSpaceGigaBytes} },
                { DeviceCoordinates.SystemDeviceCoordinates + new ResourceId("INP99998"), new LogicalResourceDescriptor() { ResourceType = ResourceType.AnalogInput, ValueType = DataValueType.Int, HistoricalMetadata = new DataValueStructure(1, 0, false), MeasurementUnitCode = "VMU00026", Translation = DictionaryConstants.MODEM_SIGNAL_STRENGTH, Order = 1, Producer = LogicalProducersLibrary.ModemSignalStrength, InitializeAsOffline = true} },
                { DeviceCoordinates.SystemDeviceCoordinates + new ResourceId("ALM99999"), new LogicalResourceDescriptor() { ResourceType = ResourceType.Alarm, ValueType = DataValueType.Boolean, HistoricalMetadata = new DataValueStructure(1, null, null), MeasurementUnitCode = "VMU00021", AlarmDelay = 1, UsesSystemMinimumAlarmDelay = true, Order = 100, Translation = DictionaryConstants.DATA_ACQUISITION_STOPPED_EXTERNAL_STATE, Producer = LogicalProducersLibrary.AcquisitionStopped } },
                { DeviceCoordinates.SystemDeviceCoordinates + new ResourceId("ALM99995"), new LogicalResourceDescriptor() { ResourceType = ResourceType.Alarm, ValueType = DataValueType.Boolean, HistoricalMetadata = new DataValueStructure(1, null, null), MeasurementUnitCode = "VMU00021", AlarmDelay = 1, UsesSystemMinimumAlarmDelay = true, Order = 101, Translation = DictionaryConstants.DATABASE_ERROR, Producer = LogicalProducersLibrary.DatabaseError } },
                { DeviceCoordinates.SystemDeviceCoordinates + new ResourceId("ALM99994"), new LogicalResourceDescriptor() { ResourceType = ResourceType.Alarm, ValueType = DataValueType.Boolean, HistoricalMetadata = new DataValueStructure(1, null, null), MeasurementUnitCode = "VMU00021", AlarmDelay = 1, UsesSystemMinimumAlarmDelay = true, Translation = DictionaryConstants.FIELDBUS_OVERLOADED, Order = 102, Producer = LogicalProducersLibrary.FieldbusOverloaded } },
                { DeviceCoordinates.SystemDeviceCoordinates + new ResourceId("ALM99993"), new LogicalResourceDescriptor() { ResourceType = ResourceType.Alarm, ValueType = DataValueType.Boolean, HistoricalMetadata = new DataValueStructure(1, null, null), MeasurementUnitCode = "VMU00021", AlarmDelay = 1, UsesSystemMinimumAlarmDelay = true, Translation = DictionaryConstants.DiskOutOfSpace, Order = 103, Producer = LogicalProducersLibrary.DiskOutOfSpace } },
                { DeviceCoordinates.SystemDeviceCoordinates + new ResourceId("ALM99997"), new LogicalResourceDescriptor() { ResourceType = ResourceType.Alarm, ValueType = DataValueType.Boolean, HistoricalMetadata = new DataValueStructure(1, null, null), MeasurementUnitCode = "VMU00021", AlarmDelay = 1, UsesSystemMinimumAlarmDelay = true, Translation = DictionaryConstants.PERFORM_A_NETWORK_DETECTION, Order = 104, Producer = LogicalProducersLibrary.NetworkDetectionNeeded } },
                { DeviceCoordinates.SystemDeviceCoordinates + new ResourceId("ALM99998"), new LogicalResourceDescriptor() { ResourceType = ResourceType.Alarm, ValueType = DataValueType.Boolean, HistoricalMetadata = new DataValueStructure(1, null, null), MeasurementUnitCode = "VMU00021", AlarmDelay = 10, UsesSystemMinimumAlarmDelay = true, Translation = DictionaryConstants.MODEM_SIGNAL_STRENGTH_LOW, Order = 105, Producer = LogicalProducersLibrary.ModemSignalLow, InitializeAsOffline = true } },
                { DeviceCoordinates.SystemDeviceCoordinates + ResourceId.EwsIncorrectIdRequested, new LogicalResourceDescriptor() { ResourceType = ResourceType.Alarm, ValueType = DataValueType.Boolean, HistoricalMetadata = new DataValueStructure(1, null, null), MeasurementUnitCode = "VMU00021", AlarmDelay = 0, UsesSystemMinimumAlarmDelay = false, Translation = DictionaryConstants.EwsImpNetworkNotAligned, Order = 106, Producer = LogicalProducersLibrary.EwsIncorrectIdRequested, InitializeAsOffline = true} },
            };
        }

        private static IEnumerable<LeanResourceDescriptor> GetDescriptors()
        {
            foreach (var kvPair in Descriptors)
            {
                var key = kvPair.Key;
                var descriptor = kvPair.Value;
                // Each fixed resource gets the byId computation with no arguments, so the producer
                // provider picks its producer from the resource id. All are logged both
                // historically and quickly.
                var resource = new LeanResourceDescriptor()
                {
                    Id = key.ResourceId,
                    Acquired = !descriptor.InitializeAsOffline,
                    AlarmDelay = TimeSpan.FromMinutes(descriptor.AlarmDelay),
                    Computed = new VirtualResourceComputation("byId", new string[0]),
                    OrderIndex = descriptor.Order,
                    UnitCodes = descriptor.MeasurementUnitCode.Singleton(),
                    LoggedHistorical = true,
                    LoggedQuick = true
                };
                resource.Pinned = resource.Acquired; // Default value is always the same as Acquired
                // Adding automatic tags
                resource.AddSystemTags(LeanTranspositions.GetResourceTypesTags(descriptor.ResourceType).ToList());
                // Select the first (and in these predefined definitions only) measurement unit to save
                resource.UnitCodeSelected = resource.UnitCodes[0];
                yield return resource;
            }
        }

        private static IEnumerable<LeanResourceDescriptor> GetNetworkPerformanceResourceDescriptors(IEnumerable<LeanNetworkDefinition> networks)
        {
            foreach (var network in networks)
            {
                if (network is null)
                    continue;

                if (network.Coordinates == InterfaceCoordinates.SystemInterfaceCoordinates)
                    continue;// System network should not go to system device

                var interfaceCoordinates = network.Coordinates;
                // The argument is the interface coordinates as text, which the provider parses
                // back with uint.TryParse. OrderIndex is 10 plus the interface value, so interface
                // 3 gives 13.
                var resource = new LeanResourceDescriptor()
                {
                    Id = ResourceId.NetworkPerformance(network.Name),
                    Acquired = true,
                    Computed = new VirtualResourceComputation("network performance", new string[] { interfaceCoordinates.ToString() }),
                    OrderIndex = 10 + (int)interfaceCoordinates,
                    UnitCodes = "VMU00017".Singleton()
                };
                // Select the first (and in these predefined definitions only) measurement unit to save
                resource.UnitCodeSelected = resource.UnitCodes[0];
                // Only analog and input tags are added here, not the resource-type tags given to
                // the fixed resources.
                resource.AddSystemTag("analog");
                resource.AddSystemTag("input");

                yield return resource;
            }
        }
    }
}
