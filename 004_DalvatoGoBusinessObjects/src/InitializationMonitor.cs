using System;
using System.Collections.Generic;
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

        public void Append(TranslationInfo step)
        {
            lock (_steps)
            {
                _steps.Add(step);
            }
            Tracer.Trace(TraceLevel.Info, $"[Initialization] {step.Debug}");
            StepAppended?.Invoke(step.Debug, step.RawMessage);
        }
    }
}
