/*
 * Names the marker file that flags a just-finished upgrade, and the subfolders that an upgrade is
 * split into.
 */
using System;

namespace Dalvato.Go.Constants {

    public static class BootstrapConstants {
        public const String SemaphoreFileApplicationJustUpgraded = "JustUpgraded";

        #region Upgrade Subfolders

        /// <summary>
        /// Each value is a verbatim string ending in a backslash, so appending a file name gives a
        /// relative path such as Drivers\x.sys.
        /// </summary>
        public const String UpgradeApplicationSubfolder = @"Application\";
        public const String UpgradeDriverSubfolder      = @"Drivers\";
        public const String UpgradeLanguagesSubfolder   = @"Languages\";
        public const String UpgradeLicenseSubfolder     = @"License\";
        public const String UpgradeOsSubfolder          = @"OS\";

        #endregion Upgrade Subfolders
    }
}
