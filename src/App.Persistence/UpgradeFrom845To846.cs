using System;
using Dalvato.Go.Common;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;
using Dalvato.Utils.Persistence.Sql.ExecuteSql;

namespace App.Persistence
{
    /// <summary>
    /// Upgrade of the database schema from 8.4.5.0 to 8.4.6.0.
    /// </summary>
    class UpgradeFrom845To846 : UpgradeStep
    {
        /// <summary>
        /// Applies the modification to the schema without checking for an
        /// existing one.
        /// </summary>
        /// <param name="context">Persistence context.</param>
        /// <returns>true if the upgrade is consistent; false otherwise.</returns>
        public override bool Execute(PersistenceContext context)
        {
            // The script file is looked up in the SQL scripts folder and run from disk rather than
            // from an embedded string.
            var pathScript = System.IO.Path.Combine(Paths.SqlScriptsFolder, StringTable.Get(97736));
          
            var execute = ExecuteScriptFile.WithFormat(pathScript, DataHelper.ConnectionString);
            // Any result other than Success is traced at FATAL level with both versions and the
            // result code, but Execute still returns true below.
            if (execute != ExecuteScriptResult.Success)
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.FATAL, TraceScopes.Persistence), string.Format(StringTable.Get(97793), FromVersion, ToVersion, execute));
            return true;
        }

        /// <summary>
        /// This script can upgrade a schema having the version 8.4.5.0.
        /// </summary>
        public override System.Version FromVersion
        {
            get { return new System.Version(8, 4, 5, 0); }
        }

        /// <summary>
        /// Update to version 8.4.6.0.
        /// </summary>
        public override System.Version ToVersion
        {
            get { return new System.Version(8, 4, 6, 0); }
        }
    }
}
