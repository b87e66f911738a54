/*
 * Runs one field bus network: public calls for scans, registration and automatic acquisition
 * become DamRequest objects queued on a RequestAndReplyEngine, and those requests call back into
 * EnqueueFieldBusAccess to put accesses on a priority queue. A watchdogged background thread
 * drains that queue through HandleFieldBus. It sends each access over the FieldBus opened by Start
 * and retries until a reply decodes or the retries are spent. The engine reports results through
 * the internal On methods, which update the device registers and raise the public events. Start,
 * Stop and the acquisition flags share state under _sync, and Stop kills every access still
 * waiting in the queue.
 */
namespace Dalvato.Go.DataAcquisition.Engine
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using Dalvato.Go.BusinessObjects.Settings;
    using Dalvato.Go.Common.DataTypes;
    using Dalvato.Go.Common.Watchdog;
    using Dalvato.Go.Constants.Enums;
    using Dalvato.Go.DataAcquisition.Common;
    using Dalvato.Go.DataAcquisition.Common.Interfaces;
    using Dalvato.Go.DataAcquisition.Engine.DataModels;
    using Dalvato.Go.DataAcquisition.Engine.Drivers;
    using Dalvato.Go.DataAcquisition.Engine.Drivers.Detection;
    using Dalvato.Go.DataAcquisition.Engine.FieldBusManagement;
    using Dalvato.Go.DataAcquisition.Engine.Operations;
    using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;
    using Dalvato.Go.DataAcquisition.Engine.Requests;

    /// <summary>
    /// The progress of a scan: steps done of the steps planned.
    /// </summary>
    public class ScanProgress : IScanProgress
    {
        public ScanProgress(int steps, int totalSteps)
        {
            Steps = steps;
            TotalSteps = totalSteps;
        }

        public int Steps { get; }

        public int TotalSteps { get; }
    }

    /// <summary>
    /// One field bus network of the module: its field bus (opened from the interface settings),
    /// the devices registered on it, the request and reply engine that runs their requests, and a
    /// field bus thread that sends the requests' accesses one at a time, by priority.
    /// </summary>
    public class NetworkInterface : IDaNetworkInterface
    {
        /// <summary>
        /// Returned by HandleFieldBus once the queue has been drained.
        /// </summary>
        private const int FIELD_BUS_IDLE_MILLISECONDS = 5;

        private readonly DataAcquisitionModule _parentModule;
        private readonly RequestAndReplyEngine _engine;
        /// <summary>
        /// Filled by callers that enqueue accesses and emptied by the field bus thread; Stop also
        /// drains it.
        /// </summary>
        private readonly PriorityQueue<FieldBusAccess> _fieldBusQueue = new PriorityQueue<FieldBusAccess>();
        /// <summary>
        /// Holds devices registered through RegisterDeviceNewWay. Legacy devices, and the detected
        /// list filled by scans, live in _legacyRegister. IsAddressInUse and GetRegisteredDevices
        /// look at both registers.
        /// </summary>
        private readonly DeviceRegisterForNewWay _newWayRegister = new DeviceRegisterForNewWay();
        private readonly DeviceRegisterForLegacyWay _legacyRegister = new DeviceRegisterForLegacyWay();
        private readonly object _sync = new object();
        private WatchdoggedThread _fieldBusThread;
        private FieldBus _fieldBus;
        private bool _started;
        private bool _isAcquiring;
        /// <summary>
        /// Incremented for each follow-up planner created in OnAutoAcquisitionLoopCompleted and
        /// passed to it; nothing here resets it, so it keeps growing across Stop and Start.
        /// </summary>
        private uint _loopCounterSeed;

        internal NetworkInterface(DataAcquisitionModule parentModule, uint id, string description, InterfaceSettings interfaceSettings, FieldbusPolicy timingPolicy)
        {
            _parentModule = parentModule;
            Id = id;
            Description = description;
            InterfaceSettings = interfaceSettings;
            // A null policy becomes FieldbusPolicy.None, so the timing properties below can read
            // it directly.
            GlobalTimingPolicy = timingPolicy ?? FieldbusPolicy.None;
            NetworkInterfaceStatus = NetworkInterfaceStatus.Initialized;
            // The engine gets this interface so its requests can reach the access queue and the On
            // callbacks.
            _engine = new RequestAndReplyEngine(this);
        }

        #region IDaNetworkInterface

        public uint Id { get; }

        public string Description { get; set; }

        public FieldbusPolicy GlobalTimingPolicy { get; set; }

        public IInterfaceKey InterfaceKey { get; private set; }

        public bool IsAcquiring => _isAcquiring;

        /// <summary>
        /// Builds a new list on each read, so callers get a snapshot that later scans do not
        /// change.
        /// </summary>
        public IList<IDaDevice> DetectedDevices => _legacyRegister.DetectedCollection.Values.Cast<IDaDevice>().ToList();

        public IList<IDaDevice> RegisteredDevices => GetRegisteredDevices().Cast<IDaDevice>().ToList();

        public int LoopCounter { get; private set; }

        /// <summary>
        /// Each registered device costs its auto-acquisition accesses times a full timeout per
        /// attempt plus the inter-frame delay. With timeout 100 ms, 2 retries, delay 10 ms and a
        /// device needing 4 accesses, that is 4 * (100 * 3 + 10) = 1240. The per-device products
        /// are summed as long and then cast to uint.
        /// </summary>
        public uint WorstCaseAutoAcquisitionLoopTime => (uint)GetRegisteredDevices().Sum(device => (long)device.NumberOfFieldAccessesNeededInAutoAcquisition * (GlobalTimeout * (GlobalRetryCount + 1) + (uint)Math.Max(0, GlobalTimingPolicy.InterFrameDelay)));

        /// <summary>
        /// Counts only the inter-frame delays, as if every access answered at once: the example
        /// above gives 4 * 10 = 40.
        /// </summary>
        public uint BestCaseAutoAcquisitionLoopTime => (uint)GetRegisteredDevices().Sum(device => (long)device.NumberOfFieldAccessesNeededInAutoAcquisition * (uint)Math.Max(0, GlobalTimingPolicy.InterFrameDelay));

        public uint MeasuredAutoAcquisitionTime { get; private set; }

        /// <summary>
        /// One access whose attempts all time out: timeout 100 ms and 2 retries give 100 * 3 = 300.
        /// </summary>
        public uint InterfaceKeyWorstDetectionTime => GlobalTimeout * (GlobalRetryCount + 1);

        public NetworkInterfaceStatus NetworkInterfaceStatus { get; private set; }

        public InterfaceSettings InterfaceSettings { get; private set; }

        public bool AcquisitionStartGuard { get; set; }

        public event EventHandler<EventArgs<NetworkInterfaceStatus>> InitializationComplete;
        public event EventHandler<EventArgs<IScanProgress>> ScanProgressUpdate;
        public event EventHandler<DeviceEventArgs> DeviceCoordinatesPolled;
        public event EventHandler<DeviceIdentityPollingEventArgs> DeviceIdentificationPolled;
        public event EventHandler<DeviceEventArgs> ResourceFound;
        public event EventHandler ScanForDevicesTerminated;
        public event EventHandler ScanForResourcesTerminated;
        public event EventHandler<EventArgs<int>> AcquisitionLoopCompleted;

        /// <summary>
        /// Opens the field bus and starts the engine and the field bus thread.
        /// </summary>
        public void Start()
        {
            lock (_sync)
            {
                // A second Start returns here without touching the bus, the thread or the engine,
                // and without raising InitializationComplete again.
                if (_started)
                {
                    return;
                }

                _fieldBus = CreateFieldBus(InterfaceSettings);
                // If no bus can be created, the status stays Initialized, but the thread and
                // engine still start. HandleFieldBus then marks each access unsuccessful without
                // sending it.
                NetworkInterfaceStatus = _fieldBus != null
                    ? NetworkInterfaceStatus.SystemOK
                    : NetworkInterfaceStatus.Initialized;

                _fieldBusThread = new WatchdoggedThread(HandleFieldBus, "DAM Field bus " + Description);
                _fieldBusThread.SetIsBackground(true);
                _fieldBusThread.Start();
                _engine.StartEngine(false);
                _started = true;
            }

            // Raised after leaving the lock, so handlers do not run while _sync is held.
            InitializationComplete?.Invoke(this, new EventArgs<NetworkInterfaceStatus>(NetworkInterfaceStatus));
        }

        public bool StartSync(TimeSpan timeout)
        {
            DateTime limit = DateTime.UtcNow + timeout;
            Start();
            // Start sets _started before it returns, whether it opened the bus or found it already
            // started, so this loop normally ends on its first check.
            while (!_started && DateTime.UtcNow < limit)
            {
                Thread.Sleep(1);
            }

            return _started;
        }

        public bool StopAndMutate(string networkDescription, InterfaceSettings interfaceSettings, FieldbusPolicy timingPolicy)
        {
            // Read before Stop, because Stop clears _isAcquiring; acquisition is restarted
            // afterwards only if it was running.
            bool wasAcquiring = IsAcquiring;
            Stop();
            Description = networkDescription;
            InterfaceSettings = interfaceSettings;
            GlobalTimingPolicy = timingPolicy ?? FieldbusPolicy.None;
            Start();
            if (wasAcquiring)
            {
                StartAutoAcquisition();
            }

            // Returns true whenever no exception occurs; a bus that could not be opened shows only
            // in NetworkInterfaceStatus.
            return true;
        }

        public void StartScanForDevices(IList<uint> deviceAddresses)
        {
            IList<Driver> drivers = _parentModule.DriverKeeperCore.DriversList;
            // The request gets every driver the module keeps and a copy of the addresses, so later
            // changes to the caller's list do not reach it.
            SendDamRequest(new NetworkDiscoveryRequestBuilder(this, drivers, deviceAddresses.ToList()));
        }

        public void StartScanForResources(IList<uint> deviceAddresses)
        {
            var devices = new DeviceList();
            foreach (uint address in deviceAddresses)
            {
                DeviceOldWay device = _legacyRegister.GetDetectedByKey(address);
                // Addresses with no detected device are skipped silently, so resources are scanned
                // only on devices found by an earlier device scan.
                if (device != null)
                {
                    devices.Add(device);
                }
            }

            SendDamRequest(new ClientDetectionRequestBuilder(this, devices));
        }

        public void ClearDetectedDevicesList()
        {
            _legacyRegister.ClearDetected();
        }

        public void RegisterDevices(IList<uint> deviceAddresses)
        {
            _legacyRegister.Register(deviceAddresses, _parentModule.BlackboardCore);
        }

        public void UnregisterDevices(IList<uint> deviceAddresses)
        {
            // Each address goes to both registers, so one call removes a device whichever way it
            // was registered.
            _legacyRegister.UnregisterDevices(deviceAddresses, _parentModule.BlackboardCore);
            _newWayRegister.UnregisterDevices(deviceAddresses, _parentModule.BlackboardCore);
        }

        public void ClearRegisteredDeviceList()
        {
            // ToList copies the keys of both registers first, so unregistering does not modify a
            // collection while it is being enumerated.
            UnregisterDevices(_legacyRegister.RegisteredCollection.Keys.Concat(_newWayRegister.RegisteredCollection.Keys).ToList());
        }

        public void StopScan()
        {
            // Restarts the engine with the same argument Start uses. When the interface is
            // acquiring, EnsureAutoAcquisitionPlanner then brings back the acquisition loops.
            _engine.StartEngine(false);
            if (IsAcquiring)
            {
                _engine.EnsureAutoAcquisitionPlanner();
            }
        }

        /// <summary>
        /// Starts the loops of automatic acquisition of the registered devices.
        /// </summary>
        public void StartAutoAcquisition()
        {
            lock (_sync)
            {
                // The flag is set before the planner is ensured, so
                // OnAutoAcquisitionLoopCompleted, which checks it under _sync, sees acquisition as
                // on.
                _isAcquiring = true;
                _engine.EnsureAutoAcquisitionPlanner();
            }
        }

        /// <summary>
        /// Stops the automatic acquisition: the engine restarts without its periodic requests.
        /// </summary>
        public void StopAutoAcquisition()
        {
            lock (_sync)
            {
                _isAcquiring = false;
                // Before Start there is no engine run to restart, so only the flag changes.
                if (_started)
                {
                    _engine.StartEngine(true);
                }
            }
        }

        public IKeyPollingOperationHandler GetKeyPollingOperationHandler()
        {
            return new KeyPollingOperationHandler(this);
        }

        #endregion

        #region Engine side

        internal DeviceCollection RegisteredDevicesNewWay => _newWayRegister.RegisteredCollection;

        internal DeviceCollection RegisteredDevicesOldWay => _legacyRegister.RegisteredCollection;

        /// <summary>
        /// The registered devices, new way and legacy.
        /// </summary>
        internal List<Device> GetRegisteredDevices()
        {
            // New-way devices come first in the returned list, and each call builds a new list.
            return _newWayRegister.RegisteredCollection.Values.Concat(_legacyRegister.RegisteredCollection.Values).ToList();
        }

        internal NetworkInterfaceConfigurationArguments NetworkInterfaceConfigurationArguments => new NetworkInterfaceConfigurationArguments(this);

        /// <summary>
        /// Negative policy values are clamped to 0 before the cast, so this and the two properties
        /// below never hold a wrapped negative number.
        /// </summary>
        internal uint GlobalTimeout => (uint)Math.Max(0, GlobalTimingPolicy.Timeout);

        internal uint GlobalRetryCount => (uint)Math.Max(0, GlobalTimingPolicy.RetryCount);

        internal uint GlobalNoLinkLimit => (uint)Math.Max(0, GlobalTimingPolicy.FailuresBeforeNoLink);

        /// <summary>
        /// Falls back to TimingPolicy.None while no bus is open.
        /// </summary>
        internal TimingPolicy TimingPolicy => _fieldBus?.SynchronizationPolicy ?? TimingPolicy.None;

        internal NetworkProtocol AllowedProtocols => InterfaceSettings?.NetworkProtocol ?? NetworkProtocol.None;

        /// <summary>
        /// OnScanProgressUpdate replaces the whole object rather than changing it; it starts at 0
        /// of 0.
        /// </summary>
        internal IScanProgress ScanProgress { get; set; } = new ScanProgress(0, 0);

        internal bool IsAddressInUse(uint address)
        {
            return _newWayRegister.RegisteredCollection.ContainsKey(address) || _legacyRegister.RegisteredCollection.ContainsKey(address);
        }

        internal void RegisterDeviceNewWay(DeviceNewWay device)
        {
            _newWayRegister.Register(device, _parentModule.BlackboardCore);
        }

        internal void UnregisterDeviceNewWay(DeviceNewWay device)
        {
            _newWayRegister.UnregisterDevices(new List<uint> { device.NetworkCoordinates.TargetAddress }, _parentModule.BlackboardCore);
        }

        /// <summary>
        /// Queues a request on the engine.
        /// </summary>
        internal void SendDamRequest(DamRequest request)
        {
            _engine.EnqueueRequest(request);
        }

        /// <summary>
        /// Starts a single request at once, beside the queued ones.
        /// </summary>
        internal void AddInstantRequest(DamRequest request)
        {
            _engine.AddActiveRequest(request);
        }

        /// <summary>
        /// Queues a field bus access for the given device; the field bus thread sends it.
        /// </summary>
        internal FieldBusAccess EnqueueFieldBusAccess(CommandCodec codec, byte[] outgoingData, PriorityQueueLevel priorityLevel, Device device, string description)
        {
            // A device's own timings take precedence; for a null device, the global timeout and
            // retry count are used.
            FieldBusAccessTimings timings = device?.FieldBusAccessTimings ?? new FieldBusAccessTimings(new TimeOut(GlobalTimeout), GlobalRetryCount);
            var access = new FieldBusAccess(codec, outgoingData, priorityLevel, device, description, timings.TimeOut);
            access.RetryCount = timings.RetryCount;
            // Queued at the requested level, and the access is still returned to the caller.
            _fieldBusQueue.Enqueue(access, priorityLevel);
            return access;
        }

        /// <summary>
        /// Queues a field bus access built beforehand.
        /// </summary>
        internal void EnqueueFieldBusAccess(FieldBusAccess access)
        {
            // Queued at the level stored in the access itself.
            _fieldBusQueue.Enqueue(access, access.PriorityLevel);
        }

        /// <summary>
        /// True unless a device with the same driver and identity is already detected or
        /// registered at its address.
        /// </summary>
        internal bool IsNewDevice(DeviceOldWay device)
        {
            uint address = device.NetworkCoordinates.TargetAddress;
            // A detected device at the address is compared first; the registered one is used only
            // when nothing was detected there.
            Device known = _legacyRegister.GetDetectedByKey(address);
            if (known == null && _legacyRegister.RegisteredCollection.TryGetValue(address, out Device registered))
            {
                known = registered;
            }

            // Null identity collections count as empty, so null and empty compare equal. Otherwise
            // the codes must match in order: the same driver with codes A,B versus B,A counts as
            // new.
            return known == null
                || known.Driver != device.Driver
                || !(known.IdentityCodeCollection ?? new IdentityCodeCollection()).SequenceEqual(device.IdentityCodeCollection ?? new IdentityCodeCollection());
        }

        /// <summary>
        /// Queues a field bus access carrying data to write.
        /// </summary>
        internal FieldBusAccess SubmitTransaction(CommandCodec codec, byte[] data, PriorityQueueLevel priorityLevel, Device device, string description)
        {
            // The data bytes become the access's outgoing data on the normal queue.
            return EnqueueFieldBusAccess(codec, data, priorityLevel, device, description);
        }

        internal void UpdateBlackboard(ResourceDataValueList values)
        {
            _parentModule.BlackboardCore.UpdateValue(values);
        }

        /// <summary>
        /// One loop of automatic acquisition has ended: it is counted, and the next one is planned
        /// while the interface is acquiring.
        /// </summary>
        internal void OnAutoAcquisitionLoopCompleted(AutoAcquisitionPlannerRequest planner, uint loopTimeMilliseconds)
        {
            // The counter, the measured time and the event are updated outside _sync; only the
            // decision to plan the next loop is locked.
            LoopCounter++;
            MeasuredAutoAcquisitionTime = loopTimeMilliseconds;
            AcquisitionLoopCompleted?.Invoke(this, new EventArgs<int>(LoopCounter));

            lock (_sync)
            {
                // A planner that is no longer the engine's AutoAcquisitionPlannerSeed, or that
                // finishes after acquisition was stopped, ends its chain here.
                if (_isAcquiring && _engine.AutoAcquisitionPlannerSeed == planner)
                {
                    // The next planner gets a fresh seed number and keeps the same global period.
                    var next = new AutoAcquisitionPlannerRequest(this, ++_loopCounterSeed, planner.AcquisitionDeviceConfigGlobalPeriodSeconds);
                    _engine.AutoAcquisitionPlannerSeed = next;
                    SendDamRequest(next);
                }
            }
        }

        internal void OnScanProgressUpdate()
        {
            // Each call adds one step and keeps the total, so 3 of 10 becomes 4 of 10.
            ScanProgress = new ScanProgress(ScanProgress.Steps + 1, ScanProgress.TotalSteps);
            ScanProgressUpdate?.Invoke(this, new EventArgs<IScanProgress>(ScanProgress));
        }

        internal void OnDeviceFound(Device device, NetworkCoordinates networkCoordinates)
        {
            // Only legacy devices join the detected list; other devices are just reported through
            // the event.
            if (device is DeviceOldWay legacyDevice)
            {
                _legacyRegister.AddDetected(legacyDevice);
            }

            DeviceCoordinatesPolled?.Invoke(this, new DeviceEventArgs(device, networkCoordinates.TargetAddress));
        }

        internal void OnResourcesFound(Device device)
        {
            // A device without network coordinates is reported at address 0.
            ResourceFound?.Invoke(this, new DeviceEventArgs(device, device.NetworkCoordinates?.TargetAddress ?? 0));
        }

        internal void OnScanForDevicesTerminated()
        {
            ScanForDevicesTerminated?.Invoke(this, EventArgs.Empty);
        }

        internal void OnScanForResourcesTerminated()
        {
            ScanForResourcesTerminated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Stops the engine, the field bus thread and closes the field bus.
        /// </summary>
        internal void Stop()
        {
            lock (_sync)
            {
                // Cleared even when not started, so a later Start does not resume acquisition by
                // itself.
                _isAcquiring = false;
                if (!_started)
                {
                    return;
                }

                // The engine is paused and the field bus thread stopped before the queue is
                // drained.
                _engine.PauseEngine();
                _fieldBusThread.Stop();
                FieldBusAccess access;
                // Every access still waiting is dequeued and killed, leaving the queue empty for
                // the next Start.
                while ((access = _fieldBusQueue.Dequeue()) != null)
                {
                    access.Kill();
                }

                // The bus is closed and dropped. Start opens a new one from the current
                // InterfaceSettings, which is how StopAndMutate applies new settings.
                _fieldBus?.Destroy();
                _fieldBus = null;
                NetworkInterfaceStatus = NetworkInterfaceStatus.Initialized;
                _started = false;
            }
        }

        internal void Destroy()
        {
            Stop();
            _engine.DisposeThreads();
            // The thread exists only after a first Start, hence the null check.
            _fieldBusThread?.Dispose();
        }

        #endregion

        /// <summary>
        /// Sends the queued accesses, highest priority first, each until it gets a reply or has
        /// used its retries.
        /// </summary>
        private int HandleFieldBus()
        {
            FieldBusAccess access;
            while ((access = _fieldBusQueue.Dequeue()) != null)
            {
                // Accesses whose processing has already ended are dropped without being sent.
                if (access.IsProcessingEnded())
                {
                    continue;
                }

                _fieldBusThread.Testament = "Sending -> " + access;
                if (_fieldBus == null)
                {
                    // With no bus open, the access's timeout is started and it is marked
                    // unsuccessful, with no send and no retry.
                    access.TimeOut.Start();
                    access.Status.CoreStatus = FieldBusAccess.NetworkStatus.ReceiveWasUnsuccessful;
                    continue;
                }

                // With RetryCount 2, the loop sends at attempts 0, 1 and 2 and stops when 2 < 2
                // fails, which gives three sends. RetryCount 0 gives exactly one send.
                uint attempts = 0;
                do
                {
                    _fieldBus.Send(access);
                    // A killed access stops retrying at once and keeps its Killed status.
                    if (access.Status.CoreStatus == FieldBusAccess.NetworkStatus.Killed)
                    {
                        break;
                    }

                    // A reply counts only when bytes arrived and the codec decodes them; bytes
                    // that do not decode are treated like no reply.
                    if (access.ReceivedBytes != null && access.Codec.DecodeReply(access.ReceivedBytes) != null)
                    {
                        access.Status.CoreStatus = FieldBusAccess.NetworkStatus.ReceiveWasSuccessful;
                        break;
                    }

                    // Cleared so bytes from a failed attempt do not stay on the access into the
                    // next attempt or after the last one.
                    access.ReceivedBytes = null;
                    access.Status.CoreStatus = FieldBusAccess.NetworkStatus.ReceiveWasUnsuccessful;
                }
                while (attempts++ < access.RetryCount);

                // The delay follows each access, after all its attempts, not each single send.
                if (GlobalTimingPolicy.InterFrameDelay > 0)
                {
                    Thread.Sleep(GlobalTimingPolicy.InterFrameDelay);
                }
            }

            // Reached only once Dequeue returns null, that is, when the queue is empty.
            return FIELD_BUS_IDLE_MILLISECONDS;
        }

        /// <summary>
        /// The field bus the interface settings name (a Modbus TCP connection or a serial port);
        /// null when this kind of interface can't be opened here.
        /// </summary>
        private static FieldBus CreateFieldBus(InterfaceSettings interfaceSettings)
        {
            // A null InterfaceSettings makes the switch value null, which falls to default and
            // gives no bus.
            switch (interfaceSettings?.InterfaceType)
            {
                case ModbusTcpIpInterface modbusTcp:
                    var bus = new ModbusTCPBus();
                    bus.SetupConnection(modbusTcp.EndPoint);
                    return bus;
                case SerialInterface serial:
                    var serialBus = new SerialBus(serial.ComName, interfaceSettings.ListOfSerialSettings);
                    // The serial port is opened here, while the TCP bus only has its endpoint set
                    // up.
                    serialBus.Open();
                    return serialBus;
                default:
                    return null;
            }
        }
    }
}
