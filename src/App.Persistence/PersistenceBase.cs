/*
 * Manages one shared SqlConnection for a persistence component, opening and closing it by tracking
 * which connection states are active. ReopenConnection marks a state as active and opens the
 * connection. ReleaseState clears states and, once none remain, disposes cached commands on this
 * object and its Children before closing the connection. Both run under one lock, and the
 * IsClosing flag lets ReopenConnection wait for a release in progress. Derived classes supply the
 * state enum, the required table names and Initialize, which ValidateConfiguration runs before
 * checking that each table exists. GetPersistenceId reuses one cached identity command for each
 * connection and transaction pair.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Threading;
using Dalvato.Go.Alarms;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;

namespace App.Persistence
{
    internal abstract class PersistenceBase
    {
        #region Ctors
        protected PersistenceBase(PersistenceContext manager)
        {
            _Manager = manager;
        }
        #endregion ///Ctors

        #region Private Fields
        private bool _IsClosing;
        /// <summary>
        /// Lock object that derived and same-assembly code can share. Open and close use
        /// _OpenCloseSync instead.
        /// </summary>
        protected internal readonly object syncRoot = new object();
        private readonly object _OpenCloseSync = new object();
        #endregion //Private_Fields

        #region Abstract Members

        protected abstract Type StateType { get; }
        protected abstract IEnumerable<string> RequiredKeys { get; }

        #endregion //Abstract_Members

        #region Public Members

        public bool IsClosing 
        {
            get { return _IsClosing; }
            set { _IsClosing = value; }
        }

        /// <summary>
        /// Returns false right away if Initialize throws, without checking any table. Otherwise it
        /// checks every name in RequiredKeys and does not stop at the first missing one, so each
        /// missing table gets its own trace entry. An empty RequiredKeys yields true.
        /// </summary>
        public bool ValidateConfiguration()
        {
            bool bRet = true;
            try
            {
                Initialize();
            }
            catch (Exception ex)
            {
                // Tracciamo
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.ERROR, TraceScopes.Persistence), this, String.Format("InitializeTables()"), null, "Couldn't Initialize Tables.", ex);
                bRet = false;
            }

            if (!bRet)
            {
                return false;
            }

            foreach (string tableName in RequiredKeys)
            {
                bool bCheck = DataHelper.Exists(tableName);
                if(!bCheck)
                {
                    Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.ERROR, TraceScopes.Persistence), this, string.Format("InitializeTables()"), null, string.Format("The Check for table {0} returned false. All the functions that make use of this table are likely to not behave correctly.", tableName));
                }
                bRet &= bCheck;
            }

            return bRet;
        }

        public virtual void OnInitialized()
        {
        }

        #endregion

        internal IAlarmComputer AlarmComputer { get { return Manager.AlarmComputer; } }

        #region Protected and Private Members

        protected abstract void Initialize();
        
        /// <summary>
        /// Creates the connection lazily but never opens it. Commands built on it need
        /// ReopenConnection to have run first.
        /// </summary>
        protected internal SqlConnection Connection { get { return connection ?? (connection = new SqlConnection(ConnectionString)); } }

        protected internal List<PersistenceRepositoryBase> Children { get { return _BaseList ?? (_BaseList = new List<PersistenceRepositoryBase>()); } }

        /// <summary>
        /// A null connectionType clears every state. Otherwise it clears only the slot given by the
        /// value's integer conversion, which must be below the number of values in StateType.
        /// </summary>
        protected internal void ReleaseState(IConvertible connectionType)
        {
            lock (_OpenCloseSync)
            {
                try
                {
                    // Set inside the lock so ReopenConnection, which polls this flag before taking
                    // the lock, waits while a release is running.
                    IsClosing = true;
                    //Set the type of connection to closed
                    if (connectionType == null)
                    {
                        for (int i = 0; i < _ConnectionStates.Length; i++)
                            _ConnectionStates[i] = false;
                    }
                    else
                        _ConnectionStates[connectionType.ToInt32(null)] = false;

                    //If there is even one user using the connection do nothing
                    if (_IsConnectionInUse)
                        return;
                    else
                    {
                        // Commands are disposed and their fields nulled before the connection goes
                        // away, so later use must rebuild them.
                        DisposeCommands();
                        SqlConnection sqlConnection = connection;
                        if (sqlConnection != null)
                            if (sqlConnection.State == ConnectionState.Open)
                            {
                                connection.Dispose();
                                connection = null;
                            }
                    }
                }
                catch (Exception ex)
                {
                    Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.ERROR, TraceScopes.Persistence), this, "_CloseConnection()", new object[]{ connectionType }, "Couldn't close connection. " + DataHelper.GetSqlErrorMessages(ex), ex);
                }
                finally
                {
                    // Runs even on the early return above, so IsClosing never stays true after a
                    // release.
                    IsClosing = false;
                }
            }
        }

        protected internal void UpdatePersistenceState(IPersisted<int> persisted, SqlTransaction transaction, string saveQuery)
        {
            using (SqlCommand c = new SqlCommand())
            {
                c.Connection = Connection;
                c.CommandType = CommandType.Text;
                c.CommandText = saveQuery;
                c.Transaction = transaction;
                c.Parameters.Add("@idEntity", SqlDbType.Int).Value = persisted.PersistenceState.Id;
           
                c.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Picks the transaction overload when the command is enlisted in one, so the identity
        /// query runs in the same transaction scope as the insert.
        /// </summary>
        protected internal int GetPersistenceId(SqlCommand command)
        {
            return (command.Transaction != null)
                       ? GetPersistenceId(command.Transaction)
                       : GetPersistenceId(command.Connection);
        }

        /// <summary>
        /// A null transaction falls back to the shared Connection. The cached command is rebuilt
        /// whenever its transaction or connection differ from the current ones, and is otherwise
        /// reused and re-executed.
        /// </summary>
        protected internal int GetPersistenceId(SqlTransaction transaction)
        {
            try
            {
                SqlConnection conn = transaction != null ? transaction.Connection : Connection;
                if (this._InsertCommand == null ||
                    transaction != this._InsertCommand.Transaction ||
                    this._InsertCommand.Connection != conn)
                {
                    this._InsertCommand = new SqlCommand();
                    this._InsertCommand.CommandText = DataHelper.LastIdentityQuery;
                    this._InsertCommand.CommandType = CommandType.Text;
                    this._InsertCommand.Connection = conn;
                    this._InsertCommand.Transaction = transaction;
                    this._InsertCommand.Prepare();
                }
                // Failures are traced and rethrown, so callers still see the exception.
                return DataHelper.ToInt32(_InsertCommand.ExecuteScalar());
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.ERROR, TraceScopes.Persistence), this, "Insert()", new object[]{transaction}, "Couldn't insert persisted object. " + DataHelper.GetSqlErrorMessages(ex), ex);
                throw;
            }
        }

        protected internal void ReopenConnection(IConvertible connectionType)
        {
            try
            {
                // Waits up to ten seconds, polling every 100 ms, for a ReleaseState in progress.
                // After the timeout it goes ahead anyway.
                DateTime now = DateTime.Now + TimeSpan.FromSeconds(10);
                while (IsClosing)
                {
                    Thread.Sleep(100);
                    if (DateTime.Now >= now)
                        break;
                }

                lock (_OpenCloseSync)
                {
                    // Cleared here in case the wait timed out while a release still had the flag
                    // set.
                    IsClosing = false;
                    _ConnectionStates[connectionType.ToInt32(null)] = true;
                    // Slot 0 (NoStateIndex) mirrors the keep-open setting on every reopen. If
                    // connectionType converts to 0, this line overwrites the true set just above
                    // it.
                    _ConnectionStates[0] = (bool)GenericSettings.ConnectionKeepOpen;

                    if (connection == null)
                        connection = new SqlConnection(ConnectionString);

                    if (connection.State != ConnectionState.Open)
                        connection.Open();
                }
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.ERROR, TraceScopes.Persistence), this, "_OpenConnections()", new object[]{ connectionType }, "Couldn't open connection. " + DataHelper.GetSqlErrorMessages(ex), ex);
                throw;
            }
        }

        protected static string ConnectionString
        {
            get { return DataHelper.ConnectionString; }
        }

        #endregion

        #region Private Members

        /// <summary>
        /// One slot for each value in StateType, allocated on first use. For an enum with three
        /// values the array has length 3, indexed 0 to 2.
        /// </summary>
        private bool[] _ConnectionStates
        {
            get { return _SqlConnectionStates ?? (_SqlConnectionStates = new bool[EnumHelper.GetValues(StateType).Length]); }
        }

        protected SqlConnection connection;

        private bool _IsConnectionInUse
        {
            get { return _ConnectionStates.Any(c => c); }
        }

        private bool[] _SqlConnectionStates;

        private List<FieldInfo> _SqlCommandFields;

        /// <summary>
        /// The reflected field list is built once per instance and cached. It holds every instance
        /// field of exact type SqlCommand that reflection on the runtime type returns.
        /// </summary>
        private void DisposeCommands()
        {
            if (_SqlCommandFields == null)
            {
                _SqlCommandFields = new List<FieldInfo>();
                _SqlCommandFields.AddRange(
                    this.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).
                        Where(f => f.FieldType == typeof (SqlCommand)));
            }

            // Distruggiamo gli SqlCommand
            foreach (FieldInfo sqlCommandField in _SqlCommandFields)
            {
                SqlCommand c = sqlCommandField.GetValue(this) as SqlCommand;

                if (c != null)
                {
                    c.Dispose();
                }

                // Nulling each field forces its owner to create a fresh command against the next
                // connection.
                sqlCommandField.SetValue(this, null);
            }
            
            // Chiamiamo DisposeCommands sugli oggetti distruttibili di cache.
            foreach (PersistenceRepositoryBase b in Children)
            {
                b.DisposeCommands();
            }
        }

        private readonly PersistenceContext _Manager;

        private SqlCommand _InsertCommand;

        /// <summary>
        /// Same caching as the transaction overload, but keyed only on the connection, and the
        /// command runs outside any transaction.
        /// </summary>
        private int GetPersistenceId(SqlConnection connection)
        {
            try
            {
                if (_InsertCommand == null || connection != _InsertCommand.Connection)
                {
                    _InsertCommand = new SqlCommand
                                         {
                                             CommandText = DataHelper.LastIdentityQuery,
                                             CommandType = CommandType.Text,
                                             Connection = connection,
                                             Transaction = null
                                         };
                    _InsertCommand.Prepare();
                }

                return DataHelper.ToInt32(_InsertCommand.ExecuteScalar());
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.ERROR, TraceScopes.Persistence), this, "Insert()", new object[]{connection}, "Couldn't insert persisted object. " + DataHelper.GetSqlErrorMessages(ex), ex);
                throw;
            }
        }

        #endregion

        #region Static Members

        /// <summary>
        /// A format string that does not match args is traced as an error and the message is
        /// dropped instead of throwing.
        /// </summary>
        protected static void LogInfo(string format, params object[] args)
        {
            string result;
            try
            {
                result = string.Format(format, args);
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.ERROR, TraceScopes.Persistence), "Wrong format string: " + format, ex);
                return;
            }
            
            Tracer.Trace(VerboseScope, result);
        }

        protected static void LogError(string message, Exception ex)
        {
            Tracer.Trace(ErrorScope, null, message, ex);
        }

        #endregion

        #region Private Fields
        private List<PersistenceRepositoryBase> _BaseList;
        #endregion

        #region Static Fields
        private static readonly TraceScope ErrorScope = new TraceScope(TraceLevel.VERBOSE, TraceScopes.Persistence);
        private static readonly TraceScope VerboseScope = new TraceScope(TraceLevel.VERBOSE, TraceScopes.Persistence);
        #endregion


        #region Propertyes

        /// <summary>
        /// Like _IsConnectionInUse but ignores slot 0. It is true only when a real state from
        /// StateType is active, not when the keep-open setting alone holds the connection open.
        /// </summary>
        protected bool IsAnyStateActive
        {
            get { return _ConnectionStates.Where((c, i) => (i != 0) && c).Any(); }
        }
        protected PersistenceContext Manager
        {
            get { return _Manager; }
        }

        #endregion

        /// <summary>
        /// Index of the keep-open slot that ReopenConnection writes and IsAnyStateActive skips.
        /// </summary>
        protected internal const int NoStateIndex = 0;

    }
}
