using App.Persistence;
using System;
using System.IO;
using Dalvato.Go.Common;
using Dalvato.Go.Constants;
using Dalvato.Go.Persistence.Manager;
using Dalvato.Go.Trace;
using Dalvato.Utils.Persistence.Sql;
using ExecuteSql = Dalvato.Utils.Persistence.Sql.ExecuteSql;

namespace Dalvato.Go.Persistence.Sql.Updates.History
{
    internal class SqlUpdate_8450_To_8460 : SqlUpgradeStep
    {
        public SqlUpdate_8450_To_8460()
        {

        }

        public override bool Apply(SqlPersistenceManager manager)
        {
            var deletePostgreResult = ExecuteSql.ExecuteScriptFile.WithFormat(
                Path.Combine(Paths.SqlScriptsFolder, "SequentialDataSetIndexes.sql"),
                DataHelper.ConnectionPassword);

            // Only Success counts as passing; every other ExecuteScriptResult value leads to the
            // trace below.
            if (deletePostgreResult != ExecuteSql.ExecuteScriptResult.Success)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence),
                    string.Format(
                        @"Error while applying DB update {0} to {1}: {2}. It is a non critical step: continuing anyway.",
                        FromVersion, ToVersion, deletePostgreResult));

                
            }
            // Returned whatever the script result was, so a failed script never stops the upgrade.
            return true;

        }

        public override Version FromVersion
        {
            get
            {
                return new Version(8, 4, 5, 0);
            }
        }

        public override Version ToVersion
        {
            get
            {
                return new Version(8, 4, 6, 0);
            }
        }
    }
}
