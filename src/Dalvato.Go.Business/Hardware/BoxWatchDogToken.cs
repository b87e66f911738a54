/*
 * Tracks whether one monitored activity is still alive, measured in watchdog refresh cycles rather
 * than wall time. Refresh only raises a flag; the next MayIKickTheDog call consumes that flag and
 * records the given cycle as the last refresh, so several refreshes between two checks count once.
 * Without a refresh, the check converts the allowed seconds into cycles using
 * BoxWatchDogManager.BwdtThreadSleepTime and fails once more cycles than that have passed. Discard
 * only marks the token; ShouldItBeRemoved reports the mark, and the liveness check ignores it.
 */
#region Namespaces

using System.Threading;
using Dalvato.Go.Common.Watchdog;

using Dalvato.Go.Trace;
#endregion

namespace Dalvato.Go.Business.Hardware
{
    internal class BoxWatchDogToken : IWatchdogToken
    {
        /// <summary>
        /// Allowed silence in seconds. It is turned into cycles on every check, so the limit
        /// follows the manager's current sleep time.
        /// </summary>
        private readonly uint _durationBeforeReset;
        private bool _isDiscarded;
        private bool _isRefreshed;
        private uint _lastBwdtCycleWithARefresh;

        /// <summary>
        /// The cycle passed in counts as the first refresh, so a new token gets its full duration
        /// before it can fail.
        /// </summary>
        internal BoxWatchDogToken(uint currentBwdtCycle, uint durationInSeconds, string description)
        {
            _lastBwdtCycleWithARefresh = currentBwdtCycle;
            _durationBeforeReset = durationInSeconds;
            Description = description;

            _isRefreshed = false;
            _isDiscarded = false;
        }

        public string Description { get; }

        public string Testament { get; set; }

        public void Discard()
        {
            _isDiscarded = true;
        }

        internal bool MayIKickTheDog(uint currentBwdtCycle)
        {
            // we make a new dook if the token has been refreshed in the last period
            if (_isRefreshed)
            {
                // Restarts the countdown from this cycle and clears the flag, so the next check
                // needs a new Refresh.
                _lastBwdtCycleWithARefresh = currentBwdtCycle;
                _isRefreshed = false;

                return true;
            }

            // ok, thus we examine if it shall be kicked
            // ex: 4s / (1000 [ms_in_sec] / 0.5s (500ms)) = 4s / 2Hz = 8 cycles
            var cyclesBeforeWatchdogCouldBeConsideredAsDead = (decimal)_durationBeforeReset * 1000 / BoxWatchDogManager.BwdtThreadSleepTime;


            //---------------------------------------------------------
            // For debug purpose only
            try
            {
                // This is equal only on the last tolerated cycle. With 4 s and 500 ms the limit is
                // 8: after a refresh at cycle 100, the trace fires at 108 and failure comes at
                // 109. With a limit that is not a whole number, such as 4000/300 = 13.33, the
                // equality never holds and this trace is skipped.
                if (currentBwdtCycle - _lastBwdtCycleWithARefresh == cyclesBeforeWatchdogCouldBeConsideredAsDead)
                {
                    var t = Thread.CurrentThread;
                    var isWaitSleepJoinBitSet = (t.ThreadState & ThreadState.WaitSleepJoin) != 0;
                    Tracer.Trace(TraceLevel.Verbose,
                        $"[WatchDog] Token {Description} BEFORE FAILING " +
                        $"(Current: {currentBwdtCycle}, " +
                        $"Last: {_lastBwdtCycleWithARefresh}, " +
                        $"Cycles: {cyclesBeforeWatchdogCouldBeConsideredAsDead:0.00}={_durationBeforeReset}s, " +
                        $"blocked: {isWaitSleepJoinBitSet}, state:{t.ThreadState}" +
                        $"Name: {t.Name}, IsAlive: {t.IsAlive}, Priority: {t.Priority}, " +
                        $"CurrentContext: {Thread.CurrentContext.ContextID}, " +
                        $"Current application domain: {Thread.GetDomain().FriendlyName} )");
                }
            }
            catch (System.Exception)
            { }
            //---------------------------------------------------------

            if (currentBwdtCycle - _lastBwdtCycleWithARefresh > cyclesBeforeWatchdogCouldBeConsideredAsDead)
            {
                // Failing !!!!!!
                Tracer.Trace(TraceLevel.Verbose, $"[WatchDog] Token {Description} failed (Current: {currentBwdtCycle}, Last: {_lastBwdtCycleWithARefresh}, Cycles: {cyclesBeforeWatchdogCouldBeConsideredAsDead:0.00}={_durationBeforeReset}s)");
                return false;
            }

            Tracer.Trace(TraceLevel.Verbose, $"[WatchDog] Token {Description} is still valid (Current: {currentBwdtCycle}, Last: {_lastBwdtCycleWithARefresh}, Cycles: {cyclesBeforeWatchdogCouldBeConsideredAsDead:0.00}={_durationBeforeReset}s)");

            return true;
        }


        public void Refresh()
        {
            _isRefreshed = true;
        }

        internal bool ShouldItBeRemoved()
        {
            return _isDiscarded;
        }

        public override string ToString()
        {
            return Description;
        }
    }
}
