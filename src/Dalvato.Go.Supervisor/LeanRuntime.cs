/*
 * Keeps the runtime side of the lean supervisor. It holds the equipment model of networks and
 * devices, mirrors it into two acquisition modules (Field, typed INewDataAcquisition, and
 * FieldOld, typed IDataAcquisitionModule), and turns acquired and computed values into a hierarchy
 * whose resources carry value objects and alarms. Three periodic tasks drive the work: frequent
 * operations every two seconds, interface alignment every thirty, and resource re-registration
 * every thirty. Hierarchies are built by two jockeys from a deep clone of the equipment, and each
 * build clears and refills the shared value cache. The volatile _isUpdatingHierarchy flag is
 * shared between building and value computation, so values are not forced while a build runs.
 */
using Dalvato.Go.Alarms;
using Dalvato.Go.Business.Data.Living;
using Dalvato.Go.Business.Helpers;
using Dalvato.Go.Business.Lean;
using Dalvato.Go.Business.Lean.AutoDiscovery;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Lean;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Common.NewInterfaces;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.Scheduler;
using Dalvato.Go.Supervisor.LogicalParts;
using Dalvato.Go.Trace;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Dalvato.Go.Supervisor
{
    /// <summary>
    /// Also serves as the IHierarchyGuardian. It owns the equipment, the runtime registers, the
    /// value producers and the two hierarchy builders, and it subscribes to the loop and
    /// identification events of every acquisition interface it creates.
    /// </summary>
    public sealed class LeanRuntime : IHierarchyGuardian
    {
        /// <summary>
        /// Guards _equipment and the compound work done on it in ExtendEquipmentWithVirtualDevices,
        /// IntroduceDefaultNetworkIfNoneExists and GetRecognizedDevices. Other members only hold it
        /// for the single Equipment read.
        /// </summary>
        private readonly object _equipmentSync = new object();
        /// <summary>
        /// Value objects keyed by resource coordinates. ComputeValue fills it on demand, and
        /// ReAttachResourceValues clears it whole after each current-hierarchy build, so every
        /// value binds to the resources of the new hierarchy.
        /// </summary>
        private readonly ConcurrentDictionary<ResourceCoordinates, AbstractResourceValue> _valueCache = new ConcurrentDictionary<ResourceCoordinates, AbstractResourceValue>();

        private LeanEquipment _equipment;
        private ValueRuntimeRegister _lastAcquiredValues;
        private NetworkAndDevicesRuntimeRegister _lastNetworkAndDeviceValues;
        private LogicalValueProducerRegister _producers;

        /// <summary>
        /// Stores the collaborators and creates both hierarchy jockeys, so Hierarchy and
        /// HierarchyWithIdle are set from construction on.
        /// </summary>
        public LeanRuntime(INewDataAcquisition newDam, IDataAcquisitionModule oldDam, IBlackboard blackboard, IAlarmComputer alarmComputer, IAcquiredValueQueue acquiredValueVariations)
        {
            Field = newDam;
            FieldOld = oldDam;
            Blackboard = blackboard;
            AlarmComputer = alarmComputer;
            AcquiredValueVariations = acquiredValueVariations;

            InitializeHierarchyJockeys();
        }

        /// <summary>
        /// Raised by DeviceIdentificationPolled. The coordinates are built from the sending
        /// interface id and the polled device id, and the mask and poly are passed on as nullable
        /// ints.
        /// </summary>
        public Action<(DeviceCoordinates DeviceCoordinates, int? RecognitionMask, int? RecognitionPoly)> AfterDeviceIdentificationPoll { get; set; }

        /// <summary>
        /// Raised by NetworkLoopCompleted with the sending interface's coordinates and the counter
        /// carried in the event arguments.
        /// </summary>
        public Action<(InterfaceCoordinates Coordinates, int Counter)> AfterNetworkLoopComplete { get; set; }

        /// <summary>
        /// Invoked at the end of every RegisterResources call that gets past its null checks,
        /// whether or not the acquisition module accepted the profile.
        /// </summary>
        public Action AfterResourceRegistration { get; set; }

        /// <summary>
        /// The getter creates an empty LeanEquipment on first read and again after null is
        /// assigned, so readers always get an instance. Both getter and setter take _equipmentSync.
        /// </summary>
        public LeanEquipment Equipment
        {
            get
            {
                lock (_equipmentSync)
                {
                    return _equipment ??= new LeanEquipment();
                }
            }
            set
            {
                lock (_equipmentSync)
                {
                    _equipment = value;
                }
            }
        }

        /// <summary>
        /// Lazily created without locking; holds the last AcquiredValue per resource coordinates,
        /// written by CheckAcquiredValues.
        /// </summary>
        public ValueRuntimeRegister LastAcquiredValues => _lastAcquiredValues ??= new ValueRuntimeRegister();

        public NetworkAndDevicesRuntimeRegister Register => _lastNetworkAndDeviceValues ??= new NetworkAndDevicesRuntimeRegister();

        /// <summary>
        /// Follows the generic setting written by StartAutoAcquisitions and StopAutoAcquisitions;
        /// InitializeAlarm uses it to pick the initial external alarm state.
        /// </summary>
        public DataAcquisitionStatus LeanDataAcquisitionStatus => GenericSettings.AcquisitionsRunning ? DataAcquisitionStatus.Running : DataAcquisitionStatus.NotRunning;

        /// <summary>
        /// Asked for a producer the first time GetCurrentValue meets a virtual resource without
        /// one; when it is null, virtual resources evaluate as uninitialized.
        /// </summary>
        public ILogicalProducerProvider ProducerProvider { get; set; }

        /// <summary>
        /// Producers keyed by resource coordinates. Entries for a device are dropped when the
        /// device is replaced or removed.
        /// </summary>
        public LogicalValueProducerRegister Producers => _producers ??= new LogicalValueProducerRegister();

        /// <summary>
        /// Replaces a network in four steps: drop it from the equipment, destroy its acquisition
        /// interface and detach handlers, add the new definition, realign the supervisor's
        /// performance resources. Then it creates, subscribes and starts a fresh interface and
        /// recomputes driver users. The interface id is the coordinate id cast to uint, so
        /// coordinates 1 map to interface 1.
        /// </summary>
        public void AddOrReplaceNetwork(LeanNetworkDefinition network)
        {
            uint interfaceId = (uint)network.Coordinates.Id;

            // Removing first makes this a replace when the coordinates already exist. Destroying
            // the old interface before CreateInterface frees the id and unhooks its events.
            Equipment.RemoveNetwork(network.Coordinates);
            DamInterfaceDestroyAndDetach(interfaceId);
            Equipment.AddNetwork(network);
            SupervisorVirtualDevice.AlignNetworkPerformanceResources(Equipment);

            // CreateInterface can return null. The network then stays in the equipment without an
            // interface, and for a physical network the periodic alignment tries to create it
            // again.
            IDaNetworkInterface damInterface = FieldOld.CreateInterface(interfaceId, network.Name, network.Settings, network.Policy);
            if (damInterface != null)
            {
                damInterface.AcquisitionLoopCompleted += NetworkLoopCompleted;
                damInterface.DeviceIdentificationPolled += DeviceIdentificationPolled;
            }

            if (damInterface != null)
            {
                damInterface.Start();
            }

            ComputeDriverUsers();
        }

        /// <summary>
        /// Returns false only when the coordinates are not in the equipment. Otherwise it aligns
        /// that single interface against a fresh interface lookup.
        /// </summary>
        public bool AlignIfNeeded(InterfaceCoordinates interfaceCoordinates, bool startAcquisitions)
        {
            LeanNetworkDefinition network = Equipment[interfaceCoordinates];

            if (network == null)
            {
                return false;
            }

            AlignDamNetworkInterface(network, startAcquisitions);

            return true;
        }

        /// <summary>
        /// No-op when no old-style acquisition module was supplied.
        /// </summary>
        public void ComputeDriverUsers()
        {
            FieldOld?.ComputeDriverUsers();
        }

        /// <summary>
        /// Gets or creates the value object for a hierarchy resource and assigns it to
        /// CurrentValue, which may be null. Virtual resources need a registered producer; without
        /// one no value is created. Physical resources get a value backed by the blackboard. During
        /// a hierarchy build the value is cached but not forced. ReAttachResourceValues and the
        /// periodic passes force it later.
        /// </summary>
        public void ComputeValue(LeanHierarchyResource resource)
        {
            if (resource == null)
            {
                return;
            }

            ResourceCoordinates resourceCoordinates = resource.Coordinates;

            // A cached null counts as missing, so creation is retried.
            if (!_valueCache.TryGetValue(resourceCoordinates, out AbstractResourceValue value) || value == null)
            {
                if (resource.IsVirtual)
                {
                    AbstractValueProducer producer = Producers[resourceCoordinates];

                    if (producer != null)
                    {
                        value = AbstractResourceValue.CreateLogical(resource, producer, AlarmComputer);
                    }
                }
                else
                {
                    value = AbstractResourceValue.CreateDataAcquisition(resource, Blackboard, null, AlarmComputer);
                }

                if (value != null)
                {
                    // TryAdd keeps any entry already present; the locally created value is still
                    // assigned to this resource below.
                    _ = _valueCache.TryAdd(resourceCoordinates, value);
                }
            }

            // While a build is running, nothing is recomputed. Otherwise the value is recomputed
            // and the Asterisk flag of the last acquired value is copied into its Defrost
            // metadata.
            if (value != null && !_isUpdatingHierarchy)
            {
                value.ForceComputation(false, "LeanSupervisor.ComputeValue");

                AcquiredValue acquiredValue = LastAcquiredValues[resourceCoordinates];
                if (acquiredValue != null)
                {
                    // SetAsterisksToHaccpResources sets Asterisk and calls ComputeValue right
                    // after, so the flag reaches the metadata in the same cycle.
                    value.Metadata.Defrost = acquiredValue.Asterisk;
                }
            }

            resource.CurrentValue = value;
        }

        /// <summary>
        /// Matches devices whose model MaskId equals the mask; a null mask matches models with no
        /// MaskId. The flag makes the next CheckAndRegisterResources run call RegisterResources for
        /// them.
        /// </summary>
        public void DetachDevices(uint? mask)
        {
            // ToList takes a snapshot before devices are removed from the acquisition module.
            foreach (LeanDevice device in Equipment.GetDevices().Where(d => d.Template.Model.MaskId == mask).ToList())
            {
                device.Mutation.AcquisitionProfileChanged = true;

                Field.RemoveDevice(device.Coordinates);
            }
        }

        /// <summary>
        /// Runs under the equipment lock. The supervisor virtual device is set up (regenerated on
        /// request), then the test virtual device is cleaned and set up again at DeviceId(0, 0).
        /// </summary>
        public void ExtendEquipmentWithVirtualDevices(bool regenerateVirtualDevice)
        {
            lock (_equipmentSync)
            {
                InitializationMonitor.Instance.Append(I18N.Init.ExtendEquipmentWithVirtualDevices);
                SupervisorVirtualDevice.Setup(Equipment, regenerateVirtualDevice);
                TestVirtualDevice.Clean(Equipment);
                TestVirtualDevice.Setup(Equipment, new DeviceId(0, 0));
            }
        }

        /// <summary>
        /// Finds the interface by its uint id, then the first registered device with the same
        /// device id. Returns null when the module, the interface or the device is missing.
        /// </summary>
        public IDaDevice GetDamDevice(DeviceCoordinates coordinates)
        {
            if (FieldOld == null)
            {
                return null;
            }

            if (!FieldOld.GetNetworkInterfaces().TryGetValue((uint)coordinates.InterfaceCoordinates.Id, out IDaNetworkInterface netInterface))
            {
                return null;
            }

            return netInterface.RegisteredDevices.FirstOrDefault(d => d.Id == coordinates.DeviceId);
        }

        /// <summary>
        /// Looks the interface up by the network's coordinate id; returns null for a null module, a
        /// null network or an unknown id.
        /// </summary>
        public IDaNetworkInterface GetDamNetworkInterface(LeanNetworkDefinition network)
        {
            if (FieldOld == null)
            {
                return null;
            }

            if (network == null)
            {
                return null;
            }

            if (!FieldOld.GetNetworkInterfaces().TryGetValue((uint)network.Coordinates.Id, out IDaNetworkInterface damInterface))
            {
                return null;
            }

            return damInterface;
        }

        /// <summary>
        /// Same lookup by coordinates. It is passed as a delegate to each LeanHierarchyNetwork
        /// built in CreateHierarchy.
        /// </summary>
        public IDaNetworkInterface GetDamNetworkInterface(InterfaceCoordinates coordinates)
        {
            if (FieldOld == null)
            {
                return null;
            }

            if (coordinates == null)
            {
                return null;
            }

            if (!FieldOld.GetNetworkInterfaces().TryGetValue((uint)coordinates.Id, out IDaNetworkInterface damInterface))
            {
                return null;
            }

            return damInterface;
        }

        /// <summary>
        /// Deduplicates interface coordinates first, so each interface is looked up once; unknown
        /// ones are dropped. The sequence is lazy and is evaluated on enumeration.
        /// </summary>
        public IEnumerable<IDaNetworkInterface> GetDamNetworkInterfaces(IEnumerable<DeviceCoordinates> deviceCoordinates)
        {
            return deviceCoordinates.Select(d => d.InterfaceCoordinates).Distinct().Select(GetDamNetworkInterface).Where(i => i != null);
        }

        /// <summary>
        /// Maps debuting runtime entries to equipment devices. An entry whose device is no longer
        /// in the equipment yields null, which AddDebutantes filters out.
        /// </summary>
        public IEnumerable<LeanDevice> GetDebutantes()
        {
            return Register.GetDevicesRuntimeInfo().Where(deviceInfo => deviceInfo.IsDebuting)
                                                   .Select(deviceInfo => Equipment[deviceInfo.Coordinates]);
        }

        public IGeneralHierarchy GetHierarchy()
        {
            return Hierarchy.Current;
        }

        public List<LeanDevice> GetRecognizedDevices()
        {
            lock (_equipmentSync)
            {
                // A device counts as recognized only when its runtime entry exists and reports
                // IsKnown; devices without an entry are left out.
                List<LeanDevice> devices = Equipment.GetDevices().Where(device => Register[device.Coordinates]?.IsKnown == true).ToList();

                return devices;
            }
        }

        public Dictionary<ResourceCoordinates, AcquiredValue> GetValues(IEnumerable<LeanResourcePoint> points)
        {
            return LastAcquiredValues.GetValues(points.Select(p => p.Coordinates));
        }

        /// <summary>
        /// Returns null in three cases: a physical network other than the algorithms interface
        /// already exists, interface 1 exists, or no data-acquisition serial port is found.
        /// Otherwise it creates and returns a Modbus RTU network on interface 1. Port names are
        /// ordered as strings, so of COM3 and COM1 it picks COM1, and COM10 sorts before COM2.
        /// </summary>
        public LeanNetworkDefinition IntroduceDefaultNetworkIfNoneExists()
        {
            lock (_equipmentSync)
            {
                // If any physical network exists, do nothing
                if (Equipment.GetNetworks().Any(n => n.IsPhysical && n.Coordinates != InterfaceCoordinates.AlgorithmsInterfaceCoordinates))
                {
                    return null;
                }

                // The default network is always placed at interface id 1, the same id checked just
                // below.
                InterfaceCoordinates coordinates = new InterfaceCoordinates(1);

                // If the basic interface exists, do nothing, otherwise detect the COM and introduce a MODBUS RTU configuration
                if (Equipment[coordinates] != null)
                {
                    return null;
                }

                string firstComPort = SerialPortSet.Get(ComSet.DataAcquisition).OrderBy(comName => comName).FirstOrDefault();

                if (firstComPort == null)
                {
                    return null;
                }

                BusinessObjects.Settings.InterfaceType interfaceType = SMInterfaceDefaultBuilder.CreateDeafultComInterface(firstComPort);

                // Modbus RTU over the chosen serial port, with default port settings and
                // bus-adapter field-bus settings.
                LeanNetworkDefinition network = new LeanNetworkDefinition(coordinates, new InterfaceSettings(interfaceType, NetworkProtocol.EwoModbusRtu, ListOfPortSettings.Default))
                {
                    FieldBusSettings = FieldBusCommunicationSettings.BusAdapter
                };

                // Called while holding _equipmentSync. Equipment re-enters the same lock on this
                // thread, which a lock statement allows.
                AddOrReplaceNetwork(network);
                return network;
            }
        }

        /// <summary>
        /// Runs an action on devices one network at a time. An interface that was acquiring is
        /// paused around the actions and restarted after them. Interfaces that were idle or are
        /// missing run the actions without any stop or start.
        /// </summary>
        public void PerformActionOnDevices(IEnumerable<LeanDevice> devices, Action<LeanDevice> action)
        {
            IReadOnlyDictionary<uint, IDaNetworkInterface> damInterfaces = FieldOld.GetNetworkInterfaces();

            foreach (IGrouping<InterfaceCoordinates, LeanDevice> networkGroup in devices.GroupBy(d => d.Coordinates.InterfaceCoordinates))
            {
                IDaNetworkInterface damInterface = null;

                if (damInterfaces != null)
                {
                    _ = damInterfaces.TryGetValue((uint)networkGroup.Key.Id, out damInterface);
                }

                // Read before stopping, so only interfaces that were running get restarted.
                bool isAcquiring = damInterface?.IsAcquiring ?? false;

                if (isAcquiring && damInterface != null)
                {
                    damInterface.StopAutoAcquisition();
                }

                foreach (LeanDevice device in networkGroup)
                {
                    action(device);
                }

                if (isAcquiring && damInterface != null)
                {
                    damInterface.StartAutoAcquisition();
                }
            }
        }

        /// <summary>
        /// Re-registers a device's acquisition profile. It clears the device's last values, defines
        /// the independent and then the dependent virtual resources, and demands auto-acquisition
        /// of the relevant non-virtual resources and commands. A failed demand is only traced. The
        /// acquired-resource list is still invalidated and the change flag cleared, so the periodic
        /// check does not retry it.
        /// </summary>
        public void RegisterResources(LeanDevice device)
        {
            if (Field == null || device == null)
            {
                return;
            }

            LastAcquiredValues.RemoveValues(device.Coordinates);

            device.DefineIndependentVirtualResources();
            device.DefineAllDependentVirtualResources();

            INewDaDemandDeviceDataAcquisitionResult result = Field.DemandDeviceDataAcquisition(device.Coordinates,
                new DemandDeviceAutoAcquisition(device.GetRelevantNonVirtualResourcesIds(), device.GetCommandIds()));

            if (!result.Success)
            {
                // The failure trace lists the names of every detail returned by the module.
                string errorDetails = StringHelper.Listing(result.Details.Select(detail => detail.GetName()));
                Tracer.Trace(TraceLevel.Error, "Error while changing the data acquisition resource profile: " + errorDetails);
            }

            device.Template.InvalidateAcquiredResourceList();
            device.Mutation.AcquisitionProfileChanged = false;

            AfterResourceRegistration?.Invoke();
        }

        /// <summary>
        /// Removes the network, realigns the supervisor performance resources, then destroys the
        /// interface. Performance resources are realigned before the interface is gone, the reverse
        /// of AddOrReplaceNetwork.
        /// </summary>
        public void RemoveNetwork(InterfaceCoordinates coordinates)
        {
            Equipment.RemoveNetwork(coordinates);
            SupervisorVirtualDevice.AlignNetworkPerformanceResources(Equipment);
            DamInterfaceDestroyAndDetach((uint)coordinates.Id);
            ComputeDriverUsers();
        }

        /// <summary>
        /// Does nothing when the network is not in the equipment or has no acquisition interface.
        /// </summary>
        public void RestartNetworkInterfaceField(InterfaceCoordinates coordinates)
        {
            LeanNetworkDefinition network = Equipment[coordinates];

            if (network == null)
            {
                return;
            }

            IDaNetworkInterface damInterface = GetDamNetworkInterface(network);

            if (damInterface == null)
            {
                return;
            }

            RestartNetworkInterfaceField(damInterface, network);
        }

        /// <summary>
        /// Clears AcquisitionStartGuard and starts auto-acquisition on every network that has an
        /// interface. It then marks every network's runtime entry as not stopped, which
        /// CheckAcquiredValues reads, and sets the running setting behind
        /// LeanDataAcquisitionStatus.
        /// </summary>
        public void StartAutoAcquisitions()
        {
            foreach (LeanNetworkDefinition network in Equipment.GetNetworks())
            {
                IDaNetworkInterface damInterface = GetDamNetworkInterface(network);

                if (damInterface != null)
                {
                    damInterface.AcquisitionStartGuard = false;
                    damInterface.StartAutoAcquisition();
                }
            }

            foreach (LeanNetworkInterfaceRuntimeInfo networkInfo in Register.GetNetworksRuntimeInfo())
            {
                networkInfo.AreAcquisitionStopped = false;
            }

            GenericSettings.AcquisitionsRunning.Value = true;
        }

        /// <summary>
        /// Mirror of StartAutoAcquisitions: it sets the guard, stops each interface, marks the
        /// networks stopped, and clears the running setting. Physical values read afterwards are
        /// reported as Unknown.
        /// </summary>
        public void StopAutoAcquisitions()
        {
            foreach (LeanNetworkDefinition network in Equipment.GetNetworks())
            {
                IDaNetworkInterface damInterface = GetDamNetworkInterface(network);

                if (damInterface != null)
                {
                    damInterface.AcquisitionStartGuard = true;
                    damInterface.StopAutoAcquisition();
                }
            }

            foreach (LeanNetworkInterfaceRuntimeInfo networkInfo in Register.GetNetworksRuntimeInfo())
            {
                networkInfo.AreAcquisitionStopped = true;
            }

            GenericSettings.AcquisitionsRunning.Value = false;
        }

        /// <summary>
        /// The newer acquisition module. It receives device registrations, resource demands and
        /// removals, and answers identification status queries.
        /// </summary>
        internal INewDataAcquisition Field { get; }

        /// <summary>
        /// Clears all per-device state for each incoming coordinate: equipment entry, last values,
        /// runtime entry and producers. It then adds the new devices and re-registers their
        /// resources, pausing acquisition per network.
        /// </summary>
        internal void AddOrReplaceDevices(IEnumerable<LeanDevice> devices)
        {
            List<DeviceCoordinates> removed = new List<DeviceCoordinates>();
            List<LeanDevice> inputDevices = devices.ToList();

            foreach (DeviceCoordinates deviceCoordinates in inputDevices.Select(d => d.Coordinates))
            {
                removed.Add(deviceCoordinates);

                Equipment.RemoveDevice(deviceCoordinates);
                LastAcquiredValues.RemoveValues(deviceCoordinates);
                Register.Remove(deviceCoordinates);
                Producers.Remove(deviceCoordinates);

                // Dam does not own the idle Register, thus no need to remove it there.
            }

            Equipment.AddDevices(inputDevices);

            // Reads the devices back from the equipment, so registration uses what the equipment
            // holds after AddDevices.
            IEnumerable<LeanDevice> changedDevices = Equipment.GetDevices().Where(d => removed.Contains(d.Coordinates));

            PerformActionOnDevices(changedDevices, RegisterResources);
        }

        /// <summary>
        /// Clears maintenance expirations already in the past. A null expiration compares false and
        /// is left alone. For example, with an expiration at 10:00 UTC and now at 10:05, the
        /// expiration is cleared.
        /// </summary>
        internal void CheckMaintenanceState()
        {
            DateTime now = DateTime.UtcNow;

            foreach (LeanDeviceRuntimeInfo device in Register.GetDevicesRuntimeInfo()
                .Where(i => (i.MaintenanceModeExpiration < now)))
            {
                device.MaintenanceModeExpiration = null;
            }
        }

        /// <summary>
        /// Creates the three tasks on first access to Tasks and binds them to the scheduler; always
        /// returns true.
        /// </summary>
        internal bool Initialize(TaskScheduler taskScheduler)
        {
            InitializationMonitor.Instance.Append(I18N.Init.InitializeLeanRuntime);

            foreach (LeanPeriodicTask task in Tasks)
            {
                task.Initialize(taskScheduler);
            }

            return true;
        }

        /// <summary>
        /// An empty list returns true without touching the module. Otherwise each device is removed
        /// from Field, ignoring the result, and re-registered with acquisitions started. The result
        /// tells whether every registration succeeded.
        /// </summary>
        internal bool ReAttachDevices(List<LeanDevice> devices)
        {
            if (devices.Count == 0)
            {
                return true;
            }

            foreach (DeviceCoordinates coordinates in devices.Select(d => d.Coordinates))
            {
                _ = Field.RemoveDevice(coordinates);
            }

            return AttachDevices(true, devices);
        }

        /// <summary>
        /// Selects devices by model MaskId, where null matches null, and reattaches them.
        /// </summary>
        internal bool ReAttachDevices(uint? mask)
        {
            List<LeanDevice> devices = Equipment.GetDevices().Where(d => d.Template.Model.MaskId == mask).ToList();

            return ReAttachDevices(devices);
        }

        /// <summary>
        /// Works one network at a time: auto-acquisition stops, each device is removed from Field,
        /// the equipment, the values, the register and the producers, then acquisition restarts in
        /// finally. The restart happens even when an exception is thrown and whether or not the
        /// interface was acquiring before.
        /// </summary>
        internal void RemoveDevices(IEnumerable<LeanDevice> devices)
        {
            // ToList materializes the groups before the equipment is modified.
            foreach (IGrouping<InterfaceCoordinates, DeviceCoordinates> gp in devices.Select(d => d.Coordinates).GroupBy(d => d.InterfaceCoordinates).ToList())
            {
                IDaNetworkInterface netInterface = GetDamNetworkInterface(gp.Key);

                netInterface?.StopAutoAcquisition();

                try
                {
                    foreach (DeviceCoordinates coordinates in gp)
                    {
                        Field.RemoveDevice(coordinates);
                        Equipment.RemoveDevice(coordinates);
                        LastAcquiredValues.RemoveValues(coordinates);
                        Register.Remove(coordinates);
                        Producers.Remove(coordinates);
                        // Dam does not own the idle Register, thus no need to remove it there.
                    }
                }
                finally
                {
                    netInterface?.StartAutoAcquisition();
                }
            }

            ComputeDriverUsers();
        }

        /// <summary>
        /// Startup path. Runtime entries are loaded only for devices present in the equipment. Then
        /// interfaces are aligned without starting acquisition, every device is attached and has
        /// its resources registered, and only then are all acquisitions started together.
        /// </summary>
        internal void SetupField(IEnumerable<LeanDeviceRuntimeInfo> deviceRuntime)
        {
            InitializationMonitor.Instance.Append(I18N.Init.SetupDeviceField);

            if (Field == null || Equipment == null)
            {
                return;
            }

            if (deviceRuntime != null)
            {
                foreach (LeanDeviceRuntimeInfo deviceInfo in deviceRuntime)
                {
                    if (Equipment[deviceInfo.Coordinates] != null)
                    {
                        Register[deviceInfo.Coordinates] = deviceInfo;
                    }
                }
            }

            InitializationMonitor.Instance.Append(I18N.Init.AlignDataAcquisitionNetworkInterfaces);

            _ = AlignDamNetworkInterfaces(false);

            // The device list is read once here; its count feeds both progress messages.
            IReadOnlyList<LeanDevice> devices = Equipment.GetDevices();
            int deviceCount = devices.Count;

            InitializationMonitor.Instance.Append(I18N.Init.RegisterThisManyDevicesInDataAcquisitionModule, deviceCount);

            _ = AttachDevices(false);

            InitializationMonitor.Instance.Append(I18N.Init.RegisterResourcesInDataAcquisitionModuleForThisManyDevices, deviceCount);

            foreach (LeanDevice device in devices)
            {
                RegisterResources(device);
            }

            // Acquisition starts only after every device's resource profile has been demanded.
            StartAutoAcquisitions();
        }

        /// <summary>
        /// Returns false when there is no new acquisition module; otherwise starts all three tasks.
        /// </summary>
        internal bool Start()
        {
            InitializationMonitor.Instance.Append(I18N.Init.StartLeanRuntime);

            if (Field == null || Equipment == null)
            {
                return false;
            }

            InitializationMonitor.Instance.Append(I18N.Init.StartLeanRuntimeTasks);

            foreach (LeanPeriodicTask task in Tasks)
            {
                task.Start();
            }

            return true;
        }

        /// <summary>
        /// Stops the periodic tasks only; interface acquisitions keep running. Always returns true.
        /// </summary>
        internal bool Stop()
        {
            foreach (LeanPeriodicTask task in Tasks)
            {
                task.Stop();
            }

            return true;
        }

        private readonly IAcquiredValueQueue AcquiredValueVariations;

        private readonly IBlackboard Blackboard;

        private readonly IDataAcquisitionModule FieldOld;

        private List<LeanPeriodicTask> _tasks;

        /// <summary>
        /// Built on first access. Frequent operations run every 2 seconds. Interface alignment runs
        /// every 30 seconds with startAcquisition true, so an idle but aligned interface gets
        /// StartAutoAcquisition. The resource check also runs every 30 seconds.
        /// </summary>
        private List<LeanPeriodicTask> Tasks => _tasks ??= new List<LeanPeriodicTask>(3)
        {
            LeanPeriodicTask.Create("Runtime frequent ops", FrequentOperations, TimeSpan.FromSeconds(2.0)),
            LeanPeriodicTask.Create("Runtime align DAM interfaces", AlignDamNetworkInterfaces, TimeSpan.FromSeconds(30.0)),
            LeanPeriodicTask.Create("Runtime check resources", CheckAndRegisterResources, TimeSpan.FromSeconds(30.0)),
        };

        /// <summary>
        /// Adds debuting devices into the current hierarchy's network nodes in place and
        /// acknowledges their debut. TryAddDeviceToNetwork also returns a device node that already
        /// exists, so such a device is acknowledged too. Any hit invalidates the hierarchy so a
        /// full rebuild follows.
        /// </summary>
        private void AddDebutantes()
        {
            bool auxiliaryNetworkHierarchyChanged = false;
            LeanHierarchy hierarchy = Hierarchy.Current;

            if (hierarchy == null)
            {
                return;
            }

            foreach (LeanDevice device in GetDebutantes().ToList().Where(d => d != null))
            {
                // The as-cast yields null when the node is missing or not a network, and
                // TryAddDeviceToNetwork then returns null.
                LeanHierarchyNetwork newHierarchyDeviceParent = hierarchy[device.Coordinates.InterfaceCoordinates] as LeanHierarchyNetwork;

                LeanHierarchyDevice hierarchyDevice = TryAddDeviceToNetwork(device, newHierarchyDeviceParent, false);

                if (hierarchyDevice != null)
                {
                    hierarchyDevice.RuntimeInfo.DebutAcknowledged = true;

                    auxiliaryNetworkHierarchyChanged = true;
                }
            }

            if (auxiliaryNetworkHierarchyChanged)
            {
                Hierarchy.Invalidate();
            }
        }

        /// <summary>
        /// Brings one network's acquisition interface in line with its definition. For an existing
        /// interface, changed settings cause a restart. Otherwise, a global communication problem
        /// with auto-reset enabled causes a scheduled restart. Otherwise the interface is only
        /// started when asked and idle. A missing interface is created, subscribed, started
        /// synchronously, and started acquiring on request.
        /// </summary>
        private void AlignDamNetworkInterface(LeanNetworkDefinition network, bool startAcquisitions, IReadOnlyDictionary<uint, IDaNetworkInterface> damInterfaces = null)
        {
            uint interfaceId = (uint)network.Coordinates.Id;

            // Batch callers pass one snapshot of the interfaces; single calls fetch a fresh one.
            damInterfaces ??= FieldOld.GetNetworkInterfaces();

            // Update the acquisition interface on the interface if already defined and the settings differs
            if (damInterfaces.TryGetValue(interfaceId, out IDaNetworkInterface damInterface))
            {
                if (damInterface.InterfaceSettings != network.Settings)
                {
                    RestartNetworkInterfaceField(damInterface, network);
                }
                else
                {
                    LeanNetworkInterfaceRuntimeInfo runtimeInfo = Register[network.Coordinates];

                    // All four conditions must hold: devices registered, the check window open,
                    // every useful device failing, and the auto-reset setting on.
                    if (damInterface.RegisteredDevices.Count > 0 && runtimeInfo.CanBeCheckedForCommunicationProblems() && HasGlobalCommunicationProblems(network.Coordinates) && GenericSettings.AutoResetNetworkOnGlobalNoLink)
                    {
                        // Example: a worst-case loop of 5000 ms gives a next check in 5 s + 15 s =
                        // 20 s, so at least one full loop runs after the restart before another
                        // check.
                        TimeSpan detectionLoop = TimeSpan.FromMilliseconds(damInterface.WorstCaseAutoAcquisitionLoopTime) + TimeSpan.FromSeconds(15.0);
                        Register[network.Coordinates].ScheduleNextCheckForCommunicationProblems(detectionLoop);

                        RestartNetworkInterfaceField(damInterface, network);
                    }
                    else
                    {
                        if (!damInterface.IsAcquiring && startAcquisitions)
                        {
                            damInterface.StartAutoAcquisition();
                        }
                    }
                }

                return;
            }

            // If the interface doesn't exist, create a new one
            IDaNetworkInterface netInterface = FieldOld.CreateInterface(interfaceId, network.Name, network.Settings, network.Policy);

            if (netInterface == null)
            {
                string message = $"Couldn't create network interface '{network.Settings}'.";
                Tracer.Trace(TraceLevel.Error, message);
                return;
            }

            netInterface.AcquisitionLoopCompleted += NetworkLoopCompleted;
            netInterface.DeviceIdentificationPolled += DeviceIdentificationPolled;
            // The StartSync result is ignored here, while RestartNetworkInterfaceField traces a
            // timeout.
            netInterface.StartSync(TimeSpan.FromSeconds(15.0));

            if (startAcquisitions && netInterface != null)
            {
                netInterface.StartAutoAcquisition();
            }
        }

        /// <summary>
        /// Task entry point; alignment also starts acquisition on interfaces it finds idle.
        /// </summary>
        private TaskResult AlignDamNetworkInterfaces()
        {
            return AlignDamNetworkInterfaces(true);
        }

        /// <summary>
        /// Returns RetryLater without an old-style module. Only physical networks are aligned. Then
        /// every interface whose id has no network in the equipment is destroyed, except id 32767.
        /// </summary>
        private TaskResult AlignDamNetworkInterfaces(bool startAcquisition)
        {
            if (FieldOld == null)
            {
                return TaskResult.RetryLater;
            }

            if (Equipment == null)
            {
                return TaskResult.RetryLater;
            }

            IReadOnlyDictionary<uint, IDaNetworkInterface> damInterfaces = FieldOld.GetNetworkInterfaces();

            foreach (LeanNetworkDefinition network in Equipment.GetNetworks().Where(n => n.IsPhysical).ToList())
            {
                AlignDamNetworkInterface(network, startAcquisition, damInterfaces);
            }

            // Delete dam interfaces that have been deleted by the user
            foreach (uint interfaceId in damInterfaces.Keys)
            {
                if (interfaceId != 32767u && Equipment[InterfaceCoordinates.FromUInt32(interfaceId)] == null)
                {
                    DamInterfaceDestroyAndDetach(interfaceId);
                }
            }

            return TaskResult.Success;
        }

        /// <summary>
        /// Registers devices with Field, all equipment devices when none are given. Each
        /// registration passes the model, the communication settings and whether the device was
        /// ever known. Each device is flagged so CheckAndRegisterResources re-registers its
        /// resources. The &amp;= always evaluates the call, so every device is tried even after a
        /// failure, and the result is true only if all succeeded.
        /// </summary>
        private bool AttachDevices(bool startAcquisitions, List<LeanDevice> devices = null)
        {
            if (Field == null || Equipment == null)
            {
                return false;
            }

            if (devices == null)
            {
                devices = Equipment.GetDevices().ToList();
            }

            bool allAttached = true;

            foreach (LeanDevice device in devices)
            {
                LeanDeviceRuntimeInfo runtimeInfo = Register[device.Coordinates];

                allAttached &= Field.RegisterDevice(device.Coordinates, device.Template.Model, device.Template.Communication,
                    runtimeInfo.IdentificationStatus.HasEverBeenKnown()).Success;
                device.Mutation.AcquisitionProfileChanged = true;
            }

            ComputeDriverUsers();

            if (startAcquisitions)
            {
                StartAutoAcquisitions();
            }

            return allAttached;
        }

        /// <summary>
        /// Per network, and per device: records the interface loop counter (-1 without an
        /// interface) and sets the identification status and driver availability. For each acquired
        /// resource it takes the current value, queues quick-logged changes, and stores it as the
        /// last value. It also adds to the appliance categories and the alarm count, then applies
        /// the HACCP asterisks.
        /// </summary>
        private void CheckAcquiredValues()
        {
            foreach (IGrouping<InterfaceCoordinates, LeanDevice> devicesInNetwork in Equipment.GetDevices()
                .GroupBy(d => d.Coordinates.InterfaceCoordinates))
            {
                IDaNetworkInterface damInterface = GetDamNetworkInterface(devicesInNetwork.Key);

                foreach (LeanDevice device in devicesInNetwork)
                {
                    DeviceCoordinates dc = device.Coordinates;
                    LeanDeviceRuntimeInfo dm = Register[dc];

                    // -1 marks a device whose network has no acquisition interface.
                    dm.NetworkLoopCount = damInterface != null ? damInterface.LoopCounter : -1;

                    if (device.IsVirtual)
                    {
                        // Virtual devices are always treated as identified, with no query to the
                        // module.
                        dm.IdentificationStatus = DeviceIdentificationStatus.Identified;
                    }
                    else
                    {
                        if (Field.GetDeviceIdentificationStatus(dc, out DeviceIdentificationInfo result))
                        {
                            // The driver counts as missing when the lookup falls back or finds
                            // none; the lookup uses the template model's mask and poly.
                            DriverKeeper damDriverKeeper = FieldOld.DriverKeeper as DriverKeeper;

                            (Driver driver, bool isFallback) = damDriverKeeper.GetDriver((uint?)device?.Template?.Model?.MaskId, (uint?)device?.Template?.Model?.PolyId);

                            bool missingDriver = isFallback || driver == null;

                            // A null status keeps the previously stored one.
                            if (result.Status != null)
                            {
                                dm.IdentificationStatus = result.Status.Value;
                            }

                            dm.PossibleCommunicationProblems = result.PossibleCommunicationProblems;
                            dm.LastDetectedMask = (int?)result.DetectedFamilyCode;
                            dm.LastDetectedPoly = (int?)result.DetectedModelCode;
                            dm.LastDetectedFirmwareVersion = (int?)result.DetectedFirmwareVersion;
                            dm.MissingDriver = missingDriver;

                            // A device counts as auto-discovery when flagged so or while its
                            // template or model is being created or verified.
                            bool autoDiscoveryDevice = device.IsAutoDiscovery || device.AutoDiscoveryInfo.Stage == AutoDiscoveryStage.CreatingTemplate ||
                                device.AutoDiscoveryInfo.Stage == AutoDiscoveryStage.CreatingModel || device.AutoDiscoveryInfo.Stage == AutoDiscoveryStage.VerifyingModel;

                            // If auto discovery skip unrecognized warning
                            if (autoDiscoveryDevice)
                            {
                                dm.IdentificationStatus = DeviceIdentificationStatus.Known;
                                dm.MissingDriver = false;
                            }
                        }
                        else
                        {
                            // When the module has no identification info, the device is marked
                            // unknown and its driver missing.
                            dm.IdentificationStatus = DeviceIdentificationStatus.Unknown;
                            dm.MissingDriver = true;
                        }
                    }

                    // Compute resource values
                    IReadOnlyList<LeanResourceDescriptor> acquiredResources = device.Template.GetAcquiredResources();
                    // Reset first, so categories and alarm counts reflect this pass only.
                    dm.ApplianceState.Reset();

                    foreach (LeanResourceDescriptor resourceDescriptor in acquiredResources)
                    {
                        ResourceCoordinates rc = dc + resourceDescriptor.Id;
                        AcquiredValue previousValue = LastAcquiredValues[rc];
                        bool acquisitionStopped = Register[dc.InterfaceCoordinates]?.AreAcquisitionStopped ?? false;
                        AcquiredValue value = GetCurrentValue(dc, resourceDescriptor, acquisitionStopped);

                        if (resourceDescriptor.LoggedQuick)
                        {
                            // Static Equals handles nulls: a first value after none is queued. A
                            // change from 4.5 to 5.0 is queued; 4.5 to 4.5 is not.
                            if (!Equals(value.Value, previousValue?.Value))
                            {
                                AcquiredValueVariations.Enqueue(value);
                            }
                        }

                        LastAcquiredValues[rc] = value;

                        // A category counts as active only when the identification status is not
                        // an unknown value and the value evaluates true.
                        dm.ApplianceState.AddCategories(resourceDescriptor.ResourceCategory, !dm.IdentificationStatus.IsUnknownValue() && value.EvaluateAsBoolean());

                        // Compute used (and non-virtual) alarm resources count
                        if (resourceDescriptor.TheoreticalResourceType == ResourceType.Alarm)
                        {
                            Alarm alarm = AlarmComputer[AlarmCoordinatesHelper.ToAlarm(rc)];
                            // Uses the alarm computer's internal state when it knows the alarm;
                            // otherwise true maps to Active and false to Inactive. The state is
                            // then cast to AlarmCount and added.
                            AlarmInternalState internalState = alarm != null ? alarm.Value.Internal : value.EvaluateAsBoolean() ? AlarmInternalState.Active : AlarmInternalState.Inactive;

                            dm.ApplianceState.Alarm += (AlarmCount)internalState;
                        }
                    }

                    SetAsterisksToHaccpResources(device);
                }
            }
        }

        /// <summary>
        /// Each run does two things. Devices whose acquisition profile changed cause a hierarchy
        /// invalidation and are re-registered with their networks paused. Resource points whose
        /// alarm profile changed have their alarm delay pushed to the alarm computer and the flag
        /// cleared on their descriptor.
        /// </summary>
        private TaskResult CheckAndRegisterResources()
        {
            if (Equipment == null)
            {
                return TaskResult.RetryLater;
            }

            // An empty coordinate string is passed here with the Running state on every run.
            AlarmComputer?.ExternalStateChanged("", ResourceExternalState.Running);

            List<LeanDevice> changedDevices = Equipment.GetDevices().Where(d => d.Mutation.AcquisitionProfileChanged).ToList();

            if (changedDevices.Count > 0)
            {
                Hierarchy.Invalidate();
            }

            PerformActionOnDevices(changedDevices, RegisterResources);

            // Propagate alarm profile changes to the alarm computer
            IEnumerable<LeanResourcePoint> changedResources = Equipment.GetResourcePoints(p => p.Mutation.AlarmProfileChanged).ToList();

            foreach (LeanResourcePoint changedAlarmResource in changedResources)
            {
                string fullAlarmCoordinates = AlarmCoordinatesHelper.ToAlarm(changedAlarmResource.Coordinates);

                AlarmComputer?.SuppressionTimeChanged(fullAlarmCoordinates, changedAlarmResource.Descriptor.AlarmDelay);
                changedAlarmResource.Descriptor.Mutation.AlarmProfileChanged = false;
            }

            return TaskResult.Success;
        }

        /// <summary>
        /// Unsubscribes both handlers before destroying, so the interface no longer calls into this
        /// runtime. DestroyInterface is called even when the id is unknown.
        /// </summary>
        private void DamInterfaceDestroyAndDetach(uint id)
        {
            if (FieldOld.GetNetworkInterfaces().TryGetValue(id, out IDaNetworkInterface networkInterface) && networkInterface != null)
            {
                networkInterface.AcquisitionLoopCompleted -= NetworkLoopCompleted;
                networkInterface.DeviceIdentificationPolled -= DeviceIdentificationPolled;
            }

            FieldOld.DestroyInterface(id);
        }

        /// <summary>
        /// Ignores senders that are not acquisition interfaces; otherwise builds device coordinates
        /// from the interface and device ids and forwards them.
        /// </summary>
        private void DeviceIdentificationPolled(object sender, DeviceIdentityPollingEventArgs e)
        {
            if (!(sender is IDaNetworkInterface damInterface))
            {
                return;
            }

            DeviceCoordinates dc = (int)InterfaceCoordinates.FromUInt32(damInterface.Id) + e.Device.Id;

            int? recognitionMask = e.Mask.HasValue ? (int?)e.Mask.Value : null;
            int? recognitionPoly = e.Poly.HasValue ? (int?)e.Poly.Value : null;

            AfterDeviceIdentificationPoll?.Invoke((dc, recognitionMask, recognitionPoly));
        }

        /// <summary>
        /// Returns RetryLater unless Field and the blackboard are set. The alarm update runs first
        /// and may invalidate the hierarchy. Then acquired values, virtual values on the current
        /// hierarchy, and debuting devices follow.
        /// </summary>
        private TaskResult FrequentOperations()
        {
            if (Field == null || Equipment == null || Blackboard == null)
            {
                return TaskResult.RetryLater;
            }

            AlarmComputerUpdate();

            CheckAcquiredValues();
            UpdateVirtualResourceValues(Hierarchy.Current);
            AddDebutantes();

            return TaskResult.Success;
        }

        /// <summary>
        /// Virtual resources evaluate their producer, which is created through ProducerProvider on
        /// first use and stored, and are always stamped Ok at now. Physical resources wrap the
        /// blackboard value with the timestamp overridden to now, and are set to Unknown when
        /// acquisition on their network is stopped.
        /// </summary>
        private AcquiredValue GetCurrentValue(DeviceCoordinates dc, LeanResourceDescriptor resourceDescriptor, bool acquisitionStopped)
        {
            DateTime now = DateTime.UtcNow;
            ResourceCoordinates resourceCoordinates = dc + resourceDescriptor.Id;
            LeanDeviceRuntimeInfo deviceInfo = Register[dc];
            AcquiredValue result;

            if (resourceDescriptor.IsVirtual)
            {
                // The ??= style assignment stores whatever the provider returns, so a null result
                // is stored and asked for again next time.
                AbstractValueProducer producer = Producers[resourceCoordinates] ?? (Producers[resourceCoordinates] = ProducerProvider?.GetLogicalValueProducer(dc, resourceDescriptor));

                ValueAndMetadata lvs = producer?.EvaluateAndSignal() ?? ValueAndMetadata.Uninitialized;
                result = new AcquiredValue(now, lvs.Value, AcquiredValueState.Ok, deviceInfo, () => GetCurrent(resourceCoordinates), AlarmComputer);
            }
            else
            {
                result = new AcquiredValue(Blackboard.GetResourceValue(resourceCoordinates), deviceInfo, () => GetCurrent(resourceCoordinates), AlarmComputer) { OverriddenTimestamp = now };

                if (acquisitionStopped)
                {
                    result.State = AcquiredValueState.Unknown;
                }
            }

            return result;

            // Resolves against the hierarchy that is current when the delegate runs, not when the
            // value was created.
            IGeneralResource GetCurrent(ResourceCoordinates coordinates)
            {
                return GetHierarchy().GetResource(coordinates);
            }
        }

        /// <summary>
        /// Returns false when any device on the network is in auto-discovery or when there is no
        /// non-virtual device. Otherwise it returns true only if every such device reports a
        /// possible communication failure. With three physical devices of which two fail, the
        /// result is false.
        /// </summary>
        private bool HasGlobalCommunicationProblems(InterfaceCoordinates coordinates)
        {
            List<LeanDevice> devices = Equipment.GetDevices().Where(d => d.Coordinates.InterfaceCoordinates == coordinates).ToList();

            if (devices.Any(d => d.IsAutoDiscovery))
            {
                return false;
            }

            List<LeanDevice> usefulDevices = devices.Where(d => !d.IsVirtual && !d.IsAutoDiscovery).ToList();

            if (usefulDevices.Count == 0)
            {
                return false;
            }

            return usefulDevices.All(d => Register[d.Coordinates].PossibleCommunicationFail());
        }

        /// <summary>
        /// Ignores non-interface senders and forwards the interface coordinates with the loop
        /// counter.
        /// </summary>
        private void NetworkLoopCompleted(object sender, EventArgs<int> e)
        {
            if (!(sender is IDaNetworkInterface damInterface))
            {
                return;
            }

            InterfaceCoordinates coordinates = InterfaceCoordinates.FromUInt32(damInterface.Id);

            AfterNetworkLoopComplete?.Invoke((coordinates, e.Value));
        }

        /// <summary>
        /// Restarts one interface with the network's current name, settings and policy.
        /// NetworkResetIsUnderway keeps a second restart from starting while one runs, and finally
        /// always clears it; without a runtime entry no guard is used. The start guard set by
        /// StopAutoAcquisitions is cleared, a 15-second synchronous start is attempted (a timeout
        /// is only traced), and auto-acquisition is restarted.
        /// </summary>
        private void RestartNetworkInterfaceField(IDaNetworkInterface damInterface, LeanNetworkDefinition network)
        {
            if (damInterface == null)
            {
                return;
            }

            if (network == null)
            {
                return;
            }

            LeanNetworkInterfaceRuntimeInfo networkInfo = Register[network.Coordinates];

            if (networkInfo?.NetworkResetIsUnderway == true)
            {
                return;
            }

            try
            {
                if (networkInfo != null)
                {
                    networkInfo.NetworkResetIsUnderway = true;
                }

                damInterface.StopAutoAcquisition();
                damInterface.StopAndMutate(network.Name, network.Settings, network.Policy);
                damInterface.AcquisitionStartGuard = false;

                if (!damInterface.StartSync(TimeSpan.FromSeconds(15.0)))
                {
                    string message = $"Possible network/socket/port problems on interface '{damInterface.InterfaceSettings}' initialization timed out after 15 seconds.";
                    Tracer.Trace(TraceLevel.Warning, message);
                }

                damInterface.StartAutoAcquisition();
            }
            finally
            {
                if (networkInfo != null)
                {
                    networkInfo.NetworkResetIsUnderway = false;
                }
            }
        }

        /// <summary>
        /// The first acquired HACCP resource that is digital, a timer or an alarm acts as the
        /// defrost signal. When its last value is Ok and true, LastKnownDefrost is stamped now.
        /// Each acquired analog HACCP resource with a last value then gets Asterisk set from the
        /// recent-defrost or maintenance state, and its hierarchy value is recomputed.
        /// </summary>
        private void SetAsterisksToHaccpResources(LeanDevice device)
        {
            DeviceCoordinates dc = device.Coordinates;

            LeanDeviceRuntimeInfo deviceInfo = Register[dc];
            LeanResourceDescriptor defrostResource = device.Template.GetResources().FirstOrDefault(r => r.Haccp && r.Acquired && (r.TheoreticalResourceType.IsDigital() || r.TheoreticalResourceType == ResourceType.Timer || r.TheoreticalResourceType == ResourceType.Alarm));

            bool hasRecentDefrost = defrostResource != null && LastAcquiredValues[dc + defrostResource.Id] is AcquiredValue defrostValue && defrostValue.State == AcquiredValueState.Ok && defrostValue.EvaluateAsBoolean();

            if (hasRecentDefrost)
            {
                deviceInfo.LastKnownDefrost = DateTime.UtcNow;
            }

            List<LeanResourceDescriptor> analogHaccpResources = device.Template.GetResources().Where(r => r != null && r.Haccp && r.Acquired && r.TheoreticalResourceType.IsAnalog()).ToList();

            LeanHierarchy hierarchy = Hierarchy.Current;

            foreach (LeanResourceDescriptor resource in analogHaccpResources)
            {
                ResourceCoordinates coordinates = dc + resource.Id;
                AcquiredValue value = LastAcquiredValues[coordinates];

                if (value != null)
                {
                    value.Asterisk = deviceInfo.HasRecentDefrost || deviceInfo.IsInMaintenanceMode;

                    // A resource missing from the hierarchy casts to null, and ComputeValue
                    // returns at once.
                    ComputeValue(hierarchy.GetResource(coordinates) as LeanHierarchyResource);
                }
            }
        }

        /// <summary>
        /// Returns an existing device node unchanged. Auto-discovery devices are skipped, and so
        /// are never-known devices unless idleToo is set or the device is on the algorithms
        /// interface. Otherwise it builds a node with its resources and appends it to the network.
        /// </summary>
        private LeanHierarchyDevice TryAddDeviceToNetwork(LeanDevice device, LeanHierarchyNetwork n, bool idleToo)
        {
            if (n == null)
            {
                return null;
            }

            IGeneralDevice gd = n.GetDevice(device.Coordinates);

            switch (gd)
            {
                case LeanHierarchyDevice leanHierarchyDevice:
                    return leanHierarchyDevice;
                default:
                    {
                        bool isAuxiliaryNetwork = device.Coordinates.InterfaceCoordinates == InterfaceCoordinates.AlgorithmsInterfaceCoordinates;

                        LeanDeviceRuntimeInfo runtimeInfo = Register[device.Coordinates];

                        if (device.IsAutoDiscovery) // Handled by new hierarchy
                        {
                            return null;
                        }

                        if (!runtimeInfo.IdentificationStatus.HasEverBeenKnown() && !idleToo && !isAuxiliaryNetwork)
                        {
                            return null;
                        }

                        IDaDevice damDevice = GetDamDevice(device.Coordinates);
                        // The runtime entry is passed as a delegate, so the node reads the
                        // register's current entry each time.
                        LeanHierarchyDevice hd = new LeanHierarchyDevice(device, n, () => Register[device.Coordinates], damDevice);

                        // Acquisition resources are indexed by coordinates; duplicate coordinates
                        // make ToDictionary throw, which CreateHierarchy turns into a null
                        // hierarchy.
                        IReadOnlyDictionary<ResourceCoordinates, IDaResource> df = (damDevice?.Resources ?? new List<IDaResource>()).ToDictionary(daResource => daResource.ResourceCoordinates);

                        foreach (LeanResourceDescriptor rd in device.Template.GetResources())
                        {
                            if (rd?.Id == null)
                            {
                                continue;
                            }

                            ResourceCoordinates rc = hd.Coordinates + rd.Id;

                            // Only acquired resources are linked to an acquisition resource.
                            bool damized = rd.Acquired;

                            IDaResource dr = damized && df.TryGetValue(rc, out IDaResource built) ? built : null;
                            LeanHierarchyResource r = new LeanHierarchyResource(rd, hd, dr);

                            // Only acquired physical values are computed here; virtual ones are
                            // computed by UpdateVirtualResourceValues after the build.
                            if (damized && !rd.IsVirtual)
                            {
                                ComputeValue(r);
                            }

                            hd.Resources.Add(r);
                        }

                        n.Devices.Add(hd);

                        return hd;
                    }
            }
        }

        private void UpdateVirtualResourceValues(LeanHierarchy hierarchy)
        {
            // ToList snapshots the virtual resources before their values are recomputed.
            foreach (LeanHierarchyResource virtualResource in hierarchy.Resources.OfType<LeanHierarchyResource>().Where(r => r.IsVirtual).ToList())
            {
                ComputeValue(virtualResource);
            }
        }

        #region HierarchyGuardian

        /// <summary>
        /// Set by CreateHierarchy for the duration of a build and read without locks by
        /// ComputeValue and AlarmComputerUpdate.
        /// </summary>
        private volatile bool _isUpdatingHierarchy;
        /// <summary>
        /// The hierarchy last synchronized into the alarm computer; compared by reference.
        /// </summary>
        public IGeneralHierarchy AlarmComputerLastKnownHierarchy { get; set; }

        private IAlarmComputer AlarmComputer { get; }

        /// <summary>
        /// Synchronizes alarms with the current hierarchy. It skips the work while a build runs, or
        /// when the hierarchy is the one already synchronized and every device's alarm count is
        /// known. Exceptions are swallowed and the hierarchy is then not recorded, so the next run
        /// tries again. Initialization state is cleared in finally on every exit, including early
        /// returns.
        /// </summary>
        private void AlarmComputerUpdate()
        {
            if (_isUpdatingHierarchy)
            {
                return;
            }

            try
            {
                // Virtual alarm changes clear their flags and invalidate the hierarchy so a
                // rebuilt one is picked up.
                List<LeanDevice> virtualResourcesChadnged = Equipment.GetDevices().Where(d => d.Mutation.VirtualAlarmResourcesChanged).ToList();

                if (virtualResourcesChadnged.Count > 0)
                {
                    foreach (LeanDevice d in virtualResourcesChadnged)
                    {
                        d.Mutation.VirtualAlarmResourcesChanged = false;
                    }

                    Hierarchy.Invalidate();
                }

                // Checked again because a build may have started on another thread since the first
                // check.
                if (_isUpdatingHierarchy)
                {
                    return;
                }

                LeanHierarchy hierarchy = Hierarchy.Current;

                if (hierarchy == null)
                {
                    return;
                }

                // Skips the resync only when the same instance is already synchronized and no
                // device reports an Unknown alarm count.
                if (AlarmComputerLastKnownHierarchy != null && AlarmComputerLastKnownHierarchy == hierarchy && AlarmComputerLastKnownHierarchy.Devices().All(d => d.AlarmCount.AsInternalState != AlarmInternalState.Unknown))
                {
                    return;
                }

                AlarmComputer.SetInitializationState(true);

                // Make all the alarms in the hierarchy to be open
                foreach (IGeneralResource newResource in hierarchy.Resources.Where(r => r.IsAlarm))
                {
                    ResourceCoordinates coordinates = newResource.Coordinates;
                    IGeneralResource oldResource = AlarmComputerLastKnownHierarchy?.GetResource(coordinates);

                    InitializeAlarm(oldResource, newResource);
                }

                // Close any alarm that is in the computer but:
                // [a] Is not in the new representation as an alarm
                // [b] Is in the new representation, but it is offline
                foreach (Alarm computerAlarm in AlarmComputer.Alarms)
                {
                    // Every alarm the computer holds is matched back to its resource in the new
                    // hierarchy.
                    ResourceCoordinates resource = computerAlarm.AlarmCoordinates.ToResource();
                    IGeneralResource newResource = hierarchy[resource];

                    if (!_isUpdatingHierarchy && computerAlarm.CurrentInstance != null)
                    {
                        if (newResource == null || !newResource.IsOnline)
                        {
                            // Removal is tried first; when it returns false, the current instance
                            // is closed instead.
                            if (!AlarmComputer.Remove(computerAlarm.AlarmCoordinates))
                            {
                                AlarmComputer.CloseAlarmInstance(computerAlarm.CurrentInstance);
                            }
                        }
                    }
                }

                AlarmComputerLastKnownHierarchy = hierarchy;
            }
            catch (Exception)
            {
                // ignored
            }
            finally
            {
                AlarmComputer.SetInitializationState(false);
            }
        }

        /// <summary>
        /// Compares the online alarm resource in the old and new hierarchies. An alarm only in the
        /// old one is removed. An alarm that is new, or unknown to the computer, starts as Unknown
        /// with a fresh status. An alarm present in both and known keeps its state and start time,
        /// and only its delay is updated.
        /// </summary>
        private void InitializeAlarm(IGeneralResource oldResource, IGeneralResource newResource)
        {
            bool hasNewAlarm = newResource != null && newResource.IsOnline && newResource.ResourceType == ResourceType.Alarm;
            bool hasOldAlarm = oldResource != null && oldResource.IsOnline && oldResource.ResourceType == ResourceType.Alarm;
            string fullAlarmCoordinates;

            if (!hasNewAlarm)
            {
                if (!hasOldAlarm)
                {
                    return;
                }

                fullAlarmCoordinates = oldResource.Coordinates?.ToAlarm();

                if (fullAlarmCoordinates == null)
                {
                    return;
                }

                _ = AlarmComputer.Remove(fullAlarmCoordinates);
                return;
            }

            fullAlarmCoordinates = newResource.Coordinates.ToAlarm();
            Alarm existing = AlarmComputer[fullAlarmCoordinates];
            AlarmStateResourceValue lvs = newResource.CurrentValue as AlarmStateResourceValue;

            if (existing == null || !hasOldAlarm)
            {
                lvs?.SetLastValue(AlarmInternalState.Unknown, null);
                Dalvato.Go.Alarms.Constants.SplitAlarmCoordinates(fullAlarmCoordinates, out string cpu, out string device, out string resource);
                // Resources on the system interface are made refractory to acquisition state, and
                // the no-link resource is made refractory to no-link state.
                bool isAux = newResource.Coordinates.NetworkInterfaceId == (int)InterfaceCoordinates.SystemInterfaceCoordinates;

                AlarmComputer.InitializeAlarmStatus(
                    alarmKey: resource,
                    deviceKey: device,
                    interfaceKey: cpu,
                    internalState: AlarmInternalState.Unknown,
                    externalState: LeanDataAcquisitionStatus == DataAcquisitionStatus.Running ? ResourceExternalState.Running : ResourceExternalState.AcquisitionStopped,
                    suppressionTime: newResource.ComputedAlarmDelay,
                    acquisitionStateRefractory: isAux,
                    noLinkStateRefractory: newResource.Id == CompactResource.NoLinkResourceId,
                    spikePreventionTime: null);
            }
            else
            {
                DateTime? alarmStarted = existing.CurrentInstance?.Created;
                lvs?.SetLastValue(existing.Value.Internal, alarmStarted);
                AlarmComputer.SuppressionTimeChanged(fullAlarmCoordinates, newResource.ComputedAlarmDelay);
            }

            // Ensure that alarm state is rectified before drawing chart.
            lvs?.ForceComputation(false);
        }

        /// <summary>
        /// Thin forwards to the two jockeys for callers through the guardian interface.
        /// </summary>
        internal LeanHierarchy GetCurrentHierarchy() => Hierarchy.Current;

        internal LeanHierarchy GetCurrentHierarchySynchronized() => Hierarchy.GetCurrentSynchronized();

        internal LeanHierarchy GetPreviousHierarchy() => Hierarchy.Previous;

        internal void InvalidateHierarchy() => Hierarchy.Invalidate();

        internal void InvalidateHierarchyWithIdle() => HierarchyWithIdle.Invalidate();

        internal LeanHierarchy RebuildAndGetCurrentHierarchy() => Hierarchy.RebuildAndGetCurrent();

        #endregion HierarchyGuardian

        #region BuildHierarchy

        /// <summary>
        /// Builds the current hierarchy, which excludes never-known devices except on the
        /// algorithms interface.
        /// </summary>
        private LeahHierarchyJockey Hierarchy { get; set; }

        /// <summary>
        /// Builds a hierarchy that also includes idle devices and writes an automatic snapshot
        /// after each build.
        /// </summary>
        private LeahHierarchyJockey HierarchyWithIdle { get; set; }

        /// <summary>
        /// After each current-hierarchy build, the value cache is rebuilt, virtual values are
        /// computed and driver users recomputed.
        /// </summary>
        private void AfterCurrentHierarchyBuild(LeanHierarchy justBuilt)
        {
            ReAttachResourceValues(justBuilt);
            UpdateVirtualResourceValues(justBuilt);
            ComputeDriverUsers();
        }

        /// <summary>Creates a new hierarchy.</summary>
        /// <param name="equipmentRetriever">Function to retrieve the equipment.</param>
        /// <param name="idleToo">if set to <c>true</c>, idle devices are also inserted.</param>
        private LeanHierarchy CreateHierarchy(Func<LeanEquipment> equipmentRetriever, bool idleToo)
        {
            // Works on a deep clone, so equipment changes during the build do not affect it. The
            // flag is raised only after the clone exists, any exception yields null, and finally
            // always lowers the flag.
            try
            {
                LeanEquipment equipmentClone = equipmentRetriever.Invoke()?.DeepClone();

                if (equipmentClone == null)
                {
                    return null;
                }

                _isUpdatingHierarchy = true;
                // Marked as current and opened for editing; EndEdit returns the finished
                // hierarchy.
                LeanHierarchy hierarchy = new LeanHierarchy(equipmentClone.Id) { IsCurrent = true }.BeginEditing();

                List<LeanNetworkDefinition> networks = equipmentClone.GetNetworks().ToList();
                List<LeanDevice> devices = equipmentClone.GetDevices().ToList();

                foreach (LeanNetworkDefinition network in networks)
                {
                    // Each network node gets GetDamNetworkInterface to resolve its acquisition
                    // interface.
                    LeanHierarchyNetwork hierarchyNetwork = new LeanHierarchyNetwork(network, hierarchy, GetDamNetworkInterface);

                    hierarchy.AddNetwork(hierarchyNetwork);

                    // Devices are attached only to the network whose coordinates match their
                    // interface coordinates.
                    foreach (LeanDevice device in devices.Where(d => d.Coordinates.InterfaceCoordinates == hierarchyNetwork.Coordinates))
                    {
                        _ = TryAddDeviceToNetwork(device, hierarchyNetwork, idleToo);
                    }
                }

                return hierarchy.EndEdit();
            }
            catch
            {
                return null;
            }
            finally
            {
                _isUpdatingHierarchy = false;
            }
        }

        /// <summary>
        /// The current jockey is named "net"; the idle jockey has no name and no after-build value
        /// work.
        /// </summary>
        private void InitializeHierarchyJockeys()
        {
            Hierarchy = new LeahHierarchyJockey(new LeahHierarchyJockey.HierarchyBuilderOptions(
                    hierarchyProducer: () => CreateHierarchy(() => Equipment, false),
                    afterBuild: AfterCurrentHierarchyBuild,
                    afterWriteOnFile: null),
                 hierarchyName: "net");

            HierarchyWithIdle = new LeahHierarchyJockey(new LeahHierarchyJockey.HierarchyBuilderOptions(
                    hierarchyProducer: () => CreateHierarchy(() => Equipment, true),
                    afterBuild: XmlUserDataApplier.WriteAutomaticSnapshot,
                    afterWriteOnFile: null),
                hierarchyName: null);
        }

        /// <summary>
        /// Clears every cached value and computes a fresh one for each resource of the new
        /// hierarchy.
        /// </summary>
        private void ReAttachResourceValues(LeanHierarchy newHierarchy)
        {
            _valueCache.Clear();

            IEnumerable<LeanHierarchyResource> allVisibleResources = newHierarchy.Resources.OfType<LeanHierarchyResource>()
                .ToList();

            foreach (LeanHierarchyResource resource in allVisibleResources)
            {
                ComputeValue(resource);
            }
        }

        #endregion BuildHierarchy
    }
}
