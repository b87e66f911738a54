using Dalvato.Go.DataAcquisition.Common.NewInterfaces;
using Dalvato.Go.DataAcquisition.Engine;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.Scheduler;
using Dalvato.Go.Supervisor.Algorithms;
using Dalvato.Go.Supervisor.AutoDiscovery;
using Dalvato.Go.Supervisor.LeanTemplates;
using Dalvato.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Dalvato.Go.Business.Lean;
using Dalvato.Go.Business.Lean.AutoDiscovery;
using Dalvato.Go.Trace;
using Dalvato.Go.Alarms;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Persistence.Manager;
using Dalvato.Go.Persistence.Manager.Lean;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Business.Services.Configuration;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Constants;
using Dalvato.Go.Business.Network.Lean;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Business.DataAcquisition;
using Dalvato.Go.Business.UserActivityLogging;
using Dalvato.Go.Business.UserActivityLogging.Descriptors;
using AutoDiscoveryInfo = Dalvato.Go.Business.Lean.AutoDiscovery.AutoDiscoveryInfo;

namespace Dalvato.Go.Supervisor
{
    /// <summary>
    /// Root element of the Lean supervisor.
    /// <para>Best approach to understand how it is supposed to work is to study its <see cref="Initialize"/> and <see cref="Startup"/> methods.</para>
    /// </summary>
    public sealed class LeanSupervisor : IAcquiredValueQueue
    {
        internal static readonly TraceScope TraceError = new TraceScope(TraceLevel.Error, "Lean");
        internal static readonly TraceScope TraceWarning = new TraceScope(TraceLevel.Warning, "Lean");
        internal static readonly TraceScope TraceInfo = new TraceScope(TraceLevel.Info, "Lean");
        internal static readonly TraceScope TraceVerbose = new TraceScope(TraceLevel.Verbose, "Lean");

        private DateTime? _lastSynchronousSaveTimestamp;
        private IAlgorithmManager _algorithmManager;

        /// <summary>
        /// Instance that handles all touches to the file system.
        /// </summary>
        private Business.Lean.LeanFileSystemAssetManager _assetManager;

        /// <summary>Cached list of resource points that are to be logged at regular interval. <para>IMPORTANT: Resources added or removed must invalidate this, call <see cref="InvalidateLoggedResourcesLists"/>.</para></summary>
        private IReadOnlyList<LeanResourcePoint> _loggedHistorical;

        /// <summary>
        /// Task that logs historical values at regular interval.
        /// </summary>
        private LeanPeriodicTask _logHistoricalValuesPeriodicTask;

        private bool _mustTakeSnapshot;
        private List<LeanPeriodicTask> _tasks;

        /// <summary>
        /// Mitigates possible anomalies with <see cref="LeanSupervisor.LogSynchronousValues"/> task, manages the anomaly handling at the cost of some data accuracy on the timestamps.
        /// </summary>
        /// <remarks>When the tentative save slot lands exactly two registration intervals after the last saved slot, the intermediate slot is used instead, so that no slot is skipped.
        /// The registration interval is never considered shorter than one minute.</remarks>
        private DateTime HandleLogSynchronousValuesAnomaly(DateTime tentativeSaveSlot)
        {
            // The first save after startup has no reference slot, so it is accepted unchanged and
            // becomes the baseline.
            if (!_lastSynchronousSaveTimestamp.HasValue)
            {
                _lastSynchronousSaveTimestamp = tentativeSaveSlot;
                return tentativeSaveSlot;
            }

            // The same one-minute floor is applied where the periodic task period is set, so the
            // slot arithmetic here matches the actual tick period.
            var currentRegistrationInterval = Utilities.NoLessThan(GenericSettings.ArchiveControl.Value.RegistrationInterval, TimeSpan.FromMinutes(1));

            // Example with a 5-minute interval: if the last slot was 10:00 and the tentative slot
            // is 10:10, 10:05 is used instead, so a late tick fills the skipped slot rather than
            // leaving a gap. Any other tentative slot is taken as is.
            var actualSaveSlot = (tentativeSaveSlot == (_lastSynchronousSaveTimestamp + currentRegistrationInterval + currentRegistrationInterval))
                ? _lastSynchronousSaveTimestamp.Value + currentRegistrationInterval
                : tentativeSaveSlot;

            // The adjusted slot, not the tentative one, becomes the reference, so the next
            // comparison is made against what was actually written.
            _lastSynchronousSaveTimestamp = actualSaveSlot;
            return actualSaveSlot;
        }

        public LeanSupervisor(TheSupervisor parentSupervisor, ILeanPersistenceManager persistence, IDataAcquisitionModule dam, INewDataAcquisition newDam, LeanTemplateLibrary leanTemplateLibrary, IAlarmComputer alarmComputer, TaskScheduler taskScheduler, Action<IGeneralHierarchy> postInitializationAction)
        {
            ParentSupervisor = parentSupervisor;
            Persistence = persistence;
            OldDam = dam;
            NewDam = newDam;
            TemplateLibrary = leanTemplateLibrary;
            AlarmComputer = alarmComputer;
            Scheduler = taskScheduler;
            PostInitializationAction = postInitializationAction;

            Runtime = new LeanRuntime(newDam, OldDam, OldDam.Blackboard, AlarmComputer, this)
            {
                AfterResourceRegistration = () => { _mustTakeSnapshot = true; },
                AfterNetworkLoopComplete = AutoDiscoveryEndOfTheLoopTasks,
                AfterDeviceIdentificationPoll = AfterDeviceIdentificationPolled,
                ProducerProvider = new LogicalParts.LogicalProducerProvider(this)
            };

            Runtime.Initialize(Scheduler);
        }

        private AutoDiscoveryObserver AutoDiscoveryObserver { get; } = new AutoDiscoveryObserver();

        private IAlarmComputer AlarmComputer { get; }

        /// <summary>
        /// To retrieve algorithm service: If an exception is thrown, it's likely that <see cref="AlgorithmManager"/> has been nullified by a preceding configuration modification.
        /// <para>That is a design coupling, <see cref="AlgorithmManager"/> is expected to be always present.</para>
        /// <para>Service created while there was no correct algorithm dam is probably throwing exceptions and is to be removed.</para>
        /// </summary>
        public IAlgorithmManager AlgorithmManager
        {
            // Lazily created on first use; a null assigned through the setter causes a new manager
            // to be created on the next read.
            get => _algorithmManager ?? (_algorithmManager = new AlgorithmManager(this));
            set => _algorithmManager = value;
        }

        public Business.Lean.LeanFileSystemAssetManager AssetManager => _assetManager ?? (_assetManager = new Business.Lean.LeanFileSystemAssetManager());

        private readonly object _syncLoggedResources = new object();

        private readonly object _syncSave = new object();

        private readonly object _variationQueueHandle = new object();

        private readonly Queue<global::Dalvato.Go.Business.Lean.AcquiredValue> _variations = new Queue<global::Dalvato.Go.Business.Lean.AcquiredValue>();

        private DateTime _deviceDriverCacheDebounce = DateTime.MinValue;

        public INewDataAcquisition NewDam { get; }

        /// <summary>
        /// The data acquisition module, as the Web API reads model names from it.
        /// </summary>
        public IDataAcquisitionModule DataAcquisitionContainer => OldDam;

        public IDataAcquisitionModule OldDam { get; }

        public TheSupervisor ParentSupervisor { get; }

        public ILeanPersistenceManager Persistence { get; }

        public Action<IGeneralHierarchy> PostInitializationAction { get; set; }

        public LeanRuntime Runtime { get; }

        public TaskScheduler Scheduler { get; set; }

        public LeanTemplateLibrary TemplateLibrary { get; }

        /// <summary>
        /// Add or barely change a list of devices.
        /// </summary>
        public LeanAddDevicesResult AddDevices(List<LeanDevice> devices)
        {
            AddDevicesSession session = new AddDevicesSession(OldDam, Runtime, AssetManager);

            LeanAddDevicesResult result = session.Compute(devices);
            if (!result.Success)
            {
                return result;
            }

            DeviceRuntimeAddition(session.Result);

            return result;
        }

        /// <summary>
        /// Add a network.
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="fieldBus"></param>
        /// <param name="newCoordinates"></param>
        /// <param name="assignedCoordinates"></param>
        /// <returns></returns>
        public LeanAddNetworkResult AddNewNetwork(InterfaceSettings settings, FieldBusCommunicationSettings fieldBus, out InterfaceCoordinates newCoordinates, InterfaceCoordinates assignedCoordinates = null)
        {
            LeanAddNetworkResult result = new LeanAddNetworkResult();
            newCoordinates = null;

            if (Runtime?.Equipment == null)
            {
                result.BlockingProblems.Add($"Couldn't add the network with '{fieldBus}' settings: the runtime equipment is not initialized.");
                return result;
            }

            // The ModbusTCP limit is checked before compatibility, so a limit failure never sets
            // InvalidSettings.
            if (!CheckAgainstMaxNumberOfModbusTcpInterfaces(settings, assignedCoordinates, result))
            {
                return result;
            }

            if (!Runtime.Equipment.AreSettingsCompatible(settings))
            {
                result.BlockingProblems.Add($"Couldn't add the network with '{fieldBus}' settings: another network with similar settings is already present.");
                result.InvalidSettings = true;
                return result;
            }

            if (assignedCoordinates == null)
            {
                // Coordinates are picked only after all checks pass, so a rejected request never
                // consumes a slot.
                assignedCoordinates = Runtime.Equipment.FirstAvailableInterfaceCoordinates();
            }

            LeanNetworkDefinition network = new LeanNetworkDefinition(assignedCoordinates, settings)
            {
                FieldBusSettings = fieldBus
            };

            // The network is registered in the runtime before it is persisted, and the hierarchy
            // is invalidated afterwards so readers see the new network.
            Runtime.AddOrReplaceNetwork(network);
            Persistence.SaveNetwork(network);

            Runtime.InvalidateHierarchy();

            newCoordinates = network.Coordinates;

            return result;
        }

        /// <summary>
        /// Changes the template of a device.
        /// </summary>
        /// <param name="device">The device that needs retemplating.</param>
        /// <param name="newTemplate">The new template that must be loaded to the device.</param>
        public void ChangeDeviceModel(LeanDevice device, LeanDeviceTemplate newTemplate)
        {
            // Algorithm and system devices keep their templates; requests for them are ignored.
            if (device.Coordinates.InterfaceCoordinates == InterfaceCoordinates.AlgorithmsInterfaceCoordinates ||
                device.Coordinates.InterfaceCoordinates == InterfaceCoordinates.SystemInterfaceCoordinates)
            {
                return;
            }

            // AddDevices runs only when applying the template reports a change.
            if (device.ApplyTemplate(newTemplate, LeanDeviceChanges.ModelOnly, AssetManager))
            {
                AddDevices(Utilities.Singleton(device).ToList());
            }
        }

        public void ChangeDeviceTemplate(LeanDevice device, LeanDeviceTemplate newTemplate)
        {
            if (device.Coordinates.InterfaceCoordinates == InterfaceCoordinates.AlgorithmsInterfaceCoordinates ||
                device.Coordinates.InterfaceCoordinates == InterfaceCoordinates.SystemInterfaceCoordinates)
            {
                return;
            }

            if (device.ApplyTemplate(newTemplate, LeanDeviceChanges.AllButIdentity, AssetManager))
            {
                AddDevices(Utilities.Singleton(device).ToList());
            }
        }

        /// <summary>
        /// Create and add devices based on a template.
        /// </summary>
        /// <param name="arguments"></param>
        /// <returns>Operation result.</returns>
        public LeanAddDevicesResult CreateAndAddDevices(CreateAndAddDevicesArguments arguments)
        {
            AddDevicesSession session = new AddDevicesSession(OldDam, Runtime, AssetManager);

            LeanAddDevicesResult result = session.Compute(arguments);
            if (!result.Success)
            {
                return result;
            }

            DeviceRuntimeAddition(result);

            return result;
        }

        /// <summary>
        /// Fetch equipment defined at the supplied timestamps, then build the corresponding hierarchy.
        /// </summary>
        public LeanHierarchy CreateHistoricalHierarchy(EquipmentRetrievalOption option, TimeInterval? intervalOnData)
        {
            // Without persisted equipment (nothing saved yet by the file-system persistence) the
            // hierarchy is empty.
            LeanEquipment equipment = Persistence.GetEquipment(option, intervalOnData) ?? new LeanEquipment();
            // Historical hierarchies are built with id 0 and marked as not current, and they use
            // live DAM objects only where the device still exists.
            LeanHierarchy historicalHierarchy = new LeanHierarchy(0) { IsCurrent = false }.BeginEditing();

            foreach (LeanNetworkDefinition network in equipment.GetNetworks())
            {
                var networkHierarchy = new LeanHierarchyNetwork(network, historicalHierarchy, Runtime.GetDamNetworkInterface);
                historicalHierarchy.AddNetwork(networkHierarchy);

                foreach (LeanDevice device in equipment.GetDevices().Where(d => d.Coordinates.InterfaceCoordinates == network.Coordinates))
                {
                    IDaDevice damDevice = Runtime.GetDamDevice(device.Coordinates);
                    var deviceHierarchy = new LeanHierarchyDevice(device, networkHierarchy, null, damDevice);
                    var damResources = damDevice?.Resources;

                    foreach (LeanResourceDescriptor resource in device.Template.GetResources())
                    {
                        IDaResource damResource = null;

                        if (damDevice != null && damResources != null)
                        {
                            ResourceCoordinates resourceCoordinates = deviceHierarchy.Coordinates + resource.Id;
                            // Returns null when the resource has no live DAM counterpart; the
                            // hierarchy resource is then built without one.
                            damResource = damResources.FirstOrDefault(x => ((ElementCoordinates)x.ResourceCoordinates) == resourceCoordinates);
                        }

                        LeanHierarchyResource resourceHierarchy = new LeanHierarchyResource(resource, deviceHierarchy, damResource);
                        deviceHierarchy.Resources.Add(resourceHierarchy);
                    }

                    networkHierarchy.Devices.Add(deviceHierarchy);
                }
            }

            return historicalHierarchy.EndEdit();
        }

        public ConfigurationChangeResponse DataTransferConfigurationChange(ConfigurationChangeRequest request)
        {
            ConfigurationChangeResponse result = new ConfigurationChangeResponse(null, null);

            LeanConfigurationChanger configurationChanger = new LeanConfigurationChanger(Runtime);

            configurationChanger.DoChange(request);

            result.HeavyChanges = configurationChanger.HeavyChanges;
            result.TrivialChanges = configurationChanger.TrivialChanges;
            result.Result = configurationChanger.Result;

            return result;
        }

        public IList<AcquiredValue> Dequeue(int n, int max)
        {
            lock (_variationQueueHandle)
            {
                List<AcquiredValue> result = new List<AcquiredValue>();

                // At most n values are taken per call; the loop stops early when the queue runs
                // dry, so an empty queue returns an empty list.
                for (int x = 0; (x < n) && (_variations.Count > 0); x += 1)
                {
                    result.Add(_variations.Dequeue());
                }

                // The limit is checked after dequeuing. If the backlog still exceeds max, every
                // remaining variation is dropped rather than only the surplus, so those values are
                // never persisted.
                if (_variations.Count > max)
                {
                    Tracer.Trace(TraceWarning, $"Variations queue size ({_variations.Count}) exceeded the maximum allowed value ({max}). Extra variations will not be persisted.");
                    _variations.Clear();
                }

                return result;
            }
        }

        public void Enqueue(AcquiredValue variation)
        {
            lock (_variationQueueHandle)
            {
                _variations.Enqueue(variation);
            }
        }

        /// <summary>
        /// Get the current value of the corresponding resource.
        /// </summary>
        public IGeneralValue GetCurrentValue(ResourceCoordinates resourceCoordinates)
        {
            var hierarchy = GetHierarchy();
            var currentWithoutType = hierarchy.GetResource(resourceCoordinates)?.CurrentValue;
            if (currentWithoutType == null)
            {
                // Falls back to the last acquired value when the hierarchy has no current value; a
                // result that is not an IGeneralValue becomes null.
                currentWithoutType = Runtime.LastAcquiredValues[resourceCoordinates];
            }

            return currentWithoutType as IGeneralValue;
        }

        public IGeneralHierarchy GetHierarchy()
        {
            return Runtime.GetCurrentHierarchy();
        }

        /// <summary>
        /// During initialize, equipment is loaded from persistence, as well as algorithm templates. This basically loads the whole supervision up, except the communication services.
        /// </summary>
        public void Initialize(global::Dalvato.Go.Supervisor.FerrymanToLean ferryman = null)
        {
            InitializationMonitor.Instance.Append(I18N.Init.InitializeLeanSupervisor);
            InitializationMonitor.Instance.Append(I18N.Init.LoadSavedEquipment);

            // Reload saved equipment from persistence
            Runtime.Equipment = Persistence.GetEquipment(EquipmentRetrievalOption.Current); // Reload from database.

            // Remove autodiscovery devices
            List<DeviceCoordinates> autoDiscoveryDevices = Runtime.Equipment.GetDevices().Where(d => d.IsAutoDiscovery).Select(d => d.Coordinates).ToList();
            foreach (DeviceCoordinates deviceCoordinates in autoDiscoveryDevices)
            {
                Runtime.Equipment.RemoveDevice(deviceCoordinates);
            }

            Persistence.DeleteDevices(autoDiscoveryDevices);

            // Retrieve old version supervision configuration, convert and purge
            ConvertOldParadigmSiteConfiguration(ferryman);

            InitializationMonitor.Instance.Append(I18N.Init.AddAndSaveVirtualDevices);

            // Setup virtual and logical resources and equipment base data
            LeanNetworkDefinition defaultNetwork = Runtime.IntroduceDefaultNetworkIfNoneExists();
            if (defaultNetwork != null)
            {
                Persistence.SaveNetwork(defaultNetwork);
            }

            Runtime.ExtendEquipmentWithVirtualDevices(ParentSupervisor.InitializationOptions.RegenerateLogicalDevices);

            // The system network is saved on every start so its definition in persistence follows
            // the runtime one.
            LeanNetworkDefinition sysNetwork = Runtime.Equipment[InterfaceCoordinates.SystemInterfaceCoordinates];
            Persistence.SaveNetwork(sysNetwork);

            // Retrieve any existing data for device runtimes and apply it to the devices
            Runtime.SetupField(Persistence.GetDeviceRuntimeInfo());

            // Combined equipment definition and runtime information results in a complete hierarchy, in which run our algorithms.
            LeanHierarchy currentHierarchy = Runtime.RebuildAndGetCurrentHierarchy();
            // The hierarchy is rebuilt before the post-initialization action and the algorithm
            // manager, both of which work on it.
            PostInitializationAction?.Invoke(currentHierarchy);

            AlgorithmManager.Initialize();
            // Execute a complete resource reconciliation
            if (GenericSettings.DatabaseReconcileResourcesHashCodesAtStartup)
            {
                // Staining every device makes the next save pass write all of them, which
                // reconciles the resource hash codes once; the setting is then turned off.
                foreach (LeanDevice device in Runtime.Equipment.GetDevices())
                {
                    device.EditingState.Stain();
                }

                GenericSettings.DatabaseReconcileResourcesHashCodesAtStartup.Value = false;
            }
        }

        /// <summary>
        /// Matches the equipment's state to the supervisor's persistence state.
        /// Impacted devices are marked to be saved at the next supervisor loop execution.
        /// </summary>
        public void InvalidateAndSave()
        {
            Runtime.Equipment.PrepareAll();
            Persistence.SaveEquipment(Runtime.Equipment);
            Runtime.InvalidateHierarchy();
        }

        /// <summary>
        /// The purpose of the purge is to avoid overcharging the table with historical values over time.
        /// </summary>
        public void PurgeOldLongTermHistoricalData(IGlobalPersistence persistence)
        {
            persistence.ExecuteScript(Path.Combine(Paths.SqlScriptsFolder, "LeanPurgeOldLongTermHistoricalData.sql"), true);
        }

        /// <summary>
        /// Executes a script managing the purge of the historical table.
        /// </summary>
        /// <param name="persistence">The global persistence.</param>
        public void PurgeOldQuickHistoricalData(IGlobalPersistence persistence)
        {
            // Base time-based cutting criteria.
            persistence.ExecuteScript(Path.Combine(Paths.SqlScriptsFolder, "LeanPurgeOldQuickHistoricalData.sql"), true);
        }

        /// <summary>
        /// Remove devices from equipment and, if needed, remove their traces from persistence.
        /// </summary>
        public LeanRemoveDevicesResult RemoveDevices(IEnumerable<DeviceCoordinates> coordinates)
        {
            LeanRemoveDevicesResult result = Runtime.Equipment.ForecastRemoveDevices(coordinates.ToList());

            foreach (LeanDevice device in result.RemovedDevices)
            {
                StringBuilder sb;
                // Failing to unregister from the DAM is only traced; the device is still removed
                // from the equipment.
                if (!Runtime.Field.RemoveDevice(device.Coordinates))
                {
                    sb = new StringBuilder();
                    sb.Append($"Couldn't unregister {device} from DAM. Device has been removed from the equipment.");
                    Tracer.Trace(TraceWarning, sb.ToString());
                }
            }

            // Persistence and algorithms are touched only when the forecast succeeded, although
            // DAM unregistration above has already happened.
            if (result.Success)
            {
                AutoDiscoveryStopObserving(result.RemovedDevices);
                Runtime.RemoveDevices(result.RemovedDevices);
                Persistence.DeleteDevices(result.RemovedDevices.Select(d => d.Coordinates), true);

                Runtime.InvalidateHierarchy();

                var algorithmDeviceIds = result.RemovedDevices.Where(d => d.Coordinates.InterfaceCoordinates == InterfaceCoordinates.AlgorithmsInterfaceCoordinates).Select(d => d.Coordinates.DeviceId);
                AlgorithmManager.TurnOff(algorithmDeviceIds);
            }
            return result;
        }

        /// <summary>
        /// Completely remove a network and, if needed, from persistence.
        /// Devices belonging to that network will be removed as well.
        /// </summary>
        public void RemoveNetwork(InterfaceCoordinates coordinates)
        {
            if (Runtime?.Equipment == null)
            {
                return;
            }

            // Computes list of devices of a specified network.
            List<DeviceCoordinates> devices = Runtime.Equipment.GetDevices().Where(d => d.Coordinates.InterfaceCoordinates == coordinates).Select(d => d.Coordinates).ToList();

            // Devices are then removed
            RemoveDevices(devices);

            Runtime.RemoveNetwork(coordinates);
            Persistence.DeleteNetworks(new[] { coordinates });
            Runtime.InvalidateHierarchy();
        }

        /// <summary>
        /// Set devices in or out of maintenance mode. This will cause them to freeze in their current acquisition state and block any outgoing packets.
        /// </summary>
        /// <returns>Whether or not any of the devices was already in maintenance mode.</returns>
        public bool SetMaintenanceMode(IEnumerable<DeviceCoordinates> coordinates, bool state, DateTime? expiration = null, User user = null)
        {
            DateTime actualExpiration = expiration ?? DateTimeHelper.Never;
            bool wasAlreadyInMaintenanceMode = false;
            foreach (DeviceCoordinates deviceCoordinates in coordinates)
            {
                LeanDevice device = Runtime.Equipment[deviceCoordinates];

                if (device == null)
                {
                    continue;
                }

                // Assumes every device in the equipment has a runtime entry in the register.
                LeanDeviceRuntimeInfo runtimeInfo = Runtime.Register[deviceCoordinates];

                // Read before the assignment, so this reflects the prior state rather than the new
                // one.
                wasAlreadyInMaintenanceMode |= runtimeInfo.IsInMaintenanceMode;

                // Enable/disable maintenance mode
                runtimeInfo.MaintenanceModeExpiration = state ? actualExpiration : (DateTime?)null;

                var interfaceName = Runtime.Equipment[device.Coordinates.InterfaceCoordinates]?.Name ?? deviceCoordinates.InterfaceCoordinates.ToString();
                var deviceName = device.Template.ComputedName;
                var deviceId = device.Coordinates.DeviceId;

                if (state)
                {
                    UserAction.Instance.Trace(user, new UserActivityEquipmentMaintenanceModeOn(deviceName, deviceId, interfaceName, expiration));
                }
                else
                {
                    UserAction.Instance.Trace(user, new UserActivityEquipmentMaintenanceModeOff(deviceName, deviceId, interfaceName));
                }
            }

            return wasAlreadyInMaintenanceMode;
        }

        /// <summary>
        /// Test a combination of network settings to see if they are valid.
        /// This does test against other existing communication interfaces.
        /// </summary>
        public bool? TestInterfaceSettings(InterfaceCoordinates except, InterfaceSettings settings, FieldBusCommunicationSettings fieldbus)
        {
            if (Runtime?.Equipment == null)
            {
                return null;
            }

            // The interface under edit is excluded so it is not compared against itself.
            if (!Runtime.Equipment.AreSettingsCompatible(settings, except))
            {
                return false;
            }

            return DataAcquisitionConversion.CheckSettings(OldDam, settings, FieldbusPolicy.GetPolicyFor(fieldbus));
        }

        public void UpdateLogValuesPeriod()
        {
            // Update persistence clock period.
            _logHistoricalValuesPeriodicTask?.SetPeriod(Utilities.NoLessThan(GenericSettings.ArchiveControl.Value.RegistrationInterval, TimeSpan.FromMinutes(1)));
        }

        /// <summary>
        /// Computes changes for a network.
        /// </summary>
        /// <param name="coordinates"></param>
        /// <param name="settings"></param>
        /// <param name="fieldbus"></param>
        /// <returns></returns>
        public LeanAddNetworkResult UpdateNetwork(InterfaceCoordinates coordinates, InterfaceSettings settings, FieldBusCommunicationSettings fieldbus)
        {
            LeanAddNetworkResult result = new LeanAddNetworkResult();
            if (Runtime?.Equipment == null)
            {
                result.BlockingProblems.Add("Runtime is not ready.");
                return result;
            }

            if (!CheckAgainstMaxNumberOfModbusTcpInterfaces(settings, coordinates, result))
            {
                return result;
            }

            if (!Runtime.Equipment.AreSettingsCompatible(settings, coordinates))
            {
                result.BlockingProblems.Add($"Couldn't add the network with '{settings}' settings: another network with similar settings is already present.");
                result.InvalidSettings = true;
                return result;
            }

            LeanNetworkDefinition network = Runtime.Equipment[coordinates];
            if (network == null)
            {
                result.BlockingProblems.Add("Network does not exist.");
                return result;
            }

            network.Settings = settings;
            network.FieldBusSettings = fieldbus;

            Persistence.SaveNetwork(network);

            // The interface is restarted after saving so the field uses the persisted settings.
            Runtime.RestartNetworkInterfaceField(coordinates);

            Runtime.InvalidateHierarchy();

            return result;
        }

        /// <summary>
        /// Starts the runtime and the periodic tasks of the supervisor.
        /// </summary>
        internal void Startup()
        {
            AutoDiscoveryObserver.SupportedProtocolsGetter = coordinates =>
            {
                LeanNetworkDefinition network = Runtime.Equipment[coordinates];
                if (network != null)
                {
                    return network.Settings.NetworkProtocol;
                }

                return default(NetworkProtocol);
            };

            InitializationMonitor.Instance.Append(I18N.Init.StartLeanSupervisor);
            Runtime.Start();

            InitializationMonitor.Instance.Append(I18N.Init.StartLeanSupervisorTasks);
            // Every task is initialized before any is started, so no task runs while others are
            // still unscheduled.
            foreach (LeanPeriodicTask task in Tasks)
            {
                task.Initialize(Scheduler);
            }

            foreach (LeanPeriodicTask task in Tasks)
            {
                task.Start();
            }
        }

        private List<LeanPeriodicTask> Tasks
        {
            get
            {
                // The list is built once; changed task periods need SetPeriod, as in
                // UpdateLogValuesPeriod.
                return _tasks ?? (_tasks = new List<LeanPeriodicTask>(5)
                {
                    LeanPeriodicTask.Create("Supervisor log device status", LogDeviceStatus, TimeSpan.FromSeconds(15)),
                    LeanPeriodicTask.Create("Supervisor log historical resource values", LogSynchronousValues, new ValueLoggingStrategy(GetLoggedHistoricalPoints, false), Utilities.NoLessThan(GenericSettings.ArchiveControl.Value.RegistrationInterval, TimeSpan.FromMinutes(1))).AssignTo(out _logHistoricalValuesPeriodicTask),
                    LeanPeriodicTask.Create("Supervisor log variation values", LogVariations, GenericSettings.HistoricalVariationsQueueProcessPeriod),
                    LeanPeriodicTask.Create("Supervisor save equipment modifications", PersistModifications, TimeSpan.FromSeconds(30)),
                    LeanPeriodicTask.Create("Supervisor check driver cache", this.DeviceDriverCacheClear, TimeSpan.FromSeconds(5))
                });
            }
        }


        /// <summary>
        /// The AutoDiscovery observer can only poll test identification.
        /// </summary>
        /// <param name="eventData"></param>
        private void AfterDeviceIdentificationPolled((DeviceCoordinates coordinates, int? maskId, int? polyId) eventData)
        {
            (DeviceCoordinates coordinates, int? maskId, int? polyId) = eventData;

            LeanDevice device = Runtime.Equipment[coordinates];

            if (device == null)
            {
                return;
            }

            AutoDiscoveryStage stage = device.AutoDiscoveryInfo.Stage;
            // Only devices in an intermediate stage are processed; polls for settled or
            // non-auto-discovery devices are ignored.
            if (stage == AutoDiscoveryStage.None || stage == AutoDiscoveryStage.Identified || stage == AutoDiscoveryStage.Completed)
            {
                // Nothing to do
                return;
            }

            // No identifiers at all means identification failed. A Newborn device has not started
            // the test yet, so it is simply polled again later.
            if (!maskId.HasValue && !polyId.HasValue)
            {
                // Not done script
                if (device.AutoDiscoveryInfo.Stage == AutoDiscoveryStage.Newborn)
                {
                    // We did not even start the test, the device must be off or something, loop to next attempt.
                    return;
                }

                device.AutoDiscoveryInfo = AutoDiscoveryHelper.SetToMissed(device.AutoDiscoveryInfo);
                AutoDiscoveryObserver.MarkMiss(device.Coordinates);
            }
            else if (maskId.HasValue && polyId.HasValue)
            {
                // Mask and Poly already known
                if (device.AutoDiscoveryInfo.Stage != AutoDiscoveryStage.Completed)
                {
                    // Falls back to "mask/poly" as the display name when the driver keeper has no
                    // model name.
                    string modelName = DriverKeeper.GetModelName((uint)maskId.Value, (uint)polyId.Value).name;
                    if (string.IsNullOrEmpty(modelName))
                    {
                        modelName = $"{maskId}/{polyId}";
                    }

                    device.AutoDiscoveryInfo = AutoDiscoveryHelper.SetToIdentified(device.AutoDiscoveryInfo, modelName);
                    AutoDiscoveryObserver.MarkDiscovery(device.Coordinates, maskId.Value, polyId.Value);
                }
            }
        }

        private void AutoDiscoveryEndOfTheLoopTaskCompleteIdentified(DeviceCoordinates coordinates, int mask, int poly)
        {
            // This is a binding of a template
            LeanDevice device = Runtime.Equipment[coordinates];
            if (device == null)
            {
                return;
            }

            ModelIdentification targetedModelIdentification = new ModelIdentification()
            {
                MaskId = Convert.ToUInt16(mask),
                PolyId = Convert.ToUInt16(poly),
            };

            LeanDeviceTemplate template = TemplateLibrary.GetDefaultTemplateFor(targetedModelIdentification);

            if (template != null)
            {
                // A fresh template id keeps the device's copy separate from the library's default
                // template, while OriginalTemplateId still points to the source.
                var templateClone = template.DeepClone();
                templateClone.Id = Guid.NewGuid();
                ChangeDeviceModel(device, templateClone);
                device.OriginalTemplateId = template.Id;
                device.AutoDiscoveryInfo = AutoDiscoveryHelper.SetToCompleted(device.AutoDiscoveryInfo);
                AutoDiscoveryObserver.StopObserving(Utilities.Singleton(device.Coordinates));
            }
            else if (targetedModelIdentification.MaskAndPoly.MaskId != ModelID.VirtualDeviceMaskId || targetedModelIdentification.MaskAndPoly.PolyId == ModelID.AutoDiscoveryMicronetPolyId || targetedModelIdentification.MaskAndPoly.PolyId == ModelID.AutoDiscoveryModbusPolyId)
            {
                var modelName = OldDam.GetModelName(targetedModelIdentification.MaskId, targetedModelIdentification.PolyId).model;
                var modelNamePart = string.IsNullOrEmpty(modelName) ? targetedModelIdentification.ToString() : modelName;
                var protocolPart = device.Template.Communication.Protocol == DeviceProtocol.Micronet ? "Dalvato" : "Modbus";

                device.Template.Alias = "No template: " + modelNamePart + " (" + protocolPart + ")";
                device.AutoDiscoveryInfo = AutoDiscoveryHelper.SetToCompleted(device.AutoDiscoveryInfo);
                AutoDiscoveryObserver.StopObserving(Utilities.Singleton(device.Coordinates));
            }
        }

        private void AutoDiscoveryEndOfTheLoopTaskManageRetries(DeviceCoordinates deviceCoordinates, CommunicationInformation newCommunicationToTry, NetworkProtocol allowedProtocols)
        {
            LeanDevice device = Runtime.Equipment[deviceCoordinates];
            if (device == null)
            {
                return;
            }

            // A device that is no longer in auto discovery has its state reset, and no retry is
            // made.
            if (!device.IsAutoDiscovery)
            {
                device.AutoDiscoveryInfo = AutoDiscoveryInfo.None;
                return;
            }

            device.AutoDiscoveryInfo = AutoDiscoveryInfo.Ongoing;

            // On vérifie qu'on ne boucle pas pour rien.
            if (device.Template.Communication == newCommunicationToTry)
            {
                // Device not ready to adopt a template, we might as well test the same thing again.
                return;
            }

            // Vérifier si la nouvelle communication est d'un protocole autorisé
            if (!AutoDiscoverySwitcher.IsProtocolAllowed(deviceCoordinates, newCommunicationToTry.Protocol, allowedProtocols))
            {
                return;
            }

            // On utilise le protocole pour créer un nouveau modèle spécifiquement adapté à cette recherche.
            Guid oldId = device.OriginalTemplateId;

            LeanDeviceTemplate clone = device.Template.DeepClone();
            clone.Communication = newCommunicationToTry;
            clone.Model.ModelName = AutoDiscoverySwitcher.GetName(newCommunicationToTry);
            device.ReplaceOriginalTemplate(clone);
            device.OriginalTemplateId = oldId;
            device.EditingState.Stain();

            // Ensuite on SET le device avec connexion pour tester un autre protocole.
            AddDevices(new List<LeanDevice>(1) { device });

            // Set again after AddDevices, because the addition path may reset the auto discovery
            // state.
            device.AutoDiscoveryInfo = AutoDiscoveryInfo.Ongoing;
        }

        private void AutoDiscoveryEndOfTheLoopTasks((InterfaceCoordinates interfaceCoordinates, int maxAttempts) eventData)
        {
            (InterfaceCoordinates interfaceCoordinates, int maxAttempts) = eventData;

            LeanNetworkDefinition network = Runtime.Equipment[interfaceCoordinates];
            if (network == null)
            {
                return;
            }

            if (!network.IsPhysical)
            {
                return; // Ignore logical network.
            }

            AutoDiscoveryBatchResult autoDiscoveryBatch = AutoDiscoveryObserver.CheckAtInterfaceLoopEnd(interfaceCoordinates);
            if (autoDiscoveryBatch.Nothing)
            {
                return;
            }

            IDaNetworkInterface interfaceField = Runtime.GetDamNetworkInterface(interfaceCoordinates);
            try
            {
                // We stop the acquisition before to change the settings of the device
                interfaceField.StopAutoAcquisition();
                foreach ((DeviceCoordinates coordinates, int mask, int poly) in autoDiscoveryBatch.Identified)
                {
                    AutoDiscoveryEndOfTheLoopTaskCompleteIdentified(coordinates, mask, poly);
                }

                foreach ((DeviceCoordinates coordinates, var newCommunicationToTry) in autoDiscoveryBatch.ToRetry)
                {
                    AutoDiscoveryEndOfTheLoopTaskManageRetries(coordinates, newCommunicationToTry, network.Settings.NetworkProtocol);
                }

                // Removal happens last, so devices processed above are not removed mid-iteration.
                RemoveDevices(autoDiscoveryBatch.Remove);
            }
            finally
            {
                interfaceField?.StartAutoAcquisition();
            }
        }

        private void AutoDiscoveryStartObserving(IList<LeanDevice> devices)
        {
            List<LeanDevice> autoDiscoveryDevices = devices.Where(d => d.IsAutoDiscovery).ToList();
            if (autoDiscoveryDevices.Count == 0)
            {
                return;
            }

            // We need to change the communication template to something relevant for this task
            foreach (LeanDevice device in autoDiscoveryDevices)
            {
                // The model name reflects the protocol under test, so the device can be told apart
                // in the hierarchy.
                device.Template.Model.ModelName = AutoDiscoverySwitcher.GetName(device.Template.Communication);
                device.AutoDiscoveryInfo = AutoDiscoveryInfo.Ongoing;
            }

            AutoDiscoveryObserver.StartObserving(
                autoDiscoveryDevices,
                (int)GenericSettings.AutoDiscoveryAttemptsPerProtocol,
                GenericSettings.AutoDiscoveryTimeout
            );
        }

        private void AutoDiscoveryStopObserving(IList<LeanDevice> devices)
        {
            AutoDiscoveryObserver.StopObserving(devices.Where(d => d.IsAutoDiscovery).Select(d => d.Coordinates));
        }

        private bool CheckAgainstMaxNumberOfModbusTcpInterfaces(InterfaceSettings settings, InterfaceCoordinates coordinates, LeanAddNetworkResult result)
        {
            if (!(settings.InterfaceType is ModbusTcpIpInterface))
            {
                return true;
            }

            if (coordinates == InterfaceCoordinates.AlgorithmsInterfaceCoordinates)
            {
                return true;
            }

            // The algorithms interface never counts toward the ModbusTCP limit, and a network
            // already counted is allowed, so an update never fails on the limit.
            List<LeanNetworkDefinition> modbusTcpInterfaces = Runtime.Equipment.GetNetworks().Where(i => i.Coordinates != InterfaceCoordinates.AlgorithmsInterfaceCoordinates && i.Settings?.InterfaceType is ModbusTcpIpInterface).ToList();
            if (modbusTcpInterfaces.Any(n => n.Coordinates == coordinates))
            {
                return true;
            }

            int modbusTcpNumber = modbusTcpInterfaces.Count;
            // Example with a limit of 4: three existing networks allow a new one, while four block
            // it.
            if (modbusTcpNumber + 1 <= (int)GenericSettings.ModbusTcpMaxInterfaces)
            {
                return true;
            }

            result.LimitOfModbusTcpInterfacesExceeded = true;
            result.LimitOfModbusTcpInterfaces = (int)GenericSettings.ModbusTcpMaxInterfaces;
            result.BlockingProblems.Add($"Couldn't add the network: there are already {modbusTcpNumber} ModbusTCP networks.");

            return false;
        }

        private void ConvertOldParadigmSiteConfiguration(FerrymanToLean ferryman)
        {
            InitializationMonitor.Instance.Append(I18N.Init.CheckOldEquipmentConversion);

            LeanResult result = ferryman?.CheckAndConvert() ?? new LeanResult();

            foreach (string info in result.Info)
            {
                Tracer.Trace(TraceInfo.AddTags("Conversion"), info);
            }

            foreach (string problem in result.NonBlockingProblems)
            {
                Tracer.Trace(TraceWarning.AddTags("Conversion"), problem);
            }

            foreach (string problem in result.BlockingProblems)
            {
                Tracer.Trace(TraceError.AddTags("Conversion"), problem);
            }
        }

        /// <summary>
        /// Registers the affected devices in the runtime, starts observing auto discovery devices and saves the equipment.
        /// </summary>
        private void DeviceRuntimeAddition(LeanAddDevicesResult result)
        {
            AutoDiscoveryStartObserving(result.AllAffectedDevices.ToList());

            // Observation starts before the runtime registration so auto discovery devices get
            // their model name and state before they are added and saved.
            Runtime.AddOrReplaceDevices(result.AllAffectedDevices);
            Persistence.SaveEquipment(Runtime.Equipment, true);

            Runtime.InvalidateHierarchy();
        }

        /// <summary>
        /// Get the list of resource values to be logged at regular interval.
        /// </summary>
        private IReadOnlyList<LeanResourcePoint> GetLoggedHistoricalPoints()
        {
            // The cached list is returned under the same lock that clears it, so a reader never
            // sees a half-built list.
            lock (_syncLoggedResources)
            {
                if (_loggedHistorical != null)
                {
                    return _loggedHistorical;
                }

                List<LeanDevice> recognized = Runtime.GetRecognizedDevices();
                // Only online resources flagged for historical logging on recognized devices are
                // included; devices added later appear only after the cache is invalidated.
                _loggedHistorical = recognized.SelectMany(d => d.Template.GetResources().Where(r => r.Online && r.LoggedHistorical).Select(r => r.GetPoint(d.Coordinates))).ToReadOnlyList();
                return _loggedHistorical;
            }
        }

        /// <summary>
        /// When a device (un)define occurs.
        /// <para><see cref="_loggedHistorical"/> must be recalculated.</para>
        /// </summary>
        private void InvalidateLoggedResourcesLists()
        {
            lock (_syncLoggedResources)
            {
                _loggedHistorical = null;
            }
        }

        /// <summary>
        /// Task that saves the current running status of all devices to updateable persistence table.
        /// Also handles rise and fall of maintenance mode.
        /// </summary>
        private TaskResult LogDeviceStatus(ScheduledTaskContext<object> context)
        {
            // Maintenance expirations are checked every 15 seconds, so a device can stay in
            // maintenance up to one period past its expiration.
            Runtime.CheckMaintenanceState();

            // Newly recognized devices bring resources that must join the historical logging list.
            if (Runtime.GetDebutantes().Any())
            {
                InvalidateLoggedResourcesLists();
            }

            List<DeviceCoordinates> coordinates = Runtime.Equipment.GetAllCoordinates();
            // Runtime info is saved only for devices still present in the equipment, so entries
            // for removed devices are not written back.
            IEnumerable<LeanDeviceRuntimeInfo> infos = Runtime.Register.GetDevicesRuntimeInfo().Where(info => coordinates.Contains(info.Coordinates));
            return Persistence.SaveDeviceRuntimeInfo(infos) ? TaskResult.Success : TaskResult.RetryLater;
        }

        /// <summary>
        /// Task that executes synchronized logging of values. Synchronized because the timestamp on every of these values will be the same.
        /// </summary>
        private TaskResult LogSynchronousValues(ScheduledTaskContext<ValueLoggingStrategy> context)
        {
            DateTime now = DateTime.UtcNow;
            // The slot is based on the task's first scheduled execution when available, so every
            // value logged in one run shares a timestamp trimmed to a 5-second increment.
            DateTime datePoint = DateTimeHelper.TrimToSecondIncrements((context.FirstExecution?.ToUniversalTime()) ?? now, 5);

            datePoint = HandleLogSynchronousValuesAnomaly(datePoint);

            Dictionary<ResourceCoordinates, AcquiredValue> measurements = Runtime.GetValues(context.State.PointGetter());

            // A null result means the values could not be read; the run fails, but the anomaly
            // reference slot has already moved forward.
            if (measurements == null)
            {
                return TaskResult.RetryLater;
            }

            // An empty measurement set counts as saved, so a supervisor with no logged resources
            // does not report a failure on every tick.
            bool valuesHaveBeenSaved = measurements.Count == 0 || Persistence.LogValues(datePoint, measurements.Values.ToList(), context.State.IsShortLived, false, true);

            return valuesHaveBeenSaved ? TaskResult.Success : TaskResult.RetryLater;
        }

        /// <summary>
        /// Task that executes logging of variation queue over time, for persistence storage.
        /// </summary>
        private TaskResult LogVariations()
        {
            // Both the batch size and the backlog limit come from settings on every run, so
            // changing them takes effect on the next period.
            List<AcquiredValue> variations = Dequeue((int)GenericSettings.HistoricalVariationsQueueProcessedPerPeriod, (int)GenericSettings.HistoricalVariationsQueueLimit).ToList();

            if (variations.Count == 0)
            {
                return TaskResult.Success;
            }

            // Variations are grouped by timestamp because LogValues takes a single timestamp for
            // each batch.
            IEnumerable<IGrouping<DateTime, AcquiredValue>> grouped = from v in variations group v by v.Timestamp;
            foreach (IGrouping<DateTime, AcquiredValue> group in grouped)
            {
                DateTime key = group.Key;
                // Values whose resource has no coordinates are filtered out before saving; a group
                // can become empty and is still passed on.
                ReadOnlyList<AcquiredValue> value = group.Where(v => v.Resource?.Coordinates != null).ToReadOnlyList();

                // Values which don't have an actual resource are outaded, a new acquisition will come and replace them.
                Persistence.LogValues(key, value, true, true, true);
            }

            return TaskResult.Success;
        }

        private TaskResult PersistModifications(ScheduledTaskContext<object> context)
        {
            // Serializes saves so two runs never save the same stained devices concurrently.
            lock (_syncSave)
            {
                // Devices are saved one at a time. A failure on one does not stop the others, but
                // the task then reports NeedsHelp.
                List<LeanDevice> stained = Runtime.Equipment.GetDevices().Where(d => d.EditingState.MustBeSaved).ToList();
                if (stained.Count != 0)
                {
                    // Any saved device may have changed its resources, so the cached list of
                    // historical points is rebuilt on the next logging run.
                    InvalidateLoggedResourcesLists();

                    bool success = true;
                    foreach (LeanDevice device in stained)
                    {
                        success &= Persistence.SaveDevice(device);
                    }

                    if (!success)
                    {
                        return TaskResult.RetryLater;
                    }

                    // Take a snapshot of the equipment state when a device registration is made.
                    // But not if they're just replacing existing devices, it would cause the hierarchy to be recalculated, leading to increase the global memory.
                    if (stained.All(d => d.IsAutoDiscovery))
                    {
                        _mustTakeSnapshot = false;
                        return TaskResult.Success;
                    }

                    ParentSupervisor.Lean.Runtime.InvalidateHierarchyWithIdle();
                    _mustTakeSnapshot = false;

                    return TaskResult.Success;
                }

                // Set by the runtime after a resource registration, so a registration with no
                // device edit still refreshes the hierarchy once.
                if (_mustTakeSnapshot)
                {
                    ParentSupervisor.Lean.Runtime.InvalidateHierarchyWithIdle();
                    _mustTakeSnapshot = false;
                }

                return TaskResult.Success;
            }
        }

        /// <summary>
        /// Clear cache when drivers have changed.
        /// </summary>
        public TaskResult DeviceDriverCacheClear()
        {
            // While the debounce deadline from DeviceDriverCacheMarkChange is in the future,
            // clearing is postponed, so a burst of driver changes leads to a single clear once 30
            // seconds have passed.
            if (_deviceDriverCacheDebounce > DateTime.UtcNow)
            {
                return TaskResult.Success;
            }

            if (!OldDam.ClearDriverCache())
            {
                return TaskResult.RetryLater;
            }

            return TaskResult.Success;
        }

        private void DeviceDriverCacheClearForced()
        {
            OldDam.MarkDriverChange();
            // Resetting the debounce lets the clear that follows run at once, instead of waiting
            // for the periodic task.
            _deviceDriverCacheDebounce = DateTime.MinValue;
            _ = DeviceDriverCacheClear();
        }

        public void DeviceDriverCacheMarkChange()
        {
            // Each new mark pushes the deadline 30 seconds further, so clearing waits for a quiet
            // period.
            _deviceDriverCacheDebounce = DateTime.UtcNow + TimeSpan.FromSeconds(30);
            OldDam.MarkDriverChange();
        }

        /// <summary>
        /// Changes online/offline status of a driver on this supervisor.
        /// </summary>
        /// <returns>Was operation successful.</returns>
        public bool DriverOnlineStatusChange(string driverFilePath, bool bringOnline)
        {
            if (string.IsNullOrWhiteSpace(driverFilePath))
            {
                return false;
            }

            if (!File.Exists(driverFilePath))
            {
                return false;
            }

            // We need to ensure that this print is not already in the right directory, which would breach the whole design by putting several versions of this driver in the same directory.
            string switchedPath = Paths.SwitchDriverPathBetweenOnlineOffline(driverFilePath);
            // If switching the path returns it unchanged, the file would be uploaded onto itself;
            // the call is refused so no directory ever holds two versions of a driver.
            if (switchedPath == driverFilePath)
            {
                return false;
            }

            string fileName = Path.GetFileName(driverFilePath);
            bool successMove = true;
            // The driver is copied to a temporary file first, because DriverUpload deletes the old
            // online and offline files, which include the source path itself.
            string tempFile = Path.Combine(Paths.GetTempPath(), fileName);
            try
            {
                File.Copy(driverFilePath, tempFile, true);
            }
            catch
            {
                successMove = false;
            }

            // The upload runs even when the copy fails; it then fails on a file that does not
            // exist, and the result is combined into the return value.
            successMove &= DriverUpload(tempFile, bringOnline);

            _ = FileSystemHelper.SafeDelete(tempFile);

            return successMove;
        }

        /// <summary>
        /// Uploads a new driver into go.
        /// </summary>
        /// <remarks>New driver files are as "similar" as possible to these in SUP distributions, for example MR044M_1652_Driver_v094.xml format. Other formats are converted.</remarks>
        public bool DriverUpload(string driverFilePath, bool asOnline = true)
        {
            // Dependency on the DataAcquisition engine.
            if (DriverKeeper == null)
            {
                return false;
            }

            if (!ExtractDriver(driverFilePath, out string fileName, out Driver driver))
            {
                return false;
            }

            LeanTemplateFactory factory = new LeanTemplateFactory();

            bool totalRollback = false;

            // Try to fetch switching backup.
            byte[] rollBackArchive = DriverKeeper.GetDriverBackup(fileName, out string onlinePath, out string offlinePath, out bool wasOnline, out bool isUnknown);

            uint? mask = driver?.Anagraphics?.GetInferredMaskNumber();

            List<string> oldDriverFiles = new List<string>(2) { onlinePath, offlinePath };

            // Old files for the same mask are deleted and devices detached before the copy. From
            // this point a failed copy leaves no driver unless the rollback succeeds.
            RemovePreviousDriversAndTemplates(mask, oldDriverFiles);

            try
            {
                // Copy the new driver file to its expected location.
                File.Copy(driverFilePath, asOnline ? onlinePath : offlinePath);
            }
            catch
            {
                var forgetAboutRollbackMessage = (rollBackArchive == null) ? "" : " Rollback.";

                Tracer.Trace(TraceError, "Couldn't copy '" + fileName + "' to its destination." + forgetAboutRollbackMessage);

                totalRollback = true;
            }

            if (totalRollback)
            {
                if (rollBackArchive == null)
                {
                    return false;
                }

                (bool isUnzipSuccess, string uncompressedPath) = DriverKeeper.RollbackDriver(rollBackArchive, fileName, isUnknown);

                // Templates are recreated from the rolled-back driver only when the keeper
                // reported it as unknown.
                if (isUnzipSuccess && isUnknown)
                {
                    _ = factory.CreateAndSaveTemplatesFromDriver(uncompressedPath);
                }

                // A rollback still returns false, because the requested driver was not installed.
                return false;
            }

            // Templates are built only for an online driver; an offline driver is stored but gets
            // no templates.
            if (asOnline)
            {
                LeanResult result = factory.CreateAndSaveTemplatesFromDriverFile(onlinePath);
                foreach (var problem in result.BlockingProblems)
                {
                    Tracer.Trace(TraceError, problem);
                }

                foreach (var problem in result.NonBlockingProblems)
                {
                    Tracer.Trace(TraceWarning, problem);
                }

                foreach (var info in result.Info)
                {
                    Tracer.Trace(TraceInfo, info);
                }
            }

            // Driver and template caches must be cleared before devices are re-attached, or
            // devices could bind to the removed driver.
            DeviceDriverCacheClearForced();
            TemplateLibrary.ClearCache();

            if (asOnline)
            {
                Runtime.ReAttachDevices(mask);
            }
            else
            {
                Runtime.ComputeDriverUsers();
            }

            return true;
        }

        /// <summary>
        /// Removes a driver from this supervisor.
        /// </summary>
        /// <returns>Was operation successful or irrelevant.</returns>
        public bool RemoveDriver(string driverFilePath)
        {
            if (string.IsNullOrWhiteSpace(driverFilePath))
            {
                return false;
            }

            if (!File.Exists(driverFilePath))
            {
                // A file that is already absent counts as a successful removal.
                return true;
            }

            if (!ExtractDriver(driverFilePath, out _, out Driver driver))
            {
                return false;
            }

            uint? mask = driver?.Anagraphics?.GetInferredMaskNumber();

            List<string> oldDriverFiles = new List<string>(1) { driverFilePath };

            RemovePreviousDriversAndTemplates(mask, oldDriverFiles);

            DeviceDriverCacheClearForced();
            TemplateLibrary.ClearCache();

            Runtime.ComputeDriverUsers();

            return true;
        }

        /// <summary>
        /// Gets the driver keeper of <see cref="OldDam"/>, or null if <see cref="OldDam"/> is not an engine DAM.
        /// </summary>
        private Dalvato.Go.DataAcquisition.Engine.Drivers.DriverKeeper DriverKeeper => OldDam?.DriverKeeper as Dalvato.Go.DataAcquisition.Engine.Drivers.DriverKeeper;

        /// <summary>
        /// Extract driver, returns the extracted file path as argument.
        /// </summary>
        private static bool ExtractDriver(string filePath, out string fileName, out Driver driver)
        {
            // The out parameters are set first so every return path leaves them defined.
            driver = null;

            fileName = "";
            FileInfo fileInfo;

            try
            {
                fileName = Path.GetFileName(filePath);
                fileInfo = new FileInfo(filePath);
            }
            catch
            {
                Tracer.Trace(TraceError, $"Couldn't access '{fileName}'. Upload of device driver failed.");
                return false;
            }

            (Driver createdDriver, bool success) = Driver.TryCreateFromFile(fileInfo);
            driver = createdDriver;
            if (!success)
            {
                Tracer.Trace(TraceError, $"File '{fileName}' is not a valid driver file. Upload of device driver failed.");
                return false;
            }

            return true;
        }

        private void RemovePreviousDriversAndTemplates(uint? mask, List<string> oldDriverFiles)
        {
            // The algorithm mask is excluded, so algorithm drivers and templates are never swept
            // by mask.
            if (mask.HasValue && mask.Value != AlgorithmManager.MaskNumber)
            {
                oldDriverFiles.AddRange(DriverKeeper.GetDriverFilesForMask(mask.Value));
                // Dalvato cleanup
                TemplateLibrary.DeleteDalvatoSystemTemplatesForMask(mask.Value);
            }

            // We must remove old drivers, so that eventual drivers that don't exist anymore are wiped.
            foreach (string oldDriverFile in oldDriverFiles.Distinct())
            {
                bool hasFile = File.Exists(oldDriverFile);
                bool deleted = FileSystemHelper.SafeDelete(oldDriverFile);
                // A file that never existed is not reported; only an existing file that could not
                // be deleted is traced.
                if (hasFile && !deleted)
                {
                    Tracer.Trace(TraceWarning, $"Failed to delete driver file '{oldDriverFile}'");
                }
            }

            // Runs even with a null mask; DetachDevices then receives null.
            Runtime.DetachDevices(mask);
        }



        private struct ValueLoggingStrategy
        {
            public ValueLoggingStrategy(Func<IReadOnlyList<LeanResourcePoint>> pointGetter, bool isShortLived)
            {
                PointGetter = pointGetter;
                IsShortLived = isShortLived;
            }

            public bool IsShortLived { get; }

            /// <summary>
            /// Function that computes the list of resource points to be logged.
            /// </summary>
            public Func<IReadOnlyList<LeanResourcePoint>> PointGetter { get; }
        }
    }
}
