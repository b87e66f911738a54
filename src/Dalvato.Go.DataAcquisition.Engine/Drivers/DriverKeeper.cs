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
        /// <summary>
        /// The driver of the model; when the model has none, a driver of the same mask, as a
        /// fallback (isFallback true). Null when there is neither.
        /// </summary>
        public (Driver driver, bool isFallback) GetDriver(uint? mask, uint? poly)
        {
            if (mask == null || poly == null)
            {
                return (null, false);
            }

            if (TryGetDriverByModel(new ModelID(mask.Value, poly.Value), out Driver driver))
            {
                return (driver, false);
            }

            Driver fallback = DriversList.FirstOrDefault(item => item.Anagraphics?.GetInferredMaskNumber() == mask);
            return (fallback, fallback != null);
        }

        /// <summary>
        /// The instrument name the driver of the model gives it; null when no driver knows it.
        /// </summary>
        public (string name, bool isModelDefined) GetModelName(uint mask, uint poly)
        {
            if (!TryGetDriverByModel(new ModelID(mask, poly), out Driver driver) || driver.Anagraphics?.AnagraphicLookup == null)
            {
                return (null, false);
            }

            AnagraphicRecord record = driver.Anagraphics.AnagraphicLookup
                .Where(item => item.Key.AsUInt32 == poly && (item.Key.IdentityCodeClass & Detection.IdentityCodeClass.AsModelCode) == Detection.IdentityCodeClass.AsModelCode)
                .Select(item => item.Value)
                .FirstOrDefault() ?? driver.Anagraphics.AnagraphicLookup.Values.FirstOrDefault();
            return string.IsNullOrEmpty(record?.InstrumentName) ? (null, false) : (record.InstrumentName, true);
        }

        /// <summary>
        /// The driver files of the online and offline folders whose name gives the mask.
        /// </summary>
        public IEnumerable<string> GetDriverFilesForMask(uint mask)
        {
            return new[] { OnlineFolder, OfflineFolder }
                .Where(folder => !string.IsNullOrEmpty(folder) && Directory.Exists(folder))
                .SelectMany(folder => Directory.GetFiles(folder, "*" + Consts.DRIVER_BINARY_EXTENSION))
                .Where(file => TryGetMaskFromFileName(file) == mask)
                .ToList();
        }

        /// <summary>
        /// A zip of the driver file of that name as it stands now (online or offline), to roll
        /// back to; null when there is none. The paths the file takes online and offline are given
        /// back, with where it was, and whether the keeper knew it (it didn't when it wasn't in
        /// either folder).
        /// </summary>
        public byte[] GetDriverBackup(string fileName, out string onlinePath, out string offlinePath, out bool wasOnline, out bool isUnknown)
        {
            onlinePath = Path.Combine(OnlineFolder ?? string.Empty, fileName);
            offlinePath = Path.Combine(OfflineFolder ?? string.Empty, fileName);
            wasOnline = File.Exists(onlinePath);
            string existing = wasOnline ? onlinePath : File.Exists(offlinePath) ? offlinePath : null;
            isUnknown = existing == null;
            if (existing == null)
            {
                return null;
            }

            using (var memory = new MemoryStream())
            {
                using (var zip = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(memory))
                {
                    zip.PutNextEntry(new ICSharpCode.SharpZipLib.Zip.ZipEntry((wasOnline ? ONLINE_ENTRY : OFFLINE_ENTRY) + fileName));
                    byte[] content = File.ReadAllBytes(existing);
                    zip.Write(content, 0, content.Length);
                    zip.CloseEntry();
                }

                return memory.ToArray();
            }
        }

        /// <summary>
        /// Puts the driver file of a backup back in the folder it was taken from; the drivers are
        /// read again. Gives the path it was put at.
        /// </summary>
        public (bool isUnzipSuccess, string uncompressedPath) RollbackDriver(byte[] archive, string fileName, bool isUnknown)
        {
            try
            {
                using (var zip = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(new MemoryStream(archive)))
                {
                    ICSharpCode.SharpZipLib.Zip.ZipEntry entry = zip.GetNextEntry();
                    if (entry == null)
                    {
                        return (false, null);
                    }

                    string folder = entry.Name.StartsWith(ONLINE_ENTRY) ? OnlineFolder : OfflineFolder;
                    string path = Path.Combine(folder, fileName);
                    using (FileStream file = File.Create(path))
                    {
                        zip.CopyTo(file);
                    }

                    ClearCache(false);
                    return (true, path);
                }
            }
            catch (Exception ex)
            {
                EngineLog.AddMessage(EngineLogClass.Error, new string[] { fileName, ex.Message });
                return (false, null);
            }
        }

        private const string ONLINE_ENTRY = "online/";
        private const string OFFLINE_ENTRY = "offline/";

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
