/*
 * Declares the contract for the main persistence store. It covers the current site and its
 * headers, alarm categories, pending and historical alarms, and business actions. It also covers
 * timeframes, users, groups, permission settings, recipient validations, and historical and
 * sequential data. Alongside these it covers upkeep of the store itself: creating the data source,
 * checking prerequisites, running scripts, moving archives, purging and shrinking data, and
 * measuring its size.
 */
using Dalvato.Go.Alarms;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Actions;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Business.Alarms.Timeframes;
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Permissions;
using Dalvato.Go.Business.Profiles;
using Dalvato.Go.Business.Users;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Recipients;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants.Enums;
using System;
using System.Collections.Generic;

namespace Dalvato.Go.Persistence.Manager
{
    public interface IPersistenceManager
    {
        #region Properties

        CompactSite CurrentSite { get; set; }

        string DatabaseVersion { get; }

        DateTime? MigrationToLeanDate { get; set; }

        bool IsDummy { get; }

        #endregion Properties

        #region Methods

        bool CheckPrerequisites();

        void ClearSequentialData();

        void Close();

        bool CreateDataSource();

        void DeleteAlarmCategory(AlarmCategory alarmCategory);

        void DeleteAllPendingAlarms();

        void DeleteBusinessAction(AbstractBusinessAction businessAction);

        void DeletePendingAlarm(PendingAlarmState pendingAlarmState);

        void DeletePermissionSetting(PermissionSetting setting);

        void DeletePermissionSettings(UserGroup group);

        void DeleteProfile(HistoricalDataProfile profile);

        void DeleteSite(CompactSite site);

        void DeleteTimeFrame(AbstractTimeframe abstractTimeFrame);

        void DeleteUser(User user);

        void DeleteUserGroup(UserGroup group);

        void DeleteUsers(UserGroup group);

        TimeSpan EstimatedGrowth(TimeSpan registrationInterval, long maximumSize);

        long EstimatedHistoricalSize(TimeInterval interval);

        /// <summary>
        /// synchronous defaults to true, so a caller that omits the argument gets the synchronous
        /// form.
        /// </summary>
        void ExecuteScript(string filePath, bool synchronous = true);

        /// <summary>
        /// Variant of ExecuteScript that also takes name/value pairs in a dictionary and has no
        /// synchronous flag.
        /// </summary>
        void ExecuteScriptWithVariables(string filePath, Dictionary<string, string> variablesDictionary);

        int GetHistoricalDataCount(ResourceLabel label, TimeInterval interval);

        DateTime GetNewestDatum();

        DateTime GetOldestDatum();

        /// <summary>
        /// Unlike GetOldestDatum, the per-label form returns a nullable DateTime, so it can report
        /// no value for a label.
        /// </summary>
        DateTime? GetOldestDatumForLabel(ResourceLabel label);

        PersistenceSizeInfo GetSizeOnDisk();

        void InsertSite(CompactSite site);

        void InvalidateCachedInfo();

        List<AlarmCategory> LoadAlarmCategories();

        List<int> LoadBusinessActionIdsInHistoricalAlarms();

        List<AbstractBusinessAction> LoadBusinessActions();

        byte[] LoadDamConfiguration(CompactSite site);

        HistoricalAlarmInstance LoadHistoricalAlarm(int instanceId);

        IEnumerable<IHistoricalCoalescence> LoadHistoricalData(IHistoricalDataRequest historicalRequest);

        IHistoricalCoalescence LoadLastData(CompactSite site);

        List<CompactInterface> LoadLastInterfaces();

        CompactSite LoadLastSite();

        List<PendingAlarmState> LoadPendingAlarms();

        List<PermissionSetting> LoadPermissionSettings(UserGroup group);

        List<HistoricalDataProfile> LoadProfiles();

        RecipientValidation LoadRecipientValidation(string value, RecipientValidationType type);

        CompactSite LoadSite(int siteId);

        /// <summary>
        /// options picks a detail level from LoadSiteOptions, and maxSites defaults to 0 when
        /// omitted.
        /// </summary>
        List<CompactSite> LoadSites(TimeInterval interval, LoadSiteOptions options, int maxSites = 0);

        List<AbstractTimeframe> LoadTimeFrames();

        List<UserActivityEvent> LoadUserActivityEvents(TimeInterval interval);

        List<UserGroup> LoadUserGroups();

        List<User> LoadUsers(UserGroup group);

        /// <summary>
        /// Both locations are nullable, and move is a flag separate from the two locations.
        /// </summary>
        bool MoveArchiveDataSource(ArchiveLocation? from, ArchiveLocation? to, bool move);

        void PurgeHistoricalData(DateTime to);

        void RemoveAsynchronousData(IEnumerable<ResourceId> safeIds, TimeSpan safePeriod);

        void SaveAlarmCategory(AlarmCategory alarmCategory);

        void SaveBusinessAction(AbstractBusinessAction businessAction);

        void SaveDamConfiguration(CompactSite site, byte[] configuration);

        void SaveHistoricalRecord(ResourceLabel label, HistoricalRecord record);

        void SaveInSequentialTable(ResourceLabel label, DateTime timestamp, ResourceCoordinates coordinates, string name, decimal value);

        /// <summary>
        /// The only Save method in this contract that returns a value, an int.
        /// </summary>
        int SavePendingAlarm(PendingAlarmState pendingAlarmState);

        void SavePermissionSetting(UserGroup group, PermissionSetting setting);

        void SaveProfile(HistoricalDataProfile profile);

        void SaveRecipientValidation(RecipientValidation validation);

        void SaveTimeFrame(AbstractTimeframe abstractTimeFrame);

        void SaveUser(User user);

        void SaveUserActivityEvent(UserActivityEvent @event);

        void SaveUserGroup(UserGroup group);

        void ShrinkPersistence(TimeSpan shrinkPeriod);

        /// <summary>
        /// Takes a factory, Func&lt;IAlarmComputer&gt;, rather than an alarm computer instance.
        /// </summary>
        void StartManager(Func<IAlarmComputer> alarmComputerFactory);

        void UpdateSiteHeader(CompactSite site);

        void UpdateSiteUserDefinedInformation(CompactSite site);

        /// <summary>
        /// Takes a warning threshold and a shrink threshold as longs and answers with a
        /// PersistenceSizeLevel.
        /// </summary>
        PersistenceSizeLevel VerifyPersistenceSize(long warningThreshold, long shrinkThreshold);

        #endregion Methods
    }
}
