/*
 * Saves alarm categories, business actions and timeframes to SQL Server through ADO.NET, and keeps
 * in-memory lists and id-keyed dictionaries of the loaded actions and timeframes. Loading reads
 * timeframes and actions first, because LoadAlarmCategories matches each category's link rows
 * against those dictionaries. Saving a category writes its own row, then clears and rewrites its
 * rows in the two link tables, inserting any new action or timeframe first so it has an id to
 * link. Each save or delete opens a transaction only when the UseTransactions setting is true, and
 * wraps its work in SetOrdinal and SetValue calls for its ConfigurationActivityStatus value.
 */
namespace App.Persistence
{
  internal sealed partial class AlarmCategoryRepository : PersistenceRepositoryBase
  {
    #region Constsnts

    /// <summary>
    /// Removes only the row in [AlarmCategories]. The delete texts for the link tables are run
    /// separately by the save path, not by DeleteAlarmCategory.
    /// </summary>
    private const string _deleteAlarmCategoryCommandText = @"DELETE [AlarmCategories] 
               WHERE [ID] = @ID";

    /// <summary>
    /// Clears every action link of one category. The save path runs it before re-inserting the
    /// current links, so the table ends up matching the in-memory Actions list exactly.
    /// </summary>
    private const string _deleteAlarmCategoryBusinessActionCommandText = @"DELETE FROM [AlarmCategoriesBusinessActions] 
                    WHERE [IDAlarmCategory] = @IDAlarmCategory";

    private const string _selectAlarmCategoryBusinessActionsCommandText = @"SELECT [IDAlarmCategory],
                     [IDBusinessAction]
                FROM [AlarmCategoriesBusinessActions] 
               WHERE [IDAlarmCategory] = @IDAlarmCategory";

    /// <summary>
    /// Adds one link row per action. It runs once per action with the same prepared command.
    /// </summary>
    private const string _insertAlarmCategoryBusinessActionCommandText = @"INSERT INTO [AlarmCategoriesBusinessActions] ([IDAlarmCategory], [IDBusinessAction])
                                                    VALUES (@IDAlarmCategory,  @IDBusinessAction)";

    /// <summary>
    /// Clears every timeframe link of one category before its current timeframes are inserted
    /// again.
    /// </summary>
    private const string _deleteAlarmCategoryTimeframeCommandText = @"DELETE FROM [AlarmCategoriesTimeframes] 
                    WHERE [IDAlarmCategory] = @IDAlarmCategory";

    private const string _selectAlarmCategoryTimeframesCommandText = @"SELECT [IDAlarmCategory],
                     [IDTimeframe]
                FROM [AlarmCategoriesTimeframes] 
               WHERE [IDAlarmCategory] = @IDAlarmCategory";

    private const string _insertAlarmCategoryTimeframeCommandText = @"INSERT INTO [AlarmCategoriesTimeframes] ([IDAlarmCategory], [IDTimeframe])
                                               VALUES (@IDAlarmCategory,  @IDTimeframe)";

    private const string _deleteBusinessActionCommandText = @"DELETE [BusinessActions]
                 WHERE [ID] = @ID";

    private const string _deleteTimeframeCommandText = @"DELETE [Timeframes]
               WHERE [ID]           = @ID";

    private const string _insertAlarmCategoryCommandText = @"INSERT INTO [AlarmCategories] ([Name], [AppliesToAllDevices], [DeviceFilter], [AppliesToAllAlarms], [AlarmFilter], [Escalate], [IsEnabled])
                                     VALUES (@Name,  @AppliesToAllDevices,  @DeviceFilter,  @AppliesToAllAlarms,  @AlarmFilter,  @Escalate,  @IsEnabled)";

    private const string _insertBusinessActionCommandText = @"INSERT INTO [BusinessActions] ([Name], [Description], [Settings], [TypeGuid], [IsEnabled], [IsCondemned])
                                     VALUES (@Name,  @Description,  @Settings,  @TypeGuid,  @IsEnabled,  @IsCondemned)";

    private const string _insertTimeframeCommandText = @"INSERT INTO [Timeframes] ([Type], [Name], [FromTime], [ToTime], [FromDay], [ToDay], [IsContinuous], [IsEnabled])
                                VALUES (@Type,  @Name,  @FromTime,  @ToTime,  @FromDay,  @ToDay,  @IsContinuous,  @IsEnabled)";

    private const string _selectAlarmCategoriesCommandText = @"SELECT [ID],
                     [Name],
                     [AppliesToAllDevices],
                     [DeviceFilter],
                     [AppliesToAllAlarms],
                     [AlarmFilter],
                     [Escalate],
                     [IsEnabled]
                FROM [AlarmCategories]";

    /// <summary>
    /// The load methods read columns by name from this SELECT, so renaming a column here requires
    /// the matching change in the reader code.
    /// </summary>
    private const string _selectBusinessActionsCommandText = @"SELECT [ID], [Name], [Description], [Settings], [TypeGuid], [IsEnabled], [IsCondemned]
                  FROM [BusinessActions]";

    /// <summary>
    /// FromDay, ToDay and IsContinuous are read only for weekly and monthly rows. Other timeframe
    /// types store DBNull in them.
    /// </summary>
    private const string _selectTimeframesCommandText = @"SELECT [ID], [Type], [Name], [FromTime], [ToTime], [FromDay], [ToDay], [IsContinuous], [IsEnabled]
                FROM [Timeframes]";

    private const string _updateAlarmCategoryCommandText = @"UPDATE [AlarmCategories] 
                 SET [Name]                = @Name,
                     [AppliesToAllDevices] = @AppliesToAllDevices,
                     [DeviceFilter]        = @DeviceFilter,
                     [AppliesToAllAlarms]  = @AppliesToAllAlarms,
                     [AlarmFilter]         = @AlarmFilter,
                     [Escalate]            = @Escalate,
                     [IsEnabled]           = @IsEnabled
               WHERE [ID]                  = @ID";

    private const string _updateBusinessActionCommandText = @"UPDATE [BusinessActions] 
                 SET [Name]         = @Name,
                     [Description]  = @Description,
                     [Settings]     = @Settings,
                     [TypeGuid]     = @TypeGuid,
                     [IsEnabled]    = @IsEnabled,
                     [IsCondemned]  = @IsCondemned
               WHERE [ID]           = @ID";

    private const string _updateTimeframeCommandText = @"UPDATE [Timeframes]
                 SET [Type]         = @Type,
                     [Name]         = @Name,
                     [FromTime]     = @FromTime,
                     [ToTime]       = @ToTime,
                     [FromDay]      = @FromDay,
                     [ToDay]        = @ToDay,
                     [IsContinuous] = @IsContinuous,
                     [IsEnabled]    = @IsEnabled
               WHERE [ID]           = @ID";

    /// <summary>
    /// These names must match the @ placeholders in the SQL texts above. Commands look up their
    /// parameters by these strings when setting values.
    /// </summary>
    private const string _idParameterName = "@ID";
    private const string _idAlarmCategoryParameterName = "@IDAlarmCategory";
    private const string _idActionParameterName = "@IDBusinessAction";
    private const string _idTimeframeParameterName = "@IDTimeframe";
    private const string _nameParameterName = "@Name";
    private const string _appliesToAllDevicesParameterName = "@AppliesToAllDevices";
    private const string _deviceFilterParameterName = "@DeviceFilter";
    private const string _appliesToAllAlarmsParameterName = "@AppliesToAllAlarms";
    private const string _alarmFilterParameterName = "@AlarmFilter";
    private const string _escalateParameterName = "@Escalate";
    private const string _isEnabledParameterName = "@IsEnabled";
    private const string _descriptionParameterName = "@Description";
    private const string _settingsParameterName = "@Settings";
    private const string _typeGuidParameterName = "@TypeGuid";
    private const string _isCondemnedParameterName = "@IsCondemned";
    private const string _typeParameterName = "@Type";
    private const string _fromTimeParameterName = "@FromTime";
    private const string _toTimeParameterName = "@ToTime";
    private const string _fromDayParameterName = "@FromDay";
    private const string _toDayParameterName = "@ToDay";
    private const string _isContinuousParameterName = "@IsContinuous";
    #endregion Constants
    private System.Data.SqlClient.SqlCommand _cachedSelectAlarmCategoryActionsCommand;
    /// <summary>
    /// Same lazy, prepared-once pattern as the actions command, used by
    /// _selectAlarmCategoryTimeframes.
    /// </summary>
    private System.Data.SqlClient.SqlCommand _cachedSelectAlarmCategoryTimeframesCommand;
    /// <summary>
    /// Created only by LoadBusinessActions. Save and delete methods then add or remove items here,
    /// so LoadBusinessActions must run before any save or delete that touches actions.
    /// </summary>
    private System.Collections.Generic.List<Dalvato.Go.Business.Actions.AbstractBusinessAction> _businessActions;
    /// <summary>
    /// Holds the same objects as _businessActions, keyed by PersistenceState.Id. Link rows read
    /// from [AlarmCategoriesBusinessActions] are matched against it.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, Dalvato.Go.Business.Actions.AbstractBusinessAction> _businessActionsDictionary;
    /// <summary>
    /// Created only by LoadTimeframes. Later saves and deletes keep it in step with the database.
    /// </summary>
    private System.Collections.Generic.List<Dalvato.Go.Business.Alarms.Timeframes.AbstractTimeframe> _timeframes;
    /// <summary>
    /// Keyed by PersistenceState.Id, it lets each [AlarmCategoriesTimeframes] row be turned into
    /// its timeframe object.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, Dalvato.Go.Business.Alarms.Timeframes.AbstractTimeframe> _timeframesDictionary;

    internal AlarmCategoryRepository(PersistenceBase persistence) : base(persistence)
    {
    }

    private void _timeframeDeleteAndInsert(
                                          string commandText, 
                                          System.Data.SqlClient.SqlTransaction transaction, 
                                          int alarmCategoryId
                                          )
    {
      System.Data.SqlClient.SqlCommand command =
        new System.Data.SqlClient.SqlCommand()
        {
          Connection = Connection,
          CommandType = System.Data.CommandType.Text,
          Transaction = transaction,
          CommandText = commandText,
          Parameters =
          {
            { _idAlarmCategoryParameterName, System.Data.SqlDbType.Int }
          }
        }
        ;

      command.Parameters[_idAlarmCategoryParameterName].Value = alarmCategoryId;
      command.ExecuteNonQuery();
      command.Dispose();
      return;
    }

    #region Save and Delete methods

    /// <summary>
    /// Rewrites the action links of a category that already has its id. SaveAlarmCategory calls it
    /// after the category row is saved, so even a new category has a key here.
    /// </summary>
    private void _saveAlarmCategoryBusinessActions(Dalvato.Go.Business.Alarms.AlarmCategory alarmCategory, System.Data.SqlClient.SqlTransaction transaction)
    {
      _timeframeDeleteAndInsert(_deleteAlarmCategoryBusinessActionCommandText, transaction, alarmCategory.PersistenceState.Id);

      // With no actions, the delete above has already emptied the category's links and nothing
      // needs to be inserted.
      if(alarmCategory.Actions.Count == 0)
      {
        return;
      }

      System.Data.SqlClient.SqlCommand command =
        new System.Data.SqlClient.SqlCommand()
        {
          Connection = Connection,
          Transaction = transaction,
          CommandType = System.Data.CommandType.Text,
          CommandText = _insertAlarmCategoryBusinessActionCommandText
        }
        ;

      System.Data.SqlClient.SqlParameter commandParameterIdAlarmCategory = command.Parameters.Add(_idAlarmCategoryParameterName, System.Data.SqlDbType.Int);

      command.Parameters.Add(_idActionParameterName, System.Data.SqlDbType.Int);

      // Prepared once and then executed once per action, with only the two parameter values
      // changing.
      command.Prepare();

      foreach(Dalvato.Go.Business.Actions.AbstractBusinessAction action in alarmCategory.Actions)
      {
        // A new action has no database id yet. It is inserted first so that the Id read below is
        // the key it just received.
        if(action.PersistenceState.IsNew)
        {
          _saveBusinessActionNew(action, transaction);
        }

        commandParameterIdAlarmCategory.Value = alarmCategory.PersistenceState.Id;
        command.Parameters[_idActionParameterName].Value = action.PersistenceState.Id;

        int result = command.ExecuteNonQuery();   
      }

      command.Dispose();
    }

    /// <summary>
    /// Same delete-then-insert rewrite as for business actions, applied to
    /// [AlarmCategoriesTimeframes]. For example, a category with two timeframes ends up with
    /// exactly two link rows, whatever it had before.
    /// </summary>
    private void _saveAlarmCategoryTimeframes(Dalvato.Go.Business.Alarms.AlarmCategory alarmCategory, System.Data.SqlClient.SqlTransaction transaction)
    {
      _timeframeDeleteAndInsert(_deleteAlarmCategoryTimeframeCommandText, transaction, alarmCategory.PersistenceState.Id);

      if(alarmCategory.Timeframes.Count == 0)
      {
        return;
      }

      System.Data.SqlClient.SqlCommand command =
        new System.Data.SqlClient.SqlCommand()
        {
          Connection = Connection,
          Transaction = transaction,
          CommandType = System.Data.CommandType.Text,
          CommandText = _insertAlarmCategoryTimeframeCommandText
        };

      command.Parameters.Add(_idAlarmCategoryParameterName, System.Data.SqlDbType.Int);
      command.Parameters.Add(_idTimeframeParameterName, System.Data.SqlDbType.Int);

      command.Prepare();

      foreach(Dalvato.Go.Business.Alarms.Timeframes.AbstractTimeframe timeframe in alarmCategory.Timeframes)
      {
        // New timeframes are stored before they are linked, so the Id bound below is their real
        // database key.
        if(timeframe.PersistenceState.IsNew)
        {
          _saveTimeframeNew(timeframe, transaction);
        }

        command.Parameters[_idAlarmCategoryParameterName].Value = alarmCategory.PersistenceState.Id;
        command.Parameters[_idTimeframeParameterName].Value = timeframe.PersistenceState.Id;

        int result = command.ExecuteNonQuery();   
      }

      command.Dispose();
    }

    /// <summary>
    /// Inserts an action found new while a category is being saved. It runs inside the category's
    /// transaction, so a later failure rolls it back together with the category. The action is then
    /// added to both caches under its new id.
    /// </summary>
    private void _saveBusinessActionNew(Dalvato.Go.Business.Actions.AbstractBusinessAction businessAction, System.Data.SqlClient.SqlTransaction transaction)
    {
      System.Data.SqlClient.SqlCommand command =
        new System.Data.SqlClient.SqlCommand()
        {
          Connection = Connection,
          Transaction = transaction,
          CommandType = System.Data.CommandType.Text,
          CommandText = _insertBusinessActionCommandText
        };

      command.Parameters.Add(_nameParameterName, System.Data.SqlDbType.NText).Value = businessAction.Name;
      // A null Description is stored as an empty string rather than as NULL.
      command.Parameters.Add(_descriptionParameterName, System.Data.SqlDbType.NText).Value = businessAction.Description ?? string.Empty;
      command.Parameters.Add(_settingsParameterName, System.Data.SqlDbType.NText).Value = businessAction.SerializeSettings();
      command.Parameters.Add(_typeGuidParameterName, System.Data.SqlDbType.UniqueIdentifier).Value = businessAction.Type.Id;
      command.Parameters.Add(_isEnabledParameterName, System.Data.SqlDbType.Bit).Value = businessAction.IsEnabled;
      command.Parameters.Add(_isCondemnedParameterName, System.Data.SqlDbType.Bit).Value = businessAction.IsCondemned;

      int result = command.ExecuteNonQuery();

      command.Dispose();

      // The value returned by ExecuteCommand for this transaction is handed to Consolidate.
      // PersistenceState.Id is read right after as the new row's key.
      businessAction.PersistenceState.Consolidate(ExecuteCommand(transaction));

      _businessActions.Add(businessAction);
      // Dictionary.Add throws ArgumentException if this id is already present.
      _businessActionsDictionary.Add(businessAction.PersistenceState.Id, businessAction);     
    }

    /// <summary>
    /// Inserts a timeframe found new while a category is being saved, choosing the day columns by
    /// its runtime type. It then adds the timeframe to both caches under its new id.
    /// </summary>
    private void _saveTimeframeNew(Dalvato.Go.Business.Alarms.Timeframes.AbstractTimeframe timeframe, System.Data.SqlClient.SqlTransaction transaction)
    {
      System.Data.SqlClient.SqlCommand command =
        new System.Data.SqlClient.SqlCommand()
        {
          Connection = Connection,
          Transaction = transaction,
          CommandType = System.Data.CommandType.Text,
          CommandText = _insertTimeframeCommandText
        }
      ;

      command.Parameters.Add(_typeParameterName, System.Data.SqlDbType.SmallInt).Value = (short)timeframe.Type;
      command.Parameters.Add(_nameParameterName, System.Data.SqlDbType.NText).Value = timeframe.Name;
      command.Parameters.Add(_fromTimeParameterName, System.Data.SqlDbType.DateTime).Value = _time2DateTime(timeframe.FromTime);
      command.Parameters.Add(_toTimeParameterName, System.Data.SqlDbType.DateTime).Value = _time2DateTime(timeframe.ToTime);
      command.Parameters.Add(_isEnabledParameterName, System.Data.SqlDbType.Bit).Value = timeframe.IsEnabled;

      // Monthly timeframes are tested first, then weekly ones. Any other type gets DBNull for all
      // three day-related columns.
      Dalvato.Go.Business.Alarms.Timeframes.MonthlyTimeframe monthlyTimeframe = timeframe as Dalvato.Go.Business.Alarms.Timeframes.MonthlyTimeframe;

      if(monthlyTimeframe != null)
      {
        command.Parameters.Add(_fromDayParameterName, System.Data.SqlDbType.SmallInt).Value = monthlyTimeframe.FromDay;
        command.Parameters.Add(_toDayParameterName, System.Data.SqlDbType.SmallInt).Value = monthlyTimeframe.ToDay;
        command.Parameters.Add(_isContinuousParameterName, System.Data.SqlDbType.Bit).Value = monthlyTimeframe.IsContinuous;
      }
      else
      {
        Dalvato.Go.Business.Alarms.Timeframes.WeeklyTimeframe weeklyTimeframe = timeframe as Dalvato.Go.Business.Alarms.Timeframes.WeeklyTimeframe;

        if(weeklyTimeframe != null)
        {
          // DayOfWeek is stored as its numeric value, for example DayOfWeek.Monday as 1.
          // LoadTimeframes casts it back to DayOfWeek.
          command.Parameters.Add(_fromDayParameterName, System.Data.SqlDbType.SmallInt).Value = (short)weeklyTimeframe.FromDay;
          command.Parameters.Add(_toDayParameterName, System.Data.SqlDbType.SmallInt).Value = (short)weeklyTimeframe.ToDay;
          command.Parameters.Add(_isContinuousParameterName, System.Data.SqlDbType.Bit).Value = weeklyTimeframe.IsContinuous;
        }
        else
        {
          command.Parameters.Add(_fromDayParameterName, System.Data.SqlDbType.SmallInt).Value = System.DBNull.Value;
          command.Parameters.Add(_toDayParameterName, System.Data.SqlDbType.SmallInt).Value = System.DBNull.Value;
          command.Parameters.Add(_isContinuousParameterName, System.Data.SqlDbType.Bit).Value = System.DBNull.Value;
        }
      }

      int result = command.ExecuteNonQuery();

      command.Dispose();

      // Consolidate receives the result of ExecuteCommand on the transaction, after which the
      // timeframe's Id holds its new key.
      timeframe.PersistenceState.Consolidate(ExecuteCommand(transaction));

      _timeframes.Add(timeframe);
      _timeframesDictionary.Add(timeframe.PersistenceState.Id, timeframe);     
    }

    #endregion

    /// <summary>
    /// Saves the category row only when it is dirty, but always rewrites both link tables. Changing
    /// which actions or timeframes are linked therefore takes effect even if the category's own
    /// fields did not change.
    /// </summary>
    public void SaveAlarmCategory(Dalvato.Go.Business.Alarms.AlarmCategory alarmCategory)
    {
      System.Data.SqlClient.SqlTransaction transaction = null;

      try
      {
        SetOrdinal(Dalvato.Go.Persistence.Sql.ConfigurationActivityStatus.SaveAlarmCategory);

        // When UseTransactions is false, transaction is null and each command commits on its own,
        // so a failure part way through leaves earlier steps in place.
        transaction = (bool)Dalvato.Go.BusinessObjects.Settings.GenericSettings.GenericSettings.UseTransactions ? Connection.BeginTransaction() : null;

        if(alarmCategory.PersistenceState.IsDirty)
        {
          System.Data.SqlClient.SqlCommand command = 
            new System.Data.SqlClient.SqlCommand()
            {
              Connection = Connection,
              Transaction = transaction,
              CommandType = System.Data.CommandType.Text,
              CommandText = alarmCategory.PersistenceState.IsNew ? _insertAlarmCategoryCommandText : _updateAlarmCategoryCommandText
            }
            ;

          command.Parameters.Add(_nameParameterName, System.Data.SqlDbType.NText).Value = alarmCategory.Name;
          command.Parameters.Add(_appliesToAllDevicesParameterName, System.Data.SqlDbType.Bit).Value = alarmCategory.AppliesToAllDevices;
          command.Parameters.Add(_deviceFilterParameterName, System.Data.SqlDbType.NText).Value = alarmCategory.DeviceFilter;
          command.Parameters.Add(_appliesToAllAlarmsParameterName, System.Data.SqlDbType.Bit).Value = alarmCategory.AppliesToAllAlarms;
          command.Parameters.Add(_alarmFilterParameterName, System.Data.SqlDbType.NText).Value = alarmCategory.AlarmFilter;
          command.Parameters.Add(_escalateParameterName, System.Data.SqlDbType.Bit).Value = alarmCategory.Escalate;
          command.Parameters.Add(_isEnabledParameterName, System.Data.SqlDbType.Bit).Value = alarmCategory.IsEnabled;

          // Only the UPDATE text uses @ID, so the parameter is added only for an existing
          // category.
          if(!alarmCategory.PersistenceState.IsNew)
          {
            command.Parameters.Add(_idParameterName, System.Data.SqlDbType.Int).Value = alarmCategory.PersistenceState.Id;
          }

          // Either UPDATE or INSERT.
          int result = command.ExecuteNonQuery();

          if(alarmCategory.PersistenceState.IsNew)
          {
            // For a new category, the result of ExecuteCommand on this command sets its id. The
            // link-table saves below rely on that id.
            alarmCategory.PersistenceState.Consolidate(ExecuteCommand(command));            
          }

          command.Dispose();
        }

        // This must come after the category row is saved, because a new category has no id to link
        // until Consolidate runs above.
        _saveAlarmCategoryBusinessActions(alarmCategory, transaction);
        _saveAlarmCategoryTimeframes(alarmCategory, transaction);     

        if(transaction != null) transaction.Commit();    
      }
      catch(System.Exception)
      {
        // Any failure rolls back the whole save, including new actions and timeframes inserted on
        // the way, and the exception is rethrown to the caller.
        if(transaction != null) transaction.Rollback();
        throw;
      }
      finally
      {
        if(transaction != null)
        {
          transaction.Dispose();
        }

        // Runs on success and on failure, so every SetOrdinal call for this status is matched by a
        // SetValue call.
        SetValue(Dalvato.Go.Persistence.Sql.ConfigurationActivityStatus.SaveAlarmCategory);
      }
    }

    /// <summary>
    /// Inserts or updates one action. There is no IsDirty check, so an unchanged existing action is
    /// still written again.
    /// </summary>
    public void SaveBusinessAction(Dalvato.Go.Business.Actions.AbstractBusinessAction businessAction)
    {
      System.Data.SqlClient.SqlTransaction transaction = null;

      try
      {
        SetOrdinal(Dalvato.Go.Persistence.Sql.ConfigurationActivityStatus.SaveBusinessAction);

        transaction = (bool)Dalvato.Go.BusinessObjects.Settings.GenericSettings.GenericSettings.UseTransactions ? Connection.BeginTransaction() : null;

        System.Data.SqlClient.SqlCommand command =
          new System.Data.SqlClient.SqlCommand()
          {
            Connection = Connection,
            Transaction = transaction,
            CommandType = System.Data.CommandType.Text,
            CommandText = businessAction.PersistenceState.IsNew ? _insertBusinessActionCommandText : _updateBusinessActionCommandText
          }
          ;

        command.Parameters.Add(_nameParameterName, System.Data.SqlDbType.NText).Value = businessAction.Name;
        command.Parameters.Add(_descriptionParameterName, System.Data.SqlDbType.NText).Value = businessAction.Description ?? string.Empty;
        command.Parameters.Add(_settingsParameterName, System.Data.SqlDbType.NText).Value = businessAction.SerializeSettings();
        command.Parameters.Add(_typeGuidParameterName, System.Data.SqlDbType.UniqueIdentifier).Value = businessAction.Type.Id;
        command.Parameters.Add(_isEnabledParameterName, System.Data.SqlDbType.Bit).Value = businessAction.IsEnabled;
        command.Parameters.Add(_isCondemnedParameterName, System.Data.SqlDbType.Bit).Value = businessAction.IsCondemned;

        if(!businessAction.PersistenceState.IsNew)
        {
          command.Parameters.Add(_idParameterName, System.Data.SqlDbType.Int).Value = businessAction.PersistenceState.Id;
        }

        // Either INSERT or UPDATE.
        int result = command.ExecuteNonQuery();

        if(businessAction.PersistenceState.IsNew)
        {
          // For a new action, the id comes from ExecuteCommand on this command. Only new actions
          // are added to the caches, because existing ones should already be there from loading.
          businessAction.PersistenceState.Consolidate(ExecuteCommand(command));

          _businessActions.Add(businessAction);
          _businessActionsDictionary.Add(businessAction.PersistenceState.Id, businessAction);       
        }

        command.Dispose();

        if(transaction != null) transaction.Commit();
      }
      catch(System.Exception)
      {
        if(transaction != null) transaction.Rollback();
        throw;
      }
      finally
      {
        if(transaction != null)
        {
          transaction.Dispose();
        }

        SetValue(Dalvato.Go.Persistence.Sql.ConfigurationActivityStatus.SaveBusinessAction);
      }
    }

    /// <summary>
    /// Returns at once for a clean timeframe, before SetOrdinal. In that case neither SetOrdinal
    /// nor SetValue is called.
    /// </summary>
    public void SaveTimeframe(Dalvato.Go.Business.Alarms.Timeframes.AbstractTimeframe timeframe)
    {
      if(!timeframe.PersistenceState.IsDirty)
      {
        return;
      }

      System.Data.SqlClient.SqlTransaction transaction = null;

      try
      {
        SetOrdinal(Dalvato.Go.Persistence.Sql.ConfigurationActivityStatus.SaveTimeframe);

        transaction = (bool)Dalvato.Go.BusinessObjects.Settings.GenericSettings.GenericSettings.UseTransactions ? Connection.BeginTransaction() : null;

        System.Data.SqlClient.SqlCommand command =
          new System.Data.SqlClient.SqlCommand()
          {
            Connection = Connection,
            Transaction = transaction,
            CommandType = System.Data.CommandType.Text,
            CommandText = timeframe.PersistenceState.IsNew ? _insertTimeframeCommandText : _updateTimeframeCommandText
          }
          ;

        command.Parameters.Add(_typeParameterName, System.Data.SqlDbType.SmallInt).Value = (short)timeframe.Type;
        command.Parameters.Add(_nameParameterName, System.Data.SqlDbType.NText).Value = timeframe.Name;
        command.Parameters.Add(_fromTimeParameterName, System.Data.SqlDbType.DateTime).Value = _time2DateTime(timeframe.FromTime);
        command.Parameters.Add(_toTimeParameterName, System.Data.SqlDbType.DateTime).Value = _time2DateTime(timeframe.ToTime);
        command.Parameters.Add(_isEnabledParameterName, System.Data.SqlDbType.Bit).Value = timeframe.IsEnabled;

        // Same type dispatch as _saveTimeframeNew: monthly, then weekly, otherwise DBNull day
        // columns.
        Dalvato.Go.Business.Alarms.Timeframes.MonthlyTimeframe monthlyTimeframe = timeframe as Dalvato.Go.Business.Alarms.Timeframes.MonthlyTimeframe;
        Dalvato.Go.Business.Alarms.Timeframes.WeeklyTimeframe weeklyTimeframe;

        if(monthlyTimeframe != null)
        {
          command.Parameters.Add(_fromDayParameterName, System.Data.SqlDbType.SmallInt).Value = monthlyTimeframe.FromDay;
          command.Parameters.Add(_toDayParameterName, System.Data.SqlDbType.SmallInt).Value = monthlyTimeframe.ToDay;
          command.Parameters.Add(_isContinuousParameterName, System.Data.SqlDbType.Bit).Value = monthlyTimeframe.IsContinuous;
        }
        else
        if((weeklyTimeframe = timeframe as Dalvato.Go.Business.Alarms.Timeframes.WeeklyTimeframe) != null)
        {
          command.Parameters.Add(_fromDayParameterName, System.Data.SqlDbType.SmallInt).Value = (short)weeklyTimeframe.FromDay;
          command.Parameters.Add(_toDayParameterName, System.Data.SqlDbType.SmallInt).Value = (short)weeklyTimeframe.ToDay;
          command.Parameters.Add(_isContinuousParameterName, System.Data.SqlDbType.Bit).Value = weeklyTimeframe.IsContinuous;
        }
        else
        {
          command.Parameters.Add(_fromDayParameterName, System.Data.SqlDbType.SmallInt).Value = System.DBNull.Value;
          command.Parameters.Add(_toDayParameterName, System.Data.SqlDbType.SmallInt).Value = System.DBNull.Value;
          command.Parameters.Add(_isContinuousParameterName, System.Data.SqlDbType.Bit).Value = System.DBNull.Value;
        }

        if(!timeframe.PersistenceState.IsNew)
        {
          command.Parameters.Add(_idParameterName, System.Data.SqlDbType.Int).Value = timeframe.PersistenceState.Id;
        }

        command.ExecuteNonQuery();

        if(timeframe.PersistenceState.IsNew)
        {
          // New timeframes get their id here and are then added to both caches under it.
          timeframe.PersistenceState.Consolidate(ExecuteCommand(command));

          _timeframes.Add(timeframe);
          _timeframesDictionary.Add(timeframe.PersistenceState.Id, timeframe);       
        }

        command.Dispose();

        if(transaction != null) transaction.Commit();
      }
      catch(System.Exception)
      {
        if(transaction != null) transaction.Rollback();
        throw;
      }
      finally
      {
        if(transaction != null)
        {
          transaction.Dispose();
        }

        SetValue(Dalvato.Go.Persistence.Sql.ConfigurationActivityStatus.SaveTimeframe);
      }  
    }

    /// <summary>
    /// Deletes the category row by id. The method does not change either in-memory cache.
    /// </summary>
    public void DeleteAlarmCategory(Dalvato.Go.Business.Alarms.AlarmCategory alarmCategory)
    {
      System.Data.SqlClient.SqlTransaction transaction = null;

      try
      {
        SetOrdinal(Dalvato.Go.Persistence.Sql.ConfigurationActivityStatus.DeleteAlarmCategory);

        transaction = (bool)Dalvato.Go.BusinessObjects.Settings.GenericSettings.GenericSettings.UseTransactions ? Connection.BeginTransaction() : null;

        System.Data.SqlClient.SqlCommand command =
          new System.Data.SqlClient.SqlCommand()
          {
            Connection = Connection,
            Transaction = transaction,
            CommandType = System.Data.CommandType.Text,
            CommandText = _deleteAlarmCategoryCommandText
          }
          ;

        // The id must be a persisted key. For a category that was never saved, the DELETE simply
        // matches no row.
        command.Parameters.Add(_idParameterName, System.Data.SqlDbType.Int).Value = alarmCategory.PersistenceState.Id;

        // 'DELETE', here.
        int result = command.ExecuteNonQuery();

        command.Dispose();

        if(transaction != null) transaction.Commit();
      }
      catch(System.Exception)
      {
        if(transaction != null) transaction.Rollback();
        throw;
      }
      finally
      {
        if(transaction != null)
        {
          transaction.Dispose();
        } 

        SetValue(Dalvato.Go.Persistence.Sql.ConfigurationActivityStatus.DeleteAlarmCategory);
      } 
    }

    /// <summary>
    /// Deletes the action row, then removes the object from _businessActions and its id from
    /// _businessActionsDictionary.
    /// </summary>
    public void DeleteBusinessAction(Dalvato.Go.Business.Actions.AbstractBusinessAction businessAction)
    {
      System.Data.SqlClient.SqlTransaction transaction = null;

      try
      {
        SetOrdinal(Dalvato.Go.Persistence.Sql.ConfigurationActivityStatus.DeleteBusinessAction);

        transaction = (bool)Dalvato.Go.BusinessObjects.Settings.GenericSettings.GenericSettings.UseTransactions ? Connection.BeginTransaction() : null;

        System.Data.SqlClient.SqlCommand command =
          new System.Data.SqlClient.SqlCommand()
          {
            Connection = Connection,
            Transaction = transaction,
            CommandType = System.Data.CommandType.Text,
            CommandText = _deleteBusinessActionCommandText
          }
          ;

        command.Parameters.Add(_idParameterName, System.Data.SqlDbType.Int).Value = businessAction.PersistenceState.Id;

        // 'DELETE', here.
        int result = command.ExecuteNonQuery();

        command.Dispose();

        // List.Remove matches by object equality and returns false if the object is absent; the
        // result is discarded.
        _ = _businessActions.Remove(businessAction);

        // The ContainsKey guard makes removing an unknown id a silent no-op.
        if(_businessActionsDictionary.ContainsKey(businessAction.PersistenceState.Id))
        {
          _ = _businessActionsDictionary.Remove(businessAction.PersistenceState.Id);
        }

        if(transaction != null) transaction.Commit();
      }
      catch(System.Exception)
      {
        if(transaction != null) transaction.Rollback();
        throw;
      }
      finally
      {
        if(transaction != null)
        {
          transaction.Dispose();
        } 

        SetValue(Dalvato.Go.Persistence.Sql.ConfigurationActivityStatus.DeleteBusinessAction);
      } 
    }

    /// <summary>
    /// Deletes the timeframe row, then drops it from both caches, the same way DeleteBusinessAction
    /// does for actions.
    /// </summary>
    public void DeleteTimeframe(Dalvato.Go.Business.Alarms.Timeframes.AbstractTimeframe timeframe)
    {
      System.Data.SqlClient.SqlTransaction transaction = null;

      try
      {
        SetOrdinal(Dalvato.Go.Persistence.Sql.ConfigurationActivityStatus.DeleteTimeframe);

        transaction = (bool)Dalvato.Go.BusinessObjects.Settings.GenericSettings.GenericSettings.UseTransactions ? Connection.BeginTransaction() : null;

        System.Data.SqlClient.SqlCommand command =
          new System.Data.SqlClient.SqlCommand()
          {
            Connection = Connection,
            Transaction = transaction,
            CommandType = System.Data.CommandType.Text,
            CommandText = _deleteTimeframeCommandText
          }
          ;

        command.Parameters.Add(_idParameterName, System.Data.SqlDbType.Int).Value = timeframe.PersistenceState.Id;

        // 'DELETE', here.
        int result = command.ExecuteNonQuery();

        command.Dispose();

        _ = _timeframes.Remove(timeframe);

        if(_timeframesDictionary.ContainsKey(timeframe.PersistenceState.Id))
        {
          _ = _timeframesDictionary.Remove(timeframe.PersistenceState.Id);
        }

        if(transaction != null) transaction.Commit();
      }
      catch(System.Exception)
      {
        if(transaction != null) transaction.Rollback();
        throw;
      }
      finally
      {
        if(transaction != null)
        {
          transaction.Dispose();
        } 

        SetValue(Dalvato.Go.Persistence.Sql.ConfigurationActivityStatus.DeleteTimeframe);
      }  
    }

    /// <summary>
    /// Loads timeframes and actions first if their lists were never created, then reads every
    /// category and fills in its links one row at a time. Any exception is swallowed and an empty
    /// list is returned, so callers cannot tell an empty table from a failed load.
    /// </summary>
    public System.Collections.Generic.List<Dalvato.Go.Business.Alarms.AlarmCategory> LoadAlarmCategories()
    {
      try
      {
        // This checks for null only. A list that exists but is empty is not reloaded here.
        if(_timeframes == null)
        {
          _ = LoadTimeframes();
        }

        if(_businessActions == null)
        {
          _ = LoadBusinessActions();
        }

        SetOrdinal(Dalvato.Go.Persistence.Sql.ConfigurationActivityStatus.LoadAlarmCategories);

        System.Data.SqlClient.SqlCommand command = 
          new System.Data.SqlClient.SqlCommand()
          {
            Connection = Connection,
            CommandType = System.Data.CommandType.Text
          }
          ;

        command.CommandText = _selectAlarmCategoriesCommandText;

        System.Collections.Generic.List<Dalvato.Go.Business.Alarms.AlarmCategory> alarmCategories = new System.Collections.Generic.List<Dalvato.Go.Business.Alarms.AlarmCategory>();

        using(System.Data.SqlClient.SqlDataReader reader = command.ExecuteReader())
        {
          while(reader.Read())
          {
            Dalvato.Go.Business.Alarms.AlarmCategory alarmCategory = new Dalvato.Go.Business.Alarms.AlarmCategory();

            alarmCategory.PersistenceState.SetId(ValueConverter.ToInt(reader["ID"]));                 
            alarmCategory.Name = ValueConverter.ToString(reader["Name"]);
            alarmCategory.AppliesToAllDevices = ValueConverter.ToBool(reader["AppliesToAllDevices"]);
            alarmCategory.DeviceFilter = ValueConverter.ToString(reader["DeviceFilter"]);
            alarmCategory.AppliesToAllAlarms = ValueConverter.ToBool(reader["AppliesToAllAlarms"]);
            alarmCategory.AlarmFilter = ValueConverter.ToString(reader["AlarmFilter"]);
            alarmCategory.Escalate = ValueConverter.ToBool(reader["Escalate"]);
            alarmCategory.IsEnabled = ValueConverter.ToBool(reader["IsEnabled"]);

            // Both link lookups run for each category inside this reader loop, so each category
            // has its actions and timeframes before it is added to the result.
            _selectAlarmCategoryActions(alarmCategory);
            _selectAlarmCategoryTimeframes(alarmCategory);

            alarmCategories.Add(alarmCategory);
          }      
        }

        return alarmCategories;
      }
      catch(System.Exception)
      {
        return new System.Collections.Generic.List<Dalvato.Go.Business.Alarms.AlarmCategory>();
      }
      finally
      { 
        SetValue(Dalvato.Go.Persistence.Sql.ConfigurationActivityStatus.LoadAlarmCategories);
      }
    }

    /// <summary>
    /// Returns the cached list when it holds at least one action. If the cache is null or empty, it
    /// rebuilds both caches from the database, so an empty [BusinessActions] table is queried again
    /// on every call. On an exception it returns a fresh empty list and leaves the fields as they
    /// were at the point of failure.
    /// </summary>
    public System.Collections.Generic.List<Dalvato.Go.Business.Actions.AbstractBusinessAction> LoadBusinessActions()
    {
      try
      {
        if((_businessActions != null) && (_businessActions.Count > 0))
        {
          return _businessActions;
        }

        SetOrdinal(Dalvato.Go.Persistence.Sql.ConfigurationActivityStatus.LoadBusinessActions);

        System.Data.SqlClient.SqlCommand command =
          new System.Data.SqlClient.SqlCommand()
          {
            Connection = Connection,
            CommandType = System.Data.CommandType.Text
          }
          ;

        command.CommandText = _selectBusinessActionsCommandText;

        using(System.Data.SqlClient.SqlDataReader reader = command.ExecuteReader())
        {
          // Both caches are replaced as a pair, so their contents stay matched after a reload.
          _businessActions = new System.Collections.Generic.List<Dalvato.Go.Business.Actions.AbstractBusinessAction>();
          _businessActionsDictionary = new System.Collections.Generic.Dictionary<int, Dalvato.Go.Business.Actions.AbstractBusinessAction>();

          while(reader.Read())
          {
            Dalvato.Go.Business.Actions.AbstractBusinessAction businessAction =
              Dalvato.Go.Business.Actions.AbstractBusinessAction.Create(ValueConverter.ToGuid(reader["TypeGuid"]), ValueConverter.ToString(reader["Name"]), ValueConverter.ToString(reader["Description"]), ValueConverter.ToString(reader["Settings"]), ValueConverter.ToBool(reader["IsEnabled"]), ValueConverter.ToBool(reader["IsCondemned"])); 

            // Rows for which Create returns null are left out of both caches, so links that point
            // at them are skipped later by _selectAlarmCategoryActions.
            if(businessAction != null)
            {
              businessAction.PersistenceState.SetId(ValueConverter.ToInt(reader["ID"]));

              _businessActions.Add(businessAction);
              _businessActionsDictionary.Add(businessAction.PersistenceState.Id, businessAction);       
            }
          }      
        }

        return _businessActions;
      }
      catch(System.Exception)
      {
        return new System.Collections.Generic.List<Dalvato.Go.Business.Actions.AbstractBusinessAction>();
      }
      finally
      { 
        SetValue(Dalvato.Go.Persistence.Sql.ConfigurationActivityStatus.LoadBusinessActions);
      }
    }

    /// <summary>
    /// Returns the cached list when it holds at least one timeframe; otherwise it rebuilds both
    /// timeframe caches, creating each object according to the stored Type value. Exceptions
    /// produce an empty list instead of propagating.
    /// </summary>
    internal System.Collections.Generic.List<Dalvato.Go.Business.Alarms.Timeframes.AbstractTimeframe> LoadTimeframes()
    {
      try
      {
        if((_timeframes != null) && (_timeframes.Count > 0))
        {
          return _timeframes;
        }

        SetOrdinal(Dalvato.Go.Persistence.Sql.ConfigurationActivityStatus.LoadTimeframes);

        System.Data.SqlClient.SqlCommand command =
          new System.Data.SqlClient.SqlCommand()
          {
            Connection = Connection,
            CommandType = System.Data.CommandType.Text
          }
          ;

        command.CommandText = _selectTimeframesCommandText;

        using(System.Data.SqlClient.SqlDataReader reader = command.ExecuteReader())
        {
          _timeframes = new System.Collections.Generic.List<Dalvato.Go.Business.Alarms.Timeframes.AbstractTimeframe>();
          _timeframesDictionary = new System.Collections.Generic.Dictionary<int, Dalvato.Go.Business.Alarms.Timeframes.AbstractTimeframe>();

          while(reader.Read())
          {
            Dalvato.Go.Business.Alarms.Timeframes.AbstractTimeframe timeframe;

            // Type is stored as a smallint and cast back to TimeframeType. Day-of-month values for
            // monthly rows are passed as they are, while weekly rows cast them to DayOfWeek.
            switch((Dalvato.Go.Business.Alarms.Timeframes.TimeframeType)ValueConverter.ToShort(reader["Type"]))
            {
              case Dalvato.Go.Business.Alarms.Timeframes.TimeframeType.Daily:
                timeframe = new Dalvato.Go.Business.Alarms.Timeframes.DailyTimeframe(ValueConverter.ToString(reader["Name"]), new Dalvato.Go.Common.DataTypes.Time(ValueConverter.ToTimeSpan(reader["FromTime"])), new Dalvato.Go.Common.DataTypes.Time(ValueConverter.ToTimeSpan(reader["ToTime"])), ValueConverter.ToBool(reader["IsEnabled"]));
                break;
              case Dalvato.Go.Business.Alarms.Timeframes.TimeframeType.Weekly:
                timeframe = new Dalvato.Go.Business.Alarms.Timeframes.WeeklyTimeframe(ValueConverter.ToString(reader["Name"]), (System.DayOfWeek)ValueConverter.ToShort(reader["FromDay"]), (System.DayOfWeek)ValueConverter.ToShort(reader["ToDay"]), new Dalvato.Go.Common.DataTypes.Time(ValueConverter.ToTimeSpan(reader["FromTime"])), new Dalvato.Go.Common.DataTypes.Time(ValueConverter.ToTimeSpan(reader["ToTime"])), ValueConverter.ToBool(reader["IsContinuous"]), ValueConverter.ToBool(reader["IsEnabled"]));
                break;
              case Dalvato.Go.Business.Alarms.Timeframes.TimeframeType.Monthly:
                timeframe = new Dalvato.Go.Business.Alarms.Timeframes.MonthlyTimeframe(ValueConverter.ToString(reader["Name"]), ValueConverter.ToShort(reader["FromDay"]), ValueConverter.ToShort(reader["ToDay"]), new Dalvato.Go.Common.DataTypes.Time(ValueConverter.ToTimeSpan(reader["FromTime"])), new Dalvato.Go.Common.DataTypes.Time(ValueConverter.ToTimeSpan(reader["ToTime"])), ValueConverter.ToBool(reader["IsContinuous"]), ValueConverter.ToBool(reader["IsEnabled"]));
                break;
              // Always reuses the shared AbstractTimeframe.Always instance instead of building a
              // new one. It is consolidated and then receives this row's id below.
              case Dalvato.Go.Business.Alarms.Timeframes.TimeframeType.Always:
                timeframe = Dalvato.Go.Business.Alarms.Timeframes.AbstractTimeframe.Always;
                timeframe.PersistenceState.Consolidate();
                break;
              // Unknown type values skip the row entirely, so it is neither given an id nor
              // cached.
              default:
                continue;
            }

            timeframe.PersistenceState.SetId(ValueConverter.ToInt(reader["ID"]));
            _timeframes.Add(timeframe);
            _timeframesDictionary.Add(timeframe.PersistenceState.Id, timeframe);
          }
        }

        return _timeframes;
      }
      catch(System.Exception)
      {
        return new System.Collections.Generic.List<Dalvato.Go.Business.Alarms.Timeframes.AbstractTimeframe>();
      }
      finally
      {
        SetValue(Dalvato.Go.Persistence.Sql.ConfigurationActivityStatus.LoadTimeframes);
      }
    }

    /// <summary>
    /// SQL DateTime needs a date part, so the time of day is placed on the fixed date 1 January
    /// 2000. For example, 13:45:30.250 becomes 2000-01-01 13:45:30.250. Only the time part differs
    /// between stored values.
    /// </summary>
    private static System.DateTime _time2DateTime(Dalvato.Go.Common.DataTypes.Time times)
    {
      return new System.DateTime(2000, 1, 1, times.Hour, times.Minute, times.Second, times.Millisecond);  
    }
  }
}
