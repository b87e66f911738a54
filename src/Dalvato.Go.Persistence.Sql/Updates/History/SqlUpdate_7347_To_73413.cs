using System;
using Dalvato.Go.Common;
using Dalvato.Go.Constants;
using Dalvato.Go.Persistence.Manager;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Persistence.Sql.Updates.History
{
    internal class SqlUpdate_7347_To_73413 : SqlUpgradeStep
    {
        public SqlUpdate_7347_To_73413()
        {
            
        }

        /// <summary>
        /// Does nothing and always returns true, so the only effect of this step is that the
        /// version becomes 7.3.4.13.
        /// </summary>
        public override bool Apply(SqlPersistenceManager manager)
        {
            return true;
        }

        public override Version FromVersion
        {
            get
            {
                return new Version(7, 3, 4, 7);
            }
        }

        public override Version ToVersion
        {
            get
            {
                return new Version(7, 3, 4, 13);
            }
        }
    }
}
