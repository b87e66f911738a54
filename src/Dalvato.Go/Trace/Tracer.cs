/*
 * Formats messages and sends them to the loggers in Log: Web API text goes to WebApiLogger and
 * everything else to Log.Instance. Overloads that take a User put the user's name and session id
 * in front of the text. Overloads with caller attributes also prefix the source file name and
 * member name. Overloads taking a TraceScope ignore its level and tags, and parameter objects pass
 * through SanitizeForLog so that line breaks cannot split a log entry.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

using Dalvato.Go.Dictionary;
using System.Runtime.CompilerServices;
using Dalvato.Go.Presentation.Web;

namespace Dalvato.Go.Trace
{
    public class Tracer
    {
        public static void TraceWebApi(string text)
        {
            TraceWebApi(text, null);
        }

        public static void TraceWebApi(string text, User user)
        {
            // The prefix reads "<name> <sessionId> <text>"; user.Session must be non-null whenever
            // a user is given.
            if (user != null) text = user.Name + " " + user.Session.SessionId + " " + text;
            Log.WebApiLogger.Info(text);
        }

        public static void Trace(TraceLevel traceLevel, string text, User user = null, [CallerFilePath] string callerFileName = null, [CallerMemberName] string memberName = null)
        {
            if (user != null) text = user.Name + " " + user.Session.SessionId + " " + text;

            string callerFileNameOnly = "";
            try
            {
                // Keeps only the file name from the compiler-supplied path, so "C:\src\Web\Api.cs"
                // gives "Api.cs"; if the call throws, the name stays empty.
                if (!string.IsNullOrEmpty(callerFileName)) callerFileNameOnly = Path.GetFileName(callerFileName);
            }
            catch (Exception) { /* cannot do much about exceptions here (used only for logging */ }

            // The result looks like "[Api.cs Login] text"; with a null memberName no bracket is
            // added.
            if (memberName != null) text = "[" + callerFileNameOnly + " " + memberName + "] " + text;

            switch (traceLevel)
            {
                case TraceLevel.Error: Log.Instance.Error(text); break;
                case TraceLevel.Warning: Log.Instance.Warn(text); break;
                case TraceLevel.Verbose: Log.Instance.Debug(text); break;
                // Info and any unlisted level are written at Info. None, although placed after
                // default, still matches its own case and writes nothing.
                case TraceLevel.Info:
                default:
                    Log.Instance.Info(text); break;
                case TraceLevel.None: break;
            }
        }

        public static void Trace(String text, Exception ex, User user = null, [CallerFilePath] string callerFileName = null, [CallerMemberName] string memberName = null)
        {
            if (user != null) text = user.Name + " " + user.Session.SessionId + " " + text;

            string callerFileNameOnly = "";
            try
            {
                if (!string.IsNullOrEmpty(callerFileName)) callerFileNameOnly = Path.GetFileName(callerFileName);
            }
            catch (Exception) { /* cannot do much about exceptions here (used only for logging */ }

            if (memberName != null) text = "[" + callerFileNameOnly + " " + memberName + "] " + text;

            Log.Instance.Error(ex, text);
        }

        [Obsolete("Used only by dictionary classes that are linked from go backend codebase")]
        public static void Trace(TraceScope traceScope, String text) { Log.Instance.Info(text); }

        /// <summary>
        /// The level is not used: every call writes at Error together with the exception.
        /// </summary>
        public static void Trace(TraceLevel traceLevel, String text, Exception ex)
        {
            Log.Instance.Error(ex, text);
        }

        public static void Trace(TraceScope traceScope, Object sender, String method, Object parameter, String message, Exception ex)
        {
            string paramStr = SanitizeForLog(parameter?.ToString());
            Log.Instance.Error(ex, $"{sender} {method} {paramStr} {message}");
        }

        /// <summary>
        /// Only methodName, the parameters and the message are written, always at Error; the level
        /// and cultures arguments are not used.
        /// </summary>
        internal static void Trace(TraceLevel error, Cultures cultures, string methodName, object[] parameters, string nullCultureMessage)
        {
            string parStr = "";
            // Null entries become empty strings, so {1, null, "a\nb"} gives "1, , a_b".
            if (parameters != null) parStr = string.Join(", ", parameters.Select(p => SanitizeForLog(p?.ToString())));
            Log.Instance.Error(methodName + " " + parStr + " " + nullCultureMessage);
        }

        public static void Trace(TraceScope scope, Object sourceObjectOrType, String memberName, Object[] parameters, String message)
        {
            string parStr = "";
            if (parameters != null) parStr = string.Join(", ", parameters.Select(p => SanitizeForLog(p?.ToString())));
            Log.Instance.Error($"{sourceObjectOrType} {memberName} {parStr} {message}");
        }

        public static string SanitizeForLog(string s)
        {
            // Each newline, carriage return and tab becomes an underscore; null gives "".
            return s?.Replace('\n', '_').Replace('\r', '_').Replace('\t', '_') ?? "";
        }
    }
}
