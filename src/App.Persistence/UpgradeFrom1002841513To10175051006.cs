using System;

namespace App.Persistence
{
    /// <summary>
    /// The tables are created and updated in a set order that must not change, so the scripts run
    /// First, Second, Third whatever order the fields are declared in.
    /// </summary>
    class UpgradeFrom1002841513To10175051006 : UpgradeStep
    {
        //L'ordine di creazione e aggiornamento delle tabelle é significativo e non puo' essere cambiato.

        private static readonly string ThirdScript = StringTable.Get(99789);

        private static readonly string FirstScript = StringTable.Get(102829);

        private static readonly string SecondScript = StringTable.Get(103109);

        /// <summary>
        /// This script can upgrade a schema having the version 10.0.0.2841513.
        /// </summary>
        public override System.Version FromVersion
        {
            get { return new System.Version(10, 0, 0, 2841513); }
        }

        /// <summary>
        /// Update to version 10.1.7.5051006.
        /// </summary>
        public override System.Version ToVersion
        {
            get { return new System.Version(10, 1, 7, 5051006); }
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

            // The &= still runs every later script after a failure, so one result of false can
            // leave the schema part-way upgraded.
            success &= DataHelper.ExecuteNonQueryWithTimeout(FirstScript, null);
            success &= DataHelper.ExecuteNonQueryWithTimeout(SecondScript, null);
            success &= DataHelper.ExecuteNonQueryWithTimeout(ThirdScript, null);

            return success;
        }
    }
}
