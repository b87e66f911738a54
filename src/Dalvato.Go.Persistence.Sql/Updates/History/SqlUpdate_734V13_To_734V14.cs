using System;
using System.Data.SqlTypes;
using Dalvato.Go.Common;
using Dalvato.Go.Constants;
using Dalvato.Go.Persistence.Manager;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Persistence.Sql.Updates.History
{
    internal class SqlUpdate_734V13_To_734V14 : SqlUpgradeStep
    {
        public SqlUpdate_734V13_To_734V14()
        {
            
        }

        /// <summary>
        /// Sends nothing to the database and always returns true, so the step succeeds and the
        /// upgrade goes on from 7.3.4.14.
        /// </summary>
        public override bool Apply(SqlPersistenceManager manager)
        {
            return true;
        }

        public override Version FromVersion
        {
            get
            {
                return new Version(7, 3, 4, 13);
            }
        }

        public override Version ToVersion
        {
            get
            {
                return new Version(7, 3, 4, 14);
            }
        }
    }
}
