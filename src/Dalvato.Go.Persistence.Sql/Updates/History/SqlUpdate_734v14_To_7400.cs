using App.Persistence;
using System;
using Dalvato.Go.Persistence.Manager;

namespace Dalvato.Go.Persistence.Sql.Updates.History
{
    internal class SqlUpdate_734v14_To_7400 : SqlUpgradeStep
    {
        public SqlUpdate_734v14_To_7400()
        {

        }

        public override bool Apply(SqlPersistenceManager manager)
        {
            // COL_LENGTH is NULL only when the column is absent, so running this again changes
            // nothing. The named DEFAULT 0 lets a NOT NULL column be added, and every existing
            // Profiles row gets 0.
            var output = true;

            // add profiles' column
            output &= DataHelper.ExecuteNonQueryWithTimeout(
@"IF COL_LENGTH('dbo.Profiles', 'IsAutomatic') IS NULL
BEGIN
    ALTER TABLE [Profiles] ADD IsAutomatic bit NOT NULL CONSTRAINT DF_Profiles_IsAutomatic DEFAULT 0
END");

            return output;
        }

        public override Version FromVersion
        {
            get
            {
                return new Version(7, 3, 4, 14);
            }
        }

        public override Version ToVersion
        {
            get
            {
                return new Version(7, 4, 0, 0);
            }
        }
    }
}
