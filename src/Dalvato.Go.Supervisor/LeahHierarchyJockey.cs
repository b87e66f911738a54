using System;
using System.Threading;
using Dalvato.Go.Business.Network.Lean;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Supervisor
{
    /// <summary>
    /// Keeps the runtime's current hierarchy: builds it on first use and again after it has been
    /// invalidated, keeps the one it replaced as the previous hierarchy (no longer current), and
    /// runs the after-build step on every hierarchy it builds.
    /// </summary>
    internal sealed class LeahHierarchyJockey
    {
        private readonly object _sync = new object();
        private readonly HierarchyBuilderOptions _options;
        private readonly string _hierarchyName;
        private volatile LeanHierarchy _current;
        private volatile bool _invalid = true;

        public LeahHierarchyJockey(HierarchyBuilderOptions options, string hierarchyName)
        {
            _options = options ?? throw new ArgumentNullException(nameof(options));
            _hierarchyName = hierarchyName;
        }

        /// <summary>
        /// The current hierarchy, rebuilt first when it is invalid. While another thread is
        /// building, the hierarchy built last is returned without waiting.
        /// </summary>
        public LeanHierarchy Current
        {
            get
            {
                if (!_invalid && _current != null)
                    return _current;
                if (!Monitor.TryEnter(_sync))
                    return _current;
                try
                {
                    if (_invalid || _current == null)
                        Build();
                    return _current;
                }
                finally
                {
                    Monitor.Exit(_sync);
                }
            }
        }

        /// <summary>The hierarchy the last build replaced.</summary>
        public LeanHierarchy Previous { get; private set; }

        /// <summary>The current hierarchy; waits for a build in progress, and rebuilds it when invalid.</summary>
        public LeanHierarchy GetCurrentSynchronized()
        {
            lock (_sync)
            {
                if (_invalid || _current == null)
                    Build();
                return _current;
            }
        }

        /// <summary>The next read rebuilds the hierarchy.</summary>
        public void Invalidate()
        {
            _invalid = true;
        }

        public LeanHierarchy RebuildAndGetCurrent()
        {
            lock (_sync)
            {
                Build();
                return _current;
            }
        }

        private void Build()
        {
            LeanHierarchy built = _options.HierarchyProducer.Invoke();
            if (built == null)
            {
                // Nothing to build from (no equipment yet, or the build failed): the hierarchy
                // stays invalid and the next read tries again.
                return;
            }

            LeanHierarchy replaced = _current;
            if (replaced != null)
                replaced.IsCurrent = false;
            Previous = replaced;
            _current = built;
            _invalid = false;

            if (_hierarchyName != null)
                Tracer.Trace(TraceLevel.Verbose, typeof(LeahHierarchyJockey), $"Hierarchy '{_hierarchyName}' built: {built}");

            _options.AfterBuild?.Invoke(built);
            _options.AfterWriteOnFile?.Invoke(built);
        }

        /// <summary>
        /// How a jockey builds its hierarchy: the producer, the step run on each new hierarchy,
        /// and the step run once that one has written the hierarchy on file.
        /// </summary>
        internal sealed class HierarchyBuilderOptions
        {
            public HierarchyBuilderOptions(Func<LeanHierarchy> hierarchyProducer, Action<LeanHierarchy> afterBuild, Action<LeanHierarchy> afterWriteOnFile)
            {
                HierarchyProducer = hierarchyProducer ?? throw new ArgumentNullException(nameof(hierarchyProducer));
                AfterBuild = afterBuild;
                AfterWriteOnFile = afterWriteOnFile;
            }

            public Func<LeanHierarchy> HierarchyProducer { get; }

            public Action<LeanHierarchy> AfterBuild { get; }

            public Action<LeanHierarchy> AfterWriteOnFile { get; }
        }
    }
}
