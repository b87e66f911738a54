/*
 * Maps users, user groups, permission settings and user activity events between domain objects and
 * SQL Server tables, using plain-text parameterised SqlCommands built from the constant statements
 * below. Saves pick INSERT or UPDATE from PersistenceState.IsNew, add @ID only for updates, and
 * after an insert pass the key from GetLastIdentity to PersistenceState.Consolidate. Loads read
 * each row by column name through DataHelper converters, give each object its key with
 * PersistenceState.SetId, and return an empty list if anything throws. Users and permission
 * settings store their group's key, so a group needs its key before rows that point at it are
 * saved.
 */
using App.Persistence;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using Dalvato.Go.Business.Permissions;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Users;

namespace Dalvato.Go.Persistence.Sql
{
    /// <summary>
    /// Persists users, user groups, their permission settings and the user activity log. Every
    /// public method opens the connection with a ConfigurationActivityStatus and closes it in
    /// finally with the same status, so the two calls must stay paired. Exceptions go to
    /// DebugHelper.Break. The saves and deletes of a permission setting, a user or a group then
    /// rethrow them, so the caller sees the failure; the other methods do not.
    /// </summary>
    internal sealed class PlantConfigurationLayerUser : SubsectionHandler
    {
        #region Var(s)

        private const string PermissionSettingsSqlDeleteById = "DELETE [PermissionSettings] WHERE [ID] = @ID";
        /// <summary>
        /// Removes every permission setting of one group in a single statement, whatever their
        /// count, including none.
        /// </summary>
        private const string PermissionSettingsSqlDeleteByUserGroupsId =
@"DELETE [PermissionSettings] 
               WHERE [IDUserGroups] = @IDUserGroups";

        private const string PermissionSettingsSqlInsert =
@"INSERT INTO [PermissionSettings] ([IDUserGroups], [IDPermissions], [Level])
                                        VALUES (@IDUserGroups,  @IDPermissions,  @Level)";

        private const string PermissionSettingsSqlSelectByUserGroupsId =
@"SELECT [ID], [IDUserGroups], [IDPermissions], [Level]
                FROM [PermissionSettings]
               WHERE [IDUserGroups] = @IDUserGroups";

        /// <summary>
        /// Rewrites all three data columns on each save, so a setting moved to another group or
        /// permission is updated in place under the same key.
        /// </summary>
        private const string PermissionSettingsSqlUpdate =
@"UPDATE [PermissionSettings] 
                 SET [IDUserGroups]     = @IDUserGroups,
	                 [IDPermissions]    = @IDPermissions,
	                 [Level]            = @Level
               WHERE [ID]               = @ID";

        /// <summary>
        /// Stores the user name and group name as text beside IDUser, so an event still records who
        /// acted when IDUser is NULL.
        /// </summary>
        private const string UserActivityEventSqlInsert =
@"INSERT INTO [UserActivityEvents] ([Timestamp], [IDUser], [UserName], [UserGroup], [ActivityName], [ActivityProperties], [ActivityId])
                                        VALUES (@Timestamp,  @IDUser,  @UserName,  @UserGroup,  @ActivityName,  @ActivityProperties,  @ActivityId)";

        /// <summary>
        /// Both bounds are inclusive: for an interval from 08:00 to 09:00, an event stamped exactly
        /// 09:00 is returned.
        /// </summary>
        private const string UserActivityEventsSqlSelectByTimeInterval =
@"SELECT [Id], [Timestamp], [IDUser], [UserName], [UserGroup], [ActivityName], [ActivityProperties], [ActivityId]
                FROM [dbo].[UserActivityEvents]
               WHERE [Timestamp] >= @From AND [Timestamp] <= @To";

        /// <summary>
        /// Targets only the UserGroups row; rows in Users and PermissionSettings that reference the
        /// group are handled by InternalDeleteUsers and DeletePermissionSettings.
        /// </summary>
        private const string UserGroupsSqlDeleteById = "DELETE [UserGroups] WHERE [ID] = @ID";

        private const string UserGroupsSqlInsert =
@"INSERT INTO [UserGroups] ([Name], [Description], [IsEnabled], [IsDefaultAdministrator])
                                VALUES (@Name,  @Description,  @IsEnabled,  @IsDefaultAdministrator)";

        /// <summary>
        /// No WHERE or ORDER BY, so every group is returned in whatever order the server produces.
        /// </summary>
        private const string UserGroupsSqlSelect =
@"SELECT [ID], [Name], [Description], [IsEnabled], [IsDefaultAdministrator]
                FROM [UserGroups]";

        private const string UserGroupsSqlUpdate =
@"UPDATE [UserGroups] 
                 SET [Name]                     = @Name,
	                 [Description]              = @Description,
	                 [IsEnabled]                = @IsEnabled,
	                 [IsDefaultAdministrator]   = @IsDefaultAdministrator 
               WHERE [ID]                       = @ID";

        private const string UsersSqlDeleteById = "DELETE [Users] WHERE [ID] = @ID";

        /// <summary>
        /// StartPage is filled from User.DefaultPage, and LoadUsers maps it back the same way.
        /// </summary>
        private const string UsersSqlInsert =
@"INSERT INTO [Users] ([IDUserGroups], [Name], [Description], [PasswordEncryption], [StartPage], [IsEnabled], [IsDefaultAdministrator], [LandingPageXml])
                           VALUES (@IDUserGroups,  @Name,  @Description,  @PasswordEncryption,  @StartPage,  @IsEnabled,  @IsDefaultAdministrator,  @LandingPageXml)";

        /// <summary>
        /// LoadUsers reads this result by column name, so this list and the by-group variant below
        /// must keep the same column names.
        /// </summary>
        private const string UsersSqlSelect =
@"SELECT [ID], [IDUserGroups], [Name], [Description], [PasswordEncryption], [StartPage], [IsEnabled], [IsDefaultAdministrator], [LandingPageXml]
                FROM [Users]";

        private const string UsersSqlSelectByGroup =
@"SELECT [ID], [IDUserGroups], [Name], [Description], [PasswordEncryption], [StartPage], [IsEnabled], [IsDefaultAdministrator], [LandingPageXml]
                FROM [Users]
               WHERE [IDUserGroups] = @IDUserGroups";

        /// <summary>
        /// Every column is rewritten, so the object must hold the full current state, not only the
        /// changed fields.
        /// </summary>
        private const string UsersSqlUpdate =
@"UPDATE [Users] 
                 SET [IDUserGroups]             = @IDUserGroups,
                     [Name]                     = @Name,
                     [Description]              = @Description,
                     [PasswordEncryption]       = @PasswordEncryption,
                     [StartPage]                = @StartPage,
                     [IsEnabled]                = @IsEnabled,
                     [IsDefaultAdministrator]   = @IsDefaultAdministrator,
                     [LandingPageXml]           = @LandingPageXml
               WHERE [ID]                       = @ID";

        #endregion Var(s)

        /// <summary>
        /// Holds no state of its own; the connection and the helpers it uses come from the
        /// SubsectionHandler base built from parent.
        /// </summary>
        internal PlantConfigurationLayerUser(SectionHandler parent) : base(parent)
        {
        }

        #region Class Method(s)

        /// <summary>
        /// Uses only the setting's persisted key, so the setting must already have one; the group
        /// and level are not consulted.
        /// </summary>
        public void DeletePermissionSetting(PermissionSetting setting)
        {
            try
            {
                this.OpenConnection(ConfigurationActivityStatus.DeletePermissionSettings);

                SqlCommand command = new SqlCommand();
                command.Connection = this.Connection;
                command.CommandType = CommandType.Text;
                command.CommandText = PermissionSettingsSqlDeleteById;

                command.Parameters.Add(
                    "@ID", SqlDbType.Int).Value = setting.PersistenceState.Id;

                command.ExecuteNonQuery();
                command.Dispose();
            }
            catch (Exception ex)
            {
                DebugHelper.Break(ex);

                throw;
            }
            finally
            {
                this.CloseConnection(ConfigurationActivityStatus.DeletePermissionSettings);
            }
        }

        /// <summary>
        /// Clears all settings of a group at once; unlike DeletePermissionSetting, a failure is
        /// only reported to DebugHelper.Break, so the method returns normally either way.
        /// </summary>
        public void DeletePermissionSettings(UserGroup group)
        {
            try
            {
                this.OpenConnection(ConfigurationActivityStatus.DeletePermissionSettings);

                SqlCommand command = new SqlCommand();
                command.Connection = this.Connection;
                command.CommandType = CommandType.Text;
                command.CommandText = PermissionSettingsSqlDeleteByUserGroupsId;

                command.Parameters.Add(
                    "@IDUserGroups", SqlDbType.Int).Value = group.PersistenceState.Id;

                command.ExecuteNonQuery();
                command.Dispose();
            }
            catch (Exception ex)
            {
                DebugHelper.Break(ex);
            }
            finally
            {
                this.CloseConnection(ConfigurationActivityStatus.DeletePermissionSettings);
            }
        }

        /// <summary>
        /// The null second argument is passed through unchanged to DeletePersistedObject together
        /// with the group-delete statement.
        /// </summary>
        public void DeleteUserGroup(UserGroup group)
        {
            try
            {
                this.OpenConnection(ConfigurationActivityStatus.DeleteUserGroups);
                this.DeletePersistedObject(group, null, UserGroupsSqlDeleteById);
            }
            catch (Exception ex)
            {
                DebugHelper.Break(ex);

                throw;
            }
            finally
            {
                this.CloseConnection(ConfigurationActivityStatus.DeleteUserGroups);
            }
        }

        /// <summary>
        /// The group is passed separately from the setting, and its key is written into
        /// IDUserGroups on both insert and update, so it decides which group owns the row.
        /// </summary>
        public void InsertOrUpdatePermissionSetting(UserGroup group, PermissionSetting setting)
        {
            try
            {
                this.OpenConnection(ConfigurationActivityStatus.SavePermissionSettings);

                SqlCommand command = new SqlCommand();
                command.Connection = this.Connection;
                command.CommandType = CommandType.Text;
                // A setting whose state is new is inserted; any other is updated by key, even if
                // nothing changed, since no IsDirty check is made here.
                command.CommandText = setting.PersistenceState.IsNew ?
                    PermissionSettingsSqlInsert :
                    PermissionSettingsSqlUpdate;

                command.Parameters.Add("@IDUserGroups", SqlDbType.Int).Value = group.PersistenceState.Id;
                command.Parameters.Add("@IDPermissions", SqlDbType.Int).Value = setting.Permission.Id;
                command.Parameters.Add("@Level", SqlDbType.Int).Value = setting.Level;

                // @ID is added only for the update, because the insert statement has no such
                // placeholder and the row has no key yet.
                if (!setting.PersistenceState.IsNew)
                {
                    command.Parameters.Add("@ID", SqlDbType.Int).Value = setting.PersistenceState.Id;
                }

                command.ExecuteNonQuery();

                // IsNew is read again after ExecuteNonQuery; the key from GetLastIdentity, taken
                // on the same command and connection that ran the insert, is handed to
                // Consolidate.
                if (setting.PersistenceState.IsNew)
                {
                    setting.PersistenceState.Consolidate(this.GetLastIdentity(command));
                }

                command.Dispose();
            }
            catch (Exception ex)
            {
                DebugHelper.Break(ex);

                throw;
            }
            finally
            {
                this.CloseConnection(ConfigurationActivityStatus.SavePermissionSettings);
            }
        }

        /// <summary>
        /// Saves a user when its state is dirty, choosing insert or update like
        /// InsertOrUpdatePermissionSetting.
        /// </summary>
        public void InsertOrUpdateUser(User user)
        {
            // A clean user returns before OpenConnection, so no SQL runs and no Open/Close pair is
            // made for it.
            if (!user.PersistenceState.IsDirty)
                return;

            try
            {
                this.OpenConnection(ConfigurationActivityStatus.SaveUsers);

                SqlCommand command = new SqlCommand();
                command.Connection = this.Connection;
                command.CommandType = CommandType.Text;
                command.CommandText = user.PersistenceState.IsNew ? UsersSqlInsert : UsersSqlUpdate;

                // Writes the key of user.Group as it is now, so a newly created group should be
                // saved with InsertOrUpdateUserGroup first for its key to be consolidated.
                command.Parameters.Add("@IDUserGroups", SqlDbType.Int).Value = user.Group.PersistenceState.Id;
                command.Parameters.Add("@Name", SqlDbType.NVarChar, 255).Value = user.Name;
                // A null description is stored as an empty string; LoadUsers reads it back through
                // ToStringOrEmpty, so null and empty come back alike.
                command.Parameters.Add("@Description", SqlDbType.NText).Value = (user.Description ?? string.Empty);
                command.Parameters.Add("@PasswordEncryption", SqlDbType.NVarChar, 50).Value = user.PasswordEncryption;
                command.Parameters.Add("@StartPage", SqlDbType.Int).Value = user.DefaultPage;
                // The cast means the IsEnabled declared on UserCore is stored, matching the cast
                // LoadUsers uses when it sets the value back.
                command.Parameters.Add("@IsEnabled", SqlDbType.Bit).Value = ((UserCore)user).IsEnabled;
                command.Parameters.Add("@IsDefaultAdministrator", SqlDbType.Bit).Value = user.IsDefaultAdministrator;
                // Same rule as Description: null landing page XML becomes an empty string in the
                // row.
                command.Parameters.Add("@LandingPageXml", SqlDbType.NText).Value = (user.LandingPageXml ?? string.Empty);

                if (!user.PersistenceState.IsNew)
                {
                    command.Parameters.Add("@ID", SqlDbType.Int).Value = user.PersistenceState.Id;
                }

                command.ExecuteNonQuery();

                if (user.PersistenceState.IsNew)
                {
                    user.PersistenceState.Consolidate(this.GetLastIdentity(command));
                }

                command.Dispose();
            }
            catch (Exception ex)
            {
                DebugHelper.Break(ex);

                throw;
            }
            finally
            {
                this.CloseConnection(ConfigurationActivityStatus.SaveUsers);
            }
        }

        /// <summary>
        /// Skipped when not dirty, like InsertOrUpdateUser; otherwise inserts or updates the group
        /// by the same IsNew rule.
        /// </summary>
        public void InsertOrUpdateUserGroup(UserGroup group)
        {
            if (!group.PersistenceState.IsDirty)
                return;

            try
            {
                this.OpenConnection(ConfigurationActivityStatus.SaveUserGroups);

                SqlCommand command = new SqlCommand();
                command.Connection = this.Connection;
                command.CommandType = CommandType.Text;
                command.CommandText = group.PersistenceState.IsNew ? UserGroupsSqlInsert : UserGroupsSqlUpdate;

                command.Parameters.Add("@Name", SqlDbType.NVarChar, 255).Value = group.Name;
                command.Parameters.Add("@Description", SqlDbType.NText).Value = (group.Description ?? string.Empty);
                command.Parameters.Add("@IsEnabled", SqlDbType.Bit).Value = group.IsEnabled;
                // The IsDefaultAdministratorsGroup property maps to the column named
                // IsDefaultAdministrator, and LoadUserGroups maps it back.
                command.Parameters.Add("@IsDefaultAdministrator", SqlDbType.Bit).Value = group.IsDefaultAdministratorsGroup;

                if (!group.PersistenceState.IsNew)
                {
                    command.Parameters.Add("@ID", SqlDbType.Int).Value = group.PersistenceState.Id;
                }

                command.ExecuteNonQuery();

                if (group.PersistenceState.IsNew)
                {
                    // Only after this does the group carry the key that users and permission
                    // settings saved later will reference.
                    group.PersistenceState.Consolidate(this.GetLastIdentity(command));
                }

                command.Dispose();
            }
            catch (Exception ex)
            {
                DebugHelper.Break(ex);

                throw;
            }
            finally
            {
                this.CloseConnection(ConfigurationActivityStatus.SaveUserGroups);
            }
        }

        /// <summary>
        /// Appends one event row; there is no update path, and no key is read back after the
        /// insert.
        /// </summary>
        public void InsertUserActivityEvent(UserActivityEvent @event)
        {
            try
            {
                this.OpenConnection(ConfigurationActivityStatus.SaveUserActivityEvent);

                SqlCommand command = new SqlCommand();
                command.Connection = this.Connection;
                command.CommandType = CommandType.Text;
                command.CommandText = UserActivityEventSqlInsert;

                command.Parameters.Add("@Timestamp", SqlDbType.DateTime).Value = @event.Timestamp;
                // The null-conditional yields a null int? when the event has no user, which is
                // boxed to null and replaced by DBNull; a user with key 7 stores 7.
                command.Parameters.Add("@IDUser", SqlDbType.Int).Value = (object)@event.User?.PersistenceState.Id ?? DBNull.Value;
                command.Parameters.Add("@UserName", SqlDbType.NVarChar, 255).Value = @event.UserName;
                command.Parameters.Add("@UserGroup", SqlDbType.NVarChar, 255).Value = @event.UserGroup;
                command.Parameters.Add("@ActivityName", SqlDbType.NVarChar, 255).Value = @event.ActivityName;
                command.Parameters.Add("@ActivityProperties", SqlDbType.NText).Value = @event.ActivityProperties;
                // ActivityId is stored as a uniqueidentifier and read back with DataHelper.ToGuid
                // in LoadUserActionEvents.
                command.Parameters.Add("@ActivityId", SqlDbType.UniqueIdentifier).Value = @event.ActivityId;

                command.ExecuteNonQuery();

                command.Dispose();
            }
            catch (Exception ex)
            {
                // Not rethrown, so a failed log write does not stop the operation that raised the
                // event.
                DebugHelper.Break(ex);
            }
            finally
            {
                this.CloseConnection(ConfigurationActivityStatus.SaveUserActivityEvent);
            }
        }

        /// <summary>
        /// Deletes each user in turn over one open connection; if one delete throws, the loop stops
        /// and users already deleted stay deleted, since no transaction is used here.
        /// </summary>
        public void InternalDeleteUsers(List<User> users)
        {
            try
            {
                this.OpenConnection(ConfigurationActivityStatus.DeleteUsers);

                // Iterates over an array copy, so changes made to the users list during the loop
                // do not break enumeration.
                foreach (User user in users.ToArray())
                {
                    this.DeletePersistedObject(user, null, UsersSqlDeleteById);
                }
            }
            catch (Exception ex)
            {
                DebugHelper.Break(ex);

                throw;
            }
            finally
            {
                this.CloseConnection(ConfigurationActivityStatus.DeleteUsers);
            }
        }

        /// <summary>
        /// Returns the settings stored for one group, each built with the given group object rather
        /// than one reloaded from the database.
        /// </summary>
        public List<PermissionSetting> LoadPermissionSettings(UserGroup group)
        {
            try
            {
                this.OpenConnection(ConfigurationActivityStatus.LoadPermissionSettings);

                SqlCommand command = new SqlCommand();
                command.Connection = this.Connection;
                command.CommandType = CommandType.Text;
                command.CommandText = PermissionSettingsSqlSelectByUserGroupsId;

                command.Parameters.Add("@IDUserGroups", SqlDbType.Int).Value = group.PersistenceState.Id;

                List<PermissionSetting> settings = new List<PermissionSetting>();

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        {
                            // The constructor takes the permission key, the owning group and the
                            // level, read from the IDPermissions and Level columns.
                            PermissionSetting setting = new PermissionSetting(
                        DataHelper.ToInt32(reader["IDPermissions"]), group, DataHelper.ToInt32(reader["Level"]));

                            // SetId records the row key, which InsertOrUpdatePermissionSetting
                            // sends as @ID when the state is not new.
                            setting.PersistenceState.SetId(DataHelper.ToInt32(reader["ID"]));
                            settings.Add(setting);
                    }
                }

                return settings;
            }
            catch (Exception ex)
            {
                DebugHelper.Break(ex);
                // On failure an empty list is returned, which the caller cannot tell apart from a
                // group that has no settings.
                return new List<PermissionSetting>();
            }
            finally
            {
                this.CloseConnection(ConfigurationActivityStatus.LoadPermissionSettings);
            }
        }

        /// <summary>
        /// Returns every activity event whose timestamp lies between interval.Since and
        /// interval.Until, both ends included.
        /// </summary>
        public List<UserActivityEvent> LoadUserActionEvents(TimeInterval interval)
        {
            try
            {
                this.OpenConnection(ConfigurationActivityStatus.LoadUserActionEvents);

                SqlCommand command = new SqlCommand();
                command.Connection = this.Connection;
                command.CommandType = CommandType.Text;
                command.CommandText = UserActivityEventsSqlSelectByTimeInterval;

                command.Parameters.Add("@From", SqlDbType.DateTime).Value = interval.Since;
                command.Parameters.Add("@To", SqlDbType.DateTime).Value = interval.Until;

                List<UserActivityEvent> events = new List<UserActivityEvent>();

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    UserActivityEvent newEvent;

                    while (reader.Read())
                    {
                        // Only the timestamp is set through the initializer; the activity fields
                        // and the user fields go through SetActivity and SetUser.
                        newEvent = new UserActivityEvent { Timestamp = DataHelper.ToDateTime(reader["Timestamp"]) };
                        newEvent.SetActivity(
                            DataHelper.ToGuid(reader["ActivityId"]),
                            DataHelper.ToStringOrEmpty(reader["ActivityName"]),
                            DataHelper.ToStringOrEmpty(reader["ActivityProperties"]));
                        // ToNullableInt32 keeps a NULL IDUser as null, so events written without a
                        // user load back without a user key, keeping the stored names.
                        newEvent.SetUser(
                            DataHelper.ToNullableInt32(reader["IDUser"]),
                            DataHelper.ToStringOrEmpty(reader["UserName"]),
                            DataHelper.ToStringOrEmpty(reader["UserGroup"]));
                        events.Add(newEvent);
                    }
                }

                return events;
            }
            catch (Exception ex)
            {
                DebugHelper.Break(ex);
                return new List<UserActivityEvent>();
            }
            finally
            {
                this.CloseConnection(ConfigurationActivityStatus.LoadUserActionEvents);
            }
        }

        /// <summary>
        /// Builds one UserGroup per row, with no users or permission settings attached; those come
        /// from LoadUsers and LoadPermissionSettings.
        /// </summary>
        public List<UserGroup> LoadUserGroups()
        {
            try
            {
                this.OpenConnection(ConfigurationActivityStatus.LoadUserGroups);

                SqlCommand command = new SqlCommand();
                command.Connection = this.Connection;
                command.CommandType = CommandType.Text;
                command.CommandText = UserGroupsSqlSelect;

                List<UserGroup> groups = new List<UserGroup>();

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        UserGroup group = new UserGroup(DataHelper.ToStringOrEmpty(reader["Name"]));
                        group.PersistenceState.SetId(DataHelper.ToInt32(reader["ID"]));
                        group.Description = DataHelper.ToStringOrEmpty(reader["Description"]);
                        // ToBooleanOrFalse turns a missing or NULL flag into false, so such a
                        // group loads as disabled and not the administrators group.
                        group.IsEnabled = DataHelper.ToBooleanOrFalse(reader["IsEnabled"]);
                        group.IsDefaultAdministratorsGroup = DataHelper.ToBooleanOrFalse(reader["IsDefaultAdministrator"]);
                        groups.Add(group);
                    }
                }

                return groups;
            }
            catch (Exception ex)
            {
                DebugHelper.Break(ex);
                return new List<UserGroup>();
            }
            finally
            {
                this.CloseConnection(ConfigurationActivityStatus.LoadUserGroups);
            }
        }

        /// <summary>
        /// With a group, loads only its users and adds each to it; with null, loads every user and
        /// attaches none to a group here.
        /// </summary>
        public List<User> LoadUsers(UserGroup group)
        {
            try
            {
                this.OpenConnection(ConfigurationActivityStatus.LoadUsers);

                SqlCommand command = new SqlCommand();
                command.Connection = this.Connection;
                command.CommandType = CommandType.Text;
                // For example, LoadUsers(null) runs UsersSqlSelect with no parameters, while a
                // group with key 3 runs UsersSqlSelectByGroup with @IDUserGroups = 3.
                command.CommandText = group == null ? UsersSqlSelect : UsersSqlSelectByGroup;

                if (group != null)
                {
                    command.Parameters.Add(
                        "@IDUserGroups", SqlDbType.Int).Value = group.PersistenceState.Id;
                }

                List<User> users = new List<User>();

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        User user = new User();
                        // Assigning the key through SetId lets a later InsertOrUpdateUser update
                        // this row by @ID instead of inserting a copy.
                        user.PersistenceState.SetId(DataHelper.ToInt32(reader["ID"]));
                        user.Name = DataHelper.ToStringOrEmpty(reader["Name"]);
                        user.Description = DataHelper.ToStringOrEmpty(reader["Description"]);
                        user.PasswordEncryption = DataHelper.ToStringOrEmpty(reader["PasswordEncryption"]);
                        user.DefaultPage = DataHelper.ToInt32(reader["StartPage"]);
                        ((UserCore)user).IsEnabled = DataHelper.ToBooleanOrFalse(reader["IsEnabled"]);
                        user.IsDefaultAdministrator = DataHelper.ToBooleanOrFalse(reader["IsDefaultAdministrator"]);
                        user.LandingPageXml = DataHelper.ToStringOrEmpty(reader["LandingPageXml"]);
                        // The null-conditional skips AddUser when loading all users, since there
                        // is no group object to add them to.
                        group?.AddUser(user);
                        users.Add(user);
                    }
                }

                return users;
            }
            catch (Exception ex)
            {
                DebugHelper.Break(ex);
                // As in the other loaders, a failure yields an empty list after DebugHelper.Break.
                return new List<User>();
            }
            finally
            {
                this.CloseConnection(ConfigurationActivityStatus.LoadUsers);
            }
        }

        #endregion Class Method(s)
    }
}
