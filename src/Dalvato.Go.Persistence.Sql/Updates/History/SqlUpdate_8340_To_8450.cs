using System;
using Dalvato.Go.Persistence.Manager;

namespace Dalvato.Go.Persistence.Sql.Updates.History
{
    internal class SqlUpdate_8340_To_8450 : SqlUpgradeStep
    {              
        public SqlUpdate_8340_To_8450()
        {

        }

        /// <summary>
        /// Runs no SQL and always returns true, so the step always succeeds and only moves the
        /// version on to 8.4.5.0.
        /// </summary>
        public override bool Apply(SqlPersistenceManager manager)
        {            
            return true;
        }

        public override Version FromVersion
        {
            get
            {
                return new Version(8, 3, 4, 0);
            }
        }

        public override Version ToVersion
        {
            get
            {
                return new Version(8, 4, 5, 0);
            }
        }
    }
}
