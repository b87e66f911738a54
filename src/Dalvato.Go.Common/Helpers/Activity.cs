using System;
using System.Threading;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Common.Helpers
{
    /// <summary>
    /// A named piece of work run on its own thread, bounded by a time span: when the span elapses
    /// the work is traced as late and <see cref="ActivityTerminated"/> is raised as it ends.
    /// </summary>
    public class Activity
    {
        public static readonly TimeSpan DefaultTimeout = TimeSpan.FromMinutes(2);

        /// <summary>Where activities trace their start, end and lateness; nothing is traced while null.</summary>
        public static Action<string> Tracer { get; set; }

        private readonly Action _work;
        private readonly Action _onTerminated;
        private Thread _thread;

        public Activity(string name, Action work) : this(name, work, DefaultTimeout, true) { }

        public Activity(string name, Action work, TimeSpan timeout, bool isBackground, Action onTerminated = null)
        {
            Name = name;
            _work = work;
            Timeout = timeout;
            IsBackground = isBackground;
            _onTerminated = onTerminated;
        }

        public string Name { get; }

        public TimeSpan Timeout { get; }

        public bool IsBackground { get; }

        public event EventHandler ActivityTerminated;

        /// <summary>Runs the work of <paramref name="action"/> as an activity with two minutes of time.</summary>
        public static void YouHaveTwoMinutes(string name, Action action, Action onTerminated = null)
        {
            new Activity(name, action, DefaultTimeout, true, onTerminated).Execute();
        }

        /// <summary>Starts the work on its own thread and returns at once.</summary>
        public void Execute()
        {
            _thread = new Thread(Run) { IsBackground = IsBackground, Name = Name };
            _thread.Start();
        }

        /// <summary>Stops the activity's thread if it is running (an activity aborting itself just returns to its work).</summary>
        public void Abort()
        {
            var thread = _thread;
            if (thread != null && thread.IsAlive && thread != Thread.CurrentThread) thread.Abort();
        }

        /// <summary>Runs the work on the calling thread.</summary>
        internal void Run()
        {
            Trace("Started: " + Name);
            using (new Timer(_ => Trace($"Late (over {Timeout}): {Name}"), null, Timeout, System.Threading.Timeout.InfiniteTimeSpan))
            {
                try
                {
                    Work();
                }
                catch (Exception ex)
                {
                    Trace($"Failed: {Name}: {ex}");
                }
            }
            Trace("Terminated: " + Name);
            _onTerminated?.Invoke();
            OnTerminated();
        }

        protected virtual void Work()
        {
            _work();
        }

        protected virtual void OnTerminated()
        {
            ActivityTerminated?.Invoke(this, EventArgs.Empty);
        }

        private static void Trace(string text)
        {
            Tracer?.Invoke(text);
        }
    }

    /// <summary>
    /// An <see cref="Activity"/> whose work gives a result, handed on by <see cref="ActivityTerminated"/>.
    /// </summary>
    public class Activity<TResult> : Activity
    {
        private readonly Func<TResult> _work;
        private TResult _result;

        public Activity(string name, Func<TResult> work) : this(name, work, DefaultTimeout, true) { }

        public Activity(string name, Func<TResult> work, TimeSpan timeout, bool isBackground, Action onTerminated = null)
            : base(name, null, timeout, isBackground, onTerminated)
        {
            _work = work;
        }

        public new event EventHandler<EventArgs<TResult>> ActivityTerminated;

        protected override void Work()
        {
            _result = _work();
        }

        protected override void OnTerminated()
        {
            ActivityTerminated?.Invoke(this, new EventArgs<TResult>(_result));
        }
    }

    /// <summary>
    /// An <see cref="Activity{TResult}"/> whose work takes an argument.
    /// </summary>
    public class Activity<TResult, TArgument> : Activity<TResult>
    {
        public Activity(string name, Func<TArgument, TResult> work, TArgument argument, TimeSpan timeout, bool isBackground, Action onTerminated = null)
            : base(name, () => work(argument), timeout, isBackground, onTerminated)
        {
        }
    }
}
