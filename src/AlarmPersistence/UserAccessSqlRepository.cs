/*
 * Reads and writes user groups, their permission settings and users in three SQL Server tables
 * through parameterized text commands on the connection supplied by the PersistenceComponent base.
 * Each public method reports a status before it starts and reports the matching value again in its
 * finally block, so the pair is sent whether or not the work fails. Exceptions are caught and
 * handed to DebugHelper.Break and are not rethrown. Save methods choose between insert and update
 * from the entity's PersistenceState. Load methods rebuild entities and set their ids. Rows that
 * reference a group take that group's stored Id, so a new group must be saved before its users or
 * permission settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Ixvoto.Common;
using Ixvoto.Constants;
using Ixvoto.Compact.Business;
using Ixvoto.Common.Users;
using Ixvoto.Compact.Constants;
using Ixvoto.Compact.Persistence.Sql;

namespace AlarmPersistence
{
    internal sealed class UserAccessSqlRepository : PersistenceComponent
    {
        /// <summary>
        /// Removes a single permission row chosen by its own key. This is separate from the
        /// group-wide delete below.
        /// </summary>
        private const string cSql_DeletePermissionSetting_ID     = "DELETE [PermissionSettings] WHERE [ID] = @ID";

        /// <summary>
        /// Removes every permission row of one group at once, whatever its ID. A group with no
        /// settings matches nothing.
        /// </summary>
        private const string cSql_DeletePermissionSettings       = "DELETE [PermissionSettings] \r\n" +
                                                                  "               WHERE [IDUserGroups] = @IDUserGroups";

        /// <summary>
        /// ID is not in the column list, so the new row's key is not supplied by this insert; the
        /// entity learns it afterwards through Consolidate in SavePermissionSetting.
        /// </summary>
        private const string cSql_InsertPermissionSetting        = "INSERT INTO [PermissionSettings] ([IDUserGroups], [IDPermissions], [Level])\r\n" +
                                                                  "                                        VALUES (@IDUserGroups,  @IDPermissions,  @Level)";

        private const string cSql_SelectPermissionSettings       = "SELECT [ID], [IDUserGroups], [IDPermissions], [Level]\r\n" +
                                                                  "                FROM [PermissionSettings]\r\n" +
                                                                  "               WHERE [IDUserGroups] = @IDUserGroups";

        /// <summary>
        /// Rewrites all three data columns of the row with the given ID, the group reference
        /// included.
        /// </summary>
        private const string cSql_UpdatePermissionSettings       = "UPDATE [PermissionSettings] \r\n" +
                                                                  "                 SET [IDUserGroups]     = @IDUserGroups,\r\n" +
                                                                  "\t                 [IDPermissions]    = @IDPermissions,\r\n" +
                                                                  "\t                 [Level]            = @Level\r\n" +
                                                                  "               WHERE [ID]               = @ID";

        /// <summary>
        /// Deletes only the group row; the PermissionSettings and Users rows that point to the
        /// group are not touched by this text.
        /// </summary>
        private const string cSql_DeleteUserGroup_ID             = "DELETE [UserGroups] WHERE [ID] = @ID";

        private const string cSql_InsertUserGroup                = "INSERT INTO [UserGroups] ([Name], [Description], [IsEnabled], [IsDefaultAdministrator])\r\n" +
                                                                  "                                VALUES (@Name,  @Description,  @IsEnabled,  @IsDefaultAdministrator)";

        /// <summary>
        /// Has no WHERE clause, so every group is returned.
        /// </summary>
        private const string cSql_SelectUserGroups               = "SELECT [ID], [Name], [Description], [IsEnabled], [IsDefaultAdministrator]\r\n" +
                                                                  "                FROM [UserGroups]";

        private const string cSql_UpdateUserGroup                = "UPDATE [UserGroups] \r\n" + 
                                                                  "                 SET [Name]                     = @Name,\r\n" +
                                                                  "\t                 [Description]              = @Description,\r\n" +
                                                                  "\t                 [IsEnabled]                = @IsEnabled,\r\n" +
                                                                  "\t                 [IsDefaultAdministrator]   = @IsDefaultAdministrator \r\n" +
                                                                  "               WHERE [ID]                       = @ID";

        private const string cSql_DeleteUser_ID                  = "DELETE [Users] WHERE [ID] = @ID";

        /// <summary>
        /// IDUserGroups is taken from the user's group, so that group needs a stored Id before this
        /// insert runs.
        /// </summary>
        private const string cSql_InsertUser                     = "INSERT INTO [Users] ([IDUserGroups], [Name], [Description], [PasswordEncryption], [StartPage], [IsEnabled], [IsDefaultAdministrator], [LandingPageXml])\r\n" +
                                                                  "                           VALUES (@IDUserGroups,  @Name,  @Description,  @PasswordEncryption,  @StartPage,  @IsEnabled,  @IsDefaultAdministrator,  @LandingPageXml)";

        private const string cSql_SelectUsers                    = "SELECT [ID], [IDUserGroups], [Name], [Description], [PasswordEncryption], [StartPage], [IsEnabled], [IsDefaultAdministrator], [LandingPageXml]\r\n" +
                                                                  "                FROM [Users]";

        /// <summary>
        /// Same column list as cSql_SelectUsers, narrowed to one group; LoadUsers picks between the
        /// two.
        /// </summary>
        private const string cSql_SelectUsersFromUserGroup       = "SELECT [ID], [IDUserGroups], [Name], [Description], [PasswordEncryption], [StartPage], [IsEnabled], [IsDefaultAdministrator], [LandingPageXml]\r\n" +
                                                                  "                FROM [Users]\r\n" +
                                                                  "               WHERE [IDUserGroups] = @IDUserGroups";

        /// <summary>
        /// Every column except ID is rewritten, so an update always stores the full current state
        /// of the user.
        /// </summary>
        private const string cSql_UpdateUser                     = "UPDATE [Users] \r\n" +
                                                                  "                 SET [IDUserGroups]             = @IDUserGroups,\r\n" +
                                                                  "                     [Name]                     = @Name,\r\n" +
                                                                  "                     [Description]              = @Description,\r\n" +
                                                                  "                     [PasswordEncryption]       = @PasswordEncryption,\r\n" +
                                                                  "                     [StartPage]                = @StartPage,\r\n" +
                                                                  "                     [IsEnabled]                = @IsEnabled,\r\n" +
                                                                  "                     [IsDefaultAdministrator]   = @IsDefaultAdministrator,\r\n" +
                                                                  "                     [LandingPageXml]           = @LandingPageXml\r\n" +
                                                                  "               WHERE [ID]                       = @ID";

        /// <summary>
        /// The Connection used by every command in this class is a member of the base class, built
        /// from the context passed here.
        /// </summary>
        internal UserAccessSqlRepository(PersistenceContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Deletes by the setting's PersistenceState.Id and has no IsNew check. A setting that was
        /// never saved sends whatever Id its state holds.
        /// </summary>
        public void DeletePermissionSetting (PermissionSetting permissionSetting)
        {
            try
            {
                // Marks the start of the operation. ReportValue in the finally block closes it
                // with the same status, so the two calls always come as a pair.
                ReportWarning (ConfigurationActivityStatus.DeletePermissionSettings);

                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection     = Connection;
                sqlCommand.CommandType    = CommandType.Text;
                sqlCommand.CommandText    = cSql_DeletePermissionSetting_ID;

                sqlCommand.Parameters.Add ("@ID", SqlDbType.Int).Value = permissionSetting.PersistenceState.Id;

                // The affected-row count is not examined, so a missing row goes unnoticed.
                int cnt = sqlCommand.ExecuteNonQuery();

                sqlCommand.Dispose();
            }
            catch (Exception ex)
            {
                // The exception stops here and the caller gets a normal return.
                DebugHelper.Break(ex);
            }
            finally
            {
                ReportValue(ConfigurationActivityStatus.DeletePermissionSettings);
            }
        }

        /// <summary>
        /// Clears every permission setting of the group in one statement. The setting objects held
        /// in memory are not changed.
        /// </summary>
        public void DeletePermissionSettingsForGroup (UserGroup userGroup)
        {
            try
            {
                ReportWarning (ConfigurationActivityStatus.DeletePermissionSettings);

                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection     = Connection;
                sqlCommand.CommandType    = CommandType.Text;
                sqlCommand.CommandText    = cSql_DeletePermissionSettings;

                sqlCommand.Parameters.Add ("@IDUserGroups", SqlDbType.Int).Value = userGroup.PersistenceState.Id;

                int cnt = sqlCommand.ExecuteNonQuery();

                sqlCommand.Dispose();
            }
            catch (Exception ex)
            {
                DebugHelper.Break(ex);
            }
            finally
            {
                ReportValue(ConfigurationActivityStatus.DeletePermissionSettings);
            }
        }

        /// <summary>
        /// The group row is removed through the base PersistItem, with a null second argument and
        /// the delete text. Users and permission settings of the group must be removed by their own
        /// methods.
        /// </summary>
        public void DeleteUserGroup (UserGroup userGroup)
        {
            try
            {
                ReportWarning (ConfigurationActivityStatus.DeleteUserGroups);

                PersistItem (userGroup, null, cSql_DeleteUserGroup_ID);
            }
            catch (Exception ex)
            {
                DebugHelper.Break(ex);
            }
            finally
            {
                ReportValue (ConfigurationActivityStatus.DeleteUserGroups);
            }
        }

        /// <summary>
        /// The group reference is taken from the userGroup argument, not from the setting. A
        /// setting saved with a different group is moved to that group on update.
        /// </summary>
        public void SavePermissionSetting (UserGroup userGroup, PermissionSetting permissionSetting)
        {
            try
            {
                ReportWarning (ConfigurationActivityStatus.SavePermissionSettings);

                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection  = Connection;
                sqlCommand.CommandType = CommandType.Text;
                // IsNew picks the statement. Example: a setting loaded with Id 12 has IsNew false,
                // so the UPDATE text runs with @ID = 12. A freshly built setting gets the INSERT
                // text instead.
                sqlCommand.CommandText = permissionSetting.PersistenceState.IsNew ? cSql_InsertPermissionSetting : cSql_UpdatePermissionSettings;

                sqlCommand.Parameters.Add ("@IDUserGroups",       SqlDbType.Int).Value = userGroup.PersistenceState.Id;
                // Stores the permission's own Id and not the setting's key. Together with the
                // group Id this identifies which right the row grants.
                sqlCommand.Parameters.Add ("@IDPermissions",      SqlDbType.Int).Value = permissionSetting.Permission.Id;
                sqlCommand.Parameters.Add ("@Level",              SqlDbType.Int).Value = permissionSetting.Level;

                // @ID is added only for updates, because the INSERT text has no @ID placeholder
                // and only the UPDATE text needs it.
                if (!permissionSetting.PersistenceState.IsNew) sqlCommand.Parameters.Add ("@ID",  SqlDbType.Int).Value = permissionSetting.PersistenceState.Id;

                int cnt = sqlCommand.ExecuteNonQuery();

                // Only after an insert does the state receive the result of the base
                // ExecuteCommand on the same command. Consolidate is not called for updates, whose
                // Id is already known.
                if (permissionSetting.PersistenceState.IsNew) permissionSetting.PersistenceState.Consolidate (ExecuteCommand(sqlCommand));

                sqlCommand.Dispose();
            }
            catch (Exception ex)
            {
                DebugHelper.Break(ex);
            }
            finally
            {
                ReportValue (ConfigurationActivityStatus.SavePermissionSettings);
            }
        }

        /// <summary>
        /// Unlike SavePermissionSetting, this method does nothing for a user whose state is not
        /// dirty. No command is built and no status is reported.
        /// </summary>
        public void SaveUser(User user)
        {
            if (!user.PersistenceState.IsDirty) return;
                            
            try
            {
                ReportWarning (ConfigurationActivityStatus.SaveUsers);

                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection     = Connection;
                sqlCommand.CommandType    = CommandType.Text;
                // Same insert-or-update choice as for permission settings. A new user gets its Id
                // through Consolidate further down.
                sqlCommand.CommandText    = user.PersistenceState.IsNew ? cSql_InsertUser : cSql_UpdateUser;

                // Reads the Id of the user's group, so user.Group must be set and that group
                // already saved. A group saved in the same pass must be saved first.
                sqlCommand.Parameters.Add ("@IDUserGroups",             SqlDbType.Int)     .Value = user.Group.PersistenceState.Id;
                // The parameter is sized at 255 characters.
                sqlCommand.Parameters.Add ("@Name",                     SqlDbType.NVarChar, 255 ).Value = user.Name;
                // A null description is stored as an empty string. The same holds for
                // LandingPageXml below, so a round trip through LoadUsers gives back empty text,
                // not null.
                sqlCommand.Parameters.Add ("@Description",              SqlDbType.NText)   .Value = user.Description ?? String.Empty;
                sqlCommand.Parameters.Add ("@PasswordEncryption",       SqlDbType.NVarChar, 50) .Value = user.PasswordEncryption;
                sqlCommand.Parameters.Add ("@StartPage",                SqlDbType.Int)     .Value = user.DefaultPage;
                // The cast binds to IsEnabled as declared on UserCore. LoadUsers uses the same
                // cast, so reading and writing touch the same member.
                sqlCommand.Parameters.Add ("@IsEnabled",                SqlDbType.Bit)     .Value = ((UserCore)user).IsEnabled;
                sqlCommand.Parameters.Add ("@IsDefaultAdministrator",   SqlDbType.Bit)     .Value = user.IsDefaultAdministrator;
                sqlCommand.Parameters.Add ("@LandingPageXml",           SqlDbType.NText)   .Value = user.LandingPageXml ?? String.Empty;

                // As in SavePermissionSetting, @ID is only needed by the UPDATE text.
                if (!user.PersistenceState.IsNew) sqlCommand.Parameters.Add ("@ID",  SqlDbType.Int).Value = user.PersistenceState.Id;

                int cnt = sqlCommand.ExecuteNonQuery();

                if (user.PersistenceState.IsNew) user.PersistenceState.Consolidate (ExecuteCommand(sqlCommand));

                sqlCommand.Dispose();
            }
            catch (Exception ex)
            {
                DebugHelper.Break(ex);
            }
            finally
            {
                ReportValue (ConfigurationActivityStatus.SaveUsers);
            }
        }

        /// <summary>
        /// A clean group returns at once. A new group must reach this method dirty, or it is never
        /// inserted and has no Id for its users and settings.
        /// </summary>
        public void SaveUserGroup (UserGroup userGroup)
        {
            if (!userGroup.PersistenceState.IsDirty) return;
                
            try
            {
                ReportWarning (ConfigurationActivityStatus.SaveUserGroups);

                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection     = Connection;
                sqlCommand.CommandType    = CommandType.Text;
                // Example: a new group takes the INSERT text with four parameters. An existing
                // group with Id 7 takes the UPDATE text with the same four parameters plus @ID =
                // 7.
                sqlCommand.CommandText    = userGroup.PersistenceState.IsNew ? cSql_InsertUserGroup : cSql_UpdateUserGroup;

                sqlCommand.Parameters.Add ("@Name",                     SqlDbType.NVarChar, 255).Value = userGroup.Name;
                sqlCommand.Parameters.Add ("@Description",              SqlDbType.NText)  .Value = userGroup.Description ?? String.Empty;
                sqlCommand.Parameters.Add ("@IsEnabled",                SqlDbType.Bit)    .Value = userGroup.IsEnabled;
                // The entity member IsDefaultAdministratorsGroup maps to the column
                // IsDefaultAdministrator. LoadUserGroups reads it back the same way.
                sqlCommand.Parameters.Add ("@IsDefaultAdministrator",   SqlDbType.Bit)    .Value = userGroup.IsDefaultAdministratorsGroup;

                if (!userGroup.PersistenceState.IsNew) sqlCommand.Parameters.Add ("@ID",  SqlDbType.Int).Value = userGroup.PersistenceState.Id;

                int cnt = sqlCommand.ExecuteNonQuery();

                // Gives the new group its key, which SaveUser and SavePermissionSetting then read
                // as PersistenceState.Id.
                if (userGroup.PersistenceState.IsNew) userGroup.PersistenceState.Consolidate (ExecuteCommand(sqlCommand));

                sqlCommand.Dispose();
            }
            catch (Exception ex)
            {
                DebugHelper.Break(ex);
            }
            finally
            {
                ReportValue (ConfigurationActivityStatus.SaveUserGroups);
            }
        }

        /// <summary>
        /// All users share one start and end report rather than one pair per user.
        /// </summary>
        public void DeleteUsers (List<User> users)
        {
            try
            {
                ReportWarning (ConfigurationActivityStatus.DeleteUsers);

                // Loops over an array copy, so changes to the list during the loop do not break
                // the enumeration. If one delete throws, the loop stops and the remaining users
                // stay undeleted.
                foreach (User user in users.ToArray())
                {
                    // Each user goes through the base PersistItem with the single-row delete text,
                    // in list order.
                    PersistItem (user, null, cSql_DeleteUser_ID);
                }
            }
            catch (Exception ex)
            {
                DebugHelper.Break(ex);
            }
            finally
            {
                ReportValue (ConfigurationActivityStatus.DeleteUsers);
            }
        }

        /// <summary>
        /// Returns the group's settings in the order the reader delivers them. The query has no
        /// ORDER BY, so that order is not fixed. A group with no rows gives an empty list.
        /// </summary>
        public List<PermissionSetting> LoadPermissionSettings(UserGroup userGroup)
        {
            try
            {
                ReportWarning (ConfigurationActivityStatus.LoadPermissionSettings);

                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection     = Connection;
                sqlCommand.CommandType    = CommandType.Text;
                sqlCommand.CommandText    = cSql_SelectPermissionSettings;

                // The group must already have a stored Id. A group that was never saved matches no
                // rows.
                sqlCommand.Parameters.Add("@IDUserGroups",    SqlDbType.Int).Value     = userGroup.PersistenceState.Id;
                                              
                List<PermissionSetting> permissionSettings = new List<PermissionSetting>();
                                              
                using (SqlDataReader sqlDataReader = sqlCommand.ExecuteReader())
                {
                    if (sqlDataReader != null)
                    {
                        while (sqlDataReader.Read())
                        {
                            // The setting is built from the permission id, the group object passed
                            // in and the level. The IDUserGroups column is selected but not read,
                            // since the group is already known.
                            PermissionSetting permissionSetting = new PermissionSetting(SqlHelper.GetInt32(sqlDataReader["IDPermissions"]),
                                                                                            userGroup,
                                                                                            SqlHelper.GetInt32(sqlDataReader["Level"]));
                            // The key is set after construction through SetId, which is how loaded
                            // entities get their Id in all three load methods.
                            permissionSetting.PersistenceState.SetId(SqlHelper.GetInt32(sqlDataReader["ID"]));
                            permissionSettings.Add(permissionSetting);
                        }
                    }
                }
                return permissionSettings;
            }
            catch (Exception ex)
            {
                DebugHelper.Break(ex);
                // On any failure the caller gets an empty list, the same result as a group with no
                // settings, so the two cases look alike.
                return new List<PermissionSetting>();
            }
            finally
            {
                ReportValue (ConfigurationActivityStatus.LoadPermissionSettings);
            }
        }

        /// <summary>
        /// Builds a new UserGroup for every row of the table. No users or permission settings are
        /// attached; LoadUsers and LoadPermissionSettings fill those separately.
        /// </summary>
        public List<UserGroup> LoadUserGroups ()
        {
            try
            {
                ReportWarning (ConfigurationActivityStatus.LoadUserGroups);

                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection     = Connection;
                sqlCommand.CommandType    = CommandType.Text;
                sqlCommand.CommandText    = cSql_SelectUserGroups;

                List<UserGroup> userGroups = new List<UserGroup>();

                using (SqlDataReader sqlDataReader = sqlCommand.ExecuteReader())
                {
                    if (sqlDataReader != null)
                    {
                        while (sqlDataReader.Read())
                        {
                            // The name goes to the constructor; the other fields are assigned
                            // after the Id is set.
                            UserGroup userGroup = new UserGroup(SqlHelper.GetString(sqlDataReader["Name"]));
                            userGroup.PersistenceState.SetId(SqlHelper.GetInt32(sqlDataReader["ID"]));
                            userGroup.Description = SqlHelper.GetString(sqlDataReader["Description"]);
                            userGroup.IsEnabled = SqlHelper.GetBoolean(sqlDataReader["IsEnabled"]);
                            userGroup.IsDefaultAdministratorsGroup = SqlHelper.GetBoolean(sqlDataReader["IsDefaultAdministrator"]);

                            userGroups.Add(userGroup);
                        }
                    }
                }
                return userGroups;
            }
            catch (Exception ex)
            {
                DebugHelper.Break(ex);
                // As with the other loads, an error gives an empty list instead of an exception.
                return new List<UserGroup>();
            }
            finally
            {
                ReportValue (ConfigurationActivityStatus.LoadUserGroups);
            }
        }

        /// <summary>
        /// With a null group every user is loaded. With a group, only that group's users are
        /// loaded, and each is also added to the group object.
        /// </summary>
        public List<User> LoadUsers (UserGroup userGroup)
        {
            try
            {
                ReportWarning (ConfigurationActivityStatus.LoadUsers);

                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection     = Connection;
                sqlCommand.CommandType    = CommandType.Text;
                // The command text and the parameter must agree. The filtered text needs
                // @IDUserGroups, which is added only in the non-null branch just below.
                sqlCommand.CommandText    = (userGroup != null) ? cSql_SelectUsersFromUserGroup : cSql_SelectUsers;

                if (userGroup != null)
                {
                    sqlCommand.Parameters.Add("@IDUserGroups", SqlDbType.Int).Value = userGroup.PersistenceState.Id;
                }

                List<User> users = new List<User>();

                using (SqlDataReader sqlDataReader = sqlCommand.ExecuteReader())
                {
                    if (sqlDataReader != null)
                    {
                        while (sqlDataReader.Read())
                        {
                            // Each row becomes a new User with its fields copied one by one.
                            // Stored empty strings come back as they were saved.
                            User user   = new User();
                            user.PersistenceState.SetId(SqlHelper.GetInt32(sqlDataReader["ID"]));
                            user.Name = SqlHelper.GetString(sqlDataReader["Name"]);
                            user.Description = SqlHelper.GetString(sqlDataReader["Description"]);
                            user.PasswordEncryption = SqlHelper.GetString(sqlDataReader["PasswordEncryption"]);
                            // The StartPage column feeds DefaultPage, the reverse of the mapping
                            // in SaveUser.
                            user.DefaultPage = SqlHelper.GetInt32(sqlDataReader["StartPage"]);
                            ((UserCore)user).IsEnabled = SqlHelper.GetBoolean(sqlDataReader["IsEnabled"]);
                            user.IsDefaultAdministrator = SqlHelper.GetBoolean(sqlDataReader["IsDefaultAdministrator"]);
                            user.LandingPageXml = SqlHelper.GetString(sqlDataReader["LandingPageXml"]);
                            
                            // The users of a group are linked only here. When LoadUsers is called
                            // with null, no group link is made, even though IDUserGroups is
                            // selected.
                            if (userGroup!=null) userGroup.AddUser(user);

                            users.Add(user);
                        }
                    }
                }
                return users;
            }
            catch (Exception ex)
            {
                DebugHelper.Break(ex);
                // On failure, users read before the error may already have been added to userGroup
                // through AddUser, while the caller still gets an empty list.
                return new List<User>();
            }
            finally
            {
                ReportValue (ConfigurationActivityStatus.LoadUsers);
            }
        }
    }
}
