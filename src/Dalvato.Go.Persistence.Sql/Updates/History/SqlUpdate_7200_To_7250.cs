using System;
using Dalvato.Go.Common;
using Dalvato.Go.Constants;
using Dalvato.Go.Persistence.Manager;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Persistence.Sql.Updates.History
{
    internal class SqlUpdate_7200_To_7250 : SqlUpgradeStep
    {
        public SqlUpdate_7200_To_7250()
        {
            
        }

        /// <summary>
        /// Touches no table and always returns true, so this step cannot fail and only moves the
        /// version on to 7.2.5.0.
        /// </summary>
        public override bool Apply(SqlPersistenceManager manager)
        {
            return true;
        }

        public override Version FromVersion
        {
            get
            {
                return new Version(7, 2, 0, 0);
            }
        }

        public override Version ToVersion
        {
            get
            {
                return new Version(7, 2, 5, 0);
            }
        }
    }
}
