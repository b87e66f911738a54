/*
 * Writes service request logs to the Default NLog logger and builds the exceptions returned to
 * clients. Each public method first logs an Info line with the calling member and its request
 * parameters. It then logs an Error, Info or Warn line, prefixed with a tab and " => ". The
 * exception methods return what the fault's ToFaultException produced, so callers throw it after
 * logging.
 */
using Dalvato.Go.Ews.Log;
using System;
using System.Runtime.CompilerServices;
using System.ServiceModel;

namespace Dalvato.Go.Ews.Helpers
{
    public static class LogHelper
    {
        private const string Tab = "\t";

        public static Exception LogAndGetBackendException(string requestParams, [CallerMemberName] string caller = "")
        {
            // Passes its own caller on explicitly, so the log names the original call site rather
            // than this overload.
            return LogAndGetBackendException(requestParams, null, caller);
        }

        public static Exception LogAndGetBackendException(
            string requestParams, 
            Exception innerException, 
            [CallerMemberName] string caller = "")
        {
            const string PUBLIC_MESSAGE = "Error while retrieving data from backend service";

            // The arguments are positional: publicMessage is null and PUBLIC_MESSAGE is the
            // private message. The constant therefore reaches the log, while the returned
            // exception is built from a null public message.
            Exception exception = LogAndGetException(
                FaultCodes.OperationFailed, 
                requestParams, 
                null, 
                PUBLIC_MESSAGE, 
                innerException, 
                caller);

            return exception;
        }

        public static Exception LogAndGetException(
            Fault fault,
            string requestParams,
            string publicMessage = null,
            string privateMessage = null,
            Exception innerException = null,
            [CallerMemberName] string methodName = null)
        {
            string caller = methodName;
            // CallerMemberName fills this at every call site, so the tab is dropped only when null
            // is passed explicitly.
            string logTab = caller == null ? "" : Tab;
            // LogRequest logs this padded value. For example, caller "GetItems" with "id=5" gives
            // "GetItems.  id=5.", and with null gives "GetItems.  ".
            requestParams = requestParams == null ? " " : " " + requestParams + ".";
            var exception = fault.ToFaultException(publicMessage);
            // Without an inner exception, the created exception itself is logged, so the Error
            // line still carries exception text.
            innerException = innerException ?? exception;
            // The logged message falls back from the private message to the public one, then to
            // the fault's HumanReadable text.
            privateMessage = privateMessage ?? publicMessage ?? fault.HumanReadable;

            LogRequest(requestParams, caller);
            Log.Trace.Default.Error($"{logTab} => {privateMessage}. {innerException}");

            return exception;
        }

        public static FaultException LogAndGetFault(FaultException fault, string requestParams, [CallerMemberName] string caller = "")
        {
            string logTab = caller == null ? "" : Tab;
            requestParams = requestParams == null ? " " : " " + requestParams + ".";

            LogRequest(requestParams, caller);
            Log.Trace.Default.Error($"{logTab} => {fault.Message}. {fault}");

            return fault;
        }

        public static void LogRequestAndResponse(
            string requestParams,
            string responseParams = null,
            [CallerMemberName] string caller = "")
        {
            LogRequest(requestParams, caller);
            LogResponse(responseParams, caller);
        }

        public static void WarningRequestAndResponse(
            string requestParams,
            string responseParams = null,
            [CallerMemberName] string caller = "")
        {
            LogRequest(requestParams, caller);
            WarningResponse(responseParams, caller);
        }



        private static void LogRequest(string requestParams, [CallerMemberName] string caller = "")
        {
            Log.Trace.Default.Info(requestParams == null
                                   ? caller
                                   : caller + ". " + requestParams);
        }

        /// <summary>
        /// The caller argument is unused here. A null response text still logs the tab and arrow,
        /// because concatenating null adds nothing.
        /// </summary>
        private static void LogResponse(string responseText, [CallerMemberName] string caller = "")
        {
            const string ARROW = " => ";

            Log.Trace.Default.Info(Tab + ARROW + responseText);
        }

        private static void WarningResponse(string responseText, [CallerMemberName] string caller = "")
        {
            const string ARROW = " => ";

            Log.Trace.Default.Warn(Tab + ARROW + responseText);
        }
    }
}
