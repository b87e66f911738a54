using System;

namespace App.Persistence
{
    /// <summary>
    /// Upgrade of the database schema from 7.3.4.6 to 7.3.4.7.
    /// </summary>
    class UpgradeFrom7346To7347 : UpgradeStep
    {
        /// <summary>
        /// Applies the modification to the schema without checking for an existing one.
        /// </summary>
        /// <param name="context">Persistence context.</param>
        /// <returns>true if the upgrade is consistent; false otherwise.</returns>
        public override bool Execute(PersistenceContext context)
        {
            // Nothing to run for this step; it only raises the recorded version by one revision.
            return true;
        }

        /// <summary>
        /// This script can upgrade a schema having the version 7.3.4.6.
        /// </summary>
        public override System.Version FromVersion
        {
            get { return new System.Version(7, 3, 4, 6); }
        }

        /// <summary>
        /// Update to version 7.3.4.7.
        /// </summary>
        public override System.Version ToVersion
        {
            get { return new System.Version(7, 3, 4, 7); }
        }
    }
}
