/*
 * Bundles a trace level, a tag list and a debug-only flag into one value type. A bare TraceLevel
 * converts implicitly to a scope with no tags, and the Scope extension builds one from a level and
 * a tag list.
 */
using Dalvato.Go.Trace;
using System.Collections.Generic;
using System.Diagnostics;

namespace Dalvato.Go.Trace
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "UnusedMember.Global")]
    public struct TraceScope
    {
        public static implicit operator TraceScope(TraceLevel level)
        {
            return new TraceScope {Level = level};
        }

        public TraceScope(TraceLevel level, IEnumerable<string> tags, string additionalDebugTag)
            : this()
        {
            Level = level;
            DebugOnly = true;
            // A null tag list becomes a single empty tag, and the extra debug tag goes after the
            // given ones; for example {"Web"} plus "Flow" gives ["Web", "Flow"].
            _tags = new List<string>(tags ?? new[] { "" }) { additionalDebugTag };
        }

        public TraceScope(TraceLevel level, IEnumerable<string> tags)
            : this()
        {
            Level = level;
            DebugOnly = false;
            _tags = new List<string>(tags ?? new[] { "" });
        }

        public TraceScope(TraceLevel level, params string[] tags)
            : this()
        {
            Level = level;
            DebugOnly = false;
            _tags = new List<string>(tags ?? new[] { "" });
        }

        public bool DebugOnly { get; set; }
        public TraceLevel Level { get; set; }
        /// <summary>
        /// A default or implicitly converted scope has no list until Tags is first read, and the
        /// list is then created empty.
        /// </summary>
        public List<string> Tags => _tags ?? (_tags = new List<string>());
        List<string> _tags;
    }


    /// <summary>
    ///     Extension methods to create trace scopes
    /// </summary>
    public static class TraceScopeExtender
    {
        public static TraceScope Scope(this TraceLevel level, IEnumerable<string> scopeTags)
        {
            return new TraceScope(level, scopeTags);
        }
    }
}
