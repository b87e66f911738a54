using System;

namespace App.Persistence
{
    class UpgradeFrom10111To1031 : UpgradeStep
    {
        private static readonly string UpgradeScript = StringTable.Get(106388);
        
        /// <summary>
        /// This script can upgrade a schema having the version 10.1.11.0.
        /// </summary>
        public override Version FromVersion
        {
            get { return new Version(10, 1, 11, 0); }
        }

        /// <summary>
        /// Update to version 10.3.1.0.
        /// </summary>
        public override Version ToVersion
        {
            get { return new Version(10, 3, 1, 0); }
        }

        /// <summary>
        /// Applies the modification to the schema without checking for an existing one.
        /// </summary>
        /// <param name="context">Persistence context.</param>
        /// <returns>True if the upgrade is consistent; false otherwise.</returns>
        public override bool Execute(PersistenceContext context)
        {
            // The step's result is just this script's result; there are no other scripts to
            // combine it with.
            return DataHelper.ExecuteNonQueryWithTimeout(UpgradeScript, null);
        }
    }
}
