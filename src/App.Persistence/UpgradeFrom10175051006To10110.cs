using System;

namespace App.Persistence
{
    class UpgradeFrom10175051006To10110 : UpgradeStep
    {
        /// <summary>
        /// Run after UpdateScript with 0 passed as the second argument, unlike the null passed for
        /// UpdateScript.
        /// </summary>
        private static readonly string FirstCheckScript = StringTable.Get(97981);

        private static readonly string SecondCheckScript = StringTable.Get(98365);

        private static readonly string UpdateScript = StringTable.Get(99411);

        /// <summary>
        /// This script can upgrade a schema having the version 10.1.7.5051006.
        /// </summary>
        public override System.Version FromVersion
        {
            // Must equal the ToVersion of the 10.0.0.2841513 step, including its revision 5051006.
            get { return new System.Version(10, 1, 7, 5051006); }
        }

        /// <summary>
        /// Update to version 10.1.10.0.
        /// </summary>
        public override System.Version ToVersion
        {
            get { return new System.Version(10, 1, 10, 0); }
        }

        /// <summary>
        /// Applies the modification to the schema without checking for an
        /// existing one.
        /// </summary>
        /// <param name="context">Persistence context.</param>
        /// <returns>true if the upgrade is consistent; false otherwise.</returns>
        public override bool Execute(PersistenceContext context)
        {
            var success = true;

            // The update runs first so that the two check scripts after it see the upgraded
            // schema.
            success &= DataHelper.ExecuteNonQueryWithTimeout(UpdateScript, null);
            success &= DataHelper.ExecuteNonQueryWithTimeout(FirstCheckScript, 0);
            success &= DataHelper.ExecuteNonQueryWithTimeout(SecondCheckScript, 0);

            return success;
        }
    }
}
