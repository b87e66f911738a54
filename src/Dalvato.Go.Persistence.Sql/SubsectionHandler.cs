using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Persistence.Sql
{
    /// <summary>
    /// This class contains general-purpose methods to handle a subsection.
    /// </summary>
    internal class SubsectionHandler
    {
        /// <summary>
        /// Trace scope shared by every call to T, created once per process.
        /// </summary>
        private static readonly TraceScope FlowPersistenceScope = new TraceScope(TraceLevel.Flow, TraceScopes.Persistence, "Flow");

        /// <summary>
        /// Reflected SqlCommand fields of the runtime subsection type, collected once and cached.
        /// </summary>
        private List<FieldInfo> _commandFields;

        /// <summary>
        /// Called from the parent's CloseCommands while the parent holds its activity lock.
        /// </summary>
        internal void CloseCommands()
        {
            if (_commandFields == null)
            {
                _commandFields = new List<FieldInfo>();
                _commandFields.AddRange(GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Where(f => f.FieldType == (typeof(SqlCommand))));
            }

            foreach (FieldInfo field in _commandFields)
            {
                SqlCommand command = field.GetValue(this) as SqlCommand;
                if (command != null) command.Dispose();
                // Nulling the field makes the subsection rebuild the command after the connection
                // reopens.
                field.SetValue(this, null);
            }
        }

        /// <summary>
        /// Traces the specified message.
        /// </summary>
        /// <param name="format">The message.</param>
        /// <param name="values">The format values.</param>
        protected static void T(string format, params object[] values)
        {
            // Tracing never throws to the caller; a failure is traced with the raw format.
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
        /// Initializes a new instance of <see cref="SubsectionHandler"/>.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected SubsectionHandler(SectionHandler parent)
        {
            // The parent must not be null, because the next line dereferences it.
            Parent = parent;
            // Registration lets the parent dispose this subsection's commands when it closes the
            // connection.
            Parent.Subsections.Add(this);
        }

        /// <summary>
        /// Closes the configuration connection.
        /// </summary>
        /// <param name="currentActivity">The current activity.</param>
        protected void CloseConnection(IConvertible currentActivity)
        {
            // Connection work is delegated, so subsections share the parent's single connection
            // and activity flags.
            Parent.CloseConnection(currentActivity);
        }

        /// <summary>
        /// Deletes a persisted object.
        /// <param name="persisted">The persisted object to delete.</param>
        /// <param name="transaction">The transaction to use.</param>
        /// <param name="commandText">The command text.</param>
        /// </summary>
        protected void DeletePersistedObject(IPersisted<int> persisted, SqlTransaction transaction, string commandText)
        {
            Parent.DeletePersistedObject(persisted, transaction, commandText);
        }

        /// <summary>
        /// Gets the last identity created in the database for a specific command.
        /// </summary>
        /// <param name="command">A <see cref="SqlCommand"/> object associated with a connection to query.</param>
        /// <returns>The last identity created.</returns>
        protected int GetLastIdentity(SqlCommand command)
        {
            return Parent.GetLastIdentity(command);
        }

        /// <summary>
        /// Gets the last identity created in the database for a specific transaction.
        /// </summary>
        /// <param name="transaction">A <see cref="SqlTransaction"/> object associated with a connection to query.</param>
        /// <returns>The last identity created.</returns>
        protected int GetLastIdentity(SqlTransaction transaction)
        {
            return Parent.GetLastIdentity(transaction);
        }

        /// <summary>
        /// Opens a configuration connection.
        /// </summary>
        /// <param name="currentActivity">The current activity.</param>
        protected void OpenConnection(IConvertible currentActivity)
        {
            Parent.OpenConnection(currentActivity);
        }

        /// <summary>
        /// Gets the configuration SqlConnection.
        /// </summary>
        protected SqlConnection Connection
        {
            get { return Parent.Connection; }
        }

        protected Dalvato.Go.Alarms.IAlarmComputer AlarmComputer => Parent.AlarmComputer;

        /// <summary>
        /// Set once in the constructor.
        /// </summary>
        private SectionHandler Parent { get; set; }
    }
}
