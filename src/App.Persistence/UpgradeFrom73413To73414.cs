using System;

namespace App.Persistence
{
    /// <summary>
    /// Upgrade of the database schema from 7.3.4.13 to 7.3.4.14.
    /// </summary>
    class UpgradeFrom73413To73414 : UpgradeStep
    {
        /// <summary>
        /// Applies the modification to the schema without checking for an existing one.
        /// </summary>
        /// <param name="context">Persistence context.</param>
        /// <returns>true if the upgrade is consistent; false otherwise.</returns>
        public override bool Execute(PersistenceContext context)
        {
            return true;
        }

        /// <summary>
        /// This script can upgrade a schema having the version 7.3.4.13.
        /// </summary>
        public override System.Version FromVersion
        {
            // Must equal the ToVersion of the step before it, or the chain of upgrades breaks at
            // this point.
            get { return new System.Version(7, 3, 4, 13); }
        }

        /// <summary>
        /// Update to version 7.3.4.14.
        /// </summary>
        public override System.Version ToVersion
        {
            get { return new System.Version(7, 3, 4, 14); }
        }
    }
}
