using System;
using Dalvato.Go.Common;
using Dalvato.Go.Constants;
using Dalvato.Go.Persistence.Manager;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Persistence.Sql.Updates.History
{
    internal class SqlUpdate_7250_To_7346 : SqlUpgradeStep
    {
        public SqlUpdate_7250_To_7346()
        {
            
        }

        /// <summary>
        /// Does nothing and always returns true, so the step always succeeds and hands on to the
        /// step that starts at 7.3.4.6.
        /// </summary>
        public override bool Apply(SqlPersistenceManager manager)
        {
            return true;
        }

        public override Version FromVersion
        {
            get
            {
                return new Version(7, 2, 5, 0);
            }
        }

        public override Version ToVersion
        {
            get
            {
                return new Version(7, 3, 4, 6);
            }
        }
    }
}
