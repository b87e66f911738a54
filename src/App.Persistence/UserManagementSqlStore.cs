/*
 * Reads and writes users, user groups, permission settings and user activity events in SQL Server
 * through parameterized text commands on the connection taken from the base class. Each public
 * method, once past any dirty check, pairs SetOrdinal and SetValue with the same
 * ConfigurationActivityStatus member, and SetValue sits in a finally block. The save methods pick
 * an INSERT or UPDATE text from PersistenceState.IsNew and add @ID only for updates. Deleting
 * users and groups only sets IsRemoved and saves through SaveUser or SaveUserGroup, which is why
 * the SELECT texts filter on IsRemoved. Loaders return an empty list on any error, and the
 * group-wide permission delete and the activity-event save swallow failures.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Dalvato.Go.Business.Permissions;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Users;
using Dalvato.Go.Persistence.Sql;
using Dalvato.Go.Trace;

namespace App.Persistence
{
    /// <summary>
    /// Provides the SQL persistence of users, user groups, permission settings and user activity events.
    /// </summary>
    internal sealed class UserManagementSqlStore : PersistenceRepositoryBase
    {
        /// <summary>
        /// Hard delete of one permission row by its key, unlike users and groups, whose rows stay
        /// and are only flagged as removed.
        /// </summary>
        private const string DeletePermissionSettingCommandText = "DELETE [PermissionSettings] WHERE [ID] = @ID";

        /// <summary>
        /// Removes every permission row of one group in one statement, however many there are.
        /// </summary>
        private const string DeletePermissionSettingsForGroupCommandText = "DELETE [PermissionSettings] \r\n               WHERE [IDUserGroups] = @IDUserGroups";

        private const string InsertPermissionSettingCommandText = "INSERT INTO [PermissionSettings] ([IDUserGroups], [IDPermissions], [Level])\r\n                                        VALUES (@IDUserGroups,  @IDPermissions,  @Level)";

        /// <summary>
        /// The column names here must match the names LoadPermissionSettingsForGroup reads from the
        /// data reader.
        /// </summary>
        private const string SelectPermissionSettingsCommandText = "SELECT [ID], [IDUserGroups], [IDPermissions], [Level]\r\n                FROM [PermissionSettings]\r\n               WHERE [IDUserGroups] = @IDUserGroups";

        /// <summary>
        /// All three data columns are rewritten, including the group, so saving an existing setting
        /// with a different group moves the row to that group.
        /// </summary>
        private const string UpdatePermissionSettingCommandText = "UPDATE [PermissionSettings] \r\n                 SET [IDUserGroups]     = @IDUserGroups,\r\n\t                 [IDPermissions]    = @IDPermissions,\r\n\t                 [Level]            = @Level\r\n               WHERE [ID]               = @ID";

        /// <summary>
        /// The Id column is not inserted. The select text below returns Id, but
        /// LoadUserActivityEvents does not read it.
        /// </summary>
        private const string InsertUserActivityEventCommandText = "INSERT INTO [UserActivityEvents] ([Timestamp], [IDUser], [UserName], [UserGroup], [ActivityName], [ActivityProperties], [ActivityId])\r\n                                        VALUES (@Timestamp,  @IDUser,  @UserName,  @UserGroup,  @ActivityName,  @ActivityProperties,  @ActivityId)";

        /// <summary>
        /// Both bounds are inclusive. For example, with From 10:00 and To 11:00, an event stamped
        /// exactly 11:00 is returned. Only this text names the dbo schema.
        /// </summary>
        private const string SelectUserActivityEventsCommandText = "SELECT [Id], [Timestamp], [IDUser], [UserName], [UserGroup], [ActivityName], [ActivityProperties], [ActivityId]\r\n                FROM [dbo].[UserActivityEvents]\r\n               WHERE [Timestamp] >= @From AND [Timestamp] <= @To";

        private const string InsertUserGroupCommandText = "INSERT INTO [UserGroups] ([Name], [Description], [IsEnabled], [IsDefaultAdministrator], [IsRemoved])\r\n                                VALUES (@Name,  @Description,  @IsEnabled,  @IsDefaultAdministrator,  @IsRemoved)";

        /// <summary>
        /// Only rows with IsRemoved equal to 0 match. In SQL a NULL never equals 0, so groups with
        /// a NULL flag are not loaded, unlike users in the all-users text.
        /// </summary>
        private const string SelectUserGroupsCommandText = "SELECT [ID], [Name], [Description], [IsEnabled], [IsDefaultAdministrator], [IsRemoved]\r\n                FROM [UserGroups]\r\n               WHERE [IsRemoved] = 0";

        /// <summary>
        /// Writes every column, including IsRemoved, so a soft delete is simply this update with
        /// the flag set.
        /// </summary>
        private const string UpdateUserGroupCommandText = "UPDATE [UserGroups] \r\n                 SET [Name]                     = @Name,\r\n\t                 [Description]              = @Description,\r\n\t                 [IsEnabled]                = @IsEnabled,\r\n\t                 [IsDefaultAdministrator]   = @IsDefaultAdministrator, \r\n\t                 [IsRemoved]                = @IsRemoved\r\n               WHERE [ID]                       = @ID";

        private const string InsertUserCommandText = "INSERT INTO [Users] ([IDUserGroups], [Name], [Description], [PasswordEncryption], [StartPage], [IsEnabled], [IsDefaultAdministrator], [LandingPageXml],  [Salt],  [Hash], [PasswordExpirationDate])\r\n                           VALUES (@IDUserGroups,  @Name,  @Description,  @PasswordEncryption,  @StartPage,  @IsEnabled,  @IsDefaultAdministrator,  @LandingPageXml,  @Salt,  @Hash, @PasswordExpirationDate)";

        /// <summary>
        /// Used when LoadUsersForGroup gets a null group. It treats a NULL IsRemoved as not
        /// removed, so such users are loaded here.
        /// </summary>
        private const string SelectAllUsersCommandText = "SELECT [ID], [IDUserGroups], [Name], [Description], [PasswordEncryption], [StartPage], [IsEnabled], [IsDefaultAdministrator], [IsRemoved], [LandingPageXml], [Salt], [Hash], [PasswordExpirationDate]\r\n                FROM [Users]\r\n                WHERE [IsRemoved] IS NULL OR [IsRemoved] = 0";

        /// <summary>
        /// Unlike the all-users text, this requires IsRemoved to be exactly 0, so users with a NULL
        /// flag are not returned for a group.
        /// </summary>
        private const string SelectUsersOfGroupCommandText = "SELECT [ID], [IDUserGroups], [Name], [Description], [PasswordEncryption], [StartPage], [IsEnabled], [IsDefaultAdministrator], [IsRemoved], [LandingPageXml], [Salt], [Hash], [PasswordExpirationDate]\r\n                FROM [Users]\r\n               WHERE [IDUserGroups] = @IDUserGroups AND\r\n                     [IsRemoved] = 0";

        /// <summary>
        /// Every column is overwritten, including Salt and Hash, so the User passed to SaveUser
        /// must carry all its loaded values or they are replaced. SaveUser writes null text fields
        /// as empty strings.
        /// </summary>
        private const string UpdateUserCommandText = "UPDATE [Users] \r\n                 SET [IDUserGroups]             = @IDUserGroups,\r\n                     [Name]                     = @Name,\r\n                     [Description]              = @Description,\r\n                     [PasswordEncryption]       = @PasswordEncryption,\r\n                     [StartPage]                = @StartPage,\r\n                     [IsEnabled]                = @IsEnabled,\r\n                     [IsDefaultAdministrator]   = @IsDefaultAdministrator,\r\n                     [IsRemoved]                = @IsRemoved,\r\n                     [LandingPageXml]           = @LandingPageXml,\r\n                     [Salt]                     = @Salt,\r\n                     [Hash]                     = @Hash,\r\n                     [PasswordExpirationDate]   = @PasswordExpirationDate\r\n               WHERE [ID]                       = @ID";

        /// <summary>
        /// Initializes a new instance of the <see cref="UserManagementSqlStore"/> class.
        /// </summary>
        /// <param name="persistence">The owning persistence.</param>
        internal UserManagementSqlStore(PersistenceBase persistence)
            : base(persistence)
        {
        }

        #region PermissionSettings

        /// <summary>
        /// Removes the specified permission settings item from the data base.
        /// </summary>
        /// <param name="permissionSetting">The permission settings item to be removed.</param>
        public void DeletePermissionSetting(PermissionSetting permissionSetting)
        {
            try
            {
                this.SetOrdinal(ConfigurationActivityStatus.DeletePermissionSettings);
                SqlCommand item = new SqlCommand
                    {
                        Connection = this.Connection, 
                        CommandType = CommandType.Text, 
                        CommandText = DeletePermissionSettingCommandText
                    };
                // The key comes from the setting's persistence state. A DELETE that matches no row
                // affects zero rows without error, and the count is not checked here.
                item.Parameters.Add("@ID", SqlDbType.Int).Value = permissionSetting.PersistenceState.Id;
                item.ExecuteNonQuery();
                item.Dispose();
            }
            catch (Exception exp)
            {
                // Rethrowing with a bare throw keeps the original stack trace, and the finally
                // block still runs first.
                throw;
            }
            finally
            {
                // SetValue runs on every path after SetOrdinal, including the rethrow in the
                // catch, so the status pair is always closed.
                this.SetValue(ConfigurationActivityStatus.DeletePermissionSettings);
            }
        }

        /// <summary>
        /// Removes permission settings for a given user group from the data base.
        /// </summary>
        /// <param name="userGroup">The user group.</param>
        public void DeletePermissionSettingsForGroup(UserGroup userGroup)
        {
            try
            {
                this.SetOrdinal(ConfigurationActivityStatus.DeletePermissionSettings);
                SqlCommand item = new SqlCommand
                    {
                        Connection = this.Connection, 
                        CommandType = CommandType.Text, 
                        CommandText = DeletePermissionSettingsForGroupCommandText
                    };
                // The group's key selects the rows. A group with no settings removes zero rows and
                // completes normally.
                item.Parameters.Add("@IDUserGroups", SqlDbType.Int).Value = userGroup.PersistenceState.Id;

                // The affected-row count is kept only in a local and is neither checked nor
                // returned.
                int noOfRemovedRows = item.ExecuteNonQuery();
                item.Dispose();
            }
            catch (Exception exp)
            {
                // Any exception ends the method normally, so a caller cannot tell a failed delete
                // from a successful one. The finally block still runs after this return.
                return;
            }
            finally
            {
                this.SetValue(ConfigurationActivityStatus.DeletePermissionSettings);
            }
        }

        /// <summary>
        /// Saves the permission settings of the given user group.
        /// </summary>
        /// <param name="userGroup">The user group to be saved.</param>
        /// <param name="permissionSetting">The persmission setting of a <see cref="UserGroup"/>.</param>
        public void SavePermissionSetting(UserGroup userGroup, PermissionSetting permissionSetting)
        {
            try
            {
                this.SetOrdinal(ConfigurationActivityStatus.SavePermissionSettings);

                // IsNew alone decides between insert and update, so the same setting object is
                // written by the insert text at most while its state reports new.
                SqlCommand command = new SqlCommand
                    {
                        Connection = this.Connection, 
                        CommandType = CommandType.Text, 
                        CommandText =
                            permissionSetting.PersistenceState.IsNew
                                ? InsertPermissionSettingCommandText
                                : UpdatePermissionSettingCommandText
                    };
                // The group key comes from the userGroup argument, not from the setting, so
                // whatever group the setting holds is not consulted here.
                command.Parameters.Add("@IDUserGroups", SqlDbType.Int).Value =
                    userGroup.PersistenceState.Id;
                command.Parameters.Add("@IDPermissions", SqlDbType.Int).Value =
                    permissionSetting.Permission.Id;
                command.Parameters.Add("@Level", SqlDbType.Int).Value = permissionSetting.Level;

                // The insert text has no @ID placeholder, so the key is bound only for updates.
                if (!permissionSetting.PersistenceState.IsNew)
                {
                    command.Parameters.Add("@ID", SqlDbType.Int).Value =
                        permissionSetting.PersistenceState.Id;
                }

                int noOfAffectedRows = command.ExecuteNonQuery();
                if (permissionSetting.PersistenceState.IsNew)
                {
                    permissionSetting.PersistenceState.Consolidate(this.ExecuteCommand(command));
                }

                command.Dispose();
            }
            catch (Exception exp)
            {
                throw;
            }
            finally
            {
                this.SetValue(ConfigurationActivityStatus.SavePermissionSettings);
            }
        }
        #endregion

        #region Users

        /// <summary>
        /// Save or update the specified user.
        /// </summary>
        /// <param name="user">The user to be saved.</param>
        public void SaveUser(User user)
        {
            // A clean user returns before the try, so SetOrdinal and SetValue are not called and
            // nothing is written.
            if (!user.PersistenceState.IsDirty)
            {
                return;
            }

            try
            {
                this.SetOrdinal(ConfigurationActivityStatus.SaveUsers);
                SqlCommand command = new SqlCommand
                    {
                        Connection = this.Connection, 
                        CommandType = CommandType.Text, 
                        CommandText = user.PersistenceState.IsNew
                                          ? InsertUserCommandText
                                          : UpdateUserCommandText
                    };
                // Falls back to LastGroupId when the user has no Group or the group has no
                // persistence state. For example, a user with Group null and LastGroupId 7 is
                // written with group 7.
                command.Parameters.Add("@IDUserGroups", SqlDbType.Int).Value =
                    user.Group?.PersistenceState?.Id ?? user.LastGroupId;

                // Name is passed as is, while the text fields below replace null with an empty
                // string.
                command.Parameters.Add("@Name", SqlDbType.NVarChar, 255).Value = user.Name;
                // A null description is stored as an empty string, so a later load returns an
                // empty string rather than null.
                command.Parameters.Add("@Description", SqlDbType.NText).Value =
                    user.Description ?? string.Empty;

                command.Parameters.Add("@PasswordEncryption", SqlDbType.NVarChar, 50).Value =
                    user.PasswordEncryption;

                command.Parameters.Add("@StartPage", SqlDbType.Int).Value = user.DefaultPage;

                // The cast reads IsEnabled as declared on UserCore, which matters if User declares
                // its own member with that name; LoadUsersForGroup writes it through the same
                // cast.
                command.Parameters.Add("@IsEnabled", SqlDbType.Bit).Value = ((UserCore)user).IsEnabled;

                command.Parameters.Add("@IsDefaultAdministrator", SqlDbType.Bit).Value =
                    user.IsDefaultAdministrator;

                command.Parameters.Add("@IsRemoved", SqlDbType.Bit).Value = user.IsRemoved;

                command.Parameters.Add("@LandingPageXml", SqlDbType.NText).Value =
                    user.LandingPageXml ?? string.Empty;

                // A null salt or hash is stored as an empty string, not as SQL NULL.
                command.Parameters.Add("@Salt", SqlDbType.NText).Value = user.Salt ?? string.Empty;

                command.Parameters.Add("@Hash", SqlDbType.NText).Value = user.Hash ?? string.Empty;

                // The cast to object lets the ?? pick DBNull.Value, since a nullable DateTime and
                // DBNull share no other type; a null expiration becomes SQL NULL.
                command.Parameters.Add("@PasswordExpirationDate", SqlDbType.DateTime2).Value =
                    (object)user.PasswordExpirationDate ?? DBNull.Value;

                // Only the update text has @ID, so the key is bound only for existing users.
                if (!user.PersistenceState.IsNew)
                {
                    command.Parameters.Add("@ID", SqlDbType.Int).Value = user.PersistenceState.Id;
                }

                // The affected-row count is not checked, so an update whose ID matches no row
                // completes without error.
                int noOfAffectedRows = command.ExecuteNonQuery();
                if (user.PersistenceState.IsNew)
                {
                    user.PersistenceState.Consolidate(this.ExecuteCommand(command));
                }

                command.Dispose();
            }
            catch (Exception exp)
            {
                throw;
            }
            finally
            {
                this.SetValue(ConfigurationActivityStatus.SaveUsers);
            }
        }

        #endregion

        #region UserGroups
        /// <summary>
        /// Saves or updates the specified user group.
        /// </summary>
        /// <param name="userGroup">The user group to be saved.</param>
        public void SaveUserGroup(UserGroup userGroup)
        {
            // As in SaveUser, a clean group skips the whole method, including the status calls.
            if (!userGroup.PersistenceState.IsDirty)
            {
                return;
            }

            try
            {
                this.SetOrdinal(ConfigurationActivityStatus.SaveUserGroups);

                SqlCommand command = new SqlCommand
                    {
                        Connection = this.Connection, 
                        CommandType = CommandType.Text, 
                        CommandText =
                            userGroup.PersistenceState.IsNew
                                ? InsertUserGroupCommandText
                                : UpdateUserGroupCommandText
                    };
                command.Parameters.Add("@Name", SqlDbType.NVarChar, 255).Value = userGroup.Name;
                command.Parameters.Add("@Description", SqlDbType.NText).Value =
                    userGroup.Description ?? string.Empty;
                command.Parameters.Add("@IsEnabled", SqlDbType.Bit).Value = userGroup.IsEnabled;
                command.Parameters.Add("@IsRemoved", SqlDbType.Bit).Value = userGroup.IsRemoved;
                // The IsDefaultAdministratorsGroup property maps to the column named
                // IsDefaultAdministrator.
                command.Parameters.Add("@IsDefaultAdministrator", SqlDbType.Bit).Value =
                    userGroup.IsDefaultAdministratorsGroup;
                // The key is bound only for the update text, which is the only one that uses @ID.
                if (!userGroup.PersistenceState.IsNew)
                {
                    command.Parameters.Add("@ID", SqlDbType.Int).Value =
                        userGroup.PersistenceState.Id;
                }

                command.ExecuteNonQuery();

                if (userGroup.PersistenceState.IsNew)
                {
                    userGroup.PersistenceState.Consolidate(this.ExecuteCommand(command));
                }

                command.Dispose();
                // The finally block still runs after this return.
                return;
            }
            catch (Exception exp)
            {
                throw;
            }
            finally
            {
                this.SetValue(ConfigurationActivityStatus.SaveUserGroups);
            }
        }

        /// <summary>
        /// Removes the specified user group from the data base.
        /// </summary>
        /// <param name="userGroup">The user group to be removed.</param>
        public void DeleteUserGroup(UserGroup userGroup)
        {
            try
            {
                // Deleting a group is a soft delete: the row stays and the group select text stops
                // returning it. The group's users and permission rows are not changed here.
                this.SetOrdinal(ConfigurationActivityStatus.DeleteUserGroups);
                userGroup.IsRemoved = true;
                // SaveUserGroup writes nothing if PersistenceState.IsDirty is false after the flag
                // is set. It also opens and closes its own SaveUserGroups status inside this
                // DeleteUserGroups pair.
                this.SaveUserGroup(userGroup);
                return;
            }
            catch (Exception exp)
            {
                throw;
            }
            finally
            {
                this.SetValue(ConfigurationActivityStatus.DeleteUserGroups);
            }
        }

        #endregion

        #region UserActivityEvent
        /// <summary>
        /// Saves the user activity event to the data base.
        /// </summary>
        /// <param name="userActivityEvent">The user activity event to be saved.</param>
        public void SaveUserActivityEvent(UserActivityEvent userActivityEvent)
        {
            try
            {
                this.SetOrdinal(ConfigurationActivityStatus.SaveUserActivityEvent);
                SqlCommand command = new SqlCommand
                    {
                        Connection = this.Connection, 
                        CommandType = CommandType.Text, 
                        CommandText = InsertUserActivityEventCommandText
                    };
                // The timestamp is bound as DateTime, while the password expiration date uses
                // DateTime2.
                command.Parameters.Add("@Timestamp", SqlDbType.DateTime).Value =
                    userActivityEvent.Timestamp;
                // When the event has no User, the whole chain is null and the cast to object lets
                // ?? store SQL NULL in IDUser.
                command.Parameters.Add("@IDUser", SqlDbType.Int).Value =
                    (object)userActivityEvent.User?.PersistenceState.Id ?? DBNull.Value;
                // User and group names are stored as text beside the id, so the event row carries
                // them without a join to Users.
                command.Parameters.Add("@UserName", SqlDbType.NVarChar, 255).Value =
                    userActivityEvent.UserName;
                command.Parameters.Add("@UserGroup", SqlDbType.NVarChar, 255).Value =
                    userActivityEvent.UserGroup;
                command.Parameters.Add("@ActivityName", SqlDbType.NVarChar, 255).Value =
                    userActivityEvent.ActivityName;
                command.Parameters.Add("@ActivityProperties", SqlDbType.NText).Value =
                    userActivityEvent.ActivityProperties;
                // Bound as a uniqueidentifier, so ActivityId must be a Guid value.
                command.Parameters.Add("@ActivityId", SqlDbType.UniqueIdentifier).Value =
                    userActivityEvent.ActivityId;
                command.ExecuteNonQuery();
                command.Dispose();
            }
            catch (Exception exp)
            {
                // Any failure ends the method normally, so a lost event is not reported to the
                // caller.
                return;
            }
            finally
            {
                this.SetValue(ConfigurationActivityStatus.SaveUserActivityEvent);
            }
        }
        #endregion

        #region Users

        /// <summary>
        /// Removes the specified users from the data base.
        /// </summary>
        /// <param name="users">The list of users to be removed.</param>
        public void DeleteUsers(List<User> users)
        {
            try
            {
                this.SetOrdinal(ConfigurationActivityStatus.DeleteUsers);
                // The loop runs over an array copy of the list, so the list itself may change
                // while users are saved without breaking the enumeration.
                foreach (User user in users.ToArray())
                {
                    // Soft delete: the flag is set and SaveUser writes it through the update text,
                    // provided the user then reports IsDirty.
                    user.IsRemoved = true;
                    // If one save throws, the loop stops: earlier users stay saved, later ones
                    // remain unflagged in the database, and the exception is rethrown.
                    this.SaveUser(user);
                }
            }
            catch (Exception exp)
            {
                throw;
            }
            finally
            {
                this.SetValue(ConfigurationActivityStatus.DeleteUsers);
            }
        }
        #endregion

        #region PermissionSettings

        /// <summary>
        /// Load permissionSetting from data source.
        /// </summary>
        /// <param name="userGroup">The user group whose permission settings are loaded.</param>
        /// <returns>A list of permission settings.</returns>
        public List<PermissionSetting> LoadPermissionSettingsForGroup(UserGroup userGroup)
        {
            try
            {
                this.SetOrdinal(ConfigurationActivityStatus.LoadPermissionSettings);

                SqlCommand command = new SqlCommand
                    {
                        Connection = this.Connection, 
                        CommandType = CommandType.Text
                    };
                command.CommandText = SelectPermissionSettingsCommandText;
                // Only rows of this group's key are read, so an unsaved group yields whatever rows
                // match its current Id.
                command.Parameters.Add("@IDUserGroups", SqlDbType.Int).Value =
                    userGroup.PersistenceState.Id;

                List<PermissionSetting> settings = new List<PermissionSetting>();
                using (SqlDataReader dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        // Each setting is built with the userGroup argument as its group rather
                        // than a group read from the row, and with the permission id and level
                        // from the row.
                        PermissionSetting permissionSetting = new PermissionSetting(
                            ValueConverter.ToInt32(dataReader["IDPermissions"]), 
                            userGroup, 
                            ValueConverter.ToInt32(dataReader["Level"]));

                        // The key is set after construction so the setting is known by its row ID,
                        // which later saves and deletes use.
                        permissionSetting.PersistenceState.SetId(ValueConverter.ToInt32(dataReader["ID"]));
                        settings.Add(permissionSetting);
                    }
                }

                return settings;
            }
            catch (Exception exp)
            {
                // Any error yields an empty list, which callers cannot tell apart from a group
                // with no settings.
                return new List<PermissionSetting>();
            }
            finally
            {
                this.SetValue(ConfigurationActivityStatus.LoadPermissionSettings);
            }
        }

        #endregion

        #region UserActivityEvent

        /// <summary>
        /// Loads from data source based on the given <see cref="TimeInterval"/>.
        /// </summary>
        /// <param name="timeInterval">The time interval to load.</param>
        /// <returns>The list of loaded <see cref="UserActivityEvent"/>s.</returns>
        public List<UserActivityEvent> LoadUserActivityEvents(TimeInterval timeInterval)
        {
            try
            {
                this.SetOrdinal(ConfigurationActivityStatus.LoadUserActionEvents);

                SqlCommand command = new SqlCommand
                    {
                        Connection = this.Connection, 
                        CommandType = CommandType.Text, 
                        CommandText = SelectUserActivityEventsCommandText
                    };

                // Since and Until become the inclusive @From and @To bounds of the select text.
                command.Parameters.Add("@From", SqlDbType.DateTime).Value = timeInterval.Since;
                command.Parameters.Add("@To", SqlDbType.DateTime).Value = timeInterval.Until;
                List<UserActivityEvent> userActivityEvents = new List<UserActivityEvent>();
                using (SqlDataReader dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        // Only the timestamp is set through the initializer; activity and user
                        // data go through the two setters below.
                        UserActivityEvent userActivityEvent = new UserActivityEvent
                            {
                                Timestamp = ValueConverter.ToDateTime(dataReader["Timestamp"])
                            };
                        userActivityEvent.SetActivity(
                            ValueConverter.ToGuid(dataReader["ActivityId"]), 
                            ValueConverter.ToStringValue(dataReader["ActivityName"]), 
                            ValueConverter.ToStringValue(dataReader["ActivityProperties"]));
                        // IDUser is read as a nullable int, so events stored without a user come
                        // back with a null id. Only the id and names are loaded, not a User
                        // object.
                        userActivityEvent.SetUser(
                            ValueConverter.ToNullableInt32(dataReader["IDUser"]), 
                            ValueConverter.ToStringValue(dataReader["UserName"]), 
                            ValueConverter.ToStringValue(dataReader["UserGroup"]));
                        userActivityEvents.Add(userActivityEvent);
                    }
                }

                return userActivityEvents;
            }
            catch (Exception exp)
            {
                // Any failure returns an empty list, the same as an interval with no events.
                return new List<UserActivityEvent>();
            }
            finally
            {
                this.SetValue(ConfigurationActivityStatus.LoadUserActionEvents);
            }
        }
        #endregion

        #region UserGroups
        /// <summary>
        /// Loads all user groups from data source.
        /// </summary>
        /// <returns>The list of all user groups.</returns>
        public List<UserGroup> LoadUserGroups()
        {
            try
            {
                this.SetOrdinal(ConfigurationActivityStatus.LoadUserGroups);

                SqlCommand command = new SqlCommand();
                command.Connection = this.Connection;
                command.CommandType = CommandType.Text;
                command.CommandText = SelectUserGroupsCommandText;

                List<UserGroup> userGroups = new List<UserGroup>();
                using (SqlDataReader dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        // The name goes into the constructor and the key is set right after.
                        // IsRemoved is not read, since the query returns only rows where it is 0.
                        UserGroup userGroup = new UserGroup(ValueConverter.ToStringValue(dataReader["Name"]));
                        userGroup.PersistenceState.SetId(ValueConverter.ToInt32(dataReader["ID"]));
                        userGroup.Description = ValueConverter.ToStringValue(dataReader["Description"]);
                        userGroup.IsEnabled = ValueConverter.ToBoolean(dataReader["IsEnabled"]);
                        userGroup.IsDefaultAdministratorsGroup =
                            ValueConverter.ToBoolean(dataReader["IsDefaultAdministrator"]);
                        userGroups.Add(userGroup);
                    }
                }

                return userGroups;
            }
            catch (Exception exp)
            {
                // On error the caller gets an empty list, which cannot be told apart from having
                // no groups.
                return new List<UserGroup>();
            }
            finally
            {
                this.SetValue(ConfigurationActivityStatus.LoadUserGroups);
            }
        }

        #endregion

        #region Users

        /// <summary>
        /// Find all users with given user group id.
        /// </summary>
        /// <param name="userGroup">The given user group.</param>
        /// <returns>A list of users.</returns>
        public List<User> LoadUsersForGroup(UserGroup userGroup)
        {
            try
            {
                this.SetOrdinal(ConfigurationActivityStatus.LoadUsers);
                // A null group loads all non-removed users; otherwise only users of that group are
                // loaded.
                SqlCommand command =
                    new SqlCommand
                        {
                            Connection = this.Connection, 
                            CommandType = CommandType.Text, 
                            CommandText =
                                userGroup == null
                                    ? SelectAllUsersCommandText
                                    : SelectUsersOfGroupCommandText
                        };

                // Only the group query has @IDUserGroups, so it is bound only when a group is
                // given.
                if (userGroup != null)
                {
                    command.Parameters.Add("@IDUserGroups", SqlDbType.Int).Value =
                        userGroup.PersistenceState.Id;
                }

                List<User> users = new List<User>();
                using (SqlDataReader dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        User user = new User();
                        // The key is set first so any SaveUser call below updates this row instead
                        // of inserting a new one.
                        user.PersistenceState.SetId(ValueConverter.ToInt32(dataReader["ID"]));
                        user.Name = ValueConverter.ToStringValue(dataReader["Name"]);
                        user.Description = ValueConverter.ToStringValue(dataReader["Description"]);
                        user.PasswordEncryption = ValueConverter.ToStringValue(dataReader["PasswordEncryption"]);
                        user.DefaultPage = ValueConverter.ToInt32(dataReader["StartPage"]);
                        ((UserCore)user).IsEnabled = ValueConverter.ToBoolean(dataReader["IsEnabled"]);
                        user.IsDefaultAdministrator = ValueConverter.ToBoolean(dataReader["IsDefaultAdministrator"]);
                        user.LandingPageXml = ValueConverter.ToStringValue(dataReader["LandingPageXml"]);
                        user.Salt = ValueConverter.ToStringValue(dataReader["Salt"]);
                        user.Hash = ValueConverter.ToStringValue(dataReader["Hash"]);
                        // A NULL expiration date comes back as null through the nullable
                        // converter.
                        user.PasswordExpirationDate = ValueConverter.ToNullableDateTime(dataReader["PasswordExpirationDate"]);

                        // Users are attached to the given group as they are read; with a null
                        // group, nothing is attached and Normalize results are not saved.
                        userGroup?.AddUser(user);

                        // Normalize returning true means the loaded values were changed in memory,
                        // so a user loaded for a group is written back at once. It is saved before being added to
                        // the result, which holds the normalized values.
                        if (user.Normalize() && userGroup != null)
                        {
                            this.SaveUser(user);
                        }

                        users.Add(user);
                    }
                }

                // The result is in reader order, and each user is already attached to the group
                // when one was given.
                return users;
            }
            catch (Exception exp)
            {
                // An exception from a write-back SaveUser also lands here, so an empty list may
                // follow saves that already took effect. When loading all users, the traced group
                // name is null.
                Tracer.TraceException(this, "Cannot load users for user group: {0}", new object[] { userGroup?.Name }, exp);
                return new List<User>();
            }
            finally
            {
                this.SetValue(ConfigurationActivityStatus.LoadUsers);
            }
        }
        #endregion
    }
}
