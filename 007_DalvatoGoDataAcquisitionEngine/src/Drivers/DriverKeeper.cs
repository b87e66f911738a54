using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers
{
    using Dalvato.Go.DataAcquisition.Common;
    using Dalvato.Go.DataAcquisition.Common.Interfaces;

    /// <summary>
    /// Keeps the drivers of the driver folder: each driver file (Consts.DRIVER_BINARY_EXTENSION)
    /// is opened with its anagraphics only, and indexed by model and by generation guid. The
    /// offline folder holds driver files that are kept but not used.
    /// </summary>
    public class DriverKeeper : IDriverKeeper
    {
        private readonly object _sync = new object();
        private DriverCollectionByModelID _byModel;
        private DriverCollectionByGUID _byGuid;

        public DriverKeeper(string onlineFolder, string offlineFolder)
        {
            OnlineFolder = onlineFolder;
            OfflineFolder = offlineFolder;
        }

        public string OnlineFolder { get; }

        public string OfflineFolder { get; }

        /// <summary>
        /// Every driver loaded from the online folder.
        /// </summary>
        public List<Driver> DriversList
        {
            get
            {
                EnsureLoaded();
                return _byGuid.MainList;
            }
        }

        /// <summary>
        /// Loads the drivers now instead of at the first lookup.
        /// </summary>
        public string DriversFolder => OnlineFolder;

        public string DriversOfflineFolder => OfflineFolder;

        /// <summary>
        /// The guids of the drivers registered devices use.
        /// </summary>
        public ICollection<Guid> DriversInUse { get; private set; } = new HashSet<Guid>();

        bool IDriverKeeper.ClearCache(bool force)
        {
            ClearCache(force);
            return true;
        }

        /// <summary>
        /// The driver folder changed: the drivers are read again when next asked for.
        /// </summary>
        public void MarkChange()
        {
            ClearCache(false);
        }

        public void MarkDriversInUse(ICollection<Guid> inUse)
        {
            DriversInUse = new HashSet<Guid>(inUse ?? new Guid[0]);
        }

        /// <summary>
        /// An algorithm is the driver of a virtual device: its mask is the virtual device mask.
        /// </summary>
        public bool IsAlgorithm(Driver driver)
        {
            return driver?.Anagraphics?.MaskNumber == ModelID.VirtualDeviceMaskId;
        }

        public void PreLoadDrivers()
        {
            EnsureLoaded();
        }

        /// <summary>
        /// Forgets the loaded drivers; they are read again at the next lookup. With
        /// reloadNow they are read at once.
        /// </summary>
        public void ClearCache(bool reloadNow)
        {
            lock (_sync)
            {
                _byModel = null;
                _byGuid = null;
            }

            if (reloadNow)
            {
                EnsureLoaded();
            }
        }

        public bool TryGetDriverByModel(ModelID model, out Driver driver)
        {
            EnsureLoaded();
            return _byModel.MainCollection.TryGetValue(model, out driver);
        }

        public bool TryGetDriverByGuid(Guid guid, out Driver driver)
        {
            EnsureLoaded();
            return _byGuid.MainCollection.TryGetValue(guid, out driver);
        }

        /// <summary>
        /// The models that have a driver, those in collision included.
        /// </summary>
        public IEnumerable<ModelID> GetOnlineModels()
        {
            EnsureLoaded();
            return _byModel.MainCollection.Keys.Concat(_byModel.DriverCollisionsCollection.Keys).ToList();
        }

        public IEnumerable<Driver> GetOnlineCollisionsByModel(ModelID model)
        {
            EnsureLoaded();
            return _byModel.DriverCollisionsCollection.TryGetValue(model, out List<Driver> drivers) ? drivers : new List<Driver>();
        }

        public IEnumerable<Driver> GetOnlineDriversWithoutModel()
        {
            EnsureLoaded();
            return _byModel.DriversWithoutModel;
        }

        /// <summary>
        /// The mask a driver file name starts with ("123_name.bin" gives 123), or null.
        /// </summary>
        public static uint? TryGetMaskFromFileName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }

            string name = Path.GetFileNameWithoutExtension(fileName);
            string digits = new string(name.TakeWhile(char.IsDigit).ToArray());
            return uint.TryParse(digits, out uint mask) ? mask : (uint?)null;
        }

        private void EnsureLoaded()
        {
            lock (_sync)
            {
                if (_byGuid != null)
                {
                    return;
                }

                var byModel = new DriverCollectionByModelID();
                var byGuid = new DriverCollectionByGUID();
                if (!string.IsNullOrEmpty(OnlineFolder) && Directory.Exists(OnlineFolder))
                {
                    foreach (string file in Directory.GetFiles(OnlineFolder, "*" + Consts.DRIVER_BINARY_EXTENSION))
                    {
                        (Driver driver, bool success) = Driver.TryCreateFromFile(new FileInfo(file));
                        if (!success)
                        {
                            EngineLog.AddMessage(EngineLogClass.Driver | EngineLogClass.Warning, file);
                            continue;
                        }

                        if (byGuid.AddDriver(driver))
                        {
                            byModel.AddDriver(driver);
                        }
                    }
                }

                _byModel = byModel;
                _byGuid = byGuid;
            }
        }
    }
}
