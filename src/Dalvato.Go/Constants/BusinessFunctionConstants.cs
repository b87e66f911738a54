/*
 * Integer codes for business functions, 0 to 16, with -1 for none. These are const fields, so the
 * compiler copies their values into each caller, and renumbering one means rebuilding every
 * assembly that uses it.
 */
namespace Dalvato.Go.Constants
{
    public static class BusinessFunctionConstants
    {
        /// <summary>
        /// Negative, so it stays outside the zero-based range of real functions.
        /// </summary>
        public const int NO_BUSINESS_FUNCTION = -1;
        public const int ALARM_CONFIGURATION = 0;
        public const int COMMANDS = 1;
        public const int COMPUTER_REBOOT_AND_IP_ADDRESS_MANAGEMENT = 2;
        public const int NETWORK_DISCOVERY = 3;
        public const int PARAMETERS = 4;
        public const int START_STOP_ACQUISITIONS = 5;
        public const int UPGRADE_APPLICATION = 6;
        public const int UPGRADE_DRIVERS = 7;
        public const int UPGRADE_LICENSE = 8;
        public const int USER_MANAGEMENT = 9;
        public const int ARCHIVE_MANAGEMENT = 10;
        public const int HISTORICAL_DATA_RETRIVAL = 11;
        public const int RVD = 12;
        public const int DATA_TRANSFER = 13;
        public const int LAYOUT = 14;
        public const int WEB_ACCESS = 15;
        public const int OFFLINE_NETWORK_MODE = 16;
    }
}
