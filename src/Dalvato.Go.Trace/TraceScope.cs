/*
 * Carries a level, a tag list and a debug-only flag, which the static Tracer checks before handing
 * the scope to the loaded ITracer. AddTags and AsDebugOnly return new scopes rather than changing
 * this one. As a struct, every copy shares the same tag list object.
 */
using System;
using System.Collections.Generic;

namespace Dalvato.Go.Trace
{
    /// <summary>
    /// Identifies scope information for deciding what traces to emit and detecting what traces are
    /// emitted for a Trace call.
    /// </summary>
    public struct TraceScope
    {
        /// <summary>
        /// Marks the scope debug-only and appends additionalDebugTag after the given tags: tags
        /// {"Net"} with "Dump" give {"Net", "Dump"}, and null tags give {String.Empty, "Dump"}.
        /// </summary>
        public TraceScope(TraceLevel level, IEnumerable<string> tags, string additionalDebugTag)
            : this()
        {
            Level = level;
            DebugOnly = true;
            _tags = new List<string>(tags ?? new[] { String.Empty })
            {
                additionalDebugTag
            };
        }

        public TraceScope(TraceLevel level, IEnumerable<string> tags)
            : this()
        {
            Level = level;
            DebugOnly = false;
            _tags = new List<string>(tags ?? new[] { String.Empty });
        }

        /// <summary>
        /// A call with no tags passes an empty array and gives an empty list; only an explicit null
        /// gives the single String.Empty tag.
        /// </summary>
        public TraceScope(TraceLevel level, params string[] tags)
            : this()
        {
            Level = level;
            DebugOnly = false;
            _tags = new List<string>(tags ?? new[] { String.Empty });
        }
        /// <summary>
        /// Returns true if the traces must only be emitted in debug mode.
        /// </summary>
        public bool DebugOnly { readonly get { return _debugOnly; } set { _debugOnly = value; } }
        /// <summary>
        /// Returns the scope trace level.
        /// </summary>
        public TraceLevel Level { readonly get; set; }

        /// <summary>
        /// Returns the stored list itself. A scope from the implicit conversion starts with a null
        /// field, so the first read creates an empty list.
        /// </summary>
        public List<string> Tags
        {
            get { return _tags ?? (_tags = new List<string>()); }
        }

        /// <summary>
        /// Assigns a TraceLevel directly to the Scope with no tags.
        /// </summary>
        /// <param name="level"></param>
        public static implicit operator TraceScope(TraceLevel level)
        {
            // Lets a TraceLevel be passed wherever a scope is expected, as Tracer does; DebugOnly
            // stays false.
            return new TraceScope { Level = level };
        }

        /// <summary>
        /// Builds the result through a constructor that sets DebugOnly to false. A debug-only scope
        /// {"A"} with AddTags("B") gives {"A", "B"}, not debug-only.
        /// </summary>
        public TraceScope AddTags(params string[] tags)
        {
            return new TraceScope(Level,
                Tags.ExtendWith(tags));
        }

        public TraceScope AsDebugOnly()
        {
            return new TraceScope(Level,Tags)
            {
                DebugOnly = true,
            };
        }

        /// <summary>
        /// Traces a message in this scope.
        /// </summary>
        public void Trace(string message)
        {
            // The static Tracer drops the message if the scope is debug-only while debug mode is
            // off, or if its level is disabled.
            Tracer.Trace(this, message);
        }

        public void Trace(string message, Exception exception)
        {
            Tracer.Trace(this, message, exception);
        }

        // Scopes the callers name; the tagged ones name the activity they trace.
        public static TraceScope Error => TraceLevel.Error;
        public static TraceScope Exception => TraceLevel.Error;
        public static TraceScope ExceptionScope => TraceLevel.Error;
        public static TraceScope WarningScope => TraceLevel.Warning;
        public static TraceScope InformationScope => TraceLevel.Info;
        public static TraceScope InformationLow => TraceLevel.Verbose;
        /// <summary>
        /// Every read of these properties builds a new scope, so changing the tags of one result
        /// leaves later reads unchanged.
        /// </summary>
        public static TraceScope Debug => new TraceScope(TraceLevel.Verbose).AsDebugOnly();
        public static TraceScope WatchDog => new TraceScope(TraceLevel.Info, "WatchDog");
        public static TraceScope Startup => new TraceScope(TraceLevel.Info, "Startup");
        public static TraceScope Connection => new TraceScope(TraceLevel.Info, "Connection");
        public static TraceScope BusinessUnavoidable => new TraceScope(TraceLevel.Error, "Business");

        private bool _debugOnly;
        private List<string> _tags;
    }

    public static class TraceScopeExtender
    {
        public static TraceScope Scope(this ITraceScopeProvider provider, TraceLevel level)
        {
            // A null provider gives a scope with an empty tag list; otherwise the provider's tags
            // are copied.
            return provider == null ? new TraceScope(level) :
                new TraceScope(level, provider.TraceScopeTags);
        }

        public static TraceScope Scope(this TraceLevel level, IEnumerable<string> scopeTags)
        {
            return new TraceScope(level, scopeTags);
        }

        /// <summary>
        /// Lazy iterator: nothing runs until the result is enumerated, and that is when a null
        /// argument throws. Base tags come first, then the extended ones.
        /// </summary>
        public static IEnumerable<string> ExtendWith(this IEnumerable<string> baseScope, IEnumerable<string> extendedScope)
        {
            foreach (var tag in baseScope)
                yield return tag;

            foreach (var tag in extendedScope)
                yield return tag;
        }

        public static TraceScope Scope(this TraceLevel level, params string[] scopeTags)
        {
            return new TraceScope(level, scopeTags);
        }
    }
}
