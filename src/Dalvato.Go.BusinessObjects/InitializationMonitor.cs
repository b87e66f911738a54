using System;
using System.Collections.Generic;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;

namespace Dalvato.Go.BusinessObjects
{
    /// <summary>
    /// Records the steps of the service's start in order. Each step is traced and passed to
    /// StepAppended, to which the Web API's boot info listens.
    /// </summary>
    public sealed class InitializationMonitor
    {
        public static readonly InitializationMonitor Instance = new InitializationMonitor();

        private readonly List<TranslationInfo> _steps = new List<TranslationInfo>();

        private InitializationMonitor()
        {
        }

        /// <summary>
        /// Raised with the step's name and message on every Append.
        /// </summary>
        public event Action<string, string> StepAppended;

        public IList<TranslationInfo> Steps
        {
            get
            {
                lock (_steps)
                {
                    return _steps.ToArray();
                }
            }
        }

        public void Append(TranslationInfo step, params object[] arguments)
        {
            Record(TraceLevel.Info, step, arguments);
        }

        /// <summary>
        /// Records a step traced under the given scope; the arguments fill the step's placeholders
        /// (e.g. the device count of "Register {count} devices in Data Acquisition Module").
        /// </summary>
        public void Append(string[] scope, TranslationInfo step, params object[] arguments)
        {
            Record(new TraceScope(TraceLevel.Info, scope), step, arguments);
        }

        private void Record(TraceScope scope, TranslationInfo step, object[] arguments)
        {
            lock (_steps)
            {
                _steps.Add(step);
            }
            bool plain = arguments == null || arguments.Length == 0;
            string message = plain ? step.RawMessage : step.Translate(GenericSettings.SystemLanguage.Culture, arguments);
            Tracer.Trace(scope, $"[Initialization] {(plain ? step.Debug : message)}");
            StepAppended?.Invoke(step.Debug, message);
        }
    }
}
