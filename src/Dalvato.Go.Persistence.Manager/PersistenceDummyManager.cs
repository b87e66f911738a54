using System;
using System.Collections.Generic;
using System.Threading;
using Dalvato.Go.Alarms;
using Dalvato.Go.Alarms.Persistence;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Actions;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Business.Alarms.Timeframes;
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.Business.Lean;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Lean;
using Dalvato.Go.Business.Permissions;
using Dalvato.Go.Business.Profiles;
using Dalvato.Go.Business.Users;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Recipients;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Persistence.Manager.Lean;

namespace Dalvato.Go.Persistence.Manager
{
    /// <summary>
    /// The provider <see cref="PersistenceManager"/> falls back to when no provider can be loaded
    /// or its prerequisites are not met (GO-17777): it persists nothing, so early activities leave
    /// neither persisted nor runtime data behind. Saves and deletes store nothing and loads come
    /// back empty; a save of a new user group, user, alarm category, business action, profile or
    /// timeframe gives it the next id of its kind, as the database's identity does, because
    /// callers tell these objects apart by id. The lean calls go to a
    /// <see cref="FileSystemBasedLeanPersistenceManager"/>, which keeps the lean configuration and
    /// the templates under the Data folder.
    /// </summary>
    /// <remarks>
    /// The constructor is internal, so the reflection loader, which only creates types with a
    /// public parameterless constructor, never takes this class for a provider.
    /// </remarks>
    public sealed class PersistenceDummyManager : IGlobalPersistence
    {
        private readonly ILeanPersistenceManager _lean = new FileSystemBasedLeanPersistenceManager();

        // The last id given to a new object of each kind (none is loaded, so they start from 0).
        private int _lastAlarmCategoryId, _lastBusinessActionId, _lastProfileId, _lastTimeFrameId, _lastUserId, _lastUserGroupId;

        internal PersistenceDummyManager()
        {
        }

        /// <summary>
        /// A new object (one with no id) gets the next id of its kind, as an insert gets its identity.
        /// </summary>
        private static void Identify(PersistenceState<int> state, ref int lastId)
        {
            if (state.IsNew)
                state.Consolidate(Interlocked.Increment(ref lastId));
        }

        #region IPersistenceManager

        public CompactSite CurrentSite { get; set; }

        public string DatabaseVersion => string.Empty;

        public bool IsDummy => true;

        public DateTime? MigrationToLeanDate { get; set; }

        public bool CheckPrerequisites() => true;

        public void ClearSequentialData() { }

        public void Close() { }

        public bool CreateDataSource() => false;

        public void DeleteAlarmCategory(AlarmCategory alarmCategory) { }

        public void DeleteAllPendingAlarms() { }

        public void DeleteBusinessAction(AbstractBusinessAction businessAction) { }

        public void DeletePendingAlarm(PendingAlarmState pendingAlarmState) { }

        public void DeletePermissionSetting(PermissionSetting setting) { }

        public void DeletePermissionSettings(UserGroup group) { }

        public void DeleteProfile(HistoricalDataProfile profile) { }

        public void DeleteSite(CompactSite site) { }

        public void DeleteTimeFrame(AbstractTimeframe abstractTimeFrame) { }

        public void DeleteUser(User user) { }

        public void DeleteUserGroup(UserGroup group) { }

        public void DeleteUsers(UserGroup group) { }

        public TimeSpan EstimatedGrowth(TimeSpan registrationInterval, long maximumSize) => TimeSpan.Zero;

        public long EstimatedHistoricalSize(TimeInterval interval) => 0;

        public void ExecuteScript(string filePath, bool synchronous = true) { }

        public void ExecuteScriptWithVariables(string filePath, Dictionary<string, string> variablesDictionary) { }

        public int GetHistoricalDataCount(ResourceLabel label, TimeInterval interval) => 0;

        public DateTime GetNewestDatum() => DateTime.MinValue;

        public DateTime GetOldestDatum() => DateTime.MinValue;

        public DateTime? GetOldestDatumForLabel(ResourceLabel label) => null;

        public PersistenceSizeInfo GetSizeOnDisk() => new PersistenceSizeInfo();

        public void InsertSite(CompactSite site) { }

        public void InvalidateCachedInfo() { }

        public List<AlarmCategory> LoadAlarmCategories() => new List<AlarmCategory>();

        public List<int> LoadBusinessActionIdsInHistoricalAlarms() => new List<int>();

        public List<AbstractBusinessAction> LoadBusinessActions() => new List<AbstractBusinessAction>();

        public byte[] LoadDamConfiguration(CompactSite site) => null;

        public HistoricalAlarmInstance LoadHistoricalAlarm(int instanceId) => null;

        public IEnumerable<IHistoricalCoalescence> LoadHistoricalData(IHistoricalDataRequest historicalRequest) => new List<IHistoricalCoalescence>();

        public IHistoricalCoalescence LoadLastData(CompactSite site) => null;

        public List<CompactInterface> LoadLastInterfaces() => new List<CompactInterface>();

        public CompactSite LoadLastSite() => null;

        public List<PendingAlarmState> LoadPendingAlarms() => new List<PendingAlarmState>();

        public List<PermissionSetting> LoadPermissionSettings(UserGroup group) => new List<PermissionSetting>();

        public List<HistoricalDataProfile> LoadProfiles() => new List<HistoricalDataProfile>();

        public RecipientValidation LoadRecipientValidation(string value, RecipientValidationType type) => null;

        public CompactSite LoadSite(int siteId) => null;

        public List<CompactSite> LoadSites(TimeInterval interval, LoadSiteOptions options, int maxSites = 0) => new List<CompactSite>();

        public List<AbstractTimeframe> LoadTimeFrames() => new List<AbstractTimeframe>();

        public List<UserActivityEvent> LoadUserActivityEvents(TimeInterval interval) => new List<UserActivityEvent>();

        public List<UserGroup> LoadUserGroups() => new List<UserGroup>();

        public List<User> LoadUsers(UserGroup group) => new List<User>();

        /// <summary>
        /// There is no data source to move.
        /// </summary>
        public bool MoveArchiveDataSource(ArchiveLocation? from, ArchiveLocation? to, bool move) => false;

        public void PurgeHistoricalData(DateTime to) { }

        public void RemoveAsynchronousData(IEnumerable<ResourceId> safeIds, TimeSpan safePeriod) { }

        public void SaveAlarmCategory(AlarmCategory alarmCategory) => Identify(alarmCategory.PersistenceState, ref _lastAlarmCategoryId);

        public void SaveBusinessAction(AbstractBusinessAction businessAction) => Identify(businessAction.PersistenceState, ref _lastBusinessActionId);

        public void SaveDamConfiguration(CompactSite site, byte[] configuration) { }

        public void SaveHistoricalRecord(ResourceLabel label, HistoricalRecord record) { }

        public void SaveInSequentialTable(ResourceLabel label, DateTime timestamp, ResourceCoordinates coordinates, string name, decimal value) { }

        /// <summary>
        /// Nothing is stored, so no id is assigned.
        /// </summary>
        public int SavePendingAlarm(PendingAlarmState pendingAlarmState) => Integer1BasedPersistenceState.UnassignedPersistenceId;

        public void SavePermissionSetting(UserGroup group, PermissionSetting setting) { }

        public void SaveProfile(HistoricalDataProfile profile) => Identify(profile.PersistenceState, ref _lastProfileId);

        public void SaveRecipientValidation(RecipientValidation validation) { }

        public void SaveTimeFrame(AbstractTimeframe abstractTimeFrame) => Identify(abstractTimeFrame.PersistenceState, ref _lastTimeFrameId);

        public void SaveUser(User user) => Identify(user.PersistenceState, ref _lastUserId);

        public void SaveUserActivityEvent(UserActivityEvent @event) { }

        public void SaveUserGroup(UserGroup group) => Identify(group.PersistenceState, ref _lastUserGroupId);

        public void ShrinkPersistence(TimeSpan shrinkPeriod) { }

        public void StartManager(Func<IAlarmComputer> alarmComputerFactory) { }

        public void UpdateSiteHeader(CompactSite site) { }

        public void UpdateSiteUserDefinedInformation(CompactSite site) { }

        public PersistenceSizeLevel VerifyPersistenceSize(long warningThreshold, long shrinkThreshold) => PersistenceSizeLevel.Normal;

        #endregion IPersistenceManager

        #region IAlarmPersister

        public void CloseAlarmInstance(AlarmInstance instance) { }

        public void CloseOpenedAlarmActions(ActionOutcome closingState) { }

        public List<AlarmActionPersistenceItem> LoadAlarmActions(int alarmInstanceId) => new List<AlarmActionPersistenceItem>();

        public AlarmInstance LoadAlarmInstance(int instanceId) => null;

        public List<AlarmInstance> LoadAlarmInstances(ref DateTime from, DateTime to, HistoricalAlarmQueryType queryType, HistoricalAlarmQueryLevel queryLevel, ICollection<ResourceCoordinates> coordinates = null) => new List<AlarmInstance>();

        public void LoadAlarmInstanceStatuses(AlarmInstance instance) { }

        public List<AlarmInstance> LoadOpenedAlarmInstances() => new List<AlarmInstance>();

        public void PurgeAlarmInstances(DateTime upTo) { }

        public void SaveAlarmAction(AlarmActionPersistenceItem action) { }

        public void SaveAlarmInstance(AlarmInstancePersistenceItem instance) { }

        public void SaveAlarmStatus(AlarmStatusPersistenceItem status) { }

        #endregion IAlarmPersister

        #region ILeanPersistenceManager (file system)

        public bool ClearDevicesAndResources() => _lean.ClearDevicesAndResources();

        public bool ClearLogHistory() => _lean.ClearLogHistory();

        public bool DeleteDevices(IEnumerable<DeviceCoordinates> deviceCoordinates, bool asynchronous = false) => _lean.DeleteDevices(deviceCoordinates, asynchronous);

        public bool DeleteDalvatoTemplates(Predicate<LeanDeviceTemplate> criteria, bool asynchronous = false) => _lean.DeleteDalvatoTemplates(criteria, asynchronous);

        public bool DeleteNetworks(IEnumerable<InterfaceCoordinates> coordinates, bool asynchronous = false) => _lean.DeleteNetworks(coordinates, asynchronous);

        public bool DeleteResources(IEnumerable<ResourceCoordinates> resourceCoordinates, bool asynchronous = false) => _lean.DeleteResources(resourceCoordinates, asynchronous);

        public IEnumerable<LeanDeviceTemplate> GetCustomTemplates() => _lean.GetCustomTemplates();

        public IEnumerable<LeanDeviceRuntimeInfo> GetDeviceRuntimeInfo() => _lean.GetDeviceRuntimeInfo();

        public IEnumerable<LeanDeviceTemplate> GetDalvatoTemplates() => _lean.GetDalvatoTemplates();

        public LeanEquipment GetEquipment(EquipmentRetrievalOption retrievalOption, TimeInterval? interval = null) => _lean.GetEquipment(retrievalOption, interval);

        public IEnumerable<HistoricalResourceValueTimed> GetHistoricalData(IGeneralResource resource, TimeInterval timeInterval, bool quick = false) => _lean.GetHistoricalData(resource, timeInterval, quick);

        public IEnumerable<IHistoricalCoalescence> GetLeanData(IHistoricalDataRequest request) => _lean.GetLeanData(request);

        public LeanHierarchyResource GetResource(ResourceCoordinates coordinates) => _lean.GetResource(coordinates);

        public IEnumerable<LeanResourcePoint> GetResourcePoints() => _lean.GetResourcePoints();

        public bool LogValues(DateTime timestamp, IReadOnlyCollection<AcquiredValue> values, bool shortLived, bool isVariation, bool asynchronous) => _lean.LogValues(timestamp, values, shortLived, isVariation, asynchronous);

        public ILeanPersistenceManager Reset() => _lean.Reset();

        public bool SaveDevice(LeanDevice device, bool asynchronous = false) => _lean.SaveDevice(device, asynchronous);

        public bool SaveDeviceRuntimeInfo(IEnumerable<LeanDeviceRuntimeInfo> info) => _lean.SaveDeviceRuntimeInfo(info);

        public bool SaveEquipment(LeanEquipment equipment, bool asynchronous = false) => _lean.SaveEquipment(equipment, asynchronous);

        public bool SaveNetwork(LeanNetworkDefinition network, bool asynchronous = false) => _lean.SaveNetwork(network, asynchronous);

        public bool SaveResources(DeviceCoordinates deviceCoordinates, List<LeanResourceDescriptor> resources, bool asynchronous = false) => _lean.SaveResources(deviceCoordinates, resources, asynchronous);

        public ILeanPersistenceManager Startup(string folderPath = null) => _lean.Startup(folderPath);

        public ILeanPersistenceManager StartupNew(string folderPath = null) => _lean.StartupNew(folderPath);

        #endregion ILeanPersistenceManager (file system)
    }
}
