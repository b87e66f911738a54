/*
 * A base for components that register themselves with a parent context when constructed, and hand
 * connection access, command execution, item persistence and value or warning reports to that
 * parent. DisposeCommands uses reflection to find the instance fields of the runtime type declared
 * exactly as SqlCommand. It caches that field list on its first call, then disposes each command
 * that is set and clears its field.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Ixvoto.Trace;
using System.Linq;
using System.Reflection;
namespace AlarmPersistence
{
    internal class PersistenceComponent
    {
        /// <summary>
        /// Registration runs in the base constructor, so the parent holds the component before any
        /// subclass constructor body has run.
        /// </summary>
        protected PersistenceComponent(PersistenceContext parent) { Parent = parent; Parent.Components.Add(this); }
        private List<FieldInfo> commandFields;
        internal void DisposeCommands()
        {
            if (null == commandFields)
            {
                commandFields = new List<FieldInfo>();
                // The match is on the exact type, so fields typed as a subclass of SqlCommand are
                // skipped. GetFields on the runtime type also leaves out private fields declared
                // in its base classes.
                commandFields.AddRange(GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(field => field.FieldType.Equals(typeof(SqlCommand))));
            }
            foreach (FieldInfo field in commandFields)
            {
                SqlCommand command = field.GetValue(this) as SqlCommand;
                if (null != command) command.Dispose();
                // Clearing the field lets a repeat call skip already disposed commands, and a
                // field can be assigned a new command later.
                field.SetValue(this, null);
            }
        }
        protected SqlConnection Connection { get { return Parent.Connection; } }
        protected void ReportValue(IConvertible value) { Parent.ReportValue(value); }
        protected void PersistItem(Ixvoto.Common.IPersisted<int> item, SqlTransaction transaction, String name) { Parent.PersistItem(item, transaction, name); }
        protected int ExecuteCommand(SqlCommand command) { return Parent.ExecuteCommand(command); }
        protected int ExecuteCommand(SqlTransaction transaction) { return Parent.ExecuteCommand(transaction); }
        protected void ReportWarning(IConvertible value) { Parent.ReportWarning(value); }
        protected PersistenceContext Parent { get; set; }
    }
}
