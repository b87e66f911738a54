using System;

namespace Dalvato.Go.Constants
{
    /// <summary>
    /// Windows User Interface relevant constants
    /// </summary>
    public static class WindowsConstants
    {
        // ***************************  Icons (PNG format) Construction  ***************************

        public const String IMAGES_PATH = @"\Resources\";

        // ***************************  Event Log  ***************************

        // Televis custom event log Application
        public const String TELEVIS_EVENTLOG_APPLICATION = "Televis";

        // Televis custom event log Application source name
        public const String TELEVIS_EVENTLOG_SOURCE_NAME = "Application Server";

        // Televis custom life test source name
        public const String TELEVIS_LIFETEST_EVENTLOG_SOURCE_NAME = "Life Test";
    }
}
