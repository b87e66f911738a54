/*
 * Guards one reusable SqlCommand per instance with a named system mutex, so only one caller at a
 * time uses it. TryExecute waits for the mutex, then keeps the current command or, through
 * NeedsNewCommand, disposes it and builds a new one bound to the given connection or transaction.
 * Command is readable only between a successful TryExecute and Release.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;

namespace App.Persistence
{
    internal class LeanDataAccess
    {
        private readonly string _name;
        private readonly Mutex _mutex;

        private static int _instanceCounter;

        private SqlCommand _command;
        private bool _isAcquired;

        public LeanDataAccess()
        {
            // Each instance takes its mutex name from a static counter, so the first two instances
            // use Mutex_0 and Mutex_1.
            _name = $"Mutex_{_instanceCounter++}";
            _mutex = new Mutex(false, Name);
        }

        public string Name => _name;

        public SqlCommand Command
        {
            get => _isAcquired ? _command : null;
            private set => _command = value;
        }

        private Mutex Mutex => _mutex;

        public void ResetCommand() => Command = null;

        public bool TryExecute(
            SqlConnection connection,
            SqlTransaction transaction,
            Action<SqlCommand> initialize)
        {
            if (!Mutex.WaitOne(TimeSpan.FromMinutes(2)))
            {
                return false;
            }
            // This must be set before NeedsNewCommand runs, because the Command getter returns
            // null while nothing is acquired and the stored command would then be replaced every
            // time.
            _isAcquired = true;
            if (!NeedsNewCommand(connection, transaction))
            {
                return true;
            }
            Command = new SqlCommand();
            Command.Transaction = transaction;
            // When a transaction is given, its connection replaces the passed connection, so the
            // command and the transaction share one connection.
            Command.Connection = transaction != null ? transaction.Connection : connection;
            initialize(Command);
            return true;
        }

        public void Release()
        {
            _isAcquired = false;
            try
            {
                Mutex.ReleaseMutex();
            }
            catch (Exception)
            {
            }
        }

        public bool NeedsNewCommand(SqlConnection connection, SqlTransaction transaction)
        {
            // A mismatch on any of these, or a connection that is not open, forces a rebuild, and
            // the old command is disposed here so TryExecute can replace it.
            bool needsNew = Command == null || Command.Connection != connection || Command.Connection.State != ConnectionState.Open || Command.Transaction != transaction || (transaction != null && Command.Connection != transaction.Connection);
            try
            {
                if (needsNew)
                {
                    Command?.Dispose();
                }
            }
            catch (Exception exception)
            {
                Tracer.Trace(TraceLevel.ERROR.Scope(TraceScopes.Persistence), typeof(LeanDataAccess), nameof(NeedsNewCommand), new object[]
                {
                    connection
                }, nameof(NeedsNewCommand), exception);
            }

            return needsNew;
        }
    }
}
