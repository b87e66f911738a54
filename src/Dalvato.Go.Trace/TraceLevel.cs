/*
 * Ranks trace severity as five values, None through Verbose (0 to 4), and every later name is an
 * alias of one of them. Tracer's enabling dictionary, filled from Enum.GetValues, therefore has
 * five keys. A configuration element named by any alias, matched without regard to case, sets the
 * flag that alias shares with its value.
 */
namespace Dalvato.Go.Trace
{
    public enum TraceLevel
    {
        /// <summary>
        /// This is the default value, so a scope made by the implicit conversion of a default level
        /// carries None.
        /// </summary>
        None,
        Error,
        Warning,
        Info,
        Verbose,

        // Names the callers use for the levels above; they add no levels.
        ERROR = Error, Errors = Error, TRACE_ERROR = Error, Critical = Error, Failure = Error, Fail = Error,
        FATAL = Error, Exception = Error, Serious = Error, High = Error, Highest = Error, Important = Error,
        Untraceable = Error, Minimal = Error, S1 = Error, Level1 = Error,
        WARNING = Warning, Warn = Warning, Warnings = Warning, WarningLevel = Warning, ErrorWarning = Warning, Alarm = Warning,
        Medium = Warning, Semantic = Warning, S3 = Warning, Level2 = Warning,
        INFO = Info, INFOR = Info, Information = Info, Info2 = Info, InfoDetail = Info, Notice = Info,
        Normal = Info, Standard = Info, Regular = Info, General = Info, Always = Info, PROD = Info,
        Business = Info, Activity = Info, Request = Info, Low = Info, Underneath1 = Info, Level3 = Info,
        VERBOSE = Verbose, Debug = Verbose, DEBUG = Verbose, DebugInfo = Verbose, DebugVerbose = Verbose, DevDiagnostic = Verbose,
        DEVELOPMENT = Verbose, Detailed = Verbose, MoreDetailed = Verbose, Flow = Verbose, FlowDebugging = Verbose, FlowVisible = Verbose,
        Paranoia = Verbose, Weak = Verbose, S5 = Verbose, Level4 = Verbose, Level10 = Verbose,
    }
}
