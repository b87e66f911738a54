using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Business.Network.Physical;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.Business.DataAcquisition;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Delegates;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Business.Network;

namespace Dalvato.Go.Business.Discovery
{
    /// <summary>
    /// Scans one physical interface in two phases, devices then their resources, each waiting on an
    /// event with a timeout.
    /// </summary>
    public sealed class InterfaceDiscoverer
    {
        #region Private fields

        private readonly object _deviceLock = new object();

        private readonly object _startResetSync = new object();

        private Wallet<uint> _checkedAddressesWallet;

        private List<uint> _deviceAddressesSearch;

        private bool _hasBeenReset;

        private bool _isEnabled;

        private RangeSet<DeviceId> _scanRange;

        #endregion

        #region Constructors and destructors

        internal InterfaceDiscoverer(SiteDiscoverer siteDiscoverer, PhysicalInterface newInterface)
        {
            this.Interface = newInterface;
            this.SiteDiscoverer = siteDiscoverer;
            IsEnabled = true;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Check the state of a device (addressable object) through its address
        /// </summary>
        /// <param name="id">The id of the device to check</param>
        /// <returns></returns>
        public AddressDiscoveryState this[DeviceId id]
        {
            get
            {
                // Addresses outside the scan range are never reported as pending or missed.
                if (!ScanRange.Contains(id))
                {
                    return AddressDiscoveryState.None;
                }

                if (!IsDiscovering && !HasFinished)
                {
                    return AddressDiscoveryState.ToBeScanned;
                }

                if (Interface.Resources.Any(r => r.Coordinates.DeviceId == id))
                {
                    return AddressDiscoveryState.ResourcesFound;
                }

                if (DiscoveredDeviceInfoList.Any(d => d.Id == id))
                {
                    return AddressDiscoveryState.DeviceFound;
                }

                // Modbus needs two recorded polls of an address before it counts as missed, other
                // protocols one, so a single failed poll on a busy Modbus bus is not final.
                return CheckedAddressesWallet[
                           (uint) id.Address] >= (Interface.Settings.NetworkProtocol == NetworkProtocol.Modbus ? 2 : 1)
                           ? AddressDiscoveryState.Missed
                           : AddressDiscoveryState.ToBeScanned;
            }
        }

        /// <summary>
        /// Gets the number of addresses in the scan range that have been found or missed.
        /// </summary>
        public int CheckedAddresses
        {
            get
            {
                // Counts addresses in DeviceFound, ResourcesFound or Missed state.
                return ScanRange.Count(di =>
                {
                    var state = this[di];
                    return state == AddressDiscoveryState.DeviceFound || state == AddressDiscoveryState.ResourcesFound ||
                           state == AddressDiscoveryState.Missed;
                });
            }
        }

        #endregion

        #region Internal properties

        internal void Reset()
        {
            // Set first so a running DiscoveryProcedure sees it and skips the resource phase.
            _hasBeenReset = true;
            IsDiscovering = false;
            HasFinished = false;
            DataAcquisition.StopScan();
            // Releases any thread still waiting, then drops the event so late terminate handlers
            // have nothing to set.
            if (ProcessingFinished != null)
            {
                // ReSharper disable once PossiblyMistakenUseOfParamsMethod
                ProcessingFinished.Set();
                ProcessingFinished = null;
            }
            if (DiscoveryThread != null)
            {
                DiscoveryThread.Abort();
            }
            CheckedAddressesWallet.Clear();
            DetachEvents();
        }

        /// <summary>
        /// Gets the interface data acquisition.
        /// </summary>
        /// <value>
        /// The interface data acquisition.
        /// </value>
        internal IDaNetworkInterface DataAcquisition
        {
            get
            {
                // Attach is called on every access so the interface is registered before its
                // acquisition object is looked up.
                Interface.Attach();
                return BusinessLogicInitialization.Dam.NetworkInterfaces[(uint) Interface.Coordinates.Id];
            }
        }

        /// <summary>
        /// Gets the discovered device information list from data acquisition.
        /// </summary>
        /// <value>
        /// The device information list.
        /// </value>
        public List<IDaDevice> DiscoveredDeviceInfoList
        {
            // ReSharper disable once PossiblyMistakenUseOfParamsMethod
            get { return DataAcquisition.DetectedDevices.ToList(); }
        }

        /// <summary>
        /// Gets a value indicating whether discovery finished.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [has finished]; otherwise, <c>false</c>.
        /// </value>
        public bool HasFinished { get; private set; }

        /// <summary>
        /// Gets a value indicating whether [includes supervisor address].
        /// <para/>
        /// This can happen when the Supervisor is scanning itself. We don't want to scan this address, 
        /// since we can only see devices that are not ourselves from the point of view of the rest of the network...
        /// <para/>
        /// Note that the list ScanRange still includes the address of the supervisor so that calls within the network service
        /// can still return a device.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [includes supervisor address]; otherwise, <c>false</c>.
        /// </value>
        internal bool IncludesSupervisorAddress { get; private set; }

        /// <summary>
        /// Gets the interface.
        /// </summary>
        /// <value>
        /// The interface.
        /// </value>
        public PhysicalInterface Interface { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is discovering.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is discovering; otherwise, <c>false</c>.
        /// </value>
        public bool IsDiscovering { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsEnabled
        {
            get { return _isEnabled && Interface?.Site != null; }
            internal set { _isEnabled = value; }
        }

        public float ProgressPercent
        {
            // Clamped to 0..1, and 0 on an empty range to avoid dividing by zero; 30 of 120
            // checked gives 0.25.
            get { return TotalAddresses != 0 ? Utilities.Between(1f*CheckedAddresses/TotalAddresses, 0f, 1f) : 0f; }
        }

        /// <summary>
        /// Gets the scanned address range.
        /// </summary>
        /// <value>
        /// The scan range.
        /// </value>
        public RangeSet<DeviceId> ScanRange
        {
            get
            {
                // Falls back to the interface default range, then to an empty range for its
                // protocol, and with no interface to the full Modbus range.
                if (_scanRange == null && Interface != null)
                {
                    _scanRange = Interface.DefaultAddressRange;
                }

                return _scanRange ??
                       (Interface != null
                           ? _scanRange = DeviceId.Void(Interface.Settings.NetworkProtocol)
                           : DeviceId.ModbusFullRange);
            }
            internal set
            {
                _scanRange = value;

                if (_scanRange != null && _scanRange.Contains(DeviceId.SupervisorId))
                {
                    // The supervisor address is removed from what is scanned; the flag records
                    // whether it was requested on an interface other than the system one.
                    _scanRange -= DeviceId.SupervisorId; // The supervisor only appears if we are scanning its own interface
                    IncludesSupervisorAddress = (Interface.Coordinates != InterfaceCoordinates.SystemInterfaceCoordinates);
                }
                else
                {
                    IncludesSupervisorAddress = false;
                }
                // Forces the address list to be rebuilt from the new range on next use.
                _deviceAddressesSearch = null;
            }
        }

        /// <summary>
        /// Gets the total addresses.
        /// </summary>
        /// <value>
        /// The total addresses.
        /// </value>
        public int TotalAddresses
        {
            get { return ScanRange.Count(); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Starts the scan, asynchronously.
        /// </summary>
        /// <returns></returns>
        internal void Start()
        {
            lock (_startResetSync)
            {
                _hasBeenReset = false;
                // ReSharper disable once AccessToDisposedClosure
                DiscoveryThread = new Thread(DiscoveryProcedure) {Name = $"ScanThread: {Interface}", IsBackground = true };
                DiscoveryThread.Start();
            }
        }

        /// <summary>
        /// Runs the scan on the caller thread; the lock is held for the whole scan, so Start blocks
        /// until it ends.
        /// </summary>
        internal void SynchronousStart()
        {
            lock (_startResetSync)
            {
                _hasBeenReset = false;
                DiscoveryProcedure();
            }
        }

        /// <summary>
        /// Attaches the events.
        /// </summary>
        private void AttachEvents()
        {
            DataAcquisition.DeviceCoordinatesPolled += DataAcquisitionDeviceCoordinatesPolled;
            DataAcquisition.ResourceFound += DataAcquisitionResourceFound;
            DataAcquisition.ScanForDevicesTerminated += ScanForDevicesTerminated;
            DataAcquisition.ScanForResourcesTerminated += ScanForResourcesTerminated;
        }

        /// <summary>
        /// Handles the DeviceFound event of the DataAcquisition control.
        /// </summary>
        private void DataAcquisitionDeviceCoordinatesPolled(object sender, DeviceEventArgs e)
        {
            // Device and resource events arrive from acquisition threads; this lock serializes
            // site updates and the wallet count.
            lock (_deviceLock)
            {
                if (e.Device != null)
                {
                    var newDevice = DataAcquisitionConversion.CreateDevice(Interface, e.Device);
                    Interface.Site.Add((CompactDevice)newDevice);
                    OnDeviceFound(newDevice);
                }
                else
                {
                    // We are polling a potential device address: we recorded the polling, but it has not been included in our network list.
                    // We keep a record of it just in case, as the first scan could have possibly failed on a temporarily stalled communication bus 
                    // (often depending on the network load, especially on TCP/IP network (EthCO2)).
                    var coordinates = new DeviceCoordinates(Interface.Id, new DeviceId((int)e.NetworkCoordinates));
                    OnDeviceMissed(coordinates);
                }
                // Counted for found and missed polls alike, so repeated polls of one address
                // accumulate toward the missed threshold.
                CheckedAddressesWallet.Add(e.NetworkCoordinates);
            }
        }

        /// <summary>
        /// Handles the ManyResourcesFound event of the DataAcquisition control.
        /// </summary>
        private void DataAcquisitionResourceFound(object sender, DeviceEventArgs e)
        {
            lock (_deviceLock)
            {
                var devId = e.Device.Id;                
                foreach (var resource in e.Device.Resources)
                {
                    // Every resource of the event belongs to the same device.
                    var physicalDevice = this.Interface[devId];
                    CompactResource newResource = DataAcquisitionConversion.CreatePhysicalResource(physicalDevice, resource);
                    physicalDevice.Site.Add(newResource);
                    OnResourceFound(newResource);
                }
           }
        }

        /// <summary>
        /// Detaches the events.
        /// </summary>
        private void DetachEvents()
        {
            DataAcquisition.DeviceCoordinatesPolled -= DataAcquisitionDeviceCoordinatesPolled;
            DataAcquisition.ResourceFound -= DataAcquisitionResourceFound;
            DataAcquisition.ScanForDevicesTerminated -= ScanForDevicesTerminated;
            DataAcquisition.ScanForResourcesTerminated -= ScanForResourcesTerminated;
        }
       
        /// <summary>
        /// Discoveries the procedure.
        /// </summary>
        private void DiscoveryProcedure()
        {
            IsDiscovering = true;
            // Each phase waits at most 60 minutes, 3,600,000 ms, which still fits in an int.
            var timeToWait = (int) (TimeSpan.FromMinutes(60)).TotalMilliseconds;
            var timeToWait2 = (int) (TimeSpan.FromMinutes(60)).TotalMilliseconds;

            try
            {
                AttachEvents();

                // The first loop call StartScanForDevices and waits that WaitHandle sets the event
                // by calling DataAquisition.Device_ScanForDevicesTerminated handler

                SiteDiscoverer.T($"Discovery started on interface {Interface.Name} [{Interface.FieldbusSettings}, {Interface.Settings}]");
                // Created before the scan starts so a terminate event raised quickly is not lost.
                ProcessingFinished = new AutoResetEvent(false);

                // Clears old results so the discovered addresses reflect only this scan.
                DataAcquisition.ClearDetectedDevicesList();
                // When StartScanForDevices finishes this method will set the WaitHandle via ProcessingFinished field
                // that is ScanForDevicesTerminated subscribed to Scan_ScanForDevicesTerminated event
                DataAcquisition.StartScanForDevices(DeviceAddressesSearch);

                // Wait till DataAquisition_ScanForDevicesTerminated sets the event, or until the timeout expires

                var hasFinished = ProcessingFinished.WaitOne(timeToWait, false);
                var range = new RangeSet<DeviceId>(DiscoveredDeviceAddresses.Select(a => new DeviceId((int)a)), DeviceId.Successor);
                var discoveredCoordinates = range;
                if (hasFinished)
                {
                    SiteDiscoverer.T($"{Interface.Name}: all {DeviceAddressesSearch.Count} addresses have been checked." +
                                     $" {DiscoveredDeviceAddresses.Count} devices have been discovered at {discoveredCoordinates}.");
                }
                else
                {
                    SiteDiscoverer.T($"{Interface.Name}: timeout ({TimeSpan.FromMilliseconds(timeToWait)})! " +
                                     $"{DiscoveredDeviceAddresses.Count} devices have been discovered so far at {discoveredCoordinates}.");
                }

                // After a timeout the scan is stopped so it does not keep raising events after the
                // handlers are detached.
                if (!hasFinished)
                {
                    // Timeout occured ... just in case, we stop the scan
                    DataAcquisition.StopScan();
                }

                // A reset during the device phase ends the procedure before resources are loaded;
                // finally still runs.
                if (_hasBeenReset)
                {
                    return;
                }

                // Start loading resources

                ProcessingFinished = new AutoResetEvent(false);
                // Resources are requested only for addresses found in the device phase.
                DataAcquisition.StartScanForResources(DiscoveredDeviceAddresses);

                // Wait till the TerminateScanForResources event sets, or until the timeout expires

                var finishedLoading = false;
                if (ProcessingFinished != null)
                {
                    finishedLoading = ProcessingFinished.WaitOne(timeToWait2, false);
                }
                SiteDiscoverer.T((finishedLoading
                    // ReSharper disable once PossiblyMistakenUseOfParamsMethod
                    ? Interface.Name + ": all resources of all discovered devices have been loaded."
                    : $"{Interface.Name}: timeout ({TimeSpan.FromMilliseconds(timeToWait)})!" +
                      $" Not all resources have been loaded."));
                // A timed-out resource scan is stopped for the same reason as the device scan.
                if (!finishedLoading)
                {
                    DataAcquisition.StopScan();
                }
            }
            finally
            {
                // ReSharper disable once UseNullPropagation
                if (ProcessingFinished != null)
                {
                    // Wakes any other waiter on the event before handlers are detached.
                    ProcessingFinished.Set();
                }

                DetachEvents();
                OnTerminated();
                IsDiscovering = false;
                // Set last, so the indexer moves from ToBeScanned to final states only after the
                // scan has ended.
                HasFinished = true;
            }
        }

        /// <summary>
        /// Handles the DeviceFound event of the DataAcquisition control.
        /// </summary>
        private void OnDeviceFound(CompactDevice device)
        {
            if (SiteDiscoverer != null)
            {
                SiteDiscoverer.OnInterfaceDeviceFound(device);
            }
        }

        private void OnDeviceMissed(DeviceCoordinates coordinates)
        {
            if (SiteDiscoverer != null)
            {
                SiteDiscoverer.OnInterfaceDeviceMissed(coordinates);
            }
        }

        /// <summary>
        /// Handles the DataAquisition_ResourceFound event of the DataAcquisition_ control.
        /// </summary>
        private void OnResourceFound(CompactResource resource)
        {
            if (SiteDiscoverer != null)
            {
                SiteDiscoverer.OnInterfaceResourceFound(resource);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:Terminated" /> event.
        /// </summary>
        private void OnTerminated()
        {
            if (SiteDiscoverer != null)
            {
                SiteDiscoverer.OnInterfaceTermination();
            }
        }

        /// <summary>
        /// Handles the ScanForDevicesTerminated event of the Scan control.
        /// </summary>
        private void ScanForDevicesTerminated(object sender, EventArgs e)
        {
            ProcessingFinished?.Set();
        }

        /// <summary>
        /// Handles the PhysicalDevice event of the Scan control.
        /// </summary>
        private void ScanForResourcesTerminated(object sender, EventArgs e)
        {
            ProcessingFinished?.Set();
        }

        #endregion

        #region Private properties

        /// <summary>
        /// Gets the checked addresses walled
        /// </summary>
        private Wallet<uint> CheckedAddressesWallet
        {
            get
            {
                lock (_deviceLock)
                {
                    // Lazily created under the same lock as the event handlers so two threads
                    // cannot create separate wallets.
                    return _checkedAddressesWallet ?? (_checkedAddressesWallet = new Wallet<uint>());
                }
            }
        }

        /// <summary>
        /// Gets the device addresses searches method.
        /// </summary>
        private List<uint> DeviceAddressesSearch
        {
            get
            {
                // Cached until ScanRange is set again; built from the range with the supervisor
                // address already removed.
                return _deviceAddressesSearch ?? (_deviceAddressesSearch = ScanRange.Select(id => (uint)id.Address).ToList());
            }
        }

        /// <summary>
        /// Gets the device addresses.
        /// </summary>
        private List<uint> DiscoveredDeviceAddresses
        {
            // A new copy on each access, so counts read at different times can differ while the
            // scan runs.
            get { return new List<uint>(DataAcquisition.DetectedDevices.Select(device => (uint) device.Id.Address)); }
        }

        /// <summary>
        /// Gets the discovery thread.
        /// </summary>
        /// <value>
        /// The discovery thread.
        /// </value>
        private Thread DiscoveryThread { get; set; }

        /// <summary>
        /// Gets or sets the Processing Finished Event (via an AutoResetEvent).
        /// </summary>
        /// <value>
        /// The processing finished.
        /// </value>
        private AutoResetEvent ProcessingFinished { get; set; }

        /// <summary>
        /// Gets the site discoverer.
        /// </summary>
        private SiteDiscoverer SiteDiscoverer { get; }

        #endregion
    }
}
