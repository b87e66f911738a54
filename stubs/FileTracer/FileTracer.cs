// Stand-in for the product's trace provider, which is outside code: the tracer (022) loads the
// provider named in Dalvato.Go.Trace.config. This one appends each line of an enabled level to
// Logs/Dalvato.Go.trace.txt under the program's folder, and raises LineTraced with it.
using System;
using System.Collections.Generic;
using System.IO;
using Dalvato.Go.Common;
using Dalvato.Go.Trace;

namespace FileTracer
{
    public sealed class FileTracer : ITracer
    {
        private readonly HashSet<TraceLevel> _enabled = new HashSet<TraceLevel>();
        private readonly object _sync = new object();
        private string _filePath;

        public event LineTracedEventHandler LineTraced;

        public void Enable(TraceLevel level)
        {
            lock (_sync)
                _enabled.Add(level);
        }

        public void Initialize()
        {
            Directory.CreateDirectory(Paths.TraceFolder);
            _filePath = Path.Combine(Paths.TraceFolder, "Dalvato.Go.trace.txt");
        }

        public void Trace(TraceScope scope, string message) => Write(scope, null, null, message, null);

        public void Trace(TraceScope scope, string message, Exception exception) => Write(scope, null, null, message, exception);

        public void Trace(TraceScope scope, object sourceObjectOrType, string message) => Write(scope, sourceObjectOrType, null, message, null);

        public void Trace(TraceScope scope, object sourceObjectOrType, string message, Exception exception) => Write(scope, sourceObjectOrType, null, message, exception);

        public void Trace(TraceScope scope, object sourceObjectOrType, string memberName, object[] parameters, string message) => Write(scope, sourceObjectOrType, memberName, message, null);

        public void Trace(TraceScope scope, object sourceObjectOrType, string memberName, object[] parameters, string message, Exception exception) => Write(scope, sourceObjectOrType, memberName, message, exception);

        private void Write(TraceScope scope, object source, string memberName, string message, Exception exception)
        {
            string line;
            lock (_sync)
            {
                if (_filePath == null || !_enabled.Contains(scope.Level))
                    return;

                string origin = source == null ? "" : ((source as Type ?? source.GetType()).Name + (memberName == null ? "" : "." + memberName) + ": ");
                string tags = scope.Tags == null || scope.Tags.Count == 0 ? "" : " [" + string.Join(",", scope.Tags) + "]";
                line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {LevelName(scope.Level)}{tags} {origin}{message}" + (exception == null ? "" : Environment.NewLine + exception);
                File.AppendAllText(_filePath, line + Environment.NewLine);
            }

            LineTraced?.Invoke(line);
        }

        // The level enum has many aliases of its four values, so its own names are not stable.
        private static string LevelName(TraceLevel level)
        {
            switch (level)
            {
                case TraceLevel.Error: return "Error";
                case TraceLevel.Warning: return "Warning";
                case TraceLevel.Info: return "Info";
                case TraceLevel.Verbose: return "Verbose";
                default: return level.ToString();
            }
        }
    }
}
