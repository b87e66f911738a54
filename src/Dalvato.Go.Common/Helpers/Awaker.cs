using System;
using System.Threading;

namespace Dalvato.Go.Common.Helpers
{
    /// <summary>
    /// Runs an <see cref="Activity"/> once a time span has elapsed, unless disabled before.
    /// </summary>
    public class Awaker
    {
        /// <summary>The period of a timer that fires once.</summary>
        public static readonly TimeSpan InfiniteTimerPeriod = Timeout.InfiniteTimeSpan;

        private readonly Activity _activity;
        private readonly object _lock = new object();
        private Timer _timer;

        public Awaker(Activity activity)
        {
            _activity = activity;
        }

        /// <summary>Raised when the activity has run.</summary>
        public event EventHandler ActivityTerminated;

        /// <summary>Creates an awaker for the activity and enables it.</summary>
        public static Awaker EnableNew(Activity activity, TimeSpan delay)
        {
            var awaker = new Awaker(activity);
            awaker.Enable(delay);
            return awaker;
        }

        /// <summary>Runs the activity after <paramref name="delay"/>; a running wait starts again.</summary>
        public void Enable(TimeSpan delay)
        {
            lock (_lock)
            {
                _timer?.Dispose();
                _timer = new Timer(_ => Fire(), null, delay, InfiniteTimerPeriod);
            }
        }

        /// <summary>Stops the wait; the activity doesn't run.</summary>
        public void Disable()
        {
            lock (_lock)
            {
                _timer?.Dispose();
                _timer = null;
            }
        }

        private void Fire()
        {
            lock (_lock)
            {
                if (_timer == null)
                    return;
                _timer.Dispose();
                _timer = null;
            }
            _activity.Run();
            ActivityTerminated?.Invoke(this, EventArgs.Empty);
        }
    }
}
