namespace Dalvato.Go.Business.Network
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using Common;
    using Constants.Enums;
    using BusinessObjects.Ids;
    using BusinessObjects.Settings;
    using Physical;

    /// <summary>
    /// Represents a physical interface network that dispatches the top level commands
    ///  received from supervisory devices to a set of devices installed within a site.
    /// </summary>
    public class CompositeNetwork : IGeneralNetwork
    {
        private readonly ConcurrentDictionary<DeviceCoordinates, CompositeDevice> _compositeDevices
            = new ConcurrentDictionary<DeviceCoordinates, CompositeDevice>();

        /// <summary>
        /// Initializes a new instance of the <see cref="CompositeNetwork"/> class.
        /// </summary>
        /// <param name="parentHierarchy">The interface's parent hierarchy</param>
        /// <param name="core">The core network interface being composited.</param>
        public CompositeNetwork(CompositeHierarchy parentHierarchy, IGeneralNetwork core)
        {
            // Set before AddDevices, because the devices built there receive this network as their
            // parent.
            this._parent = parentHierarchy;
            this.Core = core;
            // Every device of the core is wrapped at construction, and each wrapper copies that
            // device's resources.
            this.AddDevices(this.Core);
        }

        #region Implementation of IGeneralNetwork

        public InterfaceCoordinates Coordinates
        {
            get { return this.Core.Coordinates; }
        }

        public IEnumerable<IGeneralDevice> Devices
        {
            get { return this._compositeDevices.Values; }
        }

        public TimeSpan? EstimatedLoopTime
        {
            get { return this.Core.EstimatedLoopTime; }
        }

        public FieldBusCommunicationSettings? FieldBusSettings
        {
            get { return this.Core.FieldBusSettings; }
            // Writes through to the core network, so every view sharing that core sees the change.
            set { this.Core.FieldBusSettings = value; }
        }

        public bool IsPhysical
        {
            get { return this.Core.IsPhysical; }
        }

        public int? LoopCount
        {
            get { return this.Core.LoopCount; }
        }

        public NetworkInterfaceStatus NetworkInterfaceStatus
        {
            get { return this.Core.NetworkInterfaceStatus; }
        }

        /// <summary>
        /// Shortcut to access the Settings object name
        /// </summary>
        public string Name
        {
            get { return this.Core.Name; }
        }

        private readonly CompositeHierarchy _parent;

        /// <summary>
        /// Gets a reference to the parent hierarchy.
        /// </summary>
        public IGeneralHierarchy Parent
        {
            get { return this._parent; }
        }

        public InterfaceSettings Settings
        {
            get { return this.Core.Settings; }
        }
        #endregion

        public PhysicalInterfaceInfo AcquisitionLoopInfo
        {
            get { return this.Core.AcquisitionLoopInfo; }
        }

        public DataAcquisitionStatus AcquisitionStatus
        {
            get { return this.Core.AcquisitionStatus; }
        }

        /// <summary>
        /// The underlying network
        /// </summary>
        private IGeneralNetwork Core { get; }

        public CompositeDevice this[DeviceCoordinates deviceCoordinates]
        {
            get
            {
                CompositeDevice compositeDevice;
                // A missing coordinate gives null.
                this._compositeDevices.TryGetValue(deviceCoordinates, out compositeDevice);
                return compositeDevice;
            }
        }

        /// <summary>
        /// This method creates and adds a composite device to a network if a device
        /// with the same coordinates is not already added. If the device already exists,
        /// the current composite device is returned.
        /// </summary>
        /// <param name="device">The interface device to add</param>
        /// <returns>A matching composite device in this network</returns>
        public CompositeDevice AddDevice(IGeneralDevice device)
        {
            // A new CompositeDevice is built, copying resources, even when the coordinates already
            // exist; the read that follows returns the device stored first.
            this._compositeDevices.TryAdd(device.Coordinates, new CompositeDevice(this, device));
            CompositeDevice composite;
            this._compositeDevices.TryGetValue(device.Coordinates, out composite);
            return composite;
        }

        /// <summary>
        /// Adds every devices of the specified network to this composite network
        /// </summary>
        /// <param name="fromNetwork">The network to derive devices from</param>
        public void AddDevices(IGeneralNetwork fromNetwork)
        {
            foreach (var device in fromNetwork.Devices)
            {
                // Duplicate device coordinates are ignored; the first device kept wins.
                this._compositeDevices.TryAdd(device.Coordinates, new CompositeDevice(this, device));
            }
        }

    }
}
