using System;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;
using Dalvato.Utils.Persistence.Sql.ExecuteSql;

namespace App.Persistence
{
    /// <summary>
    /// Upgrade of the database schema from 10.1.10.0 to 10.1.11.0.
    /// </summary>
    class UpgradeFrom10110To10111 : UpgradeStep
    {
        /// <summary>
        /// This script can upgrade a schema having the version 10.1.10.0.
        /// </summary>
        public override Version FromVersion
        {
            get { return new Version(10, 1, 10, 0); }
        }

        /// <summary>
        /// Update to version 10.1.11.0.
        /// </summary>
        public override Version ToVersion
        {
            get { return new Version(10, 1, 11, 0); }
        }

        /// <summary>
        /// Applies the modification to the schema without checking for an existing one.
        /// </summary>
        /// <param name="context">Persistence context.</param>
        /// <returns>True if the upgrade is consistent; false otherwise.</returns>
        public override bool Execute(PersistenceContext context)
        {
            var success = true;

            // FormatScript fills the template with two values from the string table before it is
            // run.
            var coordinatesScript = string.Format(StringTable.Get(103399), new[] { StringTable.Get(103496), StringTable.Get(104914) });
            // Passes 0 as the second argument, as the check scripts of the previous step do.
            success &= DataHelper.ExecuteNonQueryWithTimeout(coordinatesScript, 0);

            var resourcesScript = string.Format(StringTable.Get(105512), new[] { StringTable.Get(105656), StringTable.Get(105942) });
            success &= DataHelper.ExecuteNonQueryWithTimeout(resourcesScript, 0);

            // The startup flag is set only when both scripts succeed; after a failure the resource
            // hash codes are not reconciled at startup.
            if (success)
            {
                // Asks for the resource hash codes to be reconciled at the next startup, after the
                // resources script has changed the stored resources.
                GenericSettings.DatabaseReconcileResourcesHashCodesAtStartup.Value = true;
            }

            return success;
        }
    }
}
