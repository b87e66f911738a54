/*
 * Loads and saves a plant's alarm configuration in SQL Server: timeframes, business actions, alarm
 * categories and the two link tables that join each category to its actions and timeframes. Each
 * public write opens the connection through the base handler and, when
 * GenericSettings.UseTransactions is on, wraps its statements in one transaction. On failure it
 * rolls back, calls DebugHelper.Break and rethrows, and it closes the connection in finally.
 * Loaded timeframes and business actions are cached in lists and in dictionaries keyed by database
 * id. Category loading resolves link rows against those dictionaries, and inserts and deletes
 * update them. LoadAlarmCategories fills both caches first; the write methods call Add and Remove
 * on the cache fields directly, so those fields must already have been loaded.
 */
using App.Persistence;
using Dalvato.Go.Business.Actions;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Business.Alarms.Timeframes;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Dalvato.Go.Persistence.Sql
{
    /// <summary>
    /// This class handles PlantConfiguration database.
    /// </summary>
    internal sealed class PlantConfigurationLayerAlarm : SubsectionHandler
    {
        #region private constants
        /// <summary>
        /// Link-table statements for categories and business actions, a many-to-many join. On save,
        /// a category's rows here are deleted as a whole and written again from its Actions
        /// collection.
        /// </summary>
        private const string AlarmCategoriesBusinessActionsConfigurationsSqlDeleteByAlarmCategory = @"DELETE FROM [AlarmCategoriesBusinessActions] 
                    WHERE [IDAlarmCategory] = @IDAlarmCategory";

        private const string AlarmCategoriesBusinessActionsConfigurationsSqlInsert = @"INSERT INTO [AlarmCategoriesBusinessActions] ([IDAlarmCategory], [IDBusinessAction])
                                                    VALUES (@IDAlarmCategory,  @IDBusinessAction)";

        private const string AlarmCategoriesBusinessActionsConfigurationsSqlSelectByAlarmCategory = @"SELECT [IDAlarmCategory],
                     [IDBusinessAction]
                FROM [AlarmCategoriesBusinessActions] 
               WHERE [IDAlarmCategory] = @IDAlarmCategory";

        private const string AlarmCategoriesConfigurationsSqlDeleteById = @"DELETE [AlarmCategories] 
               WHERE [ID] = @ID";

        /// <summary>
        /// The insert has no [ID] column because the database assigns it. The save methods read it
        /// back afterwards through GetLastIdentity and pass it to PersistenceState.Consolidate.
        /// </summary>
        private const string AlarmCategoriesConfigurationsSqlInsert = @"INSERT INTO [AlarmCategories] ([Name], [AppliesToAllDevices], [DeviceFilter], [AppliesToAllAlarms], [AlarmFilter], [Escalate], [IsEnabled])
                                     VALUES (@Name,  @AppliesToAllDevices,  @DeviceFilter,  @AppliesToAllAlarms,  @AlarmFilter,  @Escalate,  @IsEnabled)";

        /// <summary>
        /// Reads every category with no filter or ORDER BY, so categories come back in whatever
        /// order the server returns them.
        /// </summary>
        private const string AlarmCategoriesConfigurationsSqlSelect = @"SELECT [ID],
                     [Name],
                     [AppliesToAllDevices],
                     [DeviceFilter],
                     [AppliesToAllAlarms],
                     [AlarmFilter],
                     [Escalate],
                     [IsEnabled]
                FROM [AlarmCategories]";

        private const string AlarmCategoriesConfigurationsSqlUpdate = @"UPDATE [AlarmCategories] 
                 SET [Name]                = @Name,
                     [AppliesToAllDevices] = @AppliesToAllDevices,
                     [DeviceFilter]        = @DeviceFilter,
                     [AppliesToAllAlarms]  = @AppliesToAllAlarms,
                     [AlarmFilter]         = @AlarmFilter,
                     [Escalate]            = @Escalate,
                     [IsEnabled]           = @IsEnabled
               WHERE [ID]                  = @ID";

        /// <summary>
        /// Run through CleanAlarmCategoryLinkedTable before the category's timeframe links are
        /// written again.
        /// </summary>
        private const string AlarmCategoriesTimeframesConfigurationsSqlDeleteByAlarmCategory = @"DELETE FROM [AlarmCategoriesTimeframes] 
                    WHERE [IDAlarmCategory] = @IDAlarmCategory";

        private const string AlarmCategoriesTimeframesConfigurationsSqlSelectByAlarmCategory = @"SELECT [IDAlarmCategory],
                     [IDTimeframe]
                FROM [AlarmCategoriesTimeframes] 
               WHERE [IDAlarmCategory] = @IDAlarmCategory";

        /// <summary>
        /// Link insert for timeframes. It runs once for each timeframe in the category, after that
        /// category's old rows have been deleted.
        /// </summary>
        private const string AlarmCategoriesValidityTimeframesSqlInsert = @"INSERT INTO [AlarmCategoriesTimeframes] ([IDAlarmCategory], [IDTimeframe])
                                               VALUES (@IDAlarmCategory,  @IDTimeframe)";

        private const string BusinessActionsConfigurationsSqlDeleteById = @"DELETE [BusinessActions]
                 WHERE [ID] = @ID";

        /// <summary>
        /// Shared by InsertOrUpdateSaveBusinessAction and InsertBusinessActionWithTransaction. Both
        /// bind the same six parameters in the same way.
        /// </summary>
        private const string BusinessActionsConfigurationsSqlInsert = @"INSERT INTO [BusinessActions] ([Name], [Description], [Settings], [TypeGuid], [IsEnabled], [IsCondemned])
                                     VALUES (@Name,  @Description,  @Settings,  @TypeGuid,  @IsEnabled,  @IsCondemned)";

        /// <summary>
        /// On load, [TypeGuid] and [Settings] go to AbstractBusinessAction.Create, which returns
        /// the concrete action.
        /// </summary>
        private const string BusinessActionsConfigurationsSqlSelect = @"SELECT [ID], [Name], [Description], [Settings], [TypeGuid], [IsEnabled], [IsCondemned]
                  FROM [BusinessActions]";

        private const string BusinessActionsConfigurationsSqlUpdate = @"UPDATE [BusinessActions] 
                 SET [Name]         = @Name,
                     [Description]  = @Description,
                     [Settings]     = @Settings,
                     [TypeGuid]     = @TypeGuid,
                     [IsEnabled]    = @IsEnabled,
                     [IsCondemned]  = @IsCondemned
               WHERE [ID]           = @ID";

        private const string TimeframesConfigurationsSqlDeleteById = @"DELETE [Timeframes]
               WHERE [ID]           = @ID";

        /// <summary>
        /// [FromDay], [ToDay] and [IsContinuous] get real values only for weekly and monthly
        /// timeframes. Every other type binds NULL for all three.
        /// </summary>
        private const string TimeframesConfigurationsSqlInsert = @"INSERT INTO [Timeframes] ([Type], [Name], [FromTime], [ToTime], [FromDay], [ToDay], [IsContinuous], [IsEnabled])
                                VALUES (@Type,  @Name,  @FromTime,  @ToTime,  @FromDay,  @ToDay,  @IsContinuous,  @IsEnabled)";

        /// <summary>
        /// [Type] is read as a SmallInt and cast to TimeframeType, which decides which subclass
        /// LoadTimeframes builds for each row.
        /// </summary>
        private const string TimeframesConfigurationsSqlSelect = @"SELECT [ID], [Type], [Name], [FromTime], [ToTime], [FromDay], [ToDay], [IsContinuous], [IsEnabled]
                FROM [Timeframes]";

        private const string TimeframesConfigurationsSqlUpdate = @"UPDATE [Timeframes]
                 SET [Type]         = @Type,
                     [Name]         = @Name,
                     [FromTime]     = @FromTime,
                     [ToTime]       = @ToTime,
                     [FromDay]      = @FromDay,
                     [ToDay]        = @ToDay,
                     [IsContinuous] = @IsContinuous,
                     [IsEnabled]    = @IsEnabled
               WHERE [ID]           = @ID";
        #endregion

        #region private fields
        /// <summary>
        /// Prepared select for one category's business-action links. It is reused across calls and
        /// keeps the Connection that was current when it was built.
        /// </summary>
        private SqlCommand _alarmCategoryBusinessActionsCommand;

        /// <summary>
        /// Prepared select for one category's timeframe links, kept across calls in the same way as
        /// _alarmCategoryBusinessActionsCommand.
        /// </summary>
        private SqlCommand _alarmCategoryTimeframesCommand;

        /// <summary>
        /// Cache of loaded business actions. It is null until LoadBusinessActions runs, is returned
        /// to callers as this same list instance, and the insert and delete methods grow or shrink
        /// it.
        /// </summary>
        private List<AbstractBusinessAction> _businessActions;

        /// <summary>
        /// The same actions keyed by database id. Category links are resolved only through this
        /// dictionary, so an action missing from it is left out of every category's Actions.
        /// </summary>
        private Dictionary<int, AbstractBusinessAction> _businessActionsById;

        /// <summary>
        /// Cache of loaded timeframes. It is null until LoadTimeframes runs and is returned to
        /// callers as this same list instance.
        /// </summary>
        private List<AbstractTimeframe> _timeframes;

        /// <summary>
        /// The same timeframes keyed by database id. LoadTimeframesByAlarmCategory resolves a
        /// category's timeframe links through it.
        /// </summary>
        private Dictionary<int, AbstractTimeframe> _timeframesById;
        #endregion

        /// <summary>
        /// The constructor only passes parent on to SubsectionHandler. All four caches stay null
        /// until the first load call.
        /// </summary>
        internal PlantConfigurationLayerAlarm(SectionHandler parent) : base(parent) { }

        /// <summary>
        /// Deletes the alarm category with the specified data from the database.
        /// </summary>
        /// <param name="alarmCategory">The alarm category.</param>
        public void DeleteAlarmCategory(AlarmCategory alarmCategory)
        {
            // Declared before try so that catch and finally can reach it. It stays null when
            // transactions are off or when OpenConnection throws, and the null-conditional Commit,
            // Rollback and Dispose calls then do nothing.
            SqlTransaction transaction = null;

            try
            {
                // The same ConfigurationActivityStatus value goes to CloseConnection in finally,
                // so the open and the close of one operation carry the same tag.
                OpenConnection(ConfigurationActivityStatus.DeleteAlarmCategory);

                // In caso di utilizzo di transazioni le apro
                transaction = GenericSettings.UseTransactions ? Connection.BeginTransaction() : null;

                SqlCommand command = new SqlCommand
                {
                    Connection = Connection,
                    Transaction = transaction,
                    CommandType = CommandType.Text,
                    CommandText = AlarmCategoriesConfigurationsSqlDeleteById
                };

                // Only the category row is deleted, by its persisted id. This class keeps no cache
                // of categories, so there is no in-memory state to update.
                command.Parameters.Add("@ID", SqlDbType.Int).Value = alarmCategory.PersistenceState.Id;
                command.ExecuteNonQuery();
                command.Dispose();

                // When UseTransactions is off, transaction is null and the delete has already
                // taken effect on its own by this point.
                transaction?.Commit();
            }
            catch (Exception ex)
            {
                transaction?.Rollback();

                // After DebugHelper.Break the exception is rethrown, so the caller sees the error.
                DebugHelper.Break(ex);

                throw;
            }
            finally
            {
                // Runs whether the transaction was committed or rolled back, and always before the
                // connection is closed.
                transaction?.Dispose();

                CloseConnection(ConfigurationActivityStatus.DeleteAlarmCategory);
            }
        }

        /// <summary>
        /// Deletes the specified business action.
        /// </summary>
        /// <param name="action">The action.</param>
        public void DeleteBusinessAction(AbstractBusinessAction action)
        {
            SqlTransaction transaction = null;

            try
            {
                OpenConnection(ConfigurationActivityStatus.DeleteBusinessAction);

                // In caso di utilizzo di transazioni le apro
                transaction = GenericSettings.UseTransactions ? Connection.BeginTransaction() : null;

                SqlCommand command = new SqlCommand
                {
                    Connection = Connection,
                    Transaction = transaction,
                    CommandType = CommandType.Text,
                    CommandText = BusinessActionsConfigurationsSqlDeleteById
                };

                // The row is deleted by PersistenceState.Id. An action that was never saved has no
                // matching row, and the delete then affects nothing.
                command.Parameters.Add("@ID", SqlDbType.Int).Value = action.PersistenceState.Id;
                command.ExecuteNonQuery();
                command.Dispose();

                // Keeps the caches in line with the table so a later LoadAlarmCategories cannot
                // link the deleted action. List.Remove matches through the action's Equals. A null
                // cache throws here, which leads to the rollback path.
                _businessActions.Remove(action);

                if (_businessActionsById.ContainsKey(action.PersistenceState.Id))
                {
                    _businessActionsById.Remove(action.PersistenceState.Id);
                }

                transaction?.Commit();
            }
            catch (Exception ex)
            {
                transaction?.Rollback();

                DebugHelper.Break(ex);

                throw;
            }
            finally
            {
                transaction?.Dispose();

                CloseConnection(ConfigurationActivityStatus.DeleteBusinessAction);
            }
        }

        /// <summary>
        /// Deletes the specified abstract timeframe.
        /// </summary>
        /// <param name="abstractTimeframe">The abstract timeframe.</param>
        public void DeleteTimeframe(AbstractTimeframe abstractTimeframe)
        {
            SqlTransaction transaction = null;

            try
            {
                OpenConnection(ConfigurationActivityStatus.DeleteTimeframe);

                // In caso di utilizzo di transazioni le apro
                transaction = GenericSettings.UseTransactions ? Connection.BeginTransaction() : null;

                SqlCommand command = new SqlCommand
                {
                    Connection = Connection,
                    Transaction = transaction,
                    CommandType = CommandType.Text,
                    CommandText = TimeframesConfigurationsSqlDeleteById
                };

                command.Parameters.Add("@ID", SqlDbType.Int).Value = abstractTimeframe.PersistenceState.Id;
                command.ExecuteNonQuery();
                command.Dispose();

                // Same cache update as for business actions: the list is matched by Equals and the
                // dictionary by the persisted id.
                _timeframes.Remove(abstractTimeframe);

                if (_timeframesById.ContainsKey(abstractTimeframe.PersistenceState.Id))
                {
                    _timeframesById.Remove(abstractTimeframe.PersistenceState.Id);
                }

                // Commits only after both the row delete and the cache removal have succeeded.
                transaction?.Commit();
            }
            catch (Exception ex)
            {
                transaction?.Rollback();

                DebugHelper.Break(ex);

                throw;
            }
            finally
            {
                transaction?.Dispose();

                CloseConnection(ConfigurationActivityStatus.DeleteTimeframe);
            }
        }

        /// <summary>
        /// Inserts or updates the alarm category with the specified data into the database.
        /// </summary>
        /// <param name="alarmCategory">The alarm category.</param>
        public void InsertOrUpdateAlarmCategory(AlarmCategory alarmCategory)
        {
            SqlTransaction transaction = null;

            try
            {
                OpenConnection(ConfigurationActivityStatus.SaveAlarmCategory);

                // In caso di utilizzo di transazioni le apro
                transaction = GenericSettings.UseTransactions ? Connection.BeginTransaction() : null;

                // A category that is not dirty skips its own row. Its links are still deleted and
                // written again below.
                if (alarmCategory.PersistenceState.IsDirty)
                {
                    // Salvo i dati della categoria
                    SqlCommand command = new SqlCommand
                    {
                        Connection = Connection,
                        Transaction = transaction,
                        CommandType = CommandType.Text,
                        CommandText = alarmCategory.PersistenceState.IsNew
                                               ? AlarmCategoriesConfigurationsSqlInsert
                                               : AlarmCategoriesConfigurationsSqlUpdate
                    };

                    command.Parameters.Add("@Name", SqlDbType.NText).Value = alarmCategory.Name;
                    command.Parameters.Add("@AppliesToAllDevices", SqlDbType.Bit).Value =
                        alarmCategory.AppliesToAllDevices;
                    command.Parameters.Add("@DeviceFilter", SqlDbType.NText).Value = alarmCategory.DeviceFilter;
                    command.Parameters.Add("@AppliesToAllAlarms", SqlDbType.Bit).Value =
                        alarmCategory.AppliesToAllAlarms;
                    command.Parameters.Add("@AlarmFilter", SqlDbType.NText).Value = alarmCategory.AlarmFilter;
                    command.Parameters.Add("@Escalate", SqlDbType.Bit).Value = alarmCategory.Escalate;
                    command.Parameters.Add("@IsEnabled", SqlDbType.Bit).Value = alarmCategory.IsEnabled;

                    // @ID is bound only for an update, because the insert text has no @ID
                    // placeholder.
                    if (!alarmCategory.PersistenceState.IsNew)
                    {
                        command.Parameters.Add("@ID", SqlDbType.Int).Value = alarmCategory.PersistenceState.Id;
                    }

                    command.ExecuteNonQuery();

                    // The new identity is applied before the links are written, so the link rows
                    // below carry the real category id and not the unsaved one.
                    if (alarmCategory.PersistenceState.IsNew)
                    {
                        // Lettura dell'id assegnato
                        alarmCategory.PersistenceState.Consolidate(GetLastIdentity(command));
                    }

                    command.Dispose();
                }

                // Sostituisco azioni e intervalli
                DeleteAndInsertAlarmCategoriesBusinessActions(alarmCategory, transaction);
                // Actions are linked first, then timeframes. Both use the same transaction, so a
                // failure in either one rolls back the category row as well when transactions are
                // on.
                DeleteAndInsertAlarmCategoriesTimeframes(alarmCategory, transaction);

                // One commit covers the category row, any new actions or timeframes inserted while
                // linking, and all the link rows.
                transaction?.Commit();
            }
            catch (Exception ex)
            {
                transaction?.Rollback();

                DebugHelper.Break(ex);

                throw;
            }
            finally
            {
                transaction?.Dispose();

                CloseConnection(ConfigurationActivityStatus.SaveAlarmCategory);
            }
        }

        /// <summary>
        /// Saves the specified business action into the database.
        /// </summary>
        /// <param name="action">The action.</param>
        public void InsertOrUpdateSaveBusinessAction(AbstractBusinessAction action)
        {
            SqlTransaction transaction = null;

            try
            {
                OpenConnection(ConfigurationActivityStatus.SaveBusinessAction);

                // In caso di utilizzo di transazioni le apro
                transaction = GenericSettings.UseTransactions ? Connection.BeginTransaction() : null;

                // There is no IsDirty check here: every call writes the row, as an insert for a
                // new action and as an update otherwise.
                SqlCommand command = new SqlCommand
                {
                    Connection = Connection,
                    Transaction = transaction,
                    CommandType = CommandType.Text,
                    CommandText = action.PersistenceState.IsNew
                                           ? BusinessActionsConfigurationsSqlInsert
                                           : BusinessActionsConfigurationsSqlUpdate
                };

                command.Parameters.Add("@Name", SqlDbType.NText).Value = action.Name;
                // A null Description is stored as an empty string. LoadBusinessActions reads the
                // column back through ToStringOrEmpty either way.
                command.Parameters.Add("@Description", SqlDbType.NText).Value = action.Description ?? string.Empty;
                // Settings are stored as the string produced by SerializeSettings. On load the raw
                // string goes back into AbstractBusinessAction.Create.
                command.Parameters.Add("@Settings", SqlDbType.NText).Value = action.SerializeSettings();
                // The type Guid is what lets AbstractBusinessAction.Create build the right
                // concrete action when the row is read back.
                command.Parameters.Add("@TypeGuid", SqlDbType.UniqueIdentifier).Value = action.Type.Id;
                command.Parameters.Add("@IsEnabled", SqlDbType.Bit).Value = action.IsEnabled;
                command.Parameters.Add("@IsCondemned", SqlDbType.Bit).Value = action.IsCondemned;

                if (!action.PersistenceState.IsNew)
                {
                    command.Parameters.Add("@ID", SqlDbType.Int).Value = action.PersistenceState.Id;
                }

                command.ExecuteNonQuery();

                // Only a newly inserted action is added to the caches. An update leaves both
                // caches as they are.
                if (action.PersistenceState.IsNew)
                {
                    // Lettura dell'id assegnato
                    action.PersistenceState.Consolidate(GetLastIdentity(command));

                    _businessActions.Add(action);
                    // Dictionary.Add throws if the id is already present, which sends the call to
                    // the rollback path after the row was written.
                    _businessActionsById.Add(action.PersistenceState.Id, action);
                }

                command.Dispose();

                transaction?.Commit();
            }
            catch (Exception ex)
            {
                transaction?.Rollback();

                DebugHelper.Break(ex);

                throw;
            }
            finally
            {
                transaction?.Dispose();

                CloseConnection(ConfigurationActivityStatus.SaveBusinessAction);
            }
        }

        /// <summary>
        /// Updates the specified timeframe into the database.
        /// </summary>
        /// <param name="abstractTimeframe">The timeframe.</param>
        public void InsertOrUpdateTimeframe(AbstractTimeframe abstractTimeframe)
        {
            // Returns before any connection is opened when the timeframe has no changes, so a
            // clean timeframe causes no database work at all.
            if (!abstractTimeframe.PersistenceState.IsDirty)
            {
                return;
            }

            SqlTransaction transaction = null;

            try
            {
                OpenConnection(ConfigurationActivityStatus.SaveTimeframe);

                // In caso di utilizzo di transazioni le apro
                transaction = GenericSettings.UseTransactions ? Connection.BeginTransaction() : null;

                SqlCommand command = new SqlCommand
                {
                    Connection = Connection,
                    Transaction = transaction,
                    CommandType = CommandType.Text,
                    CommandText = abstractTimeframe.PersistenceState.IsNew
                                           ? TimeframesConfigurationsSqlInsert
                                           : TimeframesConfigurationsSqlUpdate
                };

                // The TimeframeType enum is stored as a SmallInt. LoadTimeframes casts the same
                // number back to choose the subclass.
                command.Parameters.Add("@Type", SqlDbType.SmallInt).Value = (short)abstractTimeframe.Type;
                command.Parameters.Add("@Name", SqlDbType.NText).Value = abstractTimeframe.Name;
                // Only the time of day is kept. GetDateTimeFromTime fixes the date part so the
                // value fits the DateTime column.
                command.Parameters.Add("@FromTime", SqlDbType.DateTime).Value =
                    GetDateTimeFromTime(abstractTimeframe.FromTime);
                command.Parameters.Add("@ToTime", SqlDbType.DateTime).Value =
                    GetDateTimeFromTime(abstractTimeframe.ToTime);
                command.Parameters.Add("@IsEnabled", SqlDbType.Bit).Value = abstractTimeframe.IsEnabled;

                // Monthly and weekly frames provide day bounds and the continuity flag. Any other
                // type falls to default and stores NULL, and LoadTimeframes never reads these
                // columns for daily or always rows.
                switch (abstractTimeframe)
                {
                    case MonthlyTimeframe monthlyTimeframe:
                        command.Parameters.Add("@FromDay", SqlDbType.SmallInt).Value = monthlyTimeframe.FromDay;
                        command.Parameters.Add("@ToDay", SqlDbType.SmallInt).Value = monthlyTimeframe.ToDay;
                        command.Parameters.Add("@IsContinuous", SqlDbType.Bit).Value = monthlyTimeframe.IsContinuous;
                        break;

                    case WeeklyTimeframe weeklyTimeframe:
                        // DayOfWeek is stored by its number, from Sunday = 0 to Saturday = 6. For
                        // example, Monday to Friday is saved as FromDay 1 and ToDay 5.
                        command.Parameters.Add("@FromDay", SqlDbType.SmallInt).Value = (short)weeklyTimeframe.FromDay;
                        command.Parameters.Add("@ToDay", SqlDbType.SmallInt).Value = (short)weeklyTimeframe.ToDay;
                        command.Parameters.Add("@IsContinuous", SqlDbType.Bit).Value = weeklyTimeframe.IsContinuous;
                        break;

                    default:
                        command.Parameters.Add("@FromDay", SqlDbType.SmallInt).Value = DBNull.Value;
                        command.Parameters.Add("@ToDay", SqlDbType.SmallInt).Value = DBNull.Value;
                        command.Parameters.Add("@IsContinuous", SqlDbType.Bit).Value = DBNull.Value;
                        break;
                }

                // As with categories, @ID is bound only for an update.
                if (!abstractTimeframe.PersistenceState.IsNew)
                {
                    command.Parameters.Add("@ID", SqlDbType.Int).Value = abstractTimeframe.PersistenceState.Id;
                }

                command.ExecuteNonQuery();

                // After an insert the timeframe gets its id and joins both caches, so category
                // links that point to it resolve on the next load.
                if (abstractTimeframe.PersistenceState.IsNew)
                {
                    // Lettura dell'id assegnato
                    abstractTimeframe.PersistenceState.Consolidate(GetLastIdentity(command));

                    _timeframes.Add(abstractTimeframe);
                    _timeframesById.Add(abstractTimeframe.PersistenceState.Id, abstractTimeframe);
                }

                command.Dispose();

                transaction?.Commit();
            }
            catch (Exception ex)
            {
                transaction?.Rollback();

                DebugHelper.Break(ex);

                throw;
            }
            finally
            {
                transaction?.Dispose();

                CloseConnection(ConfigurationActivityStatus.SaveTimeframe);
            }
        }

        /// <summary>
        /// Loads the alarm categories.
        /// </summary>
        /// <returns>The list of AlarmCategory objects.</returns>
        public List<AlarmCategory> LoadAlarmCategories()
        {
            // LoadTimeframes and LoadBusinessActions each open and close the connection
            // themselves, so they run before this method opens its own.
            try
            {
                // The caches must be filled first because the link lookups below resolve ids only
                // against _timeframesById and _businessActionsById.
                if (_timeframes == null) LoadTimeframes();
                if (_businessActions == null) LoadBusinessActions();

                OpenConnection(ConfigurationActivityStatus.LoadAlarmCategories);

                SqlCommand command = new SqlCommand
                {
                    Connection = Connection,
                    CommandType = CommandType.Text,
                    CommandText = AlarmCategoriesConfigurationsSqlSelect
                };

                List<AlarmCategory> alarms = new List<AlarmCategory>();

                // The outer reader stays open while each category runs its two link queries on the
                // same Connection.
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        AlarmCategory a = new AlarmCategory();

                        // The stored id is set first because the link queries for this category
                        // are filtered by it.
                        a.PersistenceState.SetId(DataHelper.ToInt32(reader["ID"]));
                        a.Name = DataHelper.ToStringOrEmpty(reader["Name"]);
                        a.AppliesToAllDevices = DataHelper.ToBooleanOrFalse(reader["AppliesToAllDevices"]);
                        a.DeviceFilter = DataHelper.ToStringOrEmpty(reader["DeviceFilter"]);
                        a.AppliesToAllAlarms = DataHelper.ToBooleanOrFalse(reader["AppliesToAllAlarms"]);
                        a.AlarmFilter = DataHelper.ToStringOrEmpty(reader["AlarmFilter"]);
                        a.Escalate = DataHelper.ToBooleanOrFalse(reader["Escalate"]);
                        a.IsEnabled = DataHelper.ToBooleanOrFalse(reader["IsEnabled"]);

                        // The links are added to the category only after its scalar fields are
                        // set. Links whose ids are missing from the caches are skipped without an
                        // error.
                        LoadBusinessActionsByAlarmCategory(a);
                        LoadTimeframesByAlarmCategory(a);

                        alarms.Add(a);
                    }
                }

                return alarms;
            }
            catch (Exception ex)
            {
                // Any failure, including one from a link query, ends here. The caller gets an
                // empty list instead of an exception, unlike the write methods, which rethrow.
                DebugHelper.Break(ex);

                return new List<AlarmCategory>();
            }
            finally
            {
                CloseConnection(ConfigurationActivityStatus.LoadAlarmCategories);
            }
        }

        /// <summary>
        /// Loads the business actions.
        /// </summary>
        /// <returns>The list of AbstractBusinessAction objects.</returns>
        public List<AbstractBusinessAction> LoadBusinessActions()
        {
            try
            {
                // An empty cached list counts as not loaded, so with no business actions in the
                // table every call queries the database again.
                if (_businessActions != null && _businessActions.Count > 0)
                {
                    return _businessActions;
                }

                OpenConnection(ConfigurationActivityStatus.LoadBusinessActions);

                SqlCommand command = new SqlCommand
                {
                    Connection = Connection,
                    CommandType = CommandType.Text,
                    CommandText = BusinessActionsConfigurationsSqlSelect
                };

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    // The caches are replaced only after the reader has opened. Lists held by
                    // earlier callers stop receiving later inserts and deletes.
                    _businessActions = new List<AbstractBusinessAction>();
                    _businessActionsById = new Dictionary<int, AbstractBusinessAction>();

                    while (reader.Read())
                    {
                        // Create receives the type Guid and the raw settings string. When it
                        // returns null the row is skipped, so that action is also missing from
                        // every category's links.
                        AbstractBusinessAction businessAction = AbstractBusinessAction.Create(
                                DataHelper.ToGuid(reader["TypeGuid"]),
                                DataHelper.ToStringOrEmpty(reader["Name"]),
                                DataHelper.ToStringOrEmpty(reader["Description"]),
                                DataHelper.ToStringOrEmpty(reader["Settings"]),
                                DataHelper.ToBooleanOrFalse(reader["IsEnabled"]),
                                DataHelper.ToBooleanOrFalse(reader["IsCondemned"]));

                        if (businessAction == null)
                        {
                            continue;
                        }

                        // The id is set after construction because Create does not receive it.
                        businessAction.PersistenceState.SetId(DataHelper.ToInt32(reader["ID"]));

                        _businessActions.Add(businessAction);
                        // A duplicate id makes Dictionary.Add throw, and the catch below then
                        // returns an empty list.
                        _businessActionsById.Add(businessAction.PersistenceState.Id, businessAction);
                    }
                }

                return _businessActions;
            }
            catch (Exception ex)
            {
                // On failure the cache fields keep whatever rows were read before the error, while
                // the caller gets a separate, new empty list.
                DebugHelper.Break(ex);

                return new List<AbstractBusinessAction>();
            }
            finally
            {
                CloseConnection(ConfigurationActivityStatus.LoadBusinessActions);
            }
        }

        /// <summary>
        /// Loads the timeframes.
        /// </summary>
        /// <returns>The list of AbstractTimeframe objects.</returns>
        internal List<AbstractTimeframe> LoadTimeframes()
        {
            try
            {
                // As for business actions, an empty cached list triggers a fresh read from the
                // table.
                if (_timeframes != null && _timeframes.Count > 0) return _timeframes;

                OpenConnection(ConfigurationActivityStatus.LoadTimeframes);

                SqlCommand command = new SqlCommand
                {
                    Connection = Connection,
                    CommandType = CommandType.Text,
                    CommandText = TimeframesConfigurationsSqlSelect
                };

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    _timeframes = new List<AbstractTimeframe>();
                    _timeframesById = new Dictionary<int, AbstractTimeframe>();

                    while (reader.Read())
                    {
                        AbstractTimeframe validityInterval;

                        // The SmallInt Type column selects the subclass. For example, a row saved
                        // from a WeeklyTimeframe comes back through the Weekly case with its day
                        // numbers cast to DayOfWeek.
                        switch ((TimeframeType)DataHelper.ToInt16(reader["Type"]))
                        {
                            // Rows of type Undefined, and any value not handled below, are skipped
                            // with continue. They never reach the caches, and links to them are
                            // dropped on load.
                            case TimeframeType.Undefined:
                                continue;

                            case TimeframeType.Daily:
                                // FromTime and ToTime are read as full DateTime values and wrapped
                                // in Time. Only the time of day written by GetDateTimeFromTime
                                // carries meaning.
                                validityInterval = new DailyTimeframe(
                                    DataHelper.ToStringOrEmpty(reader["Name"]),
                                    new Time(DataHelper.ToDateTime(reader["FromTime"])),
                                    new Time(DataHelper.ToDateTime(reader["ToTime"])),
                                    DataHelper.ToBooleanOrFalse(reader["IsEnabled"]));
                                break;

                            case TimeframeType.Weekly:
                                validityInterval = new WeeklyTimeframe(
                                    DataHelper.ToStringOrEmpty(reader["Name"]),
                                    (DayOfWeek)DataHelper.ToInt16(reader["FromDay"]),
                                    (DayOfWeek)DataHelper.ToInt16(reader["ToDay"]),
                                    new Time(DataHelper.ToDateTime(reader["FromTime"])),
                                    new Time(DataHelper.ToDateTime(reader["ToTime"])),
                                    DataHelper.ToBooleanOrFalse(reader["IsContinuous"]),
                                    DataHelper.ToBooleanOrFalse(reader["IsEnabled"]));
                                break;

                            case TimeframeType.Monthly:
                                validityInterval = new MonthlyTimeframe(
                                    DataHelper.ToStringOrEmpty(reader["Name"]),
                                    DataHelper.ToInt16(reader["FromDay"]),
                                    DataHelper.ToInt16(reader["ToDay"]),
                                    new Time(DataHelper.ToDateTime(reader["FromTime"])),
                                    new Time(DataHelper.ToDateTime(reader["ToTime"])),
                                    DataHelper.ToBooleanOrFalse(reader["IsContinuous"]),
                                    DataHelper.ToBooleanOrFalse(reader["IsEnabled"]));
                                break;

                            case TimeframeType.Always:
                                // This case uses AbstractTimeframe.Always instead of constructing
                                // an instance. Consolidate() is called without an id, and the
                                // stored id is then set below as for every other row.
                                validityInterval = AbstractTimeframe.Always;
                                validityInterval.PersistenceState.Consolidate();
                                break;

                            default:
                                continue;
                        }

                        // The id comes from the row after construction, because none of the
                        // constructors above receives it.
                        validityInterval.PersistenceState.SetId(DataHelper.ToInt32(reader["ID"]));

                        _timeframes.Add(validityInterval);
                        // As with actions, a duplicate id throws here and the whole load returns
                        // an empty list.
                        _timeframesById.Add(validityInterval.PersistenceState.Id, validityInterval);
                    }
                }

                return _timeframes;
            }
            catch (Exception ex)
            {
                DebugHelper.Break(ex);

                return new List<AbstractTimeframe>();
            }
            finally
            {
                CloseConnection(ConfigurationActivityStatus.LoadTimeframes);
            }
        }
        #region private methods

        /// <summary>
        /// The date is fixed at 1 January 2000 so the SQL DateTime column holds a valid value. For
        /// example, 14:30:05.250 is written as 2000-01-01 14:30:05.250. SQL Server's datetime type
        /// rounds milliseconds to steps of about 3.33 ms.
        /// </summary>
        private static DateTime GetDateTimeFromTime(Time time) => new DateTime(2000, 1, 1, time.Hour, time.Minute, time.Second, time.Millisecond);

        /// <summary>
        /// Cleans the alarm category linked table.
        /// Poiché non si utilizza la foreign key è necessario effettuare la pulizia delle relazioni tra alarm categories
        /// e business actions o timeframes
        /// </summary>
        /// <param name="commandText">The command text.</param>
        /// <param name="transaction">The transaction.</param>
        /// <param name="alarmCategoryId">The alarm category id.</param>
        private void CleanAlarmCategoryLinkedTable(string commandText, SqlTransaction transaction, int alarmCategoryId)
        {
            // Shared by both link-table cleanups. commandText must use only the @IDAlarmCategory
            // parameter, and it runs in the caller's transaction, so the delete and the later
            // insert commit or roll back together.
            SqlCommand command = new SqlCommand
            {
                Connection = Connection,
                CommandType = CommandType.Text,
                Transaction = transaction,
                CommandText = commandText
            };

            command.Parameters.Add("@IDAlarmCategory", SqlDbType.Int);
            command.Parameters["@IDAlarmCategory"].Value = alarmCategoryId;

            // Deleting zero rows is normal for a category that had no links, or one that was just
            // inserted.
            command.ExecuteNonQuery();

            command.Dispose();
        }

        /// <summary>
        /// Deletes and inserts alarm categories business actions.
        /// </summary>
        /// <param name="alarmCategory">The alarm categorys.</param>
        /// <param name="transaction">The transaction.</param>
        private void DeleteAndInsertAlarmCategoriesBusinessActions(
            AlarmCategory alarmCategory,
            SqlTransaction transaction)
        {
            // Cancello le relazioni tra l'alarm category e tutte le azioni che aveva in precedenza
            CleanAlarmCategoryLinkedTable(
                AlarmCategoriesBusinessActionsConfigurationsSqlDeleteByAlarmCategory,
                transaction,
                alarmCategory.PersistenceState.Id);

            // Se la categoria non ha azioni assegnate, termino qui
            if (alarmCategory.Actions.Count == 0) return;

            // One prepared insert is reused for every action, with only the two parameter values
            // changed for each row.
            SqlCommand command = new SqlCommand
            {
                Connection = Connection,
                Transaction = transaction,
                CommandType = CommandType.Text,
                CommandText = AlarmCategoriesBusinessActionsConfigurationsSqlInsert
            };

            command.Parameters.Add("@IDAlarmCategory", SqlDbType.Int);
            command.Parameters.Add("@IDBusinessAction", SqlDbType.Int);
            command.Prepare();

            foreach (AbstractBusinessAction action in alarmCategory.Actions)
            {
                // An unsaved action is inserted first in the same transaction, so it has an id
                // before its link row is written. For example, with actions 3 and 5 plus one new
                // action that receives id 9, the rows (category, 3), (category, 5) and (category,
                // 9) are inserted.
                if (action.PersistenceState.IsNew)
                {
                    InsertBusinessActionWithTransaction(action, transaction);
                }

                command.Parameters["@IDAlarmCategory"].Value = alarmCategory.PersistenceState.Id;
                command.Parameters["@IDBusinessAction"].Value = action.PersistenceState.Id;
                // One link row is written per entry in Actions, so each entry adds exactly one
                // row.
                command.ExecuteNonQuery();
            }

            command.Dispose();
        }

        /// <summary>
        /// Deletes and inserts alarm categories validity intervals.
        /// </summary>
        /// <param name="alarmCategory">The alarm categorys.</param>
        /// <param name="transaction">The transaction.</param>
        private void DeleteAndInsertAlarmCategoriesTimeframes(AlarmCategory alarmCategory, SqlTransaction transaction)
        {
            // Cancello le relazioni tra l'alarm category e tutti gli intervalli che aveva in precedenza
            CleanAlarmCategoryLinkedTable(
                AlarmCategoriesTimeframesConfigurationsSqlDeleteByAlarmCategory,
                transaction,
                alarmCategory.PersistenceState.Id);

            // Se la categoria non ha intervalli assegnati, termino qui
            if (alarmCategory.Timeframes.Count == 0) return;

            // Mirrors the business-action linking: one prepared insert reused for each timeframe,
            // with new timeframes inserted first.
            SqlCommand command = new SqlCommand
            {
                Connection = Connection,
                Transaction = transaction,
                CommandType = CommandType.Text,
                CommandText = AlarmCategoriesValidityTimeframesSqlInsert
            };

            command.Parameters.Add("@IDAlarmCategory", SqlDbType.Int);
            command.Parameters.Add("@IDTimeframe", SqlDbType.Int);
            command.Prepare();

            foreach (AbstractTimeframe interval in alarmCategory.Timeframes)
            {
                if (interval.PersistenceState.IsNew)
                {
                    // Gives a new timeframe its id and adds it to the caches before its link row
                    // refers to that id.
                    InsertValidityIntervalWithTransaction(interval, transaction);
                }

                command.Parameters["@IDAlarmCategory"].Value = alarmCategory.PersistenceState.Id;
                command.Parameters["@IDTimeframe"].Value = interval.PersistenceState.Id;
                command.ExecuteNonQuery();
            }

            command.Dispose();
        }

        /// <summary>
        /// Inserts the specified business action into the database.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="transaction">The transaction</param>
        private void InsertBusinessActionWithTransaction(AbstractBusinessAction action, SqlTransaction transaction)
        {
            // Insert-only counterpart of InsertOrUpdateSaveBusinessAction. It uses the caller's
            // open connection and transaction, and it never opens, commits or closes anything
            // itself.
            SqlCommand command = new SqlCommand
            {
                Connection = Connection,
                Transaction = transaction,
                CommandType = CommandType.Text,
                CommandText = BusinessActionsConfigurationsSqlInsert
            };

            command.Parameters.Add("@Name", SqlDbType.NText).Value = action.Name;
            command.Parameters.Add("@Description", SqlDbType.NText).Value = action.Description ?? string.Empty;
            command.Parameters.Add("@Settings", SqlDbType.NText).Value = action.SerializeSettings();
            command.Parameters.Add("@TypeGuid", SqlDbType.UniqueIdentifier).Value = action.Type.Id;
            command.Parameters.Add("@IsEnabled", SqlDbType.Bit).Value = action.IsEnabled;
            command.Parameters.Add("@IsCondemned", SqlDbType.Bit).Value = action.IsCondemned;

            command.ExecuteNonQuery();

            command.Dispose();

            // The new id is fetched through GetLastIdentity(transaction) before the action joins
            // both caches. A null cache throws here and aborts the surrounding category save.
            action.PersistenceState.Consolidate(GetLastIdentity(transaction));

            _businessActions.Add(action);
            _businessActionsById.Add(action.PersistenceState.Id, action);
        }

        /// <summary>
        /// Inserts the specified validity interval into the database.
        /// </summary>
        /// <param name="interval">The interval.</param>
        /// <param name="transaction">The transaction.</param>
        private void InsertValidityIntervalWithTransaction(
            AbstractTimeframe interval,
            SqlTransaction transaction)
        {
            // Insert-only counterpart of InsertOrUpdateTimeframe. It binds the same parameters,
            // including NULL day columns for types other than weekly and monthly.
            SqlCommand command = new SqlCommand
            {
                Connection = Connection,
                Transaction = transaction,
                CommandType = CommandType.Text,
                CommandText = TimeframesConfigurationsSqlInsert
            };

            command.Parameters.Add("@Type", SqlDbType.SmallInt).Value = (short)interval.Type;
            command.Parameters.Add("@Name", SqlDbType.NText).Value = interval.Name;
            command.Parameters.Add("@FromTime", SqlDbType.DateTime).Value = GetDateTimeFromTime(interval.FromTime);
            command.Parameters.Add("@ToTime", SqlDbType.DateTime).Value = GetDateTimeFromTime(interval.ToTime);
            command.Parameters.Add("@IsEnabled", SqlDbType.Bit).Value = interval.IsEnabled;

            switch (interval)
            {
                case MonthlyTimeframe mvi:
                    command.Parameters.Add("@FromDay", SqlDbType.SmallInt).Value = mvi.FromDay;
                    command.Parameters.Add("@ToDay", SqlDbType.SmallInt).Value = mvi.ToDay;
                    command.Parameters.Add("@IsContinuous", SqlDbType.Bit).Value = mvi.IsContinuous;
                    break;

                case WeeklyTimeframe wvi:
                    command.Parameters.Add("@FromDay", SqlDbType.SmallInt).Value = (short)wvi.FromDay;
                    command.Parameters.Add("@ToDay", SqlDbType.SmallInt).Value = (short)wvi.ToDay;
                    command.Parameters.Add("@IsContinuous", SqlDbType.Bit).Value = wvi.IsContinuous;
                    break;

                default:
                    command.Parameters.Add("@FromDay", SqlDbType.SmallInt).Value = DBNull.Value;
                    command.Parameters.Add("@ToDay", SqlDbType.SmallInt).Value = DBNull.Value;
                    command.Parameters.Add("@IsContinuous", SqlDbType.Bit).Value = DBNull.Value;
                    break;
            }

            command.ExecuteNonQuery();

            command.Dispose();

            // As with actions, the id is consolidated before the timeframe is added to the
            // id-keyed cache, so the dictionary key is the new database id.
            interval.PersistenceState.Consolidate(GetLastIdentity(transaction));

            _timeframes.Add(interval);
            _timeframesById.Add(interval.PersistenceState.Id, interval);
        }

        private void LoadBusinessActionsByAlarmCategory(AlarmCategory alarm)
        {
            // The prepared command is kept across calls and categories. It is rebuilt only when
            // DataHelper.DisposeIfClosed rejects it, and it carries no transaction.
            if (!DataHelper.DisposeIfClosed(_alarmCategoryBusinessActionsCommand))
            {
                _alarmCategoryBusinessActionsCommand = new SqlCommand
                {
                    Connection = Connection,
                    CommandType = CommandType.Text,
                    CommandText = AlarmCategoriesBusinessActionsConfigurationsSqlSelectByAlarmCategory
                };

                _alarmCategoryBusinessActionsCommand.Parameters.Add("@IDAlarmCategory", SqlDbType.Int);
                _alarmCategoryBusinessActionsCommand.Prepare();
            }

            // Only the parameter value changes for each category. The command runs while the
            // category reader in LoadAlarmCategories is still open.
            _alarmCategoryBusinessActionsCommand.Parameters["@IDAlarmCategory"].Value = alarm.PersistenceState.Id;

            using (SqlDataReader reader = _alarmCategoryBusinessActionsCommand.ExecuteReader())
            {
                while (reader.Read())
                {
                    // A link whose action id is not in _businessActionsById is ignored rather than
                    // failing the load. Such an action may have been skipped by Create or removed
                    // from the table.
                    int key = DataHelper.ToInt32(reader["IDBusinessAction"]);
                    if (_businessActionsById.ContainsKey(key))
                    {
                        alarm.Add(_businessActionsById[key]);
                    }
                }
            }
        }

        private void LoadTimeframesByAlarmCategory(AlarmCategory alarm)
        {
            // Mirrors LoadBusinessActionsByAlarmCategory for timeframe links, with its own
            // prepared command kept in _alarmCategoryTimeframesCommand.
            if (!DataHelper.DisposeIfClosed(_alarmCategoryTimeframesCommand))
            {
                _alarmCategoryTimeframesCommand = new SqlCommand
                {
                    Connection = Connection,
                    CommandType = CommandType.Text,
                    CommandText = AlarmCategoriesTimeframesConfigurationsSqlSelectByAlarmCategory
                };

                _alarmCategoryTimeframesCommand.Parameters.Add("@IDAlarmCategory", SqlDbType.Int);
                _alarmCategoryTimeframesCommand.Prepare();
            }

            // Rebinding the id is the only work per category once the command has been prepared.
            _alarmCategoryTimeframesCommand.Parameters["@IDAlarmCategory"].Value = alarm.PersistenceState.Id;

            using (SqlDataReader reader = _alarmCategoryTimeframesCommand.ExecuteReader())
            {
                while (reader.Read())
                {
                    // Ids of skipped Undefined or unknown-type timeframes are absent from the
                    // dictionary, so their links are left out of the category.
                    int key = DataHelper.ToInt32(reader["IDTimeframe"]);
                    if (_timeframesById.ContainsKey(key))
                    {
                        alarm.Add(_timeframesById[key]);
                    }
                }
            }
        }

        #endregion private methods
    }
}
