using App.Persistence;
using System;
using Dalvato.Go.Common;
using Dalvato.Go.Constants;
using Dalvato.Go.Persistence.Manager;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Persistence.Sql.Updates.History
{
    internal class SqlUpdate_7500_To_8200 : SqlUpgradeStep
    {
        public SqlUpdate_7500_To_8200()
        {

        }

        public override bool Apply(SqlPersistenceManager manager)
        {
            var output = true;

            output &= DataHelper.ExecuteNonQueryWithTimeout(
@"IF COL_LENGTH('dbo.Resources', 'UserDefinedHighThreshold') IS NULL
BEGIN
    ALTER TABLE [Resources] ADD UserDefinedHighThreshold decimal(18,4)
END");

            // Each column is checked on its own, so a database that has only one of the two gets
            // just the missing one. Existing rows get NULL.
            output &= DataHelper.ExecuteNonQueryWithTimeout(
@"IF COL_LENGTH('dbo.Resources', 'UserDefinedLowThreshold') IS NULL
BEGIN
    ALTER TABLE [Resources] ADD UserDefinedLowThreshold decimal(18,4)
END");

            return output;
        }

        public override Version FromVersion
        {
            get
            {
                return new Version(7, 5, 0, 0);
            }
        }

        public override Version ToVersion
        {
            get
            {
                return new Version(8, 2, 0, 0);
            }
        }
    }
}
