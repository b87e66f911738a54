using System;
using System.Threading;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Common.Watchdog
{
    /// <summary>
    /// A thread that calls its main function over and over, sleeping between calls as long as the
    /// function returns (milliseconds), under a watchdog token that each pass refreshes. The opener
    /// runs once before the first pass and the closer once after the last; Stop or Abort ends the
    /// loop after the current pass, and the thread can be started again afterwards.
    /// </summary>
    public sealed class WatchdoggedThread : IDisposable
    {
        private const uint WatchdogDurationInSeconds = 300;

        private readonly Func<int> _main;
        private readonly Func<int> _opener;
        private readonly Func<int> _closer;
        private readonly string _description;
        private readonly object _sync = new object();
        private ManualResetEvent _stopRequested;
        private Thread _thread;
        private bool _isBackground = true;
        private IWatchdogToken _token;
        private string _testament;

        public WatchdoggedThread(Func<int> main, string description)
            : this(main, null, null, description)
        {
        }

        public WatchdoggedThread(Func<int> main, Func<int> opener, Func<int> closer, string description)
        {
            _main = main;
            _opener = opener;
            _closer = closer;
            _description = description;
        }

        /// <summary>True while the loop is not running (before Start and once it has ended).</summary>
        public bool StopExecutionAcknowledgement { get; private set; } = true;

        /// <summary>What the thread is doing now, told by the watchdog if the thread hangs.</summary>
        public string Testament
        {
            get => _testament;
            set
            {
                _testament = value;
                IWatchdogToken token = _token;
                if (token != null)
                    token.Testament = value;
            }
        }

        public void SetIsBackground(bool isBackground)
        {
            _isBackground = isBackground;
        }

        public void Start()
        {
            lock (_sync)
            {
                if (_thread != null)
                    return;
                _stopRequested = new ManualResetEvent(false);
                StopExecutionAcknowledgement = false;
                _thread = new Thread(Run) { IsBackground = _isBackground, Name = _description };
                _thread.Start(_stopRequested);
            }
        }

        /// <summary>
        /// Asks the loop to end after the current pass (at once if it is sleeping) and returns
        /// without waiting; <see cref="StopExecutionAcknowledgement"/> tells when it has ended.
        /// </summary>
        public void Stop()
        {
            lock (_sync)
            {
                _thread = null;
                _stopRequested?.Set();
            }
        }

        public void Abort()
        {
            Stop();
        }

        public void Dispose()
        {
            Stop();
        }

        private void Run(object stopEvent)
        {
            var stopRequested = (ManualResetEvent)stopEvent;
            _token = TheDogHouse.TheDog.GetToken(WatchdogDurationInSeconds, _description);
            _token.Testament = _testament;
            try
            {
                _opener?.Invoke();
                while (!stopRequested.WaitOne(0))
                {
                    _token.Refresh();
                    int sleep = _main();
                    if (stopRequested.WaitOne(Math.Max(sleep, 0)))
                        break;
                }
            }
            catch (Exception ex)
            {
                // A failing pass ends the loop; the closer still runs.
                Tracer.Trace(TraceLevel.Error, "Watchdogged thread '" + _description + "' ended by an exception.", ex);
            }
            finally
            {
                try
                {
                    _closer?.Invoke();
                }
                finally
                {
                    _token.Discard();
                    _token = null;
                    StopExecutionAcknowledgement = true;
                }
            }
        }
    }
}
