/*
 * Creates the three named NLog loggers used across the service: Default, RawClientRequests and
 * RawServerResponses. The static constructor runs once, on first access to any of them. It writes
 * a header line and a "configured" line to each logger, marking where tracing started.
 */
using NLog;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Ews.Log
{
    internal static class Trace
    {
        private const string DefaultLoggerName = "Default";
        private const string RawClientRequestsLoggerName = "RawClientRequests";
        private const string RawServerResponsesLoggerName = "RawServerResponses";

        public static Logger Default { get; }
        public static Logger RawClientRequests { get; }
        public static Logger RawServerResponses { get; }

        static Trace()
        {
            // Reapplies the current NLog configuration to loggers created before this point.
            LogManager.ReconfigExistingLoggers();

            Default = LogManager.GetLogger(DefaultLoggerName);
            Default.Info(StringHelper.Multiply("=", 80));
            Default.Info("Default logger configured");

            RawClientRequests = LogManager.GetLogger(RawClientRequestsLoggerName);
            RawClientRequests.Info(StringHelper.Multiply("=", 80));
            RawClientRequests.Info("RawClientRequests logger configured");

            RawServerResponses = LogManager.GetLogger(RawServerResponsesLoggerName);
            RawServerResponses.Info(StringHelper.Multiply("=", 80));
            RawServerResponses.Info("RawServerResponses logger configured");
        }
    }
}
