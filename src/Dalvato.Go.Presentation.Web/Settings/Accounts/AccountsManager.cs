/*
 * Turns the account store's groups, users and permissions into editable DTOs, and applies edited
 * DTOs back to the store. AccountsManager is the entry point. Each public method looks the target
 * up through TheSupervisor.Instance.Accounts, picks an add, a restricted administrator save or a
 * normal save, and returns an ActionResult. Messages are either a TranslationEntry or a delegate
 * that formats text for a CultureInfo. Permission DTOs come from a lazily built default category,
 * which GetGroups shares so that each setting can be matched to its permission by id.
 */
namespace Dalvato.Go.Presentation.Web.Settings.Accounts
{
    #region Using directives
    using Dalvato.Go.Business.Permissions;
    using Dalvato.Go.Business.Users;
    using Dalvato.Go.BusinessObjects;
    using Dalvato.Go.Common.DataTypes;
    using Dalvato.Go.Common.Delegates;
    using Dalvato.Go.Common.Helpers;
    using Dalvato.Go.Common.Users;
    using Dalvato.Go.Constants;
    using Dalvato.Go.Dictionary;
    using Dalvato.Go.Supervisor;
    using Dalvato.Go.Supervisor.Collections;

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    #endregion Using directives

    /// <summary>
    /// Static facade with no instance state besides the cached default permission category, so
    /// every caller shares that cache.
    /// </summary>
    public static class AccountsManager
    {
        #region Private fields

        /// <summary>
        /// Built once on first read of DefaultPermissionCategory and then reused for the lifetime
        /// of the process.
        /// </summary>
        private static GroupPermissionCategoryDTO _defaultPermissionCategory;

        #endregion Private fields

        #region Public methods

        /// <summary>
        /// Refuses unknown groups and the default administrators group. Removes a group only when
        /// it has no users; a group with users, or a failed removal, yields a warning naming the
        /// group.
        /// </summary>
        public static ActionResult DeleteGroup(GroupDTO groupDto)
        {
            UserGroup group = TheSupervisor.Instance.Accounts.GetGroup(groupDto.Id);
            if (group == null)
            {
                return ActionResult.Error(new TranslationEntry(10, 11002));
            }
            if (group.IsDefaultAdministratorsGroup)
            {
                return ActionResult.Error(new TranslationEntry(10, 262));
            }

            if (group.Users.Count == 0)
            {
                bool success = ((SynchronizedList<UserGroup>)TheSupervisor.Instance.Accounts).Remove(group);
                if (!success)
                {
                    // The lambda receives the culture when the result is rendered, so the message
                    // is looked up in that culture's dictionary. It captures group to insert its
                    // name.
                    return ActionResult.Warning(c => string.Format(AccountsManager.Translate(c.Name, 11010), group.Name));
                }
                return ActionResult.Success();
            }

            return ActionResult.Warning(c => string.Format(AccountsManager.Translate(c.Name, 11011), group.Name));
        }

        /// <summary>
        /// Same checks as DeleteGroup, but a user is deleted through Accounts.Delete whatever its
        /// group, and the default administrator is refused.
        /// </summary>
        public static ActionResult DeleteUser(UserDTO userDto)
        {
            User user = TheSupervisor.Instance.Accounts.GetUser(userDto.Id);
            if (user == null)
            {
                return ActionResult.Error(new TranslationEntry(10, 11002));
            }
            if (user.IsDefaultAdministrator)
            {
                return ActionResult.Error(new TranslationEntry(10, 263));
            }
            bool success = Accounts.Delete(user);
            return !success ? ActionResult.Warning(c => string.Format(AccountsManager.Translate(c.Name, 11010), user.Name)) : ActionResult.Success();
        }

        public static IList<GroupDTO> GetGroups()
        {
            // Copies the cached category's permission DTOs into a List so Transform can search it
            // with Find. Every group DTO then points at these same permission instances.
            var permissionDtos = new List<GroupPermissionDTO>(DefaultPermissionCategory.Permissions);
            var groups = TheSupervisor.Instance.Accounts.Groups.ConvertAll(g => Transform(g, permissionDtos));
            return groups;
        }

        public static IList<GroupPermissionCategoryDTO> GetPermissionCategories()
        {
            // Always a single category, the cached default one.
            return new List<GroupPermissionCategoryDTO> { DefaultPermissionCategory };
        }

        public static IList<GroupPermissionDTO> GetPermissions()
        {
            // Builds new DTOs on each call, unlike the cached category's list.
            return Permissions;
        }

        public static UserDTO LoadUserByName(string name)
        {
            // Looks the user up by name; the second argument is passed as false. The result is
            // converted with Transform(User).
            var user = TheSupervisor.Instance.Accounts.GetUser(name, false);
            return Transform(user);
        }

        /// <summary>
        /// An id that does not resolve is treated as a new group. The default administrators group
        /// gets the restricted save; any other existing group gets a full overwrite.
        /// </summary>
        public static ActionResult SaveGroup(GroupDTO groupDto, string cultureCode)
        {
            UserGroup group = TheSupervisor.Instance.Accounts.GetGroup(groupDto.Id);
            if (group == null)
            {
                return AddGroup(groupDto);
            }
            return group.IsDefaultAdministratorsGroup ? SaveAdministratorsGroup(groupDto, group, cultureCode) : SaveGroup(groupDto, group);
        }

        public static ActionResult SaveUser(UserDTO userDto, string cultureCode)
        {
            // The group is resolved before the branch, so the normal save can report an unknown
            // group. The add path and the administrator path do their own group checks.
            var group = TheSupervisor.Instance.Accounts.GetGroup(userDto.Group.Id);
            User user = TheSupervisor.Instance.Accounts.GetUser(userDto.Id);

            if (user == null)
            {
                return AddUser(userDto);
            }
            return user.IsDefaultAdministrator ? SaveAdministratorUser(userDto, user, cultureCode) : SaveUser(userDto, group, user);
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// New groups may not claim administrator status. Transform builds the group and applies
        /// settings through PermissionSettingCollection. The id is then reset to unassigned, the
        /// fields are written again, and each setting is applied through SetPermission before the
        /// group is introduced to the shared list.
        /// </summary>
        private static ActionResult AddGroup(GroupDTO groupDto)
        {
            if (groupDto.IsAdministrator)
            {
                return ActionResult.Error(new TranslationEntry(10, 265));
            }

            UserGroup group = Transform(groupDto);
            group.PersistenceState.SetId(Integer1BasedPersistenceState.UnassignedPersistenceId);
            group.Description = groupDto.Description;
            group.IsDefaultAdministratorsGroup = false;
            group.IsEnabled = groupDto.IsActive;
            group.Name = groupDto.Name;

            foreach (GroupPermissionSettingsDTO settingsDto in groupDto.PermissionsSettings)
            {
                group.SetPermission(UserPermissions.Instance.GetPermission(settingsDto.Permission.Id), settingsDto.Settings);
            }
            ((SynchronizedList<UserGroup>)TheSupervisor.Instance.Accounts).Introduce(group);
            // Copies the group's id back into the caller's DTO after Introduce, so the caller
            // holds the id the group has at that point.
            groupDto.Id = group.PersistenceState.Id;
            return new ActionResult(true);
        }

        /// <summary>
        /// Refuses administrator users and unknown groups. Otherwise it builds, attaches and
        /// persists the user, then writes the resulting id back into the DTO.
        /// </summary>
        private static ActionResult AddUser(UserDTO userDto)
        {
            if (userDto.IsAdministrator)
            {
                return ActionResult.Error(new TranslationEntry(10, 264));
            }

            var group = TheSupervisor.Instance.Accounts.GetGroup(userDto.Group.Id);
            if (group != null)
            {
                User user = Transform(userDto);
                group.AddUser(user);
                Accounts.Persist(user);
                userDto.Id = user.PersistenceState.Id;
                return ActionResult.Success();
            }
            return ActionResult.Error(new TranslationEntry(1, 1146));
        }

        /// <summary>
        /// Applies only the description to the default administrators group and sorts every other
        /// attempted change into protected field names, localised for cultureCode. For example, a
        /// DTO with IsActive false, a changed name and an unchanged description gives protected
        /// Enabled and Name and no updates. The result is an error listing both, and the DTO is
        /// reset to active with the stored name.
        /// </summary>
        private static ActionResult SaveAdministratorsGroup(GroupDTO groupDto, UserGroup group, string cultureCode)
        {
            var protectedFields = new List<string>();
            var updatedFields = new List<string>();

            // GROUP ENABLED STATUS CANNOT BE EDITED
            if (!groupDto.IsActive)
            {
                protectedFields.Add(DictionaryConstants.ENABLED[cultureCode]);
                // Rewrites the caller's DTO so it reflects the value that is actually kept.
                groupDto.IsActive = true;
            }

            // GROUP NAME CANNOT BE EDITED
            if (groupDto.Name != group.Name)
            {
                protectedFields.Add(DictionaryConstants.NAME[cultureCode]);
                groupDto.Name = group.Name;
            }

            // GROUP DESCRIPTION CAN BE EDITED
            if (groupDto.Description != group.Description)
            {
                updatedFields.Add(DictionaryConstants.DESCRIPTION[cultureCode]);
            }

            // GROUP PERMISSIONS SETTINGS CANNOT BE EDITED
            var permissionsWillBeChanged = false;
            foreach (GroupPermissionSettingsDTO groupPermissionSettingsDto in groupDto.PermissionsSettings)
            {
                // Wraps each posted setting with the group as provider and compares its level to
                // the group's current level. One difference is enough to flag permissions as
                // protected. The DTO's settings are left as posted.
                PermissionSetting permissionSetting = Transform(groupPermissionSettingsDto, group);
                permissionsWillBeChanged |= permissionSetting.Level != group.GetPermissionLevel(permissionSetting.Permission);
            }
            if (permissionsWillBeChanged)
            {
                protectedFields.Add(DictionaryConstants.PERMISSIONS[cultureCode]);
            }

            // FEEDBACK
            if (updatedFields.Count == 0)
            {
                // Nothing editable changed. The result is a translated success if nothing
                // protected was attempted either, or an error listing the protected fields.
                return protectedFields.Count == 0
                    ? ActionResult.Success(new TranslationEntry(10, 11005))
                    : ActionResult.Error(c => string.Format(AccountsManager.Translate(c.Name, 11006), StringHelper.Listing(protectedFields)));
            }

            group.Description = groupDto.Description;
            ((SynchronizedList<UserGroup>)TheSupervisor.Instance.Accounts).Introduce(group);
            // Here the two lists are joined with ", ", whereas the error above uses
            // StringHelper.Listing.
            return protectedFields.Count == 0
                ? ActionResult.Success()
                : ActionResult.Warning(c => string.Format(AccountsManager.Translate(c.Name, 11007), string.Join(", ", updatedFields.ToArray()), string.Join(", ", protectedFields.ToArray())));
        }

        /// <summary>
        /// Mirrors SaveAdministratorsGroup for the default administrator user. Enabled status,
        /// group and name are protected. Password, description and default page can be changed.
        /// </summary>
        private static ActionResult SaveAdministratorUser(UserDTO userDto, User user, string cultureCode)
        {
            var protectedFields = new List<string>();
            var updatedFields = new List<string>();

            // USER ENABLED STATUS CANNOT BE EDITED
            if (!userDto.IsActive)
            {
                protectedFields.Add(DictionaryConstants.ENABLED[cultureCode]);
                userDto.IsActive = true;
            }

            // GROUP CANNOT BE EDITED
            if (userDto.Group.Id != TheSupervisor.Instance.Accounts.Administrators.PersistenceState.Id)
            {
                protectedFields.Add(DictionaryConstants.GROUP[cultureCode]);
            }

            // USER NAME CANNOT BE EDITED
            if (userDto.Name != user.Name)
            {
                // This label and the default-page label come straight from DictionaryFacade with
                // module and label ids, instead of from a DictionaryConstants entry.
                protectedFields.Add(DictionaryFacade.GetDictionaryItem(cultureCode, 1, 1));
                userDto.Name = user.Name;
            }

            // USER PASSWORD CAN BE EDITED
            if (userDto.IsPasswordChanged)
            {
                updatedFields.Add(DictionaryConstants.PASSWORD[cultureCode]);
            }

            // USER DESCRIPTION CAN BE EDITED
            if (userDto.Description != user.Description)
            {
                updatedFields.Add(DictionaryFacade.GetDictionaryItem(cultureCode, DictionaryConstants.DESCRIPTION));
            }

            // USER DEFAULT PAGE CAN BE EDITED
            if (userDto.DefaultPage != user.DefaultPage)
            {
                updatedFields.Add(DictionaryFacade.GetDictionaryItem(cultureCode, 0, 201));
            }

            // FEEDBACK
            if (updatedFields.Count == 0)
            {
                return protectedFields.Count == 0
                    ? ActionResult.Success(new TranslationEntry(10, 11005))
                    : ActionResult.Error(c => string.Format(AccountsManager.Translate(c.Name, 11008), StringHelper.Listing(protectedFields)));
            }

            user.Description = userDto.Description;
            user.DefaultPage = userDto.DefaultPage;
            if (userDto.IsPasswordChanged)
            {
                // The DTO password is passed as both arguments.
                user.SetPassword(userDto.Password, userDto.Password);
            }
            if (updatedFields.Count > 0)
            {
                // Reaching this point means at least one update was recorded, so the user is
                // persisted.
                Accounts.Persist(user);
            }
            return protectedFields.Count == 0
                ? ActionResult.Success()
                : ActionResult.Warning(
                delegate(CultureInfo cultureInfo)
                {
                    string translation = AccountsManager.Translate(cultureInfo.Name, 11009);
                    return string.Format(translation, StringHelper.Listing(updatedFields), StringHelper.Listing(protectedFields));
                });
        }

        private static GroupPermissionDTO Transform(Permission permission)
        {
            // During the first build of the default category, the cache field is already assigned
            // before Permissions is read. Category therefore points at the cached instance in
            // every case.
            var dto = new GroupPermissionDTO { Category = DefaultPermissionCategory, Translation = new Translator(permission.Translator), Id = permission.Id };
            return dto;
        }

        /// <summary>
        /// Child user DTOs get Group pointing back at this DTO, which makes the graph cyclic. When
        /// permissionDtos is null, PermissionsSettings stays the empty list from the constructor.
        /// </summary>
        private static GroupDTO Transform(UserGroup group, List<GroupPermissionDTO> permissionDtos)
        {
            var dto = new GroupDTO
                          {
                              Description = group.Description,
                              Id = group.PersistenceState.Id,
                              IsActive = group.IsEnabled,
                              IsAdministrator = group.IsDefaultAdministratorsGroup,
                              Name = group.Name
                          };
            dto.Users = group.Users.ConvertAll(user => { var userDto = Transform(user); userDto.Group = dto; return userDto; });
            if (permissionDtos != null)
            {
                dto.PermissionsSettings = new List<GroupPermissionSettingsDTO>(group.PermissionSettings.ConvertAll(s => Transform(s, dto, permissionDtos)));
            }
            return dto;
        }

        /// <summary>
        /// Password is never set, so the DTO keeps the sentinel and IsPasswordChanged is false
        /// unless a client replaces it. Group and Link are left for the caller to fill in.
        /// </summary>
        private static UserDTO Transform(User user)
        {
            var dto = new UserDTO
                          {
                              DefaultPage = user.DefaultPage,
                              Description = user.Description,
                              Id = user.PersistenceState.Id,
                              IsActive = ((UserCore)user).IsEnabled,
                              IsAdministrator = user.IsDefaultAdministrator,
                              Name = user.Name,
                              PasswordEncryption = user.PasswordEncryption
                          };
            return dto;
        }

        private static GroupPermissionSettingsDTO Transform(PermissionSetting setting, GroupDTO groupDto, List<GroupPermissionDTO> permissionDtos)
        {
            // Find returns null when the permission id is not in the supplied list, and that null
            // is stored in Permission.
            GroupPermissionDTO permissionDto = permissionDtos.Find(p => p.Id == setting.Permission.Id);
            var dto = new GroupPermissionSettingsDTO { Group = groupDto, Permission = permissionDto, Id = setting.PersistenceState.Id, Settings = setting.Level };
            return dto;
        }

        private static UserGroup Transform(GroupDTO groupDto)
        {
            // Settings whose permission id does not resolve are skipped. The others are stored in
            // the shared PermissionSettingCollection for this group.
            var group = new UserGroup(groupDto.Name) { Description = groupDto.Description, IsDefaultAdministratorsGroup = groupDto.IsAdministrator, IsEnabled = groupDto.IsActive };
            foreach (GroupPermissionSettingsDTO settingsDto in groupDto.PermissionsSettings)
            {
                var permission = UserPermissions.Instance.GetPermission(settingsDto.Permission.Id);
                if (permission != null)
                {
                    PermissionSettingCollection.Instance.Set(permission, group, settingsDto.Settings);
                }
            }
            return group;
        }

        /// <summary>
        /// Sets the password only when the DTO carries a new one. The group id must resolve;
        /// AddUser checks this before calling.
        /// </summary>
        private static User Transform(UserDTO userDto)
        {
            var user = new User { Description = userDto.Description, IsDefaultAdministrator = userDto.IsAdministrator };
            ((UserCore)user).IsEnabled = userDto.IsActive;
            user.Name = userDto.Name;
            user.DefaultPage = userDto.DefaultPage;
            if (userDto.IsPasswordChanged)
            {
                user.SetPassword(userDto.Password, userDto.Password);
            }
            var group = TheSupervisor.Instance.Accounts.GetGroup(userDto.Group.Id);
            group.AddUser(user);
            return user;
        }

        private static PermissionSetting Transform(GroupPermissionSettingsDTO dto, IPermissionSettingProvider permissionSettingProvider)
        {
            // The provider is the group being checked or saved. SaveAdministratorsGroup reads
            // Level and Permission from the result, and SaveGroup reads Permission.
            var setting = new PermissionSetting(dto.Permission.Id, permissionSettingProvider, dto.Settings);
            return setting;
        }

        /// <summary>
        /// Overwrites description, enabled state and name without restriction. It then sets each
        /// posted permission level and introduces the group to the shared list.
        /// </summary>
        private static ActionResult SaveGroup(GroupDTO groupDto, UserGroup group)
        {
            group.Description = groupDto.Description;
            group.IsEnabled = groupDto.IsActive;
            group.Name = groupDto.Name;

            foreach (GroupPermissionSettingsDTO settingsDto in groupDto.PermissionsSettings)
            {
                PermissionSetting permissionSetting = Transform(settingsDto, group);
                group.SetPermission(permissionSetting.Permission, settingsDto.Settings);
            }
            ((SynchronizedList<UserGroup>)TheSupervisor.Instance.Accounts).Introduce(group);
            return new ActionResult(true);
        }

        /// <summary>
        /// A null group means the DTO's group id did not resolve. That is reported before any field
        /// of the user is touched.
        /// </summary>
        private static ActionResult SaveUser(UserDTO userDto, UserGroup group, User user)
        {
            if (group == null)
            {
                return ActionResult.Error(new TranslationEntry(1, 1146));
            }
            user.Description = userDto.Description;
            ((UserCore)user).IsEnabled = userDto.IsActive;
            user.Name = userDto.Name;
            user.DefaultPage = userDto.DefaultPage;
            if (userDto.IsPasswordChanged)
            {
                user.SetPassword(userDto.Password, userDto.Password);
            }
            // Reference comparison; the user is moved only when it belongs to a different group
            // object.
            if (user.Group != group)
            {
                group.AddUser(user);
            }
            Accounts.Persist(user);
            return ActionResult.Success();
        }

        /// <summary>
        /// Defaults to module 10, which every message lambda in this class uses.
        /// </summary>
        private static string Translate(string cultureCode, short labelId)
        {
            return Translate(cultureCode, labelId, 10);
        }

        private static string Translate(string cultureCode, short labelId, short moduleId)
        {
            return DictionaryFacade.GetDictionaryItem(cultureCode, moduleId, labelId);
        }

        #endregion Private methods

        #region Private properties

        /// <summary>
        /// Permissions is read once, when the cache is first built. Later changes in
        /// UserPermissions are not reflected in the category or in GetGroups.
        /// </summary>
        private static GroupPermissionCategoryDTO DefaultPermissionCategory
        {
            get
            {
                if (_defaultPermissionCategory == null)
                {
                    _defaultPermissionCategory = new GroupPermissionCategoryDTO();
                    _defaultPermissionCategory.Description = string.Empty;
                    _defaultPermissionCategory.Permissions = Permissions;
                }
                return _defaultPermissionCategory;
            }
        }

        private static IList<GroupPermissionDTO> Permissions
        {
            get
            {
                // Converts every registered permission through Transform(Permission) into a new
                // list on each read.
                return UserPermissions.Instance.Permissions.ConvertAll<GroupPermissionDTO>(Transform);
            }
        }

        #endregion Private properties
    }

    public sealed class GroupDTO
    {
        #region Public constructors

        /// <summary>
        /// Both collections start empty, never null, so callers can enumerate them without checks.
        /// </summary>
        public GroupDTO()
        {
            PermissionsSettings = new List<GroupPermissionSettingsDTO>();
            Users = new List<UserDTO>();
        }

        #endregion Public constructors

        #region Public properties

        public bool IsActive { get; set; }

        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public IList<UserDTO> Users { get; set; }

        public IList<GroupPermissionSettingsDTO> PermissionsSettings { get; set; }

        public bool IsAdministrator { get; set; }

        #endregion Public properties
    }

    public sealed class GroupPermissionCategoryDTO
    {
        #region Fields

        /// <summary>
        /// Holds whatever list is assigned. The setter stores the reference without copying it.
        /// </summary>
        private IList<GroupPermissionDTO> _permissionsDictionary;

        #endregion Fields

        #region Public constructors

        public GroupPermissionCategoryDTO()
        {
            _permissionsDictionary = new List<GroupPermissionDTO>();
        }

        #endregion Public constructors

        #region Public properties

        public string Description { get; set; }

        public IList<GroupPermissionDTO> Permissions
        {
            get
            {
                return _permissionsDictionary;
            }
            set
            {
                _permissionsDictionary = value;
            }
        }

        #endregion Public properties
    }

    public sealed class GroupPermissionDTO
    {
        #region Public properties

        /// <summary>
        /// Null until Translate is called, so ToString also returns null before then.
        /// </summary>
        public string Description { get; private set; }

        public int Id { get; set; }

        public Translator Translation { get; set; }

        public GroupPermissionCategoryDTO Category { get; set; }

        #endregion Public properties

        #region Public Methods

        public void Translate(CultureInfo culture)
        {
            // Translation is invoked as a delegate with the culture, and its result is stored as
            // Description.
            Description = Translation(culture);
        }

        public override string ToString()
        {
            return Description;
        }

        #endregion

    }

    public sealed class GroupPermissionSettingsDTO
    {
        #region Public properties

        public int Id { get; set; }

        public GroupDTO Group { get; set; }

        public GroupPermissionDTO Permission { get; set; }

        /// <summary>
        /// The permission level as an int. It is passed unchanged to SetPermission and to
        /// PermissionSetting.
        /// </summary>
        public int Settings { get; set; }

        #endregion Public properties
    }

    public sealed class UserDTO
    {
        #region Public constants

        /// <summary>
        /// Sentinel value meaning no new password was supplied. A Password equal to it is never
        /// written to the user.
        /// </summary>
        public const string LEAVE_PASSWORD_UNCHANGED = "LeAvEuNcHaNgEd";

        #endregion Public constants

        #region Public constructors

        public UserDTO()
        {
            // New DTOs therefore report IsPasswordChanged as false until Password is replaced.
            Password = LEAVE_PASSWORD_UNCHANGED;
        }

        #endregion Public constructors

        #region Public properties

        public bool IsActive { get; set; }

        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// The stored encrypted password, which the auto-login link carries; null on a posted record.
        /// </summary>
        public string PasswordEncryption { get; set; }

        public GroupDTO Group { get; set; }

        public int DefaultPage { get; set; }

        public string Link { get; set; }

        public bool IsAdministrator { get; set; }

        /// <summary>
        /// Ordinal comparison with the sentinel. A null Password makes this property throw.
        /// </summary>
        public bool IsPasswordChanged { get { return !Password.Equals(LEAVE_PASSWORD_UNCHANGED); } }

        #endregion Public properties
    }
}
