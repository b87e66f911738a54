namespace Dalvato.Go.DataAcquisition.Engine
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;
    using Dalvato.Go.BusinessObjects.Settings;
    using Dalvato.Go.Common.DataTypes;
    using Dalvato.Go.Constants.Enums;
    using Dalvato.Go.DataAcquisition.Common;
    using Dalvato.Go.DataAcquisition.Common.Interfaces;
    using Dalvato.Go.DataAcquisition.Common.NewInterfaces;
    using Dalvato.Go.DataAcquisition.Engine.Binarization;
    using Dalvato.Go.DataAcquisition.Engine.Drivers;
    using Dalvato.Go.DataAcquisition.Engine.Remotization;

    /// <summary>
    /// The data acquisition module: the driver keeper, the blackboard of the acquired values and
    /// the network interfaces, by id.
    /// </summary>
    public class DataAcquisitionModule : IDataAcquisitionModule
    {
        private readonly object _sync = new object();
        private readonly Dictionary<uint, NetworkInterface> _networkInterfaces = new Dictionary<uint, NetworkInterface>();

        internal DataAcquisitionModule(DriverKeeper driverKeeper)
        {
            DriverKeeperCore = driverKeeper;
            BlackboardCore = new Blackboard();
            NewDataAcquisition = new NewDataAcquisitionModuleInterfaceHandler(this, driverKeeper);
        }

        internal DriverKeeper DriverKeeperCore { get; }

        internal Blackboard BlackboardCore { get; }

        /// <summary>
        /// The blackboard, as remote clients dump it.
        /// </summary>
        internal Blackboard BlackBox => BlackboardCore;

        internal INewDataAcquisition NewDataAcquisition { get; }

        internal Dictionary<uint, NetworkInterface> NetworkInterfaces
        {
            get
            {
                lock (_sync)
                {
                    return new Dictionary<uint, NetworkInterface>(_networkInterfaces);
                }
            }
        }

        public IBlackboard Blackboard => BlackboardCore;

        public string DriverFolder => DriverKeeperCore.OnlineFolder;

        public DriverKeeper DriverKeeper => DriverKeeperCore;

        IDriverKeeper IDataAcquisitionModule.DriverKeeper => DriverKeeperCore;

        public event EventHandler<EventArgs<Dictionary<uint, NetworkInterfaceStatus>>> ConfigurationLoaded;

        public bool ClearDriverCache()
        {
            return ((IDriverKeeper)DriverKeeperCore).ClearCache(false);
        }

        /// <summary>
        /// Counts, for each driver, the registered devices that use it.
        /// </summary>
        public void ComputeDriverUsers()
        {
            List<Device> devices = NetworkInterfaces.Values.SelectMany(networkInterface => networkInterface.GetRegisteredDevices()).ToList();
            foreach (Driver driver in DriverKeeperCore.DriversList)
            {
                driver.DriverUsers = devices.Count(device => device.Driver == driver);
            }

            DriverKeeperCore.MarkDriversInUse(devices.Where(device => device.Driver != null).Select(device => device.DriverGuid).ToList());
        }

        /// <summary>
        /// Creates the interface with the given id; one already there with that id is destroyed
        /// first.
        /// </summary>
        public IDaNetworkInterface CreateInterface(uint id, string networkDescription, InterfaceSettings interfaceSettings, FieldbusPolicy timingPolicy)
        {
            DestroyInterface(id);
            var networkInterface = new NetworkInterface(this, id, networkDescription, interfaceSettings, timingPolicy);
            lock (_sync)
            {
                _networkInterfaces[id] = networkInterface;
            }

            return networkInterface;
        }

        public void DestroyAllInterfaces()
        {
            foreach (uint id in NetworkInterfaces.Keys)
            {
                DestroyInterface(id);
            }
        }

        public bool DestroyInterface(uint id)
        {
            NetworkInterface networkInterface;
            lock (_sync)
            {
                if (!_networkInterfaces.TryGetValue(id, out networkInterface))
                {
                    return false;
                }

                _networkInterfaces.Remove(id);
            }

            networkInterface.ClearRegisteredDeviceList();
            networkInterface.Destroy();
            return true;
        }

        /// <summary>
        /// Runs a command of a remote client: the archived command is executed on this module
        /// and its archived result returned.
        /// </summary>
        public byte[] ExecuteRemote(byte[] request)
        {
            object result;
            try
            {
                if (BinarizationHelpers.BinaryDeserialize(request) is DamRemoteCommand command)
                {
                    command.Dam = this;
                    command.StartExecute();
                    Stopwatch waited = Stopwatch.StartNew();
                    while (command.WaitCondition() && waited.ElapsedMilliseconds < command.Timeout)
                    {
                        Thread.Sleep(10);
                    }

                    result = command.EndExecute();
                }
                else
                {
                    result = new RCFailure("Not a remote command");
                }
            }
            catch (Exception exception)
            {
                result = new RCFailure(exception.Message);
            }

            return BinarizationHelpers.BinarySerialize(result);
        }

        public IDriverFileInfo GetDriverFileInfo(string path)
        {
            return new DriverFileInfo(path);
        }

        public IBlackboard GetEmptyBlackboard()
        {
            return new Blackboard();
        }

        /// <summary>
        /// The instrument name of the model, from the driver of the model; not defined when no
        /// driver knows it.
        /// </summary>
        public (string model, bool isModelDefined) GetModelName(uint? mask, uint? poly)
        {
            if (mask.HasValue && poly.HasValue)
            {
                (string name, bool isModelDefined) = DriverKeeperCore.GetModelName(mask.Value, poly.Value);
                if (isModelDefined)
                {
                    return (name, true);
                }
            }

            return (string.Format("{0}/{1}", mask, poly), false);
        }

        public IReadOnlyDictionary<uint, IDaNetworkInterface> GetNetworkInterfaces()
        {
            return new ReadOnlyDictionary<uint, IDaNetworkInterface>(NetworkInterfaces.ToDictionary(item => item.Key, item => (IDaNetworkInterface)item.Value));
        }

        public void LoadConfiguration(byte[] data)
        {
            throw new IntentionallyNotImplementedException();
        }

        public byte[] SaveConfiguration()
        {
            throw new IntentionallyNotImplementedException();
        }

        public void SetRemoteHelper()
        {
            throw new IntentionallyNotImplementedException();
        }

        public void MarkDriverChange()
        {
            DriverKeeperCore.MarkChange();
        }

        public void PreLoadDrivers()
        {
            DriverKeeperCore.PreLoadDrivers();
        }

        /// <summary>
        /// The drivers of the driver folder, without the algorithms when asked.
        /// </summary>
        public List<Driver> GetDrivers(bool excludeAlgorithms)
        {
            return DataAcquisitionModuleOfflineUtils.GetDrivers(excludeAlgorithms);
        }

        /// <summary>
        /// The driver whose original file name is the given one, or null.
        /// </summary>
        public Driver GetDriver(string driverOriginalFileName)
        {
            return DataAcquisitionModuleOfflineUtils.GetDriver(driverOriginalFileName);
        }
    }

    /// <summary>
    /// The one data acquisition module of the process.
    /// </summary>
    public static class TheOneAndOnlyDam
    {
        private static readonly object Sync = new object();
        private static DataAcquisitionModule _module;

        public static IDataAcquisitionModule DataAcquisitionModule => _module;

        public static INewDataAcquisition NewDataAcquisition => _module?.NewDataAcquisition;

        /// <summary>
        /// Creates the module over the given driver keeper; only once.
        /// </summary>
        public static (IDataAcquisitionModule damModule, INewDataAcquisition newDataAcquisition) Initialize(DriverKeeper driverKeeper)
        {
            lock (Sync)
            {
                if (_module != null)
                {
                    throw new InvalidOperationException("The data acquisition module is already initialized");
                }

                _module = new DataAcquisitionModule(driverKeeper);
                return (_module, _module.NewDataAcquisition);
            }
        }
    }
}
