using App.Persistence;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Threading;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Persistence.Sql
{
    /// <summary>
    /// This class contains general-purpose methods to handle a section.
    /// </summary>
    internal abstract class SectionHandler
    {
        /// <summary>
        /// Trace scope shared by every call to T, created once per process.
        /// </summary>
        private static readonly TraceScope FlowPersistenceScope = new TraceScope(TraceLevel.Flow, TraceScopes.Persistence, "Flow");

        /// <summary>
        /// This constant is dedicated to the index using for keep connection open activity status.
        /// </summary>
        protected internal const int KeepConnectionOpenIndex = 0;

        /// <summary>
        /// Gives the alarm computer that owns the alarm objects and logical resources read back;
        /// set by SqlPersistenceManager.StartManager.
        /// </summary>
        internal Func<Dalvato.Go.Alarms.IAlarmComputer> AlarmComputerFactory { private get; set; }

        internal Dalvato.Go.Alarms.IAlarmComputer AlarmComputer => AlarmComputerFactory?.Invoke();

        /// <summary>
        /// Guards the activity flags, the shared connection and command disposal so that opening
        /// and closing never interleave.
        /// </summary>
        private readonly object _configurationActivitySync = new object();

        /// <summary>
        /// One flag per activity. Index 0 is the keep-open flag, and the others are set by the
        /// activities that are using the connection.
        /// </summary>
        private bool[] _activityStatus;

        /// <summary>
        /// Filled by reflection on the first close and reused after that, so the field scan runs
        /// once per instance.
        /// </summary>
        private List<FieldInfo> _commandFields;

        /// <summary>
        /// Connection.
        /// </summary>
        protected SqlConnection _connection;

        /// <summary>
        /// Unique Command for keeping identity.
        /// </summary>
        private SqlCommand _identityCommand;

        /// <summary>
        /// Subsections.
        /// </summary>
        private List<SubsectionHandler> _subsections;

        /// <summary>
        /// Object used to synchronize connection creation (on multi-thread).
        /// </summary>
        protected internal readonly object ConnectionSynch = new object();

        /// <summary>
        /// Initializes a new instance of <see cref="SectionHandler"/>.
        /// </summary>
        protected SectionHandler()
        {
        }

        /// <summary>
        /// Checks whether this class is ready :
        /// - the connection is established.
        /// - the description is set.
        /// - the configuration is valid.
        /// </summary>
        /// <returns><value>True</value> if this object is ready, else <value>False</value>.</returns>
        public bool CheckPrerequisites()
        {
            // The connection is checked first; if it cannot be opened, the tables are not queried.
            bool result = true;

            try
            {
                CheckConnection();
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceLevel.Failure.Scope(TraceScopes.Persistence), this, "CheckPrerequisites()", (object[])null, "Connection to a section handler couldn't be opened.", ex);
                result = false;
            }

            if (!result)
            {
                return false;
            }

            // Every table is checked instead of stopping at the first missing one, so each missing
            // table gets its own trace line.
            foreach (string tableName in TableNames)
            {
                bool exists = DataHelper.Exists(tableName);

                if (!exists)
                {
                    Tracer.Trace(TraceLevel.Failure.Scope(TraceScopes.Persistence), this, "CheckPrerequisites()", (object[])null, "Table " + tableName + " does not exist.");
                }

                result &= exists;
            }

            return result;
        }

        /// <summary>
        /// Checks the consistency of the persisted data.
        /// </summary>
        public virtual void ConsistencyCheck()
        {
        }

        /// <summary>
        /// Gets a value indicating whether the handler is closing.
        /// </summary>
        /// <value><c>true</c> if the handler is closing; otherwise, <c>false</c>.</value>
        public bool IsClosing { get; set; }

        /// <summary>
        /// Traces the specified message.
        /// </summary>
        /// <param name="format">The message.</param>
        /// <param name="values">The format values.</param>
        protected static void T(string format, params object[] values)
        {
            // Tracing never throws to the caller. A format string that does not match its values
            // is traced raw instead.
            try
            {
                Tracer.Trace(FlowPersistenceScope, string.Format(format, values));
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceLevel.Failure.Scope(TraceScopes.Persistence), "Error while tracing. Message = " + format, ex);
            }
        }

        /// <summary>
        /// Checks whether the connection is established.
        /// </summary>
        protected abstract void CheckConnection();

        /// <summary>
        /// Closes the existing commands.
        /// </summary>
        private void CloseCommands()
        {
            // GetType() gives the runtime type, so a derived handler's command fields are found.
            // Only fields whose declared type is exactly SqlCommand match.
            if (_commandFields == null)
            {
                _commandFields = new List<FieldInfo>();
                _commandFields.AddRange(GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Where(f => f.FieldType == (typeof(SqlCommand))));
            }

            foreach (FieldInfo field in _commandFields)
            {
                SqlCommand command = field.GetValue(this) as SqlCommand;
                if (command != null) command.Dispose();
                // Nulling the field makes later code build a new command instead of reusing a
                // disposed one.
                field.SetValue(this, null);
            }

            // Subsections register themselves in their constructor, so their cached commands are
            // disposed together with the section's.
            foreach (SubsectionHandler subsectionHandler in Subsections)
            {
                // ReSharper disable RedundantCast
                (subsectionHandler as SubsectionHandler).CloseCommands();
                // ReSharper restore RedundantCast
            }
        }

        /// <summary>
        /// Closes the configuration connection.
        /// <para><c>NOTE</c>: see ths <see cref="SqlConnection.Dispose()"/> method documentation for more details about this method and pooling. </para>
        /// </summary>
        protected internal void CloseConnection(IConvertible currentActivity)
        {
            lock (_configurationActivitySync)
            {
                try
                {
                    // Lets OpenConnection on other threads wait until this close has finished.
                    IsClosing = true;
                    // A null activity clears every flag, including keep-open, which forces the
                    // connection to close.
                    if (currentActivity == null)
                    {
                        for (int index = 0; index < ActivityStatus.Length; index++) ActivityStatus[index] = false;
                    }
                    else
                    {
                        // The activity's integer value is the array index, so it must lie between
                        // 0 and the number of activity values minus 1.
                        ActivityStatus[currentActivity.ToInt32(null)] = false;
                    }

                    // The connection stays open while any flag is still set, including keep-open.
                    if (IsThereSomeActivity)
                    {
                        return;
                    }

                    CloseCommands();

                    if (_connection != null && _connection.State == ConnectionState.Open)
                    {
                        // NOTE : see ths SqlConnection.Dispose() method documentation for more details about this method and pooling
                        // Note that this method only closes underlying connection if no other parts of the application are using it
                        _connection.Dispose();
                        // Nulling the field makes Connection or OpenConnection create a fresh
                        // connection next time.
                        _connection = null;
                    }
                }
                catch (Exception ex)
                {
                    // Close errors are traced but not rethrown, and the finally block still clears
                    // IsClosing.
                    Tracer.Trace(TraceLevel.Failure.Scope(TraceScopes.Persistence), this, "CheckConnection(IConvertible currentActivity)", new object[] { currentActivity }, "Error during connection closing on database. " + DataHelper.GetSqlErrorMessages(ex), ex);
                    DebugHelper.Break(ex);
                }
                finally
                {
                    IsClosing = false;
                }
            }
        }

        /// <summary>
        /// Deletes a persisted object.
        /// <param name="persisted">The object to delete in the database.</param>
        /// <param name="transaction">The transaction to use.</param>
        /// <param name="commandText">The command text.</param>
        /// </summary>
        protected internal void DeletePersistedObject(IPersisted<int> persisted, SqlTransaction transaction, string commandText)
        {
            // NOTE : since connection pooling is activated, we'll just call Dispose() when we want to close it (it'll only close the underlying connection 
            //        			if no other parts of the application are using it)
            //        	SEE MSDN URL : http://msdn.microsoft.com/en-us/library/8xx3tyca.aspx (SQL Server Connection Pooling (ADO.NET))
            using (SqlCommand command = new SqlCommand())
            {
                // The shared connection is used without being opened here, so the caller must have
                // opened it first. The transaction must belong to this same connection.
                command.Connection = Connection;
                command.CommandType = CommandType.Text;
                command.CommandText = commandText;
                command.Transaction = transaction;
                // The command text must refer to the @Id parameter.
                command.Parameters.Add("@Id", SqlDbType.Int).Value = persisted.PersistenceState.Id;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Gets the last identity created in the database for a specific command through transaction.
        /// </summary>
        /// <param name="command">A <see cref="SqlCommand"/> object associated with a connection to query.</param>
        /// <returns>The last identity created.</returns>
        protected internal int GetLastIdentity(SqlCommand command)
        {
            // With a pending transaction, SqlClient requires the identity query to join that
            // transaction. That is why the transaction is preferred over the bare connection.
            return command.Transaction != null ? GetLastIdentity(command.Transaction) : GetLastIdentity(command.Connection);
        }

        /// <summary>
        /// Gets the last identity created in the database for a specific transaction.
        /// </summary>
        /// <param name="transaction">A <see cref="SqlTransaction"/> object associated with a connection to query.</param>
        /// <returns>The last identity created.</returns>
        protected internal int GetLastIdentity(SqlTransaction transaction)
        {
            try
            {
                // A null transaction falls back to the shared connection.
                SqlConnection connection = transaction != null ? transaction.Connection : Connection;
                // The cached command is reused only when both the transaction and the connection
                // match. Otherwise it is rebuilt.
                if (_identityCommand == null ||
                    transaction != _identityCommand.Transaction ||
                    _identityCommand.Connection != connection)
                {
                    _identityCommand = new SqlCommand();
                    // @@IDENTITY is the last identity created on this session in any table, so it
                    // must run on the insert's connection right after the insert.
                    _identityCommand.CommandText = "SELECT @@IDENTITY";
                    _identityCommand.CommandType = CommandType.Text;
                    _identityCommand.Connection = connection;
                    _identityCommand.Transaction = transaction;
                    _identityCommand.Prepare();
                }

                int result = _identityCommand.ExecuteScalar().ToInt32();
                // An unassigned id only triggers a debug break. The value is still returned.
                if (result == Integer1BasedPersistenceState.UnassignedPersistenceId)
                    DebugHelper.Break();
                return result;
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceLevel.Failure.Scope(TraceScopes.Persistence), this, "GetLastIdentity(SqlTransaction transaction)", new object[] { transaction }, "Error during getting last identity. " + DataHelper.GetSqlErrorMessages(ex), ex);
                // The error is traced and then rethrown, so the caller's transaction logic sees
                // the failure.
                throw;
            }
        }

        /// <summary>
        /// Gets the last identity created in the database for a specific connection.
        /// </summary>
        /// <param name="connection">A <see cref="SqlConnection"/> object to query.</param>
        /// <returns>The last identity created.</returns>
        private int GetLastIdentity(SqlConnection connection)
        {
            try
            {
                // Only the connection is compared here.
                if (_identityCommand == null ||
                    connection != _identityCommand.Connection)
                {
                    _identityCommand = new SqlCommand
                    {
                        CommandText = "SELECT @@IDENTITY",
                        CommandType = CommandType.Text,
                        Connection = connection,
                        Transaction = null
                    };
                    _identityCommand.Prepare();
                }

                int result = _identityCommand.ExecuteScalar().ToInt32();
                if (result == Integer1BasedPersistenceState.UnassignedPersistenceId)
                    DebugHelper.Break();
                return result;
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceLevel.Failure.Scope(TraceScopes.Persistence), this, "GetLastIdentity(SqlConnection connection)", new object[] { connection }, "Error during getting last identity. " + DataHelper.GetSqlErrorMessages(ex), ex);
                throw;
            }
        }

        /// <summary>
        /// Opens a configuration connection.
        /// </summary>
        protected internal void OpenConnection(IConvertible currentActivity)
        {
            try
            {
                // wait for close
                DateTime timeout = DateTime.Now + TimeSpan.FromSeconds(10);
                // Polls every 100 ms for up to 10 s. After the timeout the open goes ahead even if
                // a close is still flagged.
                while (IsClosing && DateTime.Now < timeout)
                {
                    Thread.Sleep(100);
                }

                lock (_configurationActivitySync)
                {
                    // Clears any closing flag that is left over once this thread holds the lock.
                    IsClosing = false;
                    ActivityStatus[currentActivity.ToInt32(null)] = true;
                    // The keep-open flag is refreshed from the settings on every open, so a change
                    // in the setting takes effect at the next open.
                    ActivityStatus[KeepConnectionOpenIndex] = (bool)GenericSettings.ConnectionKeepOpen;
                    if (_connection == null)
                    {
                        _connection = new SqlConnection(ConnectionString);
                    }

                    // A connection that was built by the Connection property but never opened is
                    // opened here.
                    if (_connection.State != ConnectionState.Open)
                    {
                        _connection.Open();
                    }
                }
            }
            catch (Exception ex)
            {
                DebugHelper.Break(ex);
                Tracer.Trace(TraceLevel.Failure.Scope(TraceScopes.Persistence), this, "OpenConnection(IConvertible currentActivity)", new object[] { currentActivity }, "Error during connection opening. " + DataHelper.GetSqlErrorMessages(ex), ex);
                // Rethrown after tracing, unlike CloseConnection, which swallows its errors.
                throw;
            }
        }

        /// <summary>
        /// Gets the status of each configuration activity.
        /// </summary>
        private bool[] ActivityStatus
        {
            // Created lazily with one slot per value of the activity enumeration. Activities are
            // indexed by their integer value, so those values must run from 0 to count minus 1.
            get { return _activityStatus ?? (_activityStatus = new bool[EnumHelper.GetValues(ActivityEnumerationType).Length]); }
        }

        /// <summary>
        /// Gets the type of the configuration activity enumeration.
        /// </summary>
        protected abstract Type ActivityEnumerationType { get; }

        /// <summary>
        /// Gets the configuration SqlConnection.
        /// </summary>
        protected internal SqlConnection Connection
        {
            // Creates the connection without opening it, and does so outside the lock.
            get { return _connection ?? (_connection = new SqlConnection(ConnectionString)); }
        }

        /// <summary>
        /// Gets the connection string used to load the whole configuration.
        /// </summary>
        protected static string ConnectionString
        {
            get { return DataHelper.ConnectionString; }
        }

        private bool IsThereSomeActivity
        {
            get { return ActivityStatus.Any(a => a); }
        }

        /// <summary>
        /// Gets a value indicating whether there is some activity besides keep open activity.
        /// </summary>
        protected bool IsThereSomeActivityOtherThanKeepOpen
        {
            // Ignores the keep-open slot. For example, flags {true, false, false} give false.
            get { return ActivityStatus.Where((a, index) => index != KeepConnectionOpenIndex && a).Any(); }
        }

        /// <summary>
        /// Gets the subsections.
        /// </summary>
        protected internal List<SubsectionHandler> Subsections
        {
            // Filled by SubsectionHandler constructors. Entries are never removed.
            get { return _subsections ?? (_subsections = new List<SubsectionHandler>()); }
        }

        /// <summary>
        /// Gets the names of the tables contained in this section.
        /// </summary>
        protected abstract IEnumerable<string> TableNames { get; }
    }
}
