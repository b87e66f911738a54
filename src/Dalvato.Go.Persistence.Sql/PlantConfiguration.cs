/*
 * Provides the SQL persistence operations for plant configuration: alarm categories, timeframes
 * and business actions; sites; profiles and recipient validation; and users, groups and
 * permissions. Each public method delegates to one of four layer objects, each created on first
 * use and given this handler. Most wrappers hold ConnectionSynch for the layer call, so callers on
 * different threads take turns on the shared connection. The site-validity repair and the DAM
 * configuration load and save call their layer without that lock. ConsistencyCheck feeds every
 * site header into the same sort-and-repair routine that callers can also invoke directly.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.Persistence.Manager;
using Dalvato.Go.Trace;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Business.Actions;
using Dalvato.Go.Business.Alarms.Timeframes;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Permissions;
using Dalvato.Go.Business.Profiles;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.BusinessObjects.Recipients;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Persistence.Sql
{
    internal sealed class PlantConfiguration : SectionHandler
    {
        /// <summary>
        /// Backing fields for the lazy layer properties below; each stays null until its property
        /// is first read and is then reused for the life of this handler.
        /// </summary>
        private PlantConfigurationLayerAlarm _plantConfigurationLayerAlarm;
        private PlantConfigurationLayerNetwork _plantConfigurationLayerNetwork;
        private PlantConfigurationLayerSetting _plantConfigurationLayerSetting;
        private PlantConfigurationLayerUser _plantConfigurationLayerUser;

        /// <summary>
        /// Names the enum whose values this class passes to OpenConnection and CloseConnection,
        /// such as ConfigurationActivityStatus.LoadUsers in CheckConnection.
        /// </summary>
        protected override Type ActivityEnumerationType { get { return typeof(ConfigurationActivityStatus); } }
        /// <summary>
        /// Builds the layer on the first read and then returns the same instance; the layer gets
        /// this handler, so it works through this handler's connection and state.
        /// </summary>
        private PlantConfigurationLayerAlarm ConfigurationLayerAlarm { get { return _plantConfigurationLayerAlarm ?? (_plantConfigurationLayerAlarm = new PlantConfigurationLayerAlarm(this)); } }
        private PlantConfigurationLayerNetwork ConfigurationLayerNetwork { get { return _plantConfigurationLayerNetwork ?? (_plantConfigurationLayerNetwork = new PlantConfigurationLayerNetwork(this)); } }
        private PlantConfigurationLayerSetting ConfigurationLayerSetting { get { return _plantConfigurationLayerSetting ?? (_plantConfigurationLayerSetting = new PlantConfigurationLayerSetting(this)); } }
        private PlantConfigurationLayerUser ConfigurationLayerUser { get { return _plantConfigurationLayerUser ?? (_plantConfigurationLayerUser = new PlantConfigurationLayerUser(this)); } }
        /// <summary>
        /// Builds a new fourteen-element array on every read, so callers that change the returned
        /// array do not affect later reads.
        /// </summary>
        protected override IEnumerable<string> TableNames { get { return new[] { "DbProperties", "Profiles", "PermissionSettings", "Users", "UserGroups", "Timeframes", "BusinessActions", "AlarmCategoriesTimeframes", "AlarmCategoriesBusinessActions", "AlarmCategories", "Sites", "Resources", "Devices", "Interfaces" }; } }

        public override void ConsistencyCheck()
        {
            // All sites over the whole time range are loaded (their headers only), so validity
            // intervals are sorted and repaired against the complete set and
            // not a partial window.
            var sites = ConfigurationLayerNetwork.LoadSites(TimeInterval.Always, LoadSiteOptions.HeaderOnly);
            // The repair works on the list just loaded, and this call does not take
            // ConnectionSynch.
            SiteValidityIntervalsSortAndRepair(sites);
        }

        /// <summary>
        /// Checks the connection by opening it and closing it again with no query in between,
        /// tagged with the LoadUsers activity status.
        /// </summary>
        protected override void CheckConnection()
        {
            OpenConnection(ConfigurationActivityStatus.LoadUsers);
            CloseConnection(ConfigurationActivityStatus.LoadUsers);
        }

        public void DeleteAlarmCategory(AlarmCategory alarmCategory)
        {
            // Holding ConnectionSynch for the whole layer call keeps this delete from interleaving
            // with any other locked load or save on the same connection.
            lock (ConnectionSynch)
                ConfigurationLayerAlarm.DeleteAlarmCategory(alarmCategory);
        }

        public void DeleteBusinessAction(AbstractBusinessAction businessAction)
        {
            lock (ConnectionSynch)
                ConfigurationLayerAlarm.DeleteBusinessAction(businessAction);
        }

        public void DeletePermissionSetting(PermissionSetting setting)
        {
            lock (ConnectionSynch)
                ConfigurationLayerUser.DeletePermissionSetting(setting);
        }

        public void DeletePermissionSettings(UserGroup group)
        {
            lock (ConnectionSynch)
                ConfigurationLayerUser.DeletePermissionSettings(group);
        }

        public void DeleteProfile(HistoricalDataProfile profile)
        {
            lock (ConnectionSynch)
                ConfigurationLayerSetting.DeleteProfile(profile);
        }

        public void DeleteSite(CompactSite site)
        {
            lock (ConnectionSynch)
                ConfigurationLayerNetwork.DeleteSite(site);
        }

        public void DeleteTimeframe(AbstractTimeframe interval)
        {
            lock (ConnectionSynch)
                ConfigurationLayerAlarm.DeleteTimeframe(interval);
        }

        public void DeleteUser(User user)
        {
            // Wraps the single user in a one-item sequence so that it goes through the same bulk
            // delete path that DeleteUsers uses.
            lock (ConnectionSynch)
                ConfigurationLayerUser.InternalDeleteUsers(Utilities.Singleton(user));
        }

        public void DeleteUserGroup(UserGroup group)
        {
            lock (ConnectionSynch)
                ConfigurationLayerUser.DeleteUserGroup(group);
        }

        public void DeleteUsers(UserGroup group)
        {
            // Deletes the users held in group.Users, as the caller has them in memory, so users
            // not in that collection are not passed to the delete.
            lock (ConnectionSynch)
                ConfigurationLayerUser.InternalDeleteUsers(group.Users);
        }

        public void InsertSite(CompactSite site)
        {
            lock (ConnectionSynch)
                ConfigurationLayerNetwork.InsertSite(site);
        }

        public void InsertUserActivityEvent(UserActivityEvent @event)
        {
            lock (ConnectionSynch)
                ConfigurationLayerUser.InsertUserActivityEvent(@event);
        }

        public List<AlarmCategory> LoadAlarmCategories()
        {
            lock (ConnectionSynch)
                return ConfigurationLayerAlarm.LoadAlarmCategories();
        }

        public List<AbstractBusinessAction> LoadBusinessActions()
        {
            lock (ConnectionSynch)
                return ConfigurationLayerAlarm.LoadBusinessActions();
        }

        public byte[] LoadDamConfiguration(CompactSite site)
        {
            // Unlike the neighbouring loads, this read of the raw configuration bytes is not
            // wrapped in ConnectionSynch.
            return ConfigurationLayerNetwork.LoadDamConfiguration(site);
        }

        public CompactSite LoadLastSite()
        {
            lock (ConnectionSynch)
                return ConfigurationLayerNetwork.LoadFullSite(null, LoadSiteOptions.Resources, true);
        }

        public List<PermissionSetting> LoadPermissionSettings(UserGroup group)
        {
            lock (ConnectionSynch)
                return ConfigurationLayerUser.LoadPermissionSettings(group);
        }

        public List<HistoricalDataProfile> LoadProfiles()
        {
            lock (ConnectionSynch)
                return ConfigurationLayerSetting.LoadProfiles();
        }

        public RecipientValidation LoadRecipientValidation(string value, RecipientValidationType type)
        {
            lock (ConnectionSynch)
                return ConfigurationLayerSetting.LoadRecipientValidation(value, type);
        }

        public CompactSite LoadSite(int id)
        {
            // Loads one site by id with its resources, through the same LoadFullSite call as
            // LoadLastSite.
            lock (ConnectionSynch)
                return ConfigurationLayerNetwork.LoadFullSite(id, LoadSiteOptions.Resources, true);
        }

        public List<CompactSite> LoadSites(TimeInterval interval, LoadSiteOptions options, int maxSites = 0)
        {
            // maxSites defaults to 0 and is passed on unchanged; how a value of 0 limits the
            // result is decided by the network layer.
            lock (ConnectionSynch)
                return ConfigurationLayerNetwork.LoadSites(interval, options, maxSites);
        }

        public List<AbstractTimeframe> LoadTimeframes()
        {
            lock (ConnectionSynch)
                return ConfigurationLayerAlarm.LoadTimeframes();
        }

        public List<UserActivityEvent> LoadUserActionEvents(TimeInterval interval)
        {
            lock (ConnectionSynch)
                return ConfigurationLayerUser.LoadUserActionEvents(interval);
        }

        public List<UserGroup> LoadUserGroups()
        {
            lock (ConnectionSynch)
                return ConfigurationLayerUser.LoadUserGroups();
        }

        public List<User> LoadUsers(UserGroup group)
        {
            lock (ConnectionSynch)
                return ConfigurationLayerUser.LoadUsers(group);
        }

        public void SaveAlarmCategory(AlarmCategory alarmCategory)
        {
            // Saving is a single insert-or-update call, so callers use the same method for new and
            // existing alarm categories.
            lock (ConnectionSynch)
                ConfigurationLayerAlarm.InsertOrUpdateAlarmCategory(alarmCategory);
        }

        public void SaveBusinessAction(AbstractBusinessAction businessAction)
        {
            // Goes to the alarm layer's InsertOrUpdateSaveBusinessAction, which covers both new
            // and existing actions.
            lock (ConnectionSynch)
                ConfigurationLayerAlarm.InsertOrUpdateSaveBusinessAction(businessAction);
        }

        public void SaveDamConfiguration(CompactSite site, byte[] configuration)
        {
            // Writes the byte array for the site without taking ConnectionSynch, which matches
            // LoadDamConfiguration.
            ConfigurationLayerNetwork.SaveDamConfiguration(site, configuration);
        }

        public void SavePermissionSetting(UserGroup group, PermissionSetting setting)
        {
            // The group is passed together with the setting so the layer can tie the setting to
            // that group when it inserts or updates it.
            lock (ConnectionSynch)
                ConfigurationLayerUser.InsertOrUpdatePermissionSetting(group, setting);
        }

        public void SaveProfile(HistoricalDataProfile profile)
        {
            lock (ConnectionSynch)
                ConfigurationLayerSetting.InsertOrUpdateProfile(profile);
        }

        public void SaveRecipientValidation(RecipientValidation validation)
        {
            // Stores a validation record that can later be read back with LoadRecipientValidation,
            // by value and type, under the same lock.
            lock (ConnectionSynch)
                ConfigurationLayerSetting.SaveRecipientValidation(validation);
        }

        public void SaveTimeframe(AbstractTimeframe interval)
        {
            lock (ConnectionSynch)
                ConfigurationLayerAlarm.InsertOrUpdateTimeframe(interval);
        }

        public void SaveUser(User user)
        {
            lock (ConnectionSynch)
                ConfigurationLayerUser.InsertOrUpdateUser(user);
        }

        public void SaveUserGroup(UserGroup group)
        {
            lock (ConnectionSynch)
                ConfigurationLayerUser.InsertOrUpdateUserGroup(group);
        }

        public void SiteValidityIntervalsSortAndRepair(List<CompactSite> sites)
        {
            // Public and not locked here. ConsistencyCheck also uses it, giving it every site
            // header over TimeInterval.Always.
            ConfigurationLayerNetwork.SiteValidityIntervalsSortAndRepair(sites);
        }

        public void UpdateSiteHeader(CompactSite site)
        {
            // Writes only the site header; user-defined information has its own update method
            // below.
            lock (ConnectionSynch)
                ConfigurationLayerNetwork.UpdateSiteHeader(site);
        }

        public void UpdateSiteUserDefinedInformation(CompactSite site)
        {
            // Writes only the site's user-defined information, separately from the header, under
            // the same lock as the other site writes.
            lock (ConnectionSynch)
                ConfigurationLayerNetwork.UpdateSiteUserDefinedInformation(site);
        }
    }
}
