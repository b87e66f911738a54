using Dalvato.Go.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace Dalvato.Go.Trace
{
    /// <summary>
    /// Static front end that filters each call by debug mode and enabled levels before forwarding
    /// it to the loaded ITracer.
    /// </summary>
    public sealed class Tracer
    {
        #region Constants

        private const string ConfigurationFileName = "Dalvato.Go.Trace.config";
        private const string NodeApplicationSettings = "traceSettings";
        private const string NodeTraceLevels = "traceLevels";
        private const string NodeTraceProviderAssembly = "traceProviderAssembly";

        #endregion Constants

        #region Static fields

        /// <summary>
        /// Values compared after upper-casing and trimming, so "yes", " On " and "1" all enable a
        /// level; anything else disables it.
        /// </summary>
        private static readonly List<string> PositiveTagValues = new List<string>(new[]
        {
            "ON",
            "ENABLED",
            "1",
            "ACTIVE",
            "YES",
            "TRUE"
        });

        #endregion Static fields

        #region Static attributes

        private static string ConfigurationFileFullPath { get; set; }
        private static bool _debugEnabled;
        private static ITracer _instance;
        private static Dictionary<TraceLevel, bool> _levelEnabling;
        private static string TraceProviderAssemblyName { get; set; }
        public static event LineTracedEventHandler LineTraced;

        #endregion Static attributes

        #region Static properties

        private static bool DebugEnabled
        {
            get
            {
                return _debugEnabled;
            }
        }

        /// <summary>
        /// Reading creates the instance on first use; the setter moves the LineTraced forwarding
        /// from the old tracer to the new one so listeners never get lines twice.
        /// </summary>
        public static ITracer Instance
        {
            get
            {
                return CreateAndGetInstance();
            }

            set
            {
                // Sottrazione dell'eventualmente esistente handler
                if (_instance != null)
                    _instance.LineTraced -= InstanceLineTraced;

                _instance = value;

                // Aggiunta dell'eventualmente nuovo handler
                if (_instance != null)
                    _instance.LineTraced += InstanceLineTraced;
            }
        }

        /// <summary>
        /// Built lazily with every level off, then the provider is loaded, which reads the
        /// configuration and flips levels on.
        /// </summary>
        private static Dictionary<TraceLevel, bool> LevelEnabling
        {
            get
            {
                if (_levelEnabling != null)
                    return _levelEnabling;

                // Istanziamento del diziornario di abilitazione
                _levelEnabling = new Dictionary<TraceLevel, bool>();
                // One key per level value; the other names of a level share its key.
                foreach (TraceLevel level in Enum.GetValues(typeof(TraceLevel)))
                    _levelEnabling[level] = false;

                // Istanziamento dell'oggetto che fornisce l'tracing service.
                if (!System.Threading.Monitor.IsEntered(InstanceSynchronization))
                    CreateAndGetInstance();

                // Restituzione dell'oggetto
                return _levelEnabling;
            }
        }

        #endregion Static properties

        #region Instance members

        public Tracer() { }

        /// <summary>
        /// Loads the provider once; on any failure falls back to DummyTracer, which is not
        /// initialized.
        /// </summary>
        private static ITracer CreateAndGetInstance()
        {
            lock (InstanceSynchronization)
            {
                if (_instance != null)
                    // Un'istanza già esiste
                    return _instance;

                // LoadInstance assigns _instance through the Instance setter, so a successful load
                // leaves it non-null here.
                if (!LoadInstance() || _instance == null)
                {
                    // Copertura del caso in cui, per qualsiasi motivo, il Tracer
                    // non sia riuscito a caricare la propria instanza:
                    // in tal caso la si imposta a DummyTracer
                    _instance = new DummyTracer();
                }
                else
                {
                    // Se non ci sono stati errori e l'istanza è diversa da null,
                    // inizializza il tracing
                    _instance.Initialize();
                }

                // Abilitazione dei livelli necessari
                foreach (KeyValuePair<TraceLevel, bool> levelEnabling in LevelEnabling.Where(p => p.Value))
                    _instance.Enable(levelEnabling.Key);
            }

            return _instance;
        }

        /// <summary>
        /// Tell to the tracer service all trace calls will be handled as debug traces or not.
        /// </summary>
        /// <param name="value"></param>
        public static void SetDebugEnabling(bool value)
        {
            _debugEnabled = value;
        }

        #endregion Instance members

        #region Static methods

        /// <summary>
        /// Listener exceptions are swallowed so a faulty handler cannot break the tracing call that
        /// produced the line.
        /// </summary>
        private static void InstanceLineTraced(string text)
        {
            try
            {
                LineTraced?.Invoke(text);
            }
            catch
            {
                // Non facciamo nulla
            }
        }

        /// <summary>
        /// Initialize the static Tracer object.
        /// </summary>
        public static void Initialize()
        {
            lock (SynchronizationHandle)
            {
                string dumpFile = System.IO.Path.Combine(FileSystemHelper.ApplicationFolder, "TracerDump.txt");

                // Written straight to a file because the tracer itself is not available yet at
                // this point.
                FileSystemHelper.PrimalTrace(dumpFile, "Tracer.Initialize()");

                // Abilitazione del modalità debug.
                SetDebugEnabling(true);

                try
                {
                    // Creazione ed inizializzazione dell'istanza del Tracer.
                    Instance.Initialize();
                }
                finally
                {
                    FileSystemHelper.PrimalTrace(dumpFile, "Tracer = " + (Instance == null ? "NULL" : Instance.GetType().FullName));
                }
            }
        }

        /// <summary>
        /// Traces a message.
        /// </summary>
        /// <param name="scope">Sets the scope of the trace.</param>
        /// <param name="message">Sets the trace message.</param>
        public static void Trace(TraceScope scope, string message)
        {
            lock (SynchronizationHandle)
            {
                // Eliminazione delle chiamate di debug nel caso
                // che la modalità di debug non sia abilitata
                if (!DebugEnabled && scope.DebugOnly)
                    return;

                // Eliminazione delle chiamate a scopo di debug nel caso
                // che il traccia di livello non debba essere tracciato
                if (!LevelEnabling[scope.Level])
                    return;

                // Esecuzione della traccia
                Instance.Trace(scope, message);
            }
        }

        /// <summary>
        /// Traces a message.
        /// </summary>
        /// <param name="scope">Sets the scope of the trace.</param>
        /// <param name="message">Sets the trace message.</param>
        /// <param name="exception"></param>
        public static void Trace(TraceScope scope, string message, Exception exception)
        {
            lock (SynchronizationHandle)
            {
                // Eliminazione delle chiamate di debug nel caso
                // che la modalità di debug non sia abilitata
                if (!DebugEnabled && scope.DebugOnly)
                    return;

                // Eliminazione delle chiamate a scopo di debug nel caso
                // che il traccia di livello non debba essere tracciato
                if (!LevelEnabling[scope.Level])
                    return;

                // Esecuzione della traccia
                Instance.Trace(scope, message, exception);
            }
        }

        /// <summary>
        /// Traces a message.
        /// </summary>
        /// <param name="scope">Sets the scope of the trace.</param>
        /// <param name="sourceObjectOrType">Sets an object or a type inside which the 
        /// .Trace method is called; usually at the begin of a method, contains the 
        /// instance from which the method is called on. If the method is static or it 
        /// is called from inside a constructor, contains the type from which is called.</param>
        /// <param name="message">Sets the trace message.</param>
        public static void Trace(TraceScope scope, object sourceObjectOrType, string message)
        {
            // This overload and the ones below swallow every exception, so tracing never
            // propagates a failure to the caller.
            try
            {
                lock (SynchronizationHandle)
                {
                    // Eliminazione delle chiamate di debug nel caso
                    // che la modalità di debug non sia abilitata
                    if (!DebugEnabled && scope.DebugOnly)
                        return;

                    // Eliminazione delle chiamate a scopo di debug nel caso
                    // che il traccia di livello non debba essere tracciato
                    if (!LevelEnabling[scope.Level])
                        return;

                    // Esecuzione della traccia
                    Instance.Trace(scope, sourceObjectOrType, message);
                }
            }
            catch
            {
                // Non facciamo niente
            }
        }

        /// <summary>
        /// Traces a message.
        /// </summary>
        /// <param name="scope">Sets the scope of the trace.</param>
        /// <param name="sourceObjectOrType">Sets an object or a type inside which the 
        /// .Trace method is called; usually at the begin of a method, contains the 
        /// instance from which the method is called on. If the method is static or it 
        /// is called from inside a constructor, contains the type from which is called.</param>
        /// <param name="memberName">Sets the name of the method from which the trace is called.</param>
        /// <param name="parameters">Sets the parameters with which the method (<c>methodName</c>) is called.</param>
        /// <param name="message">Sets the trace message.</param>
        public static void Trace(TraceScope scope, object sourceObjectOrType, string memberName, object[] parameters, string message)
        {
            try
            {
                lock (SynchronizationHandle)
                {
                    // Eliminazione delle chiamate di debug nel caso
                    // che la modalità di debug non sia abilitata
                    if (!DebugEnabled && scope.DebugOnly)
                        return;

                    // Eliminazione delle chiamate a scopo di debug nel caso
                    // che il traccia di livello non debba essere tracciato
                    if (!LevelEnabling[scope.Level])
                        return;

                    // Esecuzione della traccia
                    Instance.Trace(scope, sourceObjectOrType, memberName, parameters, message);
                }
            }
            catch
            {
                // Non facciamo niente
            }
        }

        /// <summary>
        /// Traces a message.
        /// </summary>
        /// <param name="scope">Sets the scope of the trace.</param>
        /// <param name="sourceObjectOrType">Sets an object or a type inside which the 
        /// .Trace method is called; usually at the begin of a method, contains the 
        /// instance from which the method is called on. If the method is static or it 
        /// is called from inside a constructor, contains the type from which is called.</param>
        /// <param name="message">Sets the trace message.</param>
        /// <param name="exception">Sets exception to be traced.</param>
        public static void Trace(TraceScope scope, object sourceObjectOrType, string message, Exception exception)
        {
            try
            {
                lock (SynchronizationHandle)
                {
                    // Eliminazione delle chiamate di debug nel caso
                    // che la modalità di debug non sia abilitata
                    if (!DebugEnabled && scope.DebugOnly)
                        return;

                    // Eliminazione delle chiamate a scopo di debug nel caso
                    // che il traccia di livello non debba essere tracciato
                    if (!LevelEnabling[scope.Level])
                        return;

                    // Esecuzione della traccia
                    Instance.Trace(scope, sourceObjectOrType, message, exception);
                }
            }
            catch
            {
                // Non facciamo niente
            }
        }

        /// <summary>
        /// Traces a message.
        /// </summary>
        /// <param name="scope">Sets the scope of the trace.</param>
        /// <param name="sourceObjectOrType">Sets an object or a type inside which the 
        /// .Trace method is called; usually at the begin of a method, contains the 
        /// instance from which the method is called on. If the method is static or it 
        /// is called from inside a constructor, contains the type from which is called.</param>
        /// <param name="memberName">Sets the name of the method from which the trace is called.</param>
        /// <param name="message">Sets the trace message.</param>
        /// <param name="parameters">Sets the parameters with which the method (<c>methodName</c>) is called.</param>
        /// <param name="exception">Sets exception to be traced.</param>
        public static void Trace(TraceScope scope, object sourceObjectOrType, string memberName, object[] parameters, string message, Exception exception)
        {
            try
            {
                lock (SynchronizationHandle)
                {
                    // Eliminazione delle chiamate di debug nel caso
                    // che la modalità di debug non sia abilitata
                    if (!DebugEnabled && scope.DebugOnly)
                        return;

                    // Eliminazione delle chiamate a scopo di debug nel caso
                    // che il traccia di livello non debba essere tracciato
                    if (!LevelEnabling[scope.Level])
                        return;

                    // Esecuzione della traccia
                    Instance.Trace(scope, sourceObjectOrType, memberName, parameters, message, exception);
                }
            }
            catch
            {
                // Non facciamo niente
            }
        }

        /// <summary>
        /// Traces an exception. With sub exceptions it trace their tree indentend.
        /// </summary>
        /// <param name="sourceObjectOrType"></param>
        /// <param name="memberName"></param>
        /// <param name="parameters"></param>
        /// <param name="exception"></param>
        public static void TraceException(object sourceObjectOrType, string memberName, object[] parameters, Exception exception)
        {
            try
            {
                lock (SynchronizationHandle)
                {
                    // A null exception is reported as an error trace rather than thrown.
                    if (exception == null)
                    {
                        Trace(TraceLevel.Error, typeof(Tracer), "TraceException has been called, but a NULL exception has been provided.");
                        return;
                    }

                    string exceptionTypeName;
                    // Each property read is guarded separately so one failing getter still lets
                    // the rest of the exception be traced.
                    try
                    {
                        exceptionTypeName = exception.GetType().Name;
                    }
                    catch
                    {
                        exceptionTypeName = "<EXCEPTION OF UNKNOWN TYPE>";
                    }

                    string exceptionTrace;
                    try
                    {
                        exceptionTrace = exception.StackTrace;
                    }
                    catch
                    {
                        exceptionTrace = "<NO STACK TRACE>";
                    }

                    Exception innerException;
                    try
                    {
                        innerException = exception.InnerException;
                    }
                    catch
                    {
                        innerException = null;
                    }

                    // Emitted at Error level, so nothing is written unless Error is enabled in the
                    // configuration.
                    Trace(TraceLevel.Error, sourceObjectOrType, memberName, parameters, "A " + exceptionTypeName + " has been thrown. Stack trace is:\n" + exceptionTrace);
                    if (innerException != null)
                        TraceException(sourceObjectOrType, memberName, parameters, innerException);
                }
            }
            catch
            {
                // Non facciamo niente
            }
        }

        /// <summary>
        /// Reads from inside traceSettings until its closing tag; names are matched
        /// case-insensitively by upper-casing.
        /// </summary>
        private static void ReadApplicationSettingsSection(XmlReader reader)
        {
            while (reader.Read())
            {
                string nodeName = reader.Name.ToUpper();
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (nodeName.Equals(NodeTraceProviderAssembly.ToUpper()))
                        {
                            // Moves onto the text node; an empty element leaves the reader on the
                            // end tag and the name becomes empty.
                            reader.Read();
                            TraceProviderAssemblyName = reader.Value;
                        }
                        else if (nodeName.Equals(NodeTraceLevels.ToUpper()))
                            ReadTraceLevelsSection(reader);
                        break;

                    case XmlNodeType.EndElement:
                        if (nodeName.Equals(NodeApplicationSettings.ToUpper()))
                            return;
                        break;
                }
            }
        }

        /// <summary>
        /// Returns false when the file is absent or malformed, which makes the tracer fall back to
        /// DummyTracer.
        /// </summary>
        private static bool ReadConfigurationFile(string configurationFilePath)
        {
            if (string.IsNullOrEmpty(configurationFilePath))
                return false;

            if (!System.IO.File.Exists(configurationFilePath))
                return false;

            XmlReaderSettings xmlReaderSettings = new XmlReaderSettings
            {
                ConformanceLevel = ConformanceLevel.Fragment,
                IgnoreWhitespace = true,
                IgnoreComments = true
            };
            XmlReader xmlReader = XmlReader.Create(configurationFilePath, xmlReaderSettings);

            try
            {
                while (xmlReader.Read())
                    if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name.ToUpper().Equals(NodeApplicationSettings.ToUpper()))
                        ReadApplicationSettingsSection(xmlReader);
            }
            catch
            {
                xmlReader.Close();
                return false;
            }

            xmlReader.Close();
            return true;
        }

        /// <summary>
        /// Each child element named after a TraceLevel member, case-insensitive, sets that level
        /// from its text; unknown names are skipped.
        /// </summary>
        private static void ReadTraceLevelsSection(XmlReader reader)
        {
            while (reader.Read())
            {
                string nodeName = reader.Name.ToUpper();
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        TraceLevel? level = null;
                        try
                        {
                            level = (TraceLevel)Enum.Parse(typeof(TraceLevel), nodeName, true);
                        }
                        catch (ArgumentException) { }

                        if (level.HasValue)
                        {
                            // Moves to the element text, whose value decides enabling.
                            reader.Read();
                            bool value = PositiveTagValues.Contains(reader.Value.ToUpper().Trim());
                            LevelEnabling[level.Value] = value;
                        }

                        // Skips past the text or end tag of the child element so the loop does not
                        // stop on it as the section end.
                        reader.Read();
                        break;

                    case XmlNodeType.EndElement:
                        if (nodeName.Equals(NodeTraceLevels.ToUpper()))
                            return;
                        break;
                }
            }
        }

        /// <summary>
        /// Takes the first tracer from the configured assembly that is not a DummyTracer; any error
        /// means no provider.
        /// </summary>
        private static bool RegisterInstanceFromAssembly()
        {
            try
            {
                List<ITracer> tracers = AssemblyHelper.GetInstancesOfInterface<ITracer>(
                    AssemblyHelper.GetAssemblyOfUnknownType(TraceProviderAssemblyName, false));
                if (tracers.Count == 0)
                    return false;

                foreach (ITracer tracer in tracers.Where(t => !(t is DummyTracer)))
                {
                    // Assigning through Instance hooks LineTraced on the new tracer.
                    Instance = tracer;
                    return true;
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Guards the Trace calls; InstanceSynchronization separately guards creation, which runs
        /// inside these locks during the first trace.
        /// </summary>
        private static readonly object SynchronizationHandle = new object();
        private static readonly object InstanceSynchronization = new object();

        private static bool LoadInstance()
        {
            ConfigurationFileFullPath = FileSystemHelper.GetApplicationFilePath(ConfigurationFileName);
            // The provider is only loaded if the configuration was read successfully.
            return ReadConfigurationFile(ConfigurationFileFullPath) && RegisterInstanceFromAssembly();
        }

        #endregion Static methods

        /// <summary>
        /// Traces an error message with its exception, in no particular scope.
        /// </summary>
        public static void Trace(string message, Exception exception)
        {
            Trace(TraceLevel.Error, message, exception);
        }

        /// <summary>
        /// Traces a web page's message at the given level, prefixed with the web user's name and session and
        /// with the calling file and member.
        /// </summary>
        public static void Trace(TraceLevel traceLevel, string text, Presentation.Web.User user,
            [System.Runtime.CompilerServices.CallerFilePath] string callerFileName = null,
            [System.Runtime.CompilerServices.CallerMemberName] string memberName = null)
        {
            Trace(traceLevel, WebCallerText(text, user, callerFileName, memberName));
        }

        /// <summary>
        /// Traces a web page's error with its exception, prefixed as above.
        /// </summary>
        public static void Trace(string text, Exception ex, Presentation.Web.User user,
            [System.Runtime.CompilerServices.CallerFilePath] string callerFileName = null,
            [System.Runtime.CompilerServices.CallerMemberName] string memberName = null)
        {
            Trace(WebCallerText(text, user, callerFileName, memberName), ex);
        }

        private static string WebCallerText(string text, Presentation.Web.User user, string callerFileName, string memberName)
        {
            if (user != null) text = user.Name + " " + user.Session.SessionId + " " + text;
            if (memberName != null) text = "[" + System.IO.Path.GetFileName(callerFileName ?? "") + " " + memberName + "] " + text;
            return text;
        }

        /// <summary>
        /// Traces a message with the tags of <paramref name="scope"/> at the given level.
        /// </summary>
        public static void Trace(TraceScope scope, TraceLevel level, string message)
        {
            Trace(WithLevel(scope, level), message);
        }

        public static void Trace(TraceScope scope, TraceLevel level, object sourceObjectOrType, string memberName, object[] parameters, string message)
        {
            Trace(WithLevel(scope, level), sourceObjectOrType, memberName, parameters, message);
        }

        public static void Trace(TraceScope scope, TraceLevel level, object sourceObjectOrType, string memberName, object[] parameters, string message, Exception exception)
        {
            Trace(WithLevel(scope, level), sourceObjectOrType, memberName, parameters, message, exception);
        }

        private static TraceScope WithLevel(TraceScope scope, TraceLevel level)
        {
            return new TraceScope(level, scope.Tags) { DebugOnly = scope.DebugOnly };
        }

        /// <summary>
        /// Replaces line breaks and tabs, so that one value cannot split a trace line; null gives
        /// an empty string.
        /// </summary>
        public static string SanitizeForLog(string s)
        {
            return s?.Replace('\n', '_').Replace('\r', '_').Replace('\t', '_') ?? "";
        }
    }
}
