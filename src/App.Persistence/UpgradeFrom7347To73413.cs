using System;
using Dalvato.Go.Business;
using Dalvato.Go.Trace;
using Dalvato.Go.Constants;
using Dalvato.Utils.Persistence.Sql.ExecuteSql;
using Dalvato.Go.Common;

namespace App.Persistence
{
    /// <summary>
    /// Upgrade of the database schema from 7.3.4.7 to 7.3.4.13.
    /// </summary>
    class UpgradeFrom7347To73413 : UpgradeStep
    {
        /// <summary>
        /// Applies the modification to the schema without checking for an
        /// existing one.
        /// </summary>
        /// <param name="context">Persistence context.</param>
        /// <returns>True if the upgrade is consistent; false otherwise.</returns>
        public override bool Execute(PersistenceContext context)
        {
            return true;
        }

        /// <summary>
        /// This script can upgrade a schema having the version 7.3.4.7.
        /// </summary>
        public override System.Version FromVersion
        {
            get { return new System.Version(7, 3, 4, 7); }
        }

        /// <summary>
        /// Update to version 7.3.4.13.
        /// </summary>
        public override System.Version ToVersion
        {
            get { return new System.Version(7, 3, 4, 13); }
        }
    }
}
