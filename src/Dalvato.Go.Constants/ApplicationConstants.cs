using System;

namespace Dalvato.Go.Constants
{
    /// <summary>
    /// Application level constants.
    /// </summary>
    public static class ApplicationConstants
    {
        /// <summary>
        /// The application's long name.
        /// </summary>
        public const String ApplicationName = "TelevisGo";

        /// <summary>
        /// The application's short name.
        /// </summary>
        public const String ApplicationShortName = "Go";

        /// <summary>
        /// The name of the dedicated application pool for the reverse proxy.
        /// </summary>
        public const String AppPoolNameReverseProxy = "ReverseProxy";

        /// <summary>
        /// The name of the dedicated application pool for the TelevisGo website.
        /// </summary>
        public const String AppPoolNameTelevisGo = "TelevisGoIIS";

        /// <summary>
        /// The name of the dedicated EWS site.
        /// </summary>
        public const String EwsSiteName = "TelevisGoEWS";

        /// <summary>
        /// The physical path to the dedicated EWS site.
        /// </summary>
        public const String EwsSitePhysicalPath = @"C:\Dalvato\Televis\ews\";

        /// <summary>
        /// The name of the reverse proxy site in IIS.
        /// </summary>
        public const String ReverseProxySiteName = "ReverseProxy";

        /// <summary>
        /// The name of the dedicated TelevisGo site.
        /// </summary>
        public const String TelevisGoSiteName = "TelevisGoIIS";

        /// <summary>
        /// The physical path to the dedicated TelevisGo site.
        /// </summary>
        public const String TelevisGoSitePhysicalPath = @"C:\Dalvato\Televis\www\";
    }
}
