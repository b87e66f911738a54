/*
 * Shared defaults: a port, a calling code, a culture, a service name, a baud rate and three expiry
 * periods.
 */
using System;
using Dalvato.Go.Common.Localization;

namespace Dalvato.Go.Constants
{
	public static class SupervisorConstants
	{
		public const int DefaultApiPort = 6001;
		public const int DEFAULT_CALLING_CODE = 44;
		public const string DEFAULT_CULTURE_CODE = "en-GB";
		public const string TELEVIS_SERVICE = "TelevisService";
		public const int SM_INTERFACE_DEFAULT_BAUDRATE = 115200;
        /// <summary>
        /// These are static fields, not const, so they can be reassigned at run time; 24 * 60
        /// minutes is one day.
        /// </summary>
        public static TimeSpan TOKEN_EXPIRATION = TimeSpan.FromMinutes(15);
        public static TimeSpan REFRESH_TOKEN_EXPIRATION = TimeSpan.FromMinutes(24 * 60);
        public static TimeSpan USER_CORE_SESSION_SLIDING_EXPIRATION = TimeSpan.FromMinutes(20);
    }
}
