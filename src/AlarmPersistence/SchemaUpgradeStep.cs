/*
 * An abstract upgrade step that applies to a range of schema versions, with scopes and an Apply
 * method that subclasses fill in. Steps sort by ascending MinVersion, and steps with the same
 * MinVersion sort by descending MaxVersion. The static helpers run SQL and trace the outcome under
 * the persistence scope.
 */
using System;
using System.Collections.Generic;
using Ixvoto.Constants;
using System.Data.SqlClient;
using Ixvoto.Trace;
namespace AlarmPersistence
{
    internal abstract class SchemaUpgradeStep : IComparable<SchemaUpgradeStep>
    {
        private System.Collections.Generic.List<string> scopes;
        /// <summary>
        /// Copies DefaultScopes on first access only. Later edits stay in this list, and changes to
        /// DefaultScopes after that point are not seen.
        /// </summary>
        public List<string> Scopes { get { if (null == scopes) { scopes = new List<string>(DefaultScopes); } return scopes; } }
        public abstract System.Version MinVersion { get; }
        public abstract System.Version MaxVersion { get; }
        public int CompareTo(SchemaUpgradeStep other)
        {
            int result = MinVersion.CompareTo(other.MinVersion);
            if (0 != result) return result;
            // Example: steps 6.1–7.0 and 6.1–6.5 have equal MinVersion, and comparing 7.0 with 6.5
            // gives 1, negated to -1, so the wider 6.1–7.0 step sorts first.
            return -1 * MaxVersion.CompareTo(other.MaxVersion);
        }
        public abstract bool Apply(UpgradeContext context);
        protected static bool CheckAndTrace(String description, String sql)
        {
            bool success = SqlHelper.ExecuteNonQuery(sql);
            TraceResult(success, description);
            return success;
        }
        protected static void TraceResult(bool success, String description)
        {
            // A failure is traced at Error and a success at Info, each with its own message
            // template.
            TraceLevel level = success ? TraceLevel.Info : TraceLevel.Error;
            String message = success ? string.Format(StringTable.Get(28), description) : string.Format(StringTable.Get(1), description);
            Tracer.Trace(level.Scope(Ixvoto.Constants.TraceScopes.Persistence), StringTable.Get(105) + message);
        }
        protected virtual IEnumerable<String> DefaultScopes { get { return new String[] { }; } }
    }
}
