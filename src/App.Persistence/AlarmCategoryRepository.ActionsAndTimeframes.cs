/*
 * Fills a loaded alarm category with its linked business actions and timeframes. It reads the two
 * link tables for the category's id and looks up each linked id in the repository's in-memory
 * dictionaries. Each method keeps one prepared SqlCommand per link table in a field, built on
 * first use and reused for every later category, so only the @IDAlarmCategory value changes
 * between calls.
 */
namespace App.Persistence
{
  internal sealed partial class AlarmCategoryRepository
  {
    private void _selectAlarmCategoryActions(Dalvato.Go.Business.Alarms.AlarmCategory alarmCategory)
    {
      // ObjectIsInitialized is checked so the command is built and prepared only once; later calls
      // go straight to setting the parameter value.
      if(!ValueConverter.ObjectIsInitialized(_cachedSelectAlarmCategoryActionsCommand))
      {
        _cachedSelectAlarmCategoryActionsCommand = 
          new System.Data.SqlClient.SqlCommand()
          {
            Connection = Connection,
            CommandType = System.Data.CommandType.Text,
            CommandText = _selectAlarmCategoryBusinessActionsCommandText
          }
          ;
        // 'Value' property is populated at each iteration.
        _cachedSelectAlarmCategoryActionsCommand.Parameters.Add(_idAlarmCategoryParameterName, System.Data.SqlDbType.Int);

        _cachedSelectAlarmCategoryActionsCommand.Prepare();
      }

      // This command is called sequentially.
      _cachedSelectAlarmCategoryActionsCommand.Parameters[_idAlarmCategoryParameterName].Value = alarmCategory.PersistenceState.Id;

      using(System.Data.SqlClient.SqlDataReader reader = _cachedSelectAlarmCategoryActionsCommand.ExecuteReader())
      {
        while(reader.Read())
        {
          int idAction = ValueConverter.ToInt(reader["IDBusinessAction"]);

          // A link row whose action id is not in _businessActionsDictionary is skipped without
          // error, for example an action that Create returned null for during loading.
          if(_businessActionsDictionary.ContainsKey(idAction))
          {
            alarmCategory.Add(_businessActionsDictionary[idAction]);      
          }
        }
      }
    }

    private void _selectAlarmCategoryTimeframes(Dalvato.Go.Business.Alarms.AlarmCategory alarmCategory)
    {
      if(!ValueConverter.ObjectIsInitialized(_cachedSelectAlarmCategoryTimeframesCommand))
      {
        _cachedSelectAlarmCategoryTimeframesCommand = 
          new System.Data.SqlClient.SqlCommand()
          {
            Connection = Connection,
            CommandType = System.Data.CommandType.Text,
            CommandText = _selectAlarmCategoryTimeframesCommandText
          }
          ;
        // 'Value' property is populated at each iteration.
        _cachedSelectAlarmCategoryTimeframesCommand.Parameters.Add(_idAlarmCategoryParameterName, System.Data.SqlDbType.Int);

        _cachedSelectAlarmCategoryTimeframesCommand.Prepare();
      }

      // This command is called sequentially.
      _cachedSelectAlarmCategoryTimeframesCommand.Parameters[_idAlarmCategoryParameterName].Value = alarmCategory.PersistenceState.Id;

      using(System.Data.SqlClient.SqlDataReader reader = _cachedSelectAlarmCategoryTimeframesCommand.ExecuteReader())
      {
        while(reader.Read())
        {
          // Here the id is looked up directly, so an id that is not in _timeframesDictionary
          // raises KeyNotFoundException instead of being skipped.
          alarmCategory.Add(_timeframesDictionary[ValueConverter.ToInt(reader["IDTimeframe"])]);
        }
      }
    }
  }
}
