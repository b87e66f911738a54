using System;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;

namespace Dalvato.Utils.Modbus.Utility
{
    /// <summary>
    /// Extension methods that send messages to an ITracer at a fixed level, each one tagged with
    /// the ModbusTCP trace scope.
    /// </summary>
    public static class TracerExtensions
    {
        public static void Debug(this ITracer tracer, string message)
        {
            // A null tracer turns the call into a no-op, so callers that hold no tracer need no
            // checks of their own.
            if (tracer != null)
            {
                tracer.Trace(TraceLevel.Debug.Scope(TraceScopes.ModbusTCP), message);
            }
        }

        public static void DebugFormat(this ITracer tracer, string format, params object[] arguments)
        {
            if (tracer != null)
            {
                // Formatting runs only inside the null check, so with no tracer the arguments are
                // never formatted and a malformed format string raises FormatException only when a
                // tracer is present.
                tracer.Trace(TraceLevel.Debug.Scope(TraceScopes.ModbusTCP), string.Format(format, arguments));
            }
        }

        public static void Error(this ITracer tracer, string message, Exception exception)
        {
            if (tracer != null)
            {
                // The exception goes to Trace as its own argument instead of being folded into the
                // message text.
                tracer.Trace(TraceLevel.Error.Scope(TraceScopes.ModbusTCP), message, exception);
            }
        }

        public static void Error(this ITracer tracer, string message)
        {
            if (tracer != null)
            {
                tracer.Trace(TraceLevel.Error.Scope(TraceScopes.ModbusTCP), message);
            }
        }

        public static void ErrorFormat(this ITracer tracer, string format, params object[] arguments)
        {
            if (tracer != null)
            {
                tracer.Trace(TraceLevel.Error.Scope(TraceScopes.ModbusTCP), string.Format(format, arguments));
            }
        }

        public static void Info(this ITracer tracer, string message)
        {
            if (tracer != null)
            {
                tracer.Trace(TraceLevel.Info.Scope(TraceScopes.ModbusTCP), message);
            }
        }

        public static void InfoFormat(this ITracer tracer, string format, params object[] arguments)
        {
            if (tracer != null)
            {
                tracer.Trace(TraceLevel.Info.Scope(TraceScopes.ModbusTCP), string.Format(format, arguments));
            }
        }

        /// <summary>
        /// The Warning level has only this formatted variant; there is no plain-message Warn
        /// overload here.
        /// </summary>
        public static void WarnFormat(this ITracer tracer, string format, params object[] arguments)
        {
            if (tracer != null)
            {
                tracer.Trace(TraceLevel.Warning.Scope(TraceScopes.ModbusTCP), string.Format(format, arguments));
            }
        }
    }
}
