using System;

namespace App.Persistence
{
    /// <summary>
    /// Upgrade of the database schema from 7.4.0.0 to 7.4.5.0.
    /// </summary>
    class UpgradeFrom740To745 : UpgradeStep
    {
        /// <summary>
        /// Applies the modification to the schema without checking for an
        /// existing one.
        /// </summary>
        /// <param name="context">Persistence context.</param>
        /// <returns>true if the upgrade is consistent; false otherwise.</returns>
        public override bool Execute(PersistenceContext context)
        {
            // Starts true so each script result can be ANDed in; one failing script turns the
            // whole step false.
            var success = true;

            // The non-short-circuit &= means the follow-up script still runs after this one fails.
            success &= DataHelper.ExecuteNonQueryWithTimeout(StringTable.Get(92288), null);
            success &= ExecuteFollowUpScript();

            return success;
        }

        /// <summary>
        /// This script can upgrade a schema having the version 7.4.0.0.
        /// </summary>
        public override System.Version FromVersion
        {
            get { return new System.Version(7, 4, 0, 0); }
        }

        /// <summary>
        /// Update to version 7.4.5.0.
        /// </summary>
        public override System.Version ToVersion
        {
            get { return new System.Version(7, 4, 5, 0); }
        }

        private bool ExecuteFollowUpScript()
        {
            // Runs after the main script, so it sees the schema that script left behind.
            return DataHelper.ExecuteNonQueryWithTimeout(StringTable.Get(92542), null);
        }
    }
}
