/*
 * Enumerates configuration persistence operations on sites, timeframes, categories, business
 * actions, users, groups, permissions and profiles, numbered implicitly from zero.
 */
namespace Ixvoto.Compact.Persistence.Sql {
	/// <summary>
	/// The status of a configuration activity.
	/// </summary>
	internal enum ConfigurationActivityStatus {
		KeepOpen,
		SaveSite,
		LoadSite,
		LoadSites,
		LoadTimeframes,
		SaveTimeframe,
		LoadAlarmCategories,
		SaveAlarmCategory,
		LoadBusinessActions,
		SaveBusinessAction,
		DeleteBusinessAction,
		DeleteTimeframe,
		DeleteAlarmCategory,
		LoadUsers,
		SaveUsers,
		DeleteUsers,
		LoadUserGroups,
		SaveUserGroups,
		DeleteUserGroups,
		LoadPermissionSettings,
		SavePermissionSettings,
		DeletePermissionSettings,
		LoadProfiles,
		SaveProfile,
		DeleteProfile,
		/// <summary>
		/// DeleteSite has value 25; moving it beside the other site members would renumber it.
		/// </summary>
		DeleteSite,
	}
}
