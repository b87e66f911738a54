using System;
using Dalvato.Go.Persistence.Manager;

namespace Dalvato.Go.Persistence.Sql.Updates.History
{
    internal class SqlUpdate_8460_To_84160 : SqlUpgradeStep
    {
        public SqlUpdate_8460_To_84160()
        {

        }

        /// <summary>
        /// Does nothing and always returns true, so the step always succeeds and the version
        /// becomes 8.4.16.0.
        /// </summary>
        public override bool Apply(SqlPersistenceManager manager)
        {
            return true;
        }

        public override Version FromVersion
        {
            get
            {
                return new Version(8, 4, 6, 0);
            }
        }

        public override Version ToVersion
        {
            get
            {
                return new Version(8, 4, 16, 0);
            }
        }
    }
}
