using System.Diagnostics;

namespace Dalvato.Go.DataAcquisition.Engine
{
    /// <summary>
    /// A wait of a given length in milliseconds, counted from Start; not elapsed before Start.
    /// </summary>
    public class TimeOut
    {
        private readonly Stopwatch _stopwatch = new Stopwatch();

        public TimeOut(uint milliseconds)
        {
            Duration = milliseconds;
        }

        public uint Duration { get; }

        public void Start()
        {
            _stopwatch.Restart();
        }

        public bool IsElapsed()
        {
            return _stopwatch.IsRunning && _stopwatch.ElapsedMilliseconds >= Duration;
        }
    }

    /// <summary>
    /// The timing of a device's field bus accesses: the reply timeout and the retries.
    /// </summary>
    internal class FieldBusAccessTimings
    {
        public FieldBusAccessTimings(TimeOut timeOut, uint retryCount)
        {
            TimeOut = timeOut;
            RetryCount = retryCount;
        }

        public TimeOut TimeOut { get; }

        public uint RetryCount { get; }
    }
}
