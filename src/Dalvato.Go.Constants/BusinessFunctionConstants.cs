/*
 * Assigns one number to each operation that a user can switch on or off. The numbers run from 0 to
 * 16 with no gaps, and -1 means none. Each value is const, so it is copied into every assembly
 * that uses it when that assembly compiles. A changed number only takes effect there after a
 * rebuild.
 */
using System;

namespace Dalvato.Go.Constants {

    /// <summary>
    /// List of "Operations" that a user can enable or disable.
    /// </summary>
    public static class BusinessFunctionConstants {

        /// <summary>
        /// -1 lies outside the 0 to 16 range used by the operations, so it can mark the absence of
        /// one without clashing.
        /// </summary>
        public const Int32 NO_BUSINESS_FUNCTION                 = -1;
        /// <summary>
        /// The leading zeros in 00 to 09 make plain decimal literals, because C# has no octal form,
        /// so 08 is eight.
        /// </summary>
        public const Int32 ALARM_CONFIGURATION                  = 00;
        public const Int32 COMMANDS                             = 01;
        public const Int32 COMPUTER_REBOOT_AND_IP_ADDRESS_MANAGEMENT  = 02;
        public const Int32 NETWORK_DISCOVERY                    = 03;
        public const Int32 PARAMETERS                           = 04;
        public const Int32 START_STOP_ACQUISITIONS              = 05;
        public const Int32 UPGRADE_APPLICATION                  = 06;
        public const Int32 UPGRADE_DRIVERS                      = 07;
        public const Int32 UPGRADE_LICENSE                      = 08;
        public const Int32 USER_MANAGEMENT                      = 09;
        public const Int32 ARCHIVE_MANAGEMENT                   = 10;
        public const Int32 HISTORICAL_DATA_RETRIVAL             = 11;
        public const Int32 RVD                                  = 12;
        public const Int32 DATA_TRANSFER                        = 13;
        public const Int32 LAYOUT                               = 14;
        public const Int32 WEB_ACCESS                           = 15;
        public const Int32 OFFLINE_NETWORK_MODE                 = 16;
    }
}
