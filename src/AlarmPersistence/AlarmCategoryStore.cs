/*
 * Loads and saves alarm categories, business actions and timeframes in SQL Server tables, along
 * with the two link tables that tie each category to its actions and timeframes. Loading runs in a
 * fixed order: timeframes, then business actions, then categories. Each category's link rows are
 * resolved by id through the two dictionaries that the earlier loads fill. Saves and deletes run
 * inside a transaction only when GenericSettings.UseTransactions is set, and the action and
 * timeframe saves and deletes also update the in-memory lists and dictionaries. Saving a category
 * rewrites all of its link rows, inserting any new action or timeframe first so that it has an id.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Collections.Generic;
using Ixvoto.Common;
using Ixvoto.BusinessObjects;
using Ixvoto.Compact.Business;
using Ixvoto.Compact.Common;
using Ixvoto.Compact.Persistence;
using Ixvoto.Compact.Persistence.Sql;

namespace AlarmPersistence
{
    /// <summary>
    /// Implements the persistence of the Configuration objects.
    /// </summary>
    internal sealed class AlarmCategoryStore : PersistenceComponent
    {
        //##############################################################################################
        #region Constants

        private const string sql_deleteAlarmCategory =
                @"DELETE [AlarmCategories] 
               WHERE [ID] = @ID";

        /// <summary>
        /// Removes every action link of one category. RemoveId runs it before the links are
        /// inserted again, so the link table ends up matching the category's Actions collection.
        /// </summary>
        private const string sql_deleteAlarmCategoriesBusinessActions =
                @"DELETE FROM [AlarmCategoriesBusinessActions] 
                    WHERE [IDAlarmCategory] = @IDAlarmCategory";

        /// <summary>
        /// Removes every timeframe link of one category. RemoveTimeframes uses it the same way as
        /// the action-link delete above, before inserting the current links.
        /// </summary>
        private const string sql_deleteAlarmCategoriesTimeframes =
                @"DELETE FROM [AlarmCategoriesTimeframes] 
                    WHERE [IDAlarmCategory] = @IDAlarmCategory";

        private const string sql_deleteBusinessAction =
                @"DELETE [BusinessActions]
                 WHERE [ID] = @ID";

        private const string sql_deleteTimeframes =
                @"DELETE [Timeframes]
               WHERE [ID]           = @ID";
        
        /// <summary>
        /// The insert lists no ID column. The new row's persisted state reaches the object later
        /// through PersistenceState.Consolidate.
        /// </summary>
        private const string sql_insertAlarmCategory =
                @"INSERT INTO [AlarmCategories] ([Name], [AppliesToAllDevices], [DeviceFilter], [AppliesToAllAlarms], [AlarmFilter], [Escalate], [IsEnabled])
                                     VALUES (@Name,  @AppliesToAllDevices,  @DeviceFilter,  @AppliesToAllAlarms,  @AlarmFilter,  @Escalate,  @IsEnabled)";

        /// <summary>
        /// Runs once per action in RemoveBusinessActions, reusing one prepared command with new
        /// parameter values each time.
        /// </summary>
        private const string sql_insertAlarmCategoriesBusinessAction =
                @"INSERT INTO [AlarmCategoriesBusinessActions] ([IDAlarmCategory], [IDBusinessAction])
                                                    VALUES (@IDAlarmCategory,  @IDBusinessAction)";

        private const string sql_insertAlarmCategoriesTimeframe =
                @"INSERT INTO [AlarmCategoriesTimeframes] ([IDAlarmCategory], [IDTimeframe])
                                               VALUES (@IDAlarmCategory,  @IDTimeframe)";

        /// <summary>
        /// Shared by the public SaveBusinessAction for new actions and by the private overload that
        /// RemoveBusinessActions calls.
        /// </summary>
        private const string sql_insertBusinessAction =
                @"INSERT INTO [BusinessActions] ([Name], [Description], [Settings], [TypeGuid], [IsEnabled], [IsCondemned])
                                     VALUES (@Name,  @Description,  @Settings,  @TypeGuid,  @IsEnabled,  @IsCondemned)";

        /// <summary>
        /// FromDay, ToDay and IsContinuous receive NULL for timeframe types that are neither
        /// monthly nor weekly.
        /// </summary>
        private const string sql_insertTimeframe =
                @"INSERT INTO [Timeframes] ([Type], [Name], [FromTime], [ToTime], [FromDay], [ToDay], [IsContinuous], [IsEnabled])
                                VALUES (@Type,  @Name,  @FromTime,  @ToTime,  @FromDay,  @ToDay,  @IsContinuous,  @IsEnabled)";

        /// <summary>
        /// Reads every category with no filter. Categories are not cached, so each
        /// LoadAlarmCategories call runs this query again.
        /// </summary>
        private const string sql_selectAlarmCategories =
                @"SELECT [ID],
	                 [Name],
	                 [AppliesToAllDevices],
                     [DeviceFilter],
	                 [AppliesToAllAlarms],
                     [AlarmFilter],
	                 [Escalate],
                     [IsEnabled]
                FROM [AlarmCategories]";

        /// <summary>
        /// Returns only the link rows of one category. RetrieveAlarmCategoriesBusinessActions maps
        /// the action ids through _businessActionsCache.
        /// </summary>
        private const string sql_selectAlarmCategoriesBusinessAction =
                @"SELECT [IDAlarmCategory],
	                 [IDBusinessAction]
                FROM [AlarmCategoriesBusinessActions] 
               WHERE [IDAlarmCategory] = @IDAlarmCategory";

        /// <summary>
        /// Returns only the timeframe link rows of one category. The ids are resolved through
        /// _timeframesCache.
        /// </summary>
        private const string sql_selectAlarmCategoriesTimeframe =
                @"SELECT [IDAlarmCategory],
	                 [IDTimeframe]
                FROM [AlarmCategoriesTimeframes] 
               WHERE [IDAlarmCategory] = @IDAlarmCategory";

        /// <summary>
        /// Reads every business action. LoadBusinessActions keeps the rows that
        /// AbstractBusinessAction.Create can turn into objects.
        /// </summary>
        private const string sql_selectBusinessAction =
                @"SELECT [ID], [Name], [Description], [Settings], [TypeGuid], [IsEnabled], [IsCondemned]
                  FROM [BusinessActions]";

        /// <summary>
        /// Reads every timeframe row. LoadTimeframes drops Custom rows and unknown types while
        /// building objects.
        /// </summary>
        private const string sql_selectTimeframe =
                @"SELECT [ID], [Type], [Name], [FromTime], [ToTime], [FromDay], [ToDay], [IsContinuous], [IsEnabled]
                FROM [Timeframes]";

        private const string sql_updateAlarmCategory =
                @"UPDATE [AlarmCategories] 
                 SET [Name]                = @Name,
	                 [AppliesToAllDevices] = @AppliesToAllDevices,
	                 [DeviceFilter]        = @DeviceFilter,
	                 [AppliesToAllAlarms]  = @AppliesToAllAlarms,
	                 [AlarmFilter]         = @AlarmFilter,
	                 [Escalate]            = @Escalate,
                     [IsEnabled]           = @IsEnabled
               WHERE [ID]                  = @ID";

        /// <summary>
        /// The update path of the public SaveBusinessAction. The private overload never updates; it
        /// only inserts.
        /// </summary>
        private const string sql_updateBusinessAction =
                @"UPDATE [BusinessActions] 
                 SET [Name]         = @Name,
	                 [Description]  = @Description,
	                 [Settings]     = @Settings,
	                 [TypeGuid]     = @TypeGuid,
                     [IsEnabled]    = @IsEnabled,
                     [IsCondemned]  = @IsCondemned
               WHERE [ID]           = @ID";

        /// <summary>
        /// The update path of the public SaveTimeframe. It writes the same nine columns as the
        /// insert, plus the match on ID.
        /// </summary>
        private const string sql_updateTimeframe =
                @"UPDATE [Timeframes]
	             SET [Type]         = @Type,
	                 [Name]         = @Name,
	                 [FromTime]     = @FromTime,
	                 [ToTime]       = @ToTime,
	                 [FromDay]      = @FromDay,
	                 [ToDay]        = @ToDay,
                     [IsContinuous] = @IsContinuous,
                     [IsEnabled]    = @IsEnabled
               WHERE [ID]           = @ID";

        #endregion // Constants


        //##############################################################################################
        #region Fields

        private SqlCommand _selectAlarmCategories = null;
        /// <summary>
        /// Holds the prepared query for one category's timeframe links. It is built in
        /// RetrieveAlarmCategoriesTimeframes and reused across categories. The action-link query is
        /// held in _selectAlarmCategories.
        /// </summary>
        private SqlCommand _selectAlarmCategoriesTimeframes = null;
        /// <summary>
        /// Every loaded business action. It stays null until LoadBusinessActions reads the table,
        /// and LoadBusinessActions returns it directly once it holds at least one item.
        /// </summary>
        private List<AbstractBusinessAction> _businessActions = null;
        /// <summary>
        /// The same actions keyed by PersistenceState.Id, used to resolve link rows. Saves and
        /// deletes keep it in step with _businessActions.
        /// </summary>
        private Dictionary<int, AbstractBusinessAction> _businessActionsCache = null;
        /// <summary>
        /// Every loaded timeframe except skipped Custom and unknown rows. It stays null until
        /// LoadTimeframes reads the table.
        /// </summary>
        private List<AbstractTimeframe> _timeframes = null;
        /// <summary>
        /// Timeframes keyed by PersistenceState.Id, used by RetrieveAlarmCategoriesTimeframes.
        /// Dictionary.Add throws if an id appears twice.
        /// </summary>
        private Dictionary<int, AbstractTimeframe> _timeframesCache = null;

        #endregion // Fields


        //##############################################################################################
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AlarmCategoryStore"/> class.
        /// </summary>
        internal AlarmCategoryStore(PersistenceContext context)
            : base(context)
        { 
        }

        #endregion // Constructors


        //##############################################################################################
        #region Methods

        /// <summary>
        /// Deletes the alarm category.
        /// </summary>
        /// <param name="alarmCategory">The alarm category.</param>
        public void DeleteAlarmCategory(AlarmCategory alarmCategory)
        {
            // trans stays null when transactions are off. Every later Commit, Rollback and Dispose
            // checks for null, so one code path serves both modes.
            SqlTransaction trans = null;

            try
            {
                // ReportWarning here and ReportValue in the finally block bracket the operation
                // with the same status value. ReportValue runs whether the delete succeeds or
                // throws.
                this.ReportWarning(ConfigurationActivityStatus.DeleteAlarmCategory);

                // When GenericSettings.UseTransactions is false, the command gets a null
                // Transaction and SQL Server applies the statement on its own.
                trans = GenericSettings.UseTransactions
                            ? this.Connection.BeginTransaction()
                            : null;

                SqlCommand cmd = new SqlCommand()
                {
                    Connection = this.Connection,
                    Transaction = trans,
                    CommandType = CommandType.Text,
                    CommandText = sql_deleteAlarmCategory,
                };

                // The row is matched only by PersistenceState.Id. Categories have no in-memory
                // cache here, so nothing else is updated.
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = alarmCategory.PersistenceState.Id;

                // An id that matches no row deletes nothing and raises no error.
                int rowAffected = cmd.ExecuteNonQuery();

                cmd.Dispose();

                // Commit comes after the command has run and been disposed, so a failing delete
                // reaches the catch with the transaction still open for rollback.
                if (trans != null)
                    trans.Commit();
            }
            catch (Exception ex)
            {
                // After the rollback and DebugHelper.Break the exception is rethrown, so the
                // caller sees that the delete failed.
                if (trans != null)
                    trans.Rollback();

                DebugHelper.Break(ex);
                throw;
            }
            finally
            {
                // Disposing in finally releases the transaction on both the commit and the
                // rollback path.
                if (trans != null)
                    trans.Dispose();

                this.ReportValue(ConfigurationActivityStatus.DeleteAlarmCategory);
            }
        }

        /// <summary>
        /// Deletes the business action.
        /// </summary>
        /// <param name="businessAction">The business action.</param>
        public void DeleteBusinessAction(AbstractBusinessAction businessAction)
        {
            // Uses the same optional-transaction pattern as DeleteAlarmCategory.
            SqlTransaction trans = null;

            try
            {
                this.ReportWarning(ConfigurationActivityStatus.DeleteBusinessAction);

                trans = GenericSettings.UseTransactions
                            ? this.Connection.BeginTransaction()
                            : null;

                SqlCommand cmd = new SqlCommand()
                {
                    Connection = this.Connection,
                    Transaction = trans,
                    CommandType = CommandType.Text,
                    CommandText = sql_deleteBusinessAction,
                };

                // The row is identified by PersistenceState.Id, which is also the key removed from
                // _businessActionsCache below.
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = businessAction.PersistenceState.Id;

                int rowAffected = cmd.ExecuteNonQuery();

                cmd.Dispose();

                // Both the list and the dictionary are trimmed, so LoadBusinessActions, which
                // returns the cached list while it is non-empty, no longer hands out the deleted
                // action. List.Remove returns false for an item that isn't there rather than
                // throwing.
                this._businessActions.Remove(businessAction);

                // The key is checked first, so an action that was never cached is passed over.
                if (this._businessActionsCache.ContainsKey(businessAction.PersistenceState.Id))
                    this._businessActionsCache.Remove(businessAction.PersistenceState.Id);

                // The cache is already trimmed when the commit runs.
                if (trans != null)
                    trans.Commit();
            }
            catch (Exception ex)
            {
                // After the rollback the exception is rethrown, so callers see the failed delete.
                if (trans != null)
                    trans.Rollback();

                DebugHelper.Break(ex);
                throw;
            }
            finally
            {
                if (trans != null)
                    trans.Dispose();

                this.ReportValue(ConfigurationActivityStatus.DeleteBusinessAction);
            }
        }

        /// <summary>
        /// Deletes the timeframe.
        /// </summary>
        /// <param name="timeframe">The timeframe.</param>
        public void DeleteTimeframe(AbstractTimeframe timeframe)
        {
            // Uses the same optional-transaction pattern as the other deletes.
            SqlTransaction trans = null;

            try
            {
                this.ReportWarning(ConfigurationActivityStatus.DeleteTimeframe);

                trans = GenericSettings.UseTransactions
                            ? this.Connection.BeginTransaction()
                            : null;

                SqlCommand cmd = new SqlCommand()
                {
                    Connection = this.Connection,
                    Transaction = trans,
                    CommandType = System.Data.CommandType.Text,
                    CommandText = sql_deleteTimeframes,
                };

                // The row is matched only by PersistenceState.Id.
                cmd.Parameters.Add("@ID", SqlDbType.Int).Value = timeframe.PersistenceState.Id;

                int rowAffected = cmd.ExecuteNonQuery();

                cmd.Dispose();

                // _timeframes and _timeframesCache are both trimmed, so the deleted timeframe
                // disappears from LoadTimeframes results and from link resolution.
                this._timeframes.Remove(timeframe);

                // Only a cached id is removed.
                if (this._timeframesCache.ContainsKey(timeframe.PersistenceState.Id))
                    this._timeframesCache.Remove(timeframe.PersistenceState.Id);

                if (trans != null)
                    trans.Commit();
            }
            catch (Exception ex)
            {
                // The rollback runs only when a transaction was opened. DebugHelper.Break then
                // runs and the exception is rethrown to the caller.
                if (trans != null)
                    trans.Rollback();

                DebugHelper.Break(ex);
                throw;
            }
            finally
            {
                if (trans != null)
                    trans.Dispose();

                this.ReportValue(ConfigurationActivityStatus.DeleteTimeframe);
            }
        }

        /// <summary>
        /// Persists the alarm category.
        /// </summary>
        /// <param name="alarmCategory">The alarm category.</param>
        public void SaveAlarmCategory(AlarmCategory alarmCategory)
        {
            // Holds the transaction shared by the category row and both link rewrites, so all
            // three commit or roll back together when transactions are on.
            SqlTransaction trans = null;

            try
            {
                this.ReportWarning(ConfigurationActivityStatus.SaveAlarmCategory);

                // The transaction is opened before the dirty check because the link rows below are
                // rewritten on every call.
                trans = GenericSettings.UseTransactions
                            ? this.Connection.BeginTransaction()
                            : null;

                // Only a dirty category writes its own row. A clean one skips straight to the link
                // rewrite.
                if (alarmCategory.PersistenceState.IsDirty)
                {
                    // IsNew picks insert or update. Both statements use the same seven value
                    // parameters.
                    SqlCommand cmd = new SqlCommand()
                    {
                        Connection = this.Connection,
                        Transaction = trans,
                        CommandType = CommandType.Text,
                        CommandText = alarmCategory.PersistenceState.IsNew ? sql_insertAlarmCategory : sql_updateAlarmCategory,
                    };

                    // Name and the two filters are sent as NText. The four flags go as Bit values.
                    cmd.Parameters.Add("@Name", SqlDbType.NText).Value = alarmCategory.Name;
                    cmd.Parameters.Add("@AppliesToAllDevices", SqlDbType.Bit).Value = alarmCategory.AppliesToAllDevices;
                    cmd.Parameters.Add("@DeviceFilter", SqlDbType.NText).Value = alarmCategory.DeviceFilter;
                    cmd.Parameters.Add("@AppliesToAllAlarms", SqlDbType.Bit).Value = alarmCategory.AppliesToAllAlarms;
                    cmd.Parameters.Add("@AlarmFilter", SqlDbType.NText).Value = alarmCategory.AlarmFilter;
                    cmd.Parameters.Add("@Escalate", SqlDbType.Bit).Value = alarmCategory.Escalate;
                    cmd.Parameters.Add("@IsEnabled", SqlDbType.Bit).Value = alarmCategory.IsEnabled;

                    // @ID is needed only by the update statement.
                    if (!alarmCategory.PersistenceState.IsNew)
                    {
                        cmd.Parameters.Add("@ID", SqlDbType.Int).Value = alarmCategory.PersistenceState.Id;
                    }

                    int rowAffected = cmd.ExecuteNonQuery();

                    // For a new category, Consolidate receives the result of ExecuteCommand(cmd),
                    // so the category has its persisted state before the link rows below read
                    // PersistenceState.Id.
                    if (alarmCategory.PersistenceState.IsNew)
                    {
                        alarmCategory.PersistenceState.Consolidate(this.ExecuteCommand(cmd));
                    }

                    cmd.Dispose();
                }

                // The order matters: the category row is written first so that its id exists for
                // the link inserts. Both calls receive trans, so their new actions and timeframes
                // are written in the same transaction.
                this.RemoveBusinessActions(alarmCategory, trans);
                this.RemoveTimeframes(alarmCategory, trans);

                if (trans != null)
                    trans.Commit();
            }
            catch (Exception ex)
            {
                // After the rollback the exception is rethrown, so callers see the failed save.
                if (trans != null)
                    trans.Rollback();

                DebugHelper.Break(ex);
                throw;
            }
            finally
            {
                if (trans != null)
                    trans.Dispose();

                this.ReportValue(ConfigurationActivityStatus.SaveAlarmCategory);
            }
        }

        /// <summary>
        /// Persists the business action.
        /// </summary>
        /// <param name="businessAction">The business action.</param>
        public void SaveBusinessAction(AbstractBusinessAction businessAction)
        {
            // Uses the same optional-transaction pattern as the deletes.
            SqlTransaction trans = null;

            try
            {
                this.ReportWarning(ConfigurationActivityStatus.SaveBusinessAction);

                trans = GenericSettings.UseTransactions
                            ? this.Connection.BeginTransaction()
                            : null;

                // No dirty check is made here, so every call writes the row: an insert when IsNew
                // is set, an update otherwise.
                SqlCommand cmd = new SqlCommand()
                {
                    Connection = this.Connection,
                    Transaction = trans,
                    CommandType = CommandType.Text,
                    CommandText = businessAction.PersistenceState.IsNew ? sql_insertBusinessAction : sql_updateBusinessAction,
                };

                cmd.Parameters.Add("@Name", SqlDbType.NText).Value = businessAction.Name;
                // A null Description is stored as an empty string. Name is passed as it is.
                cmd.Parameters.Add("@Description", SqlDbType.NText).Value = businessAction.Description ?? string.Empty;
                // Settings are stored as the string from SerializeSettings. LoadBusinessActions
                // passes that string back to AbstractBusinessAction.Create.
                cmd.Parameters.Add("@Settings", SqlDbType.NText).Value = businessAction.SerializeSettings();
                // The type's Guid is stored. On load it becomes the first argument to
                // AbstractBusinessAction.Create.
                cmd.Parameters.Add("@TypeGuid", SqlDbType.UniqueIdentifier).Value = businessAction.Type.Id;
                cmd.Parameters.Add("@IsEnabled", SqlDbType.Bit).Value = businessAction.IsEnabled;
                cmd.Parameters.Add("@IsCondemned", SqlDbType.Bit).Value = businessAction.IsCondemned;

                // @ID is added only on the update path, since the insert has no @ID placeholder.
                if (!businessAction.PersistenceState.IsNew)
                {
                    cmd.Parameters.Add("@ID", SqlDbType.Int).Value = businessAction.PersistenceState.Id;
                }

                int rowAffected = cmd.ExecuteNonQuery();

                // A newly inserted action joins the list and the dictionary under the id it
                // receives from Consolidate. An update leaves both alone, because the object is
                // already there.
                if (businessAction.PersistenceState.IsNew)
                {
                    businessAction.PersistenceState.Consolidate(this.ExecuteCommand(cmd));

                    this._businessActions.Add(businessAction);
                    // Dictionary.Add throws if this id is already a key. The catch then rolls back
                    // the insert.
                    this._businessActionsCache.Add(businessAction.PersistenceState.Id, businessAction);
                }

                cmd.Dispose();

                if (trans != null)
                    trans.Commit();
            }
            catch (Exception ex)
            {
                if (trans != null)
                    trans.Rollback();

                DebugHelper.Break(ex);
                throw;
            }
            finally
            {
                if (trans != null)
                    trans.Dispose();

                this.ReportValue(ConfigurationActivityStatus.SaveBusinessAction);
            }
        }

        /// <summary>
        /// Persists the timeframe.
        /// </summary>
        /// <param name="timeframe">The timeframe.</param>
        public void SaveTimeframe(AbstractTimeframe timeframe)
        {
            // A clean timeframe returns before any reporting or transaction, so no
            // ReportWarning/ReportValue pair is emitted for it.
            if (!timeframe.PersistenceState.IsDirty)
                return;

            SqlTransaction trans = null;

            try
            {
                // ReportValue in finally always closes this report, including on failure.
                this.ReportWarning(ConfigurationActivityStatus.SaveTimeframe);

                // The optional transaction covers only this single insert or update.
                trans = GenericSettings.UseTransactions
                            ? this.Connection.BeginTransaction()
                            : null;

                // IsNew selects insert or update. @ID is added further down only for the update.
                SqlCommand cmd = new SqlCommand()
                {
                    Connection = this.Connection,
                    Transaction = trans,
                    CommandType = CommandType.Text,
                    CommandText = timeframe.PersistenceState.IsNew ? sql_insertTimeframe : sql_updateTimeframe,
                };

                // The type is stored as a short. LoadTimeframes reads it back with GetInt16 and
                // casts it to TimeframeType to choose the constructor.
                cmd.Parameters.Add("@Type", SqlDbType.SmallInt).Value = (short)timeframe.Type;
                cmd.Parameters.Add("@Name", SqlDbType.NText).Value = timeframe.Name;
                // Times go through ConvertFromTime, which pins them to a fixed date because the
                // column is a SQL datetime.
                cmd.Parameters.Add("@FromTime", SqlDbType.DateTime).Value = this.ConvertFromTime(timeframe.FromTime);
                cmd.Parameters.Add("@ToTime", SqlDbType.DateTime).Value = this.ConvertFromTime(timeframe.ToTime);
                cmd.Parameters.Add("@IsEnabled", SqlDbType.Bit).Value = timeframe.IsEnabled;

                // The day and continuity columns depend on the concrete type. A monthly timeframe
                // stores its day numbers as given. A weekly one stores DayOfWeek as a number, so
                // Wednesday becomes 3. Any other type stores NULL in all three columns.
                if (timeframe as MonthlyTimeframe != null)
                {
                    cmd.Parameters.Add("@FromDay", SqlDbType.SmallInt).Value = ((MonthlyTimeframe)timeframe).FromDay;
                    cmd.Parameters.Add("@ToDay", SqlDbType.SmallInt).Value = ((MonthlyTimeframe)timeframe).ToDay;
                    cmd.Parameters.Add("@IsContinuous", SqlDbType.Bit).Value = ((MonthlyTimeframe)timeframe).IsContinuous;
                }
                else if (timeframe as WeeklyTimeframe != null)
                {
                    // The short cast turns the DayOfWeek enum into its numeric value for the
                    // SmallInt column.
                    cmd.Parameters.Add("@FromDay", SqlDbType.SmallInt).Value = (short)((WeeklyTimeframe)timeframe).FromDay;
                    cmd.Parameters.Add("@ToDay", SqlDbType.SmallInt).Value = (short)((WeeklyTimeframe)timeframe).ToDay;
                    cmd.Parameters.Add("@IsContinuous", SqlDbType.Bit).Value = ((WeeklyTimeframe)timeframe).IsContinuous;
                }
                else
                {
                    // Daily and other types have no day range, so all three columns get
                    // DBNull.Value. LoadTimeframes doesn't read these columns for them.
                    cmd.Parameters.Add("@FromDay", SqlDbType.SmallInt).Value = DBNull.Value;
                    cmd.Parameters.Add("@ToDay", SqlDbType.SmallInt).Value = DBNull.Value;
                    cmd.Parameters.Add("@IsContinuous", SqlDbType.Bit).Value = DBNull.Value;
                }

                // Only the update statement uses @ID.
                if (!timeframe.PersistenceState.IsNew)
                {
                    cmd.Parameters.Add("@ID", SqlDbType.Int).Value = timeframe.PersistenceState.Id;
                }

                int rowAffected = cmd.ExecuteNonQuery();

                if (timeframe.PersistenceState.IsNew)
                {
                    // Consolidate receives the result of ExecuteCommand(cmd) before the id is used
                    // as a dictionary key.
                    timeframe.PersistenceState.Consolidate(this.ExecuteCommand(cmd));

                    // The list and dictionary are updated only if LoadTimeframes has already
                    // created them. A save made before any load leaves both null.
                    if (_timeframes != null)
                        this._timeframes.Add(timeframe);

                    // Dictionary.Add throws on an id that is already present, and the catch then
                    // rolls the insert back.
                    if (_timeframesCache != null)
                        this._timeframesCache.Add(timeframe.PersistenceState.Id, timeframe);
                }

                cmd.Dispose();

                if (trans != null)
                    trans.Commit();
            }
            catch (Exception ex)
            {
                // The rollback runs only when a transaction exists. The break and the rethrow then
                // let the caller see the failure.
                if (trans != null)
                    trans.Rollback();

                DebugHelper.Break(ex);
                throw;
            }
            finally
            {
                if (trans != null)
                    trans.Dispose();

                this.ReportValue(ConfigurationActivityStatus.SaveTimeframe);
            }
        }

        /// <summary>
        /// Retrieves the alarm categories.
        /// </summary>
        public List<AlarmCategory> LoadAlarmCategories()
        {
            try
            {
                // Timeframes and actions must be cached before categories are read, because the
                // Retrieve methods resolve link ids only through _timeframesCache and
                // _businessActionsCache. The check is for null only, so a non-null empty list
                // skips the load here.
                if (this._timeframes == null)
                    this.LoadTimeframes();

                if (this._businessActions == null)
                    this.LoadBusinessActions();

                // Reporting starts after the two prerequisite loads, which emit their own
                // ReportWarning/ReportValue pairs.
                this.ReportWarning(ConfigurationActivityStatus.LoadAlarmCategories);

                // A new command is built on every call, since categories are not cached in a
                // field.
                SqlCommand selectAlarmCategories = new SqlCommand()
                {
                    Connection = this.Connection,
                    CommandType = CommandType.Text,
                    CommandText = sql_selectAlarmCategories,
                };

                // The result is a fresh list each call. The caller owns it.
                List<AlarmCategory> alarmCategories = new List<AlarmCategory>();

                using (SqlDataReader reader = selectAlarmCategories.ExecuteReader())
                {
                    if (reader != null)
                    {
                        while (reader.Read())
                        {
                            AlarmCategory alarmCategory = new AlarmCategory();

                            // The id is set through SetId before the fields are filled, so the
                            // link queries below can use it.
                            alarmCategory.PersistenceState.SetId(SqlHelper.GetInt32(reader["ID"]));
                            alarmCategory.Name = SqlHelper.GetString(reader["Name"]);
                            alarmCategory.AppliesToAllDevices = SqlHelper.GetBoolean(reader["AppliesToAllDevices"]);
                            alarmCategory.DeviceFilter = SqlHelper.GetString(reader["DeviceFilter"]);
                            alarmCategory.AppliesToAllAlarms = SqlHelper.GetBoolean(reader["AppliesToAllAlarms"]);
                            alarmCategory.AlarmFilter = SqlHelper.GetString(reader["AlarmFilter"]);
                            alarmCategory.Escalate = SqlHelper.GetBoolean(reader["Escalate"]);
                            alarmCategory.IsEnabled = SqlHelper.GetBoolean(reader["IsEnabled"]);

                            // Two link queries run for each category while this reader is still
                            // open. With SqlClient, that requires a connection that allows
                            // multiple active result sets. N categories cost 1 + 2N queries; for
                            // example, 5 categories cost 11.
                            this.RetrieveAlarmCategoriesBusinessActions(alarmCategory);
                            this.RetrieveAlarmCategoriesTimeframes(alarmCategory);

                            alarmCategories.Add(alarmCategory);
                        }
                    }
                }

                return alarmCategories;
            }
            catch (Exception ex)
            {
                // Any failure is swallowed after DebugHelper.Break, and an empty list is returned,
                // the same result as a table with no rows. ReportValue still runs in finally.
                DebugHelper.Break(ex);
                return new List<AlarmCategory>();
            }
            finally
            {
                this.ReportValue(ConfigurationActivityStatus.LoadAlarmCategories);
            }
        }

        /// <summary>
        /// Retrieves the business actions.
        /// </summary>
        public List<AbstractBusinessAction> LoadBusinessActions()
        {
            try
            {
                // The cached list is returned only when it is non-empty. An empty or null list
                // triggers a fresh query on each call.
                if (this._businessActions != null && this._businessActions.Count > 0)
                    return this._businessActions;

                // The report pair opens only when the database is actually queried. An early
                // return from the cache still runs the ReportValue in finally.
                this.ReportWarning(ConfigurationActivityStatus.LoadBusinessActions);

                SqlCommand selectBusinessActions = new SqlCommand()
                {
                    Connection = this.Connection,
                    CommandType = CommandType.Text,
                    CommandText = sql_selectBusinessAction,
                };

                using (SqlDataReader reader = selectBusinessActions.ExecuteReader())
                {
                    if (reader != null)
                    {
                        // The list and dictionary are replaced rather than appended to, so a
                        // reload discards whatever they held before.
                        this._businessActions = new List<AbstractBusinessAction>();
                        this._businessActionsCache = new Dictionary<int, AbstractBusinessAction>();

                        while (reader.Read())
                        {
                            // Create builds the action from the stored type Guid and fields. A
                            // null result skips the row, so the action appears in neither the list
                            // nor the dictionary.
                            AbstractBusinessAction businessAction = AbstractBusinessAction.Create(
                                SqlHelper.GetGuid(reader["TypeGuid"]),
                                SqlHelper.GetString(reader["Name"]),
                                SqlHelper.GetString(reader["Description"]),
                                SqlHelper.GetString(reader["Settings"]),
                                SqlHelper.GetBoolean(reader["IsEnabled"]),
                                SqlHelper.GetBoolean(reader["IsCondemned"]));

                            // An action skipped here can never be resolved from a link row, so
                            // RetrieveAlarmCategoriesBusinessActions leaves it off every category.
                            if (businessAction != null)
                            {
                                businessAction.PersistenceState.SetId(SqlHelper.GetInt32(reader["ID"]));

                                this._businessActions.Add(businessAction);
                                // Dictionary.Add throws on a duplicate id. The catch then returns
                                // an empty list, while the fields keep the rows read before it.
                                this._businessActionsCache.Add(businessAction.PersistenceState.Id, businessAction);
                            }
                        }
                    }
                }

                return this._businessActions;
            }
            catch (Exception ex)
            {
                // As in LoadAlarmCategories, errors yield an empty list instead of an exception.
                DebugHelper.Break(ex);
                return new List<AbstractBusinessAction>();
            }
            finally
            {
                this.ReportValue(ConfigurationActivityStatus.LoadBusinessActions);
            }
        }

        /// <summary>
        /// Only the time of day matters, so it is pinned to 2000-01-01 to fit a SQL datetime value.
        /// For example, 08:30:15.500 becomes 2000-01-01 08:30:15.500. LoadTimeframes passes the
        /// stored value to new Time.
        /// </summary>
        private DateTime ConvertFromTime(Time time)
        {
            return new DateTime(2000, 1, 1, time.Hour, time.Minute, time.Second, time.Millisecond);
        }

        /// <summary>
        /// Retrieves the timeframes.
        /// </summary>
        internal List<AbstractTimeframe> LoadTimeframes()
        {
            try
            {
                // This is the same caching rule as LoadBusinessActions: a non-empty list is
                // returned as it is, and a null or empty one causes a query.
                if (this._timeframes != null && this._timeframes.Count > 0)
                    return this._timeframes;

                this.ReportWarning(ConfigurationActivityStatus.LoadTimeframes);

                SqlCommand selectTimeframes = new SqlCommand()
                {
                    Connection = this.Connection,
                    CommandType = CommandType.Text,
                    CommandText = sql_selectTimeframe,
                };

                using (SqlDataReader reader = selectTimeframes.ExecuteReader())
                {
                    if (reader != null)
                    {
                        // The fields are replaced with new collections, so a reload starts from
                        // empty.
                        this._timeframes = new List<AbstractTimeframe>();
                        this._timeframesCache = new Dictionary<int, AbstractTimeframe>();

                        while (reader.Read())
                        {
                            AbstractTimeframe timeframe;

                            // The stored short is cast to TimeframeType to pick the concrete class
                            // built below.
                            switch ((TimeframeType)SqlHelper.GetInt16(reader["Type"]))
                            {
                                // Custom rows are skipped with continue, so they never reach the
                                // list or the dictionary, and category links to them are left out.
                                case TimeframeType.Custom:
                                    continue;

                                case TimeframeType.Daily:
                                    // A daily timeframe reads only its name, times and enabled
                                    // flag. The day columns, stored as NULL for this type, are not
                                    // read.
                                    timeframe = new DailyTimeframe(SqlHelper.GetString(reader["Name"]),
                                        new Time(SqlHelper.ToDateTime(reader["FromTime"])),
                                        new Time(SqlHelper.ToDateTime(reader["ToTime"])),
                                        SqlHelper.GetBoolean(reader["IsEnabled"]));
                                    break;

                                case TimeframeType.Weekly:
                                    // Day numbers are cast back through int to DayOfWeek, so a
                                    // stored 3 becomes Wednesday, mirroring the short cast in
                                    // SaveTimeframe.
                                    timeframe = new WeeklyTimeframe(SqlHelper.GetString(reader["Name"]),
                                        (DayOfWeek)(int)SqlHelper.GetInt16(reader["FromDay"]),
                                        (DayOfWeek)(int)SqlHelper.GetInt16(reader["ToDay"]),
                                        new Time(SqlHelper.ToDateTime(reader["FromTime"])),
                                        new Time(SqlHelper.ToDateTime(reader["ToTime"])),
                                        SqlHelper.GetBoolean(reader["IsContinuous"]),
                                        SqlHelper.GetBoolean(reader["IsEnabled"]));
                                    break;

                                case TimeframeType.Monthly:
                                    // A monthly timeframe takes its day numbers as plain ints from
                                    // the SmallInt columns.
                                    timeframe = new MonthlyTimeframe(SqlHelper.GetString(reader["Name"]),
                                        (int)SqlHelper.GetInt16(reader["FromDay"]),
                                        (int)SqlHelper.GetInt16(reader["ToDay"]),
                                        new Time(SqlHelper.ToDateTime(reader["FromTime"])),
                                        new Time(SqlHelper.ToDateTime(reader["ToTime"])),
                                        SqlHelper.GetBoolean(reader["IsContinuous"]),
                                        SqlHelper.GetBoolean(reader["IsEnabled"]));
                                    break;

                                case TimeframeType.Always:
                                    // The Always case uses AbstractTimeframe.Always rather than
                                    // constructing a timeframe from the row's columns.
                                    // Consolidate() is called on it with no argument, and its id
                                    // is then set below like every other row.
                                    timeframe = AbstractTimeframe.Always;
                                    timeframe.PersistenceState.Consolidate();
                                    break;
                                default:
                                    // Unknown type values are skipped the same way as Custom.
                                    continue;
                            }

                            // Every timeframe built in the switch gets the row id here, and that
                            // id becomes its dictionary key.
                            timeframe.PersistenceState.SetId(SqlHelper.GetInt32(reader["ID"]));

                            this._timeframes.Add(timeframe);
                            this._timeframesCache.Add(timeframe.PersistenceState.Id, timeframe);
                        }
                    }
                }

                return this._timeframes;
            }
            catch (Exception ex)
            {
                DebugHelper.Break(ex);
                return new List<AbstractTimeframe>();
            }
            finally
            {
                this.ReportValue(ConfigurationActivityStatus.LoadTimeframes);
            }
        }

        private void RemoveId(string sqlCommand, SqlTransaction trans, int idOfAlarmCategory)
        {
            SqlCommand cmd = new SqlCommand()
            {
                Connection = this.Connection,
                CommandType = CommandType.Text,
                Transaction = trans,
                CommandText = sqlCommand,
            };

            // The parameter is added, then its value is set through the indexer. Both refer to the
            // same parameter.
            SqlParameter paraDeviceId = cmd.Parameters.Add("@IDAlarmCategory", SqlDbType.Int);
            cmd.Parameters["@IDAlarmCategory"].Value = idOfAlarmCategory;

            cmd.ExecuteNonQuery();

            cmd.Dispose();
        }

        /// <summary>
        /// Persists the alarm category Business Actions.
        /// </summary>
        /// <param name="alarmCategory">The alarm category.</param>
        /// <param name="trans">The trans.</param>
        private void RemoveBusinessActions(AlarmCategory alarmCategory, SqlTransaction trans)
        {
            // The existing link rows are always deleted first, even when Actions is now empty, so
            // emptying the collection clears every link. For example, 3 stored links and 2 current
            // actions give 3 rows deleted and 2 inserted.
            this.RemoveId(sql_deleteAlarmCategoriesBusinessActions, trans, alarmCategory.PersistenceState.Id);

            if (alarmCategory.Actions.Count == 0) return;

            SqlCommand cmd = new SqlCommand()
            {
                Connection = this.Connection,
                Transaction = trans,
                CommandType = CommandType.Text,
                CommandText = sql_insertAlarmCategoriesBusinessAction,
            };

            // One command is prepared once and reused for every action, with only the parameter
            // values changing.
            SqlParameter paraDeviceId = cmd.Parameters.Add("@IDAlarmCategory", SqlDbType.Int);
            SqlParameter paraAlarmId = cmd.Parameters.Add("@IDBusinessAction", SqlDbType.Int);
            cmd.Prepare();

            foreach (AbstractBusinessAction businessAction in alarmCategory.Actions)
            {
                // A new action is inserted first, through the private overload and in the same
                // transaction, so it has an id for the link row.
                if (businessAction.PersistenceState.IsNew)
                {
                    this.SaveBusinessAction(businessAction, trans);
                }

                cmd.Parameters["@IDAlarmCategory"].Value = alarmCategory.PersistenceState.Id;
                // The action's id is read after any insert above, so a newly saved action links by
                // its new id.
                cmd.Parameters["@IDBusinessAction"].Value = businessAction.PersistenceState.Id;

                int rowAffected = cmd.ExecuteNonQuery();
            }

            cmd.Dispose();
        }

        /// <summary>
        /// Persists the alarm category timeframes.
        /// </summary>
        /// <param name="alarmCategory">The alarm category.</param>
        /// <param name="trans">The trans.</param>
        private void RemoveTimeframes(AlarmCategory alarmCategory, SqlTransaction trans)
        {
            // This follows the same delete-then-insert rule as RemoveBusinessActions, applied to
            // the timeframe link table.
            this.RemoveId(sql_deleteAlarmCategoriesTimeframes, trans, alarmCategory.PersistenceState.Id);

            if (alarmCategory.Timeframes.Count == 0) return;

            SqlCommand cmd = new SqlCommand()
            {
                Connection = this.Connection,
                Transaction = trans,
                CommandType = CommandType.Text,
                CommandText = sql_insertAlarmCategoriesTimeframe,
            };

            // The two Int parameters are declared before Prepare, and their values are set on each
            // iteration.
            SqlParameter paraDeviceId = cmd.Parameters.Add("@IDAlarmCategory", SqlDbType.Int);
            SqlParameter paraAlarmId = cmd.Parameters.Add("@IDTimeframe", SqlDbType.Int);
            cmd.Prepare();

            foreach (AbstractTimeframe timeframe in alarmCategory.Timeframes)
            {
                // A new timeframe is inserted through the private overload inside the category's
                // transaction, so it has an id before its link row is written. Timeframes that
                // already exist are linked as they are, without being saved.
                if (timeframe.PersistenceState.IsNew)
                {
                    this.SaveTimeframe(timeframe, trans);
                }

                cmd.Parameters["@IDAlarmCategory"].Value = alarmCategory.PersistenceState.Id;
                // The timeframe id is read after any insert, so a new timeframe is linked under
                // its new id.
                cmd.Parameters["@IDTimeframe"].Value = timeframe.PersistenceState.Id;

                int rowAffected = cmd.ExecuteNonQuery();
            }

            cmd.Dispose();
        }

        /// <summary>
        /// Always inserts; there is no update path. RemoveBusinessActions calls it only for new
        /// actions. It does no reporting, opens no transaction of its own and catches nothing, so a
        /// failure rolls back the whole category save in SaveAlarmCategory.
        /// </summary>
        private void SaveBusinessAction(AbstractBusinessAction businessAction, SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand()
            {
                Connection = this.Connection,
                Transaction = trans,
                CommandType = CommandType.Text,
                CommandText = sql_insertBusinessAction
            };

            cmd.Parameters.Add("@Name", SqlDbType.NText).Value = businessAction.Name;
            // The same column mapping as the public overload: a null Description becomes an empty
            // string.
            cmd.Parameters.Add("@Description", SqlDbType.NText).Value = businessAction.Description ?? string.Empty;
            cmd.Parameters.Add("@Settings", SqlDbType.NText).Value = businessAction.SerializeSettings();
            cmd.Parameters.Add("@TypeGuid", SqlDbType.UniqueIdentifier).Value = businessAction.Type.Id;
            cmd.Parameters.Add("@IsEnabled", SqlDbType.Bit).Value = businessAction.IsEnabled;
            cmd.Parameters.Add("@IsCondemned", SqlDbType.Bit).Value = businessAction.IsCondemned;

            int rowAffected = cmd.ExecuteNonQuery();

            cmd.Dispose();

            // Consolidate receives the result of ExecuteCommand(trans). The id it leaves is then
            // the key used in _businessActionsCache, so link rows written afterwards can be
            // resolved on the next load.
            businessAction.PersistenceState.Consolidate(this.ExecuteCommand(trans));
            this._businessActions.Add(businessAction);
            this._businessActionsCache.Add(businessAction.PersistenceState.Id, businessAction);
        }

        /// <summary>
        /// Always inserts. RemoveTimeframes calls it only for new timeframes, inside the category's
        /// transaction and without reporting or error handling of its own.
        /// </summary>
        private void SaveTimeframe(AbstractTimeframe timeframe, SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand()
            {
                Connection = this.Connection,
                Transaction = trans,
                CommandType = CommandType.Text,
                CommandText = sql_insertTimeframe
            };

            // The type and times are stored exactly as in the public SaveTimeframe, so
            // LoadTimeframes reads both paths the same way.
            cmd.Parameters.Add("@Type", SqlDbType.SmallInt).Value = (short)timeframe.Type;
            cmd.Parameters.Add("@Name", SqlDbType.NText).Value = timeframe.Name;
            cmd.Parameters.Add("@FromTime", SqlDbType.DateTime).Value = this.ConvertFromTime(timeframe.FromTime);
            cmd.Parameters.Add("@ToTime", SqlDbType.DateTime).Value = this.ConvertFromTime(timeframe.ToTime);
            cmd.Parameters.Add("@IsEnabled", SqlDbType.Bit).Value = timeframe.IsEnabled;

            // This applies the same monthly, weekly and NULL rules for the day and continuity
            // columns as the public overload.
            if (timeframe as MonthlyTimeframe != null)
            {
                cmd.Parameters.Add("@FromDay", SqlDbType.SmallInt).Value = ((MonthlyTimeframe)timeframe).FromDay;
                cmd.Parameters.Add("@ToDay", SqlDbType.SmallInt).Value = ((MonthlyTimeframe)timeframe).ToDay;
                cmd.Parameters.Add("@IsContinuous", SqlDbType.Bit).Value = ((MonthlyTimeframe)timeframe).IsContinuous;
            }
            else if (timeframe as WeeklyTimeframe != null)
            {
                cmd.Parameters.Add("@FromDay", SqlDbType.SmallInt).Value = (short)((WeeklyTimeframe)timeframe).FromDay;
                cmd.Parameters.Add("@ToDay", SqlDbType.SmallInt).Value = (short)((WeeklyTimeframe)timeframe).ToDay;
                cmd.Parameters.Add("@IsContinuous", SqlDbType.Bit).Value = ((WeeklyTimeframe)timeframe).IsContinuous;
            }
            else
            {
                cmd.Parameters.Add("@FromDay", SqlDbType.SmallInt).Value = DBNull.Value;
                cmd.Parameters.Add("@ToDay", SqlDbType.SmallInt).Value = DBNull.Value;
                cmd.Parameters.Add("@IsContinuous", SqlDbType.Bit).Value = DBNull.Value;
            }

            int rowAffected = cmd.ExecuteNonQuery();

            cmd.Dispose();

            // Consolidate receives the result of ExecuteCommand(trans) before the id is used as
            // the dictionary key.
            timeframe.PersistenceState.Consolidate(this.ExecuteCommand(trans));

            // Unlike the public SaveTimeframe, these adds don't check for null lists.
            this._timeframes.Add(timeframe);
            this._timeframesCache.Add(timeframe.PersistenceState.Id, timeframe);
        }

        /// <summary>
        /// When SqlHelper.DisposeCommand returns false for the stored command, a new one is built,
        /// given its Int parameter and prepared. Otherwise the stored command is reused with only
        /// the parameter value changed. The field _selectAlarmCategories holds this action-link
        /// query.
        /// </summary>
        private void RetrieveAlarmCategoriesBusinessActions(AlarmCategory alarmCategory)
        {
            if (!SqlHelper.DisposeCommand(this._selectAlarmCategories))
            {
                this._selectAlarmCategories = new SqlCommand()
                {
                    Connection = this.Connection,
                    CommandType = CommandType.Text,
                    CommandText = sql_selectAlarmCategoriesBusinessAction,
                };

                SqlParameter p = _selectAlarmCategories.Parameters.Add("@IDAlarmCategory", SqlDbType.Int);
                _selectAlarmCategories.Prepare();
            }

            // The category id must already be set, which LoadAlarmCategories does through SetId
            // before calling this method.
            _selectAlarmCategories.Parameters["@IDAlarmCategory"].Value = alarmCategory.PersistenceState.Id;

            using (SqlDataReader reader = _selectAlarmCategories.ExecuteReader())
            {
                // A null reader leaves the category with no actions attached.
                if (reader == null) return;

                while (reader.Read())
                {
                    int businessActionId = SqlHelper.GetInt32(reader["IDBusinessAction"]);

                    // Link ids missing from the cache are skipped, for example an action whose
                    // Create call returned null during loading.
                    if (this._businessActionsCache.ContainsKey(businessActionId))
                    {
                        alarmCategory.Add(this._businessActionsCache[businessActionId]);
                    }
                }
            }
        }

        private void RetrieveAlarmCategoriesTimeframes(AlarmCategory alarmCategory)
        {
            // This uses the same build-or-reuse rule as RetrieveAlarmCategoriesBusinessActions,
            // applied to _selectAlarmCategoriesTimeframes.
            if (!SqlHelper.DisposeCommand(this._selectAlarmCategoriesTimeframes))
            {
                this._selectAlarmCategoriesTimeframes = new SqlCommand()
                {
                    Connection = this.Connection,
                    CommandType = CommandType.Text,
                    CommandText = sql_selectAlarmCategoriesTimeframe,
                };

                SqlParameter p = _selectAlarmCategoriesTimeframes.Parameters.Add("@IDAlarmCategory", SqlDbType.Int);
                _selectAlarmCategoriesTimeframes.Prepare();
            }

            // Only the parameter value changes between categories. The prepared text and parameter
            // list stay as they are.
            _selectAlarmCategoriesTimeframes.Parameters["@IDAlarmCategory"].Value = alarmCategory.PersistenceState.Id;

            using (SqlDataReader reader = _selectAlarmCategoriesTimeframes.ExecuteReader())
            {
                // A null reader leaves the category with no timeframes attached.
                if (reader == null) return;

                while (reader.Read())
                {
                    int timeframeId = SqlHelper.GetInt32(reader["IDTimeframe"]);

                    // Only timeframes present in the cache are attached. Link rows pointing at
                    // timeframes that were not cached, such as skipped Custom rows, are left out.
                    if (this._timeframesCache.ContainsKey(timeframeId))
                    {
                        // The same cached instance is attached to every category that links to it.
                        alarmCategory.Add(this._timeframesCache[timeframeId]);
                    }
                }
            }
        }
        #endregion // Methods
    }
}
