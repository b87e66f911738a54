/*
 * A tracer whose members all do nothing. Tracer installs it when reading the configuration or
 * loading a provider assembly fails, so trace calls still have a target, and it passes over
 * instances of it when choosing a loaded provider.
 */
using System;

namespace Dalvato.Go.Trace
{
    public sealed class DummyTracer : ITracer
    {
        #region ITracer Members

        public void Initialize()
        {
        }

        public void Trace(TraceScope scope, string message)
        {
        }

        public void Trace(TraceScope scope, object sourceObjectOrType, string message)
        {
        }

        public void Trace(TraceScope scope, string message, Exception exception)
        {
        }

        public void Trace(TraceScope scope, object sourceObjectOrType, string message, Exception exception)
        {
        }

        public void Trace(TraceScope scope, object sourceObjectOrType, string memberName, object[] parameters, string message)
        {
        }

        public void Trace(TraceScope scope, object sourceObjectOrType, string memberName, object[] parameters, string message, Exception exception)
        {
        }

        /// <summary>
        /// Nothing in this class raises the event, so no lines come out of this tracer.
        /// </summary>
        public event LineTracedEventHandler LineTraced;

        /// <summary>
        /// Tracer still calls this for each level enabled in the configuration; the call has no
        /// effect here.
        /// </summary>
        public void Enable(TraceLevel level)
        {
            
        }

        #endregion ITracer Members
    }
}
