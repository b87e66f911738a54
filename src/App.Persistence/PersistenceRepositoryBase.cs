/*
 * Serves as the base for repositories that belong to a PersistenceBase parent. Each repository
 * adds itself to the parent's Children when it is constructed and forwards its execution and state
 * helpers to that parent. DisposeCommands finds SqlCommand fields through reflection, so derived
 * repositories can release their commands without listing them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;

namespace App.Persistence
{
    internal class PersistenceRepositoryBase
    {
        private readonly PersistenceBase _parent;
        private List<FieldInfo> _commandFields;

        protected PersistenceRepositoryBase(PersistenceBase parent)
        {
            _parent = parent;
            Parent.Children.Add(this);
        }

        private static readonly TraceScope Scope = new TraceScope(
            TraceLevel.INFO,
            TraceScopes.Persistence,
            nameof(PersistenceRepositoryBase)
        );

        internal PersistenceBase Parent => _parent;
        protected SqlConnection Connection => Parent.Connection;

        internal void DisposeCommands()
        {
            if (_commandFields == null)
            {
                _commandFields = new List<FieldInfo>();
                // The field list is built once per instance and then cached. Only fields declared
                // exactly as SqlCommand count, and GetFields on the runtime type does not return
                // private fields of intermediate base classes.
                _commandFields.AddRange(
                    GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(
                        fieldInfo =>
                            fieldInfo.FieldType == typeof(SqlCommand)));
            }

            foreach (var field in _commandFields)
            {
                var command = field.GetValue(this) as SqlCommand;
                if (command != null)
                {
                    command.Dispose();
                }

                // Every matching field is set to null, even one that was already null, so a later
                // call finds nothing left to dispose.
                field.SetValue(this, null);
            }
        }

        protected static void TraceFormat(
            string format,
            params object[] args)
        {
            try
            {
                // If string.Format throws, for example on a placeholder that has no matching
                // argument, the catch logs an error with the raw format string instead of passing
                // the exception to the caller.
                Tracer.Trace(Scope, string.Format(format, args));
            }
            catch (Exception exception)
            {
                Tracer.Trace(
                    TraceLevel.ERROR.Scope(TraceScopes.Persistence),
                    nameof(SetOrdinal) + format,
                    exception);
            }
        }

        protected void SetValue(IConvertible value)
            => Parent.ReleaseState(value);

        protected void Persist(
            IPersisted<int> persisted,
            SqlTransaction transaction,
            string tableName)
            => Parent.UpdatePersistenceState(persisted, transaction, tableName);

        protected int ExecuteCommand(SqlCommand command) => Parent.GetPersistenceId(command);
        protected int ExecuteCommand(SqlTransaction transaction) => Parent.GetPersistenceId(transaction);

        protected void SetOrdinal(IConvertible value) => Parent.ReopenConnection(value);
    }
}
