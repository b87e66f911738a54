using System;

namespace App.Persistence
{
    class UpgradeFrom846To8416 : UpgradeStep
    {
        /// <summary>
        /// Applies the modification to the schema without checking for an
        /// existing one.
        /// </summary>
        /// <param name="context">Persistence context.</param>
        /// <returns>true if the upgrade is consistent; false otherwise.</returns>
        public override bool Execute(PersistenceContext context)
        {
            // Nothing to run, so this step cannot fail.
            return true;
        }

        /// <summary>
        /// This script can upgrade a schema having the version 8.4.6.0.
        /// </summary>
        public override System.Version FromVersion
        {
            get { return new System.Version(8, 4, 6, 0); }
        }

        /// <summary>
        /// Update to version 8.4.16.0.
        /// </summary>
        public override System.Version ToVersion
        {
            get { return new System.Version(8, 4, 16, 0); }
        }
    }
}
