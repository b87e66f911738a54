/*
 * Contracts around the static Tracer. ITracer is the back end it loads from the configured
 * assembly, or replaces with DummyTracer, then enables per level and forwards filtered calls to.
 * ITraceScopeProvider supplies tags for TraceScopeExtender.Scope.
 */
using System;

namespace Dalvato.Go.Trace
{
    public interface ITraceScopeProvider
    {
        System.Collections.Generic.List<string> TraceScopeTags { get;}
    }

    public interface ITracer
    {
        void Enable(TraceLevel level);
        void Initialize();
        void Trace(TraceScope scope, string message);
        void Trace(TraceScope scope, string message, Exception exception);
        void Trace(TraceScope scope, object sourceObjectOrType, string message);
        void Trace(TraceScope scope, object sourceObjectOrType, string message, Exception exception);
        void Trace(TraceScope scope, object sourceObjectOrType, string memberName, object[] parameters, string message);
        void Trace(TraceScope scope, object sourceObjectOrType, string memberName, object[] parameters, string message, Exception exception);

        event LineTracedEventHandler LineTraced;
    }

    /// <summary>
    /// Lines from a provider set through Tracer.Instance are passed on to Tracer's own LineTraced
    /// event, and exceptions from its handlers are swallowed.
    /// </summary>
    public delegate void LineTracedEventHandler(string text);
}
