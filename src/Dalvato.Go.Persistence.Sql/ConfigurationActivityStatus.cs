namespace Dalvato.Go.Persistence.Sql
{
    /// <summary>
    /// Represents the database status while storing configuration
    /// elements.
    /// </summary>
    enum ConfigurationActivityStatus
    {
        /// <summary>
        /// The <see cref="IDbAdapter"/> is ready to be used.
        /// </summary>
        KeepOpen = 0,

        /// <summary>
        /// A site configuration is being stored in the database.
        /// </summary>
        SaveSite,

        /// <summary>
        /// A site configuration is being retrieved from the database.
        /// </summary>
        LoadSite,

        /// <summary>
        /// Sites configurations is being retrieved from the database.
        /// </summary>
        LoadSites,

        /// <summary>
        /// Several timeframes configurations are being retrieved from the
        /// database.
        /// </summary>
        LoadTimeframes,

        /// <summary>
        /// A timeframe configuration is being stored in the database.
        /// </summary>
        SaveTimeframe,

        /// <summary>
        /// Several alarm categories are being retrieved from the
        /// database.
        /// </summary>
        LoadAlarmCategories,

        /// <summary>
        /// An alarm category configuration is being stored in the database.
        /// </summary>
        SaveAlarmCategory,

        /// <summary>
        /// Several business actions are being retrieved from the
        /// database.
        /// </summary>
        LoadBusinessActions,

        /// <summary>
        /// A business action configuration is being stored in the database.
        /// </summary>
        SaveBusinessAction,

        /// <summary>
        /// An business action configuration is being deleted in the database.
        /// </summary>
        DeleteBusinessAction,

        /// <summary>
        /// A timeframe configuration is being deleted in the database.
        /// </summary>
        DeleteTimeframe,

        /// <summary>
        /// An alarm category configuration is being deleted in the database.
        /// </summary>
        DeleteAlarmCategory,

        /// <summary>
        /// Several users are being retrieved from the database.
        /// </summary>
        LoadUsers,

        /// <summary>
        /// Several users are being stored in the database.
        /// </summary>
        SaveUsers,

        /// <summary>
        /// Several users are being deleted in the database.
        /// </summary>
        DeleteUsers,

        /// <summary>
        /// Several user groups are being retrieved from the database.
        /// </summary>
        LoadUserGroups,

        /// <summary>
        /// Several user groups are being stored in the database.
        /// </summary>
        SaveUserGroups,

        /// <summary>
        /// Several user groups are being deleted in the database.
        /// </summary>
        DeleteUserGroups,

        /// <summary>
        /// Several permissions settings are being retrieved from the database.
        /// </summary>
        LoadPermissionSettings,

        /// <summary>
        /// Several permissions settings are being stored in the database.
        /// </summary>
        SavePermissionSettings,

        /// <summary>
        /// Several permissions settings are being deleted in the database.
        /// </summary>
        DeletePermissionSettings,

        /// <summary>
        /// Several profiles are being retrieved from the database
        /// </summary>
        LoadProfiles,

        /// <summary>
        /// A profile is being stored in the database.
        /// </summary>
        SaveProfile,

        /// <summary>
        /// A profile is being deleted in the database.
        /// </summary>
        DeleteProfile,

        /// <summary>
        /// A site config is being deleted in the database.
        /// </summary>
        DeleteSite,

        /// <summary>
        /// One or more useractivity entries are being retrieved from the database.
        /// </summary>
        LoadUserActionEvents,

        /// <summary>
        /// An user activity entry is being save in the database.
        /// </summary>
        SaveUserActivityEvent,

        /// <summary>
        /// One or more recipient validations are being retrieved from the database.
        /// </summary>
        LoadRecipientValidation,

        /// <summary>
        /// A recipient validation is being saved in the database.
        /// </summary>
        SaveRecipientValidation
    }
}
