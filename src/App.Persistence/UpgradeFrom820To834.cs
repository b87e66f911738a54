using System;

namespace App.Persistence
{
    class UpgradeFrom820To834 : UpgradeStep
    {
        private static readonly string SecondUpdateScript = StringTable.Get(94368);

        private static readonly string FirstUpdateScript = StringTable.Get(95498);

        /// <summary>
        /// Applies the modification to the schema without checking for an
        /// existing one.
        /// </summary>
        /// <param name="context">Persistence context.</param>
        /// <returns>true if the upgrade is consistent; false otherwise.</returns>
        public override bool Execute(PersistenceContext context)
        {
            var success = true;

            // FirstUpdateScript runs before SecondUpdateScript whatever order the fields are
            // declared in; the &= still runs every script after a failure.
            success &= DataHelper.ExecuteNonQueryWithTimeout(FirstUpdateScript, null);
            success &= DataHelper.ExecuteNonQueryWithTimeout(SecondUpdateScript, null);
            success &= DataHelper.ExecuteNonQueryWithTimeout(StringTable.Get(89172), null);

            // True only if all three scripts reported success.
            return success;
        }

        /// <summary>
        /// This script can upgrade a schema having the version 8.2.0.0.
        /// </summary>
        public override System.Version FromVersion
        {
            get { return new System.Version(8, 2, 0, 0); }
        }

        /// <summary>
        /// Update to version 8.3.4.0.
        /// </summary>
        public override System.Version ToVersion
        {
            get { return new System.Version(8, 3, 4, 0); }
        }
    }
}
