/*
 * Keeps the lean equipment configuration and the device template library as files under one base
 * folder, which defaults to a Data folder inside the application folder. Startup fixes that folder
 * and creates it along with the two template subfolders; StartupNew also deletes the main and log
 * store files through Reset. SaveEquipment writes a clone of the equipment as indented JSON to
 * currentConfiguration.json, either at once or through a lazily started queue, and GetEquipment
 * reads that same file back. Template lookups scan the JSON files of the custom or Dalvato folder
 * on each enumeration. The remaining members return false, null or empty results without touching
 * disk.
 */
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.Business.Lean;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Lean;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using static Dalvato.Go.Common.Helpers.Utilities;

namespace Dalvato.Go.Persistence.Manager.Lean
{
    public class FileSystemBasedLeanPersistenceManager : ILeanPersistenceManager
    {
        #region Constants

        /// <summary>
        /// Store names that GetStoreFileName turns into main.json and log.json inside BaseFolder;
        /// Reset deletes both files.
        /// </summary>
        private const string LogStoreName = "log";

        private const string MainStoreName = "main";

        #endregion Constants

        #region Fields

        /// <summary>
        /// Null until the first read or set; see BaseFolder.
        /// </summary>
        private string _baseFolder;

        /// <summary>
        /// Created and started on first use through EquipmentSaveQueue, so no queue exists until
        /// the first asynchronous save.
        /// </summary>
        private SyncQueue<LeanEquipment> _equipmentSaveQueue;

        #endregion Fields

        #region Properties

        internal string BaseFolder
        {
            // Setting null, as Startup does when no folder is passed, leaves the field empty, and
            // the next read derives and caches the Data folder under the application folder again.
            get => _baseFolder ?? (_baseFolder = Path.Combine(FileSystemHelper.ApplicationFolder, "Data"));
            set => _baseFolder = value;
        }

        internal string CustomTemplatesFolder => Path.Combine(BaseFolder, "TemplatesCustom");

        internal string DalvatoTemplatesFolder => Path.Combine(BaseFolder, "TemplatesDalvato");

        private SyncQueue<LeanEquipment> EquipmentSaveQueue
        {
            get
            {
                if (_equipmentSaveQueue != null)
                {
                    return _equipmentSaveQueue;
                }

                // Each queued item is handed to DoSave, and the lambda passes DoSave's bool back
                // to the queue; the comparison returns true for any pair of items.
                _equipmentSaveQueue = new SyncQueue<LeanEquipment>(e => DoSave(e))
                {
                    IdempotentComparison = (a, b) => true,
                    PreBurstSafetyTimeout = TimeSpan.FromMinutes(1)
                };

                // Start is called before the queue is returned, so every caller of this property
                // gets a queue on which Start has already run.
                _equipmentSaveQueue.Start();

                return _equipmentSaveQueue;
            }
        }

        /// <summary>
        /// The single file that DoSave writes and GetEquipment reads.
        /// </summary>
        private string SimpleConfigurationFilePath => Path.Combine(BaseFolder, "currentConfiguration.json");

        #endregion Properties

        #region Methods

        #region Public Methods

        public bool ClearDevicesAndResources() => false;

        public bool ClearLogHistory() => false;

        public bool DeleteDevices(IEnumerable<DeviceCoordinates> deviceCoordinates, bool asynchronous = false) => false;

        /// <summary>
        /// Matches are gathered in a first pass and deleted in a second; a file that does not parse
        /// into a template is never deleted, and the asynchronous flag is not read.
        /// </summary>
        public bool DeleteDalvatoTemplates(Predicate<LeanDeviceTemplate> criteria, bool asynchronous = false)
        {
            if (!Directory.Exists(DalvatoTemplatesFolder))
            {
                // A missing folder means there is nothing to delete, which counts as success.
                return true;
            }

            var files = FileSystemHelper.CollectFiles(DalvatoTemplatesFolder, new[] { "*.json" });
            var toDelete = new List<string>();

            foreach (var file in files)
            {
                var template = LeanDeviceTemplate.FromJsonFile(file);

                if (template != null && criteria(template))
                {
                    toDelete.Add(file);
                }
            }

            var result = true;

            foreach (var file in toDelete)
            {
                // Every deletion is attempted even after one fails, and any single failure makes
                // the result false.
                result &= FileSystemHelper.SafeDelete(file, false);
            }

            return result;
        }

        public bool DeleteNetworks(IEnumerable<InterfaceCoordinates> coordinates, bool asynchronous = false) => false;

        public bool DeleteResources(IEnumerable<ResourceCoordinates> resourceCoordinates, bool asynchronous = false) => false;

        /// <summary>
        /// As an iterator, the folder check and file scan run only when the caller enumerates, and
        /// again on each enumeration. A template is yielded only if it parses, is not flagged
        /// invalid and is not marked as a Dalvato template; a missing AuthoringNotes counts as
        /// valid.
        /// </summary>
        public IEnumerable<LeanDeviceTemplate> GetCustomTemplates()
        {
            if (!Directory.Exists(CustomTemplatesFolder))
            {
                yield break;
            }

            var files = FileSystemHelper.CollectFiles(CustomTemplatesFolder, new[] { "*.json" });

            foreach (var file in files)
            {
                var template = LeanDeviceTemplate.FromJsonFile(file);

                if (template != null && !(template.AuthoringNotes?.IsInvalid ?? false) && !template.IsDalvatoTemplate)
                {
                    yield return template;
                }
            }
        }

        public IEnumerable<LeanDeviceRuntimeInfo> GetDeviceRuntimeInfo()
        {
            yield break;
        }

        /// <summary>
        /// Mirror of GetCustomTemplates over the Dalvato folder, keeping only templates marked as
        /// Dalvato templates.
        /// </summary>
        public IEnumerable<LeanDeviceTemplate> GetDalvatoTemplates()
        {
            if (!Directory.Exists(DalvatoTemplatesFolder))
            {
                yield break;
            }

            var files = FileSystemHelper.CollectFiles(DalvatoTemplatesFolder, new[] { "*.json" });

            foreach (var file in files)
            {
                var template = LeanDeviceTemplate.FromJsonFile(file);

                if (template != null && !(template.AuthoringNotes?.IsInvalid ?? false) && template.IsDalvatoTemplate)
                {
                    yield return template;
                }
            }
        }

        /// <summary>
        /// retrievalOption and interval are not read, so the whole saved configuration comes back.
        /// A missing file or JSON that fails to deserialize gives null, while an error raised by
        /// reading the file is not caught.
        /// </summary>
        public LeanEquipment GetEquipment(EquipmentRetrievalOption retrievalOption, TimeInterval? interval = null)
        {
            if (!File.Exists(SimpleConfigurationFilePath))
            {
                return null;
            }

            var json = File.ReadAllText(SimpleConfigurationFilePath);
            // With Ignore, a JSON value equal to a member's default is not assigned, so that
            // member keeps whatever the object's constructor gave it.
            var settings = new JsonSerializerSettings()
            {
                DefaultValueHandling = DefaultValueHandling.Ignore
            };

            try
            {
                return JsonConvert.DeserializeObject<LeanEquipment>(json, settings);
            }
            catch
            {
                return null;
            }
        }

        public IEnumerable<HistoricalResourceValueTimed> GetHistoricalData(IGeneralResource resource, TimeInterval timeInterval, bool quick = false) => Array.Empty<HistoricalResourceValueTimed>();

        public IEnumerable<IHistoricalCoalescence> GetLeanData(IHistoricalDataRequest request) => Array.Empty<IHistoricalCoalescence>();

        public LeanHierarchyResource GetResource(ResourceCoordinates coordinates) => null;

        public IEnumerable<LeanResourcePoint> GetResourcePoints() => Array.Empty<LeanResourcePoint>();

        public bool LogValues(DateTime timestamp, IReadOnlyCollection<AcquiredValue> values, bool shortLived, bool isVariation, bool asynchronous) => false;

        /// <summary>
        /// Deletes main.json and log.json from BaseFolder, then runs store initialization, and
        /// returns this so StartupNew can chain it after Startup.
        /// </summary>
        public ILeanPersistenceManager Reset()
        {
            FileSystemHelper.SafeDelete(GetStoreFileName(MainStoreName), true);
            FileSystemHelper.SafeDelete(GetStoreFileName(LogStoreName), true);

            InitializeStore();

            return this;
        }

        public bool SaveDevice(LeanDevice device, bool asynchronous = false) => false;

        public bool SaveDeviceRuntimeInfo(IEnumerable<LeanDeviceRuntimeInfo> info) => false;

        public bool SaveEquipment(LeanEquipment equipment, bool asynchronous = false)
        {
            // The clone, not the caller's instance, is what gets written or queued. A synchronous
            // save returns DoSave's result, while an asynchronous one returns true as soon as the
            // clone is queued, before any write has happened.
            var clone = equipment.DeepClone();

            if (!asynchronous)
            {
                return DoSave(clone);
            }

            EquipmentSaveQueue.Enqueue(clone);

            return true;
        }

        public bool SaveNetwork(LeanNetworkDefinition network, bool asynchronous = false) => false;

        public bool SaveResources(DeviceCoordinates deviceCoordinates, List<LeanResourceDescriptor> resources, bool asynchronous = false) => false;

        public ILeanPersistenceManager Startup(string folderPath = null)
        {
            // Assigned even when null, which makes BaseFolder fall back to its default; it has to
            // be set before EnsureExists and the template and store setup read it.
            BaseFolder = folderPath;

            FileSystemHelper.EnsureExists(BaseFolder);

            InitializeTemplateLibrary();
            InitializeStore();

            return this;
        }

        public ILeanPersistenceManager StartupNew(string folderPath = null) => Startup(folderPath).Reset();

        #endregion Public Methods

        #region Private Methods

        private static void Serialize(object value, string path)
        {
            // FileMode.Create replaces any existing file, so each save overwrites the previous
            // configuration in full.
            using (var fileStream = new FileStream(path, FileMode.Create))
            using (var streamWriter = new StreamWriter(fileStream))
            using (var jsonWriter = new JsonTextWriter(streamWriter))
            {
                jsonWriter.Formatting = Formatting.Indented;
                // A default serializer writes the file, while GetEquipment reads it back with
                // DefaultValueHandling.Ignore.
                var serializer = new JsonSerializer();
                serializer.Serialize(jsonWriter, value);
                jsonWriter.Flush();
            }
        }

        /// <summary>
        /// Returns false for null equipment or when serialization throws; the exception is
        /// swallowed, so callers see only the bool.
        /// </summary>
        private bool DoSave(LeanEquipment equipment)
        {
            if (equipment == null)
            {
                return false;
            }

            try
            {
                Serialize(equipment, SimpleConfigurationFilePath);
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// For example, "main" gives main.json in BaseFolder, or main.fallback.json when isFallback
        /// is true.
        /// </summary>
        private string GetStoreFileName(string storeName, bool isFallback = false) => isFallback
                        ? Path.Combine(BaseFolder, $"{ storeName }.fallback.json")
                        : Path.Combine(BaseFolder, $"{ storeName }.json");

        private void InitializeStore()
        {
        }

        /// <summary>
        /// Creates the Dalvato and custom template folders so the template readers find them
        /// present after Startup.
        /// </summary>
        private void InitializeTemplateLibrary()
        {
            FileSystemHelper.EnsureExists(DalvatoTemplatesFolder);
            FileSystemHelper.EnsureExists(CustomTemplatesFolder);
        }

        #endregion Private Methods

        #endregion Methods
    }
}
