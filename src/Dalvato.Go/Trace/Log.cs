/*
 * Creates two named NLog loggers once, on first use of the class, and exposes them through static
 * properties.
 */
using System;

namespace Dalvato.Go.Trace
{
    static class Log
    {
        private const String DEFAULT_LOGGER_NAME = "DefaultLogger";
        private const String WEB_API_LOGGER_NAME = "WebApiLogger";

        public static NLog.Logger Instance { get; private set; }
        public static NLog.Logger WebApiLogger { get; private set; }

        static Log()
        {
            // Reapplies the current NLog configuration to any loggers already created, before the
            // two named ones are fetched.
            NLog.LogManager.ReconfigExistingLoggers();

            Instance = NLog.LogManager.GetLogger(DEFAULT_LOGGER_NAME);
            Instance.Info("DefaultLogger configured");

            WebApiLogger = NLog.LogManager.GetLogger(WEB_API_LOGGER_NAME);
            WebApiLogger.Info("WebApiLogger configured");
        }
    }
}
