using System;

namespace Dalvato.Go.Common.DataTypes
{
    /// <summary>
    /// A reading of the system millisecond tick counter. The difference of two readings is the
    /// elapsed milliseconds, right across the counter's wrap-around.
    /// </summary>
    public sealed class TimeTicks
    {
        private readonly uint _milliseconds;

        private TimeTicks(uint milliseconds)
        {
            _milliseconds = milliseconds;
        }

        public static TimeTicks Now => new TimeTicks(unchecked((uint)Environment.TickCount));

        /// <summary>
        /// Milliseconds elapsed from <paramref name="since"/> to <paramref name="until"/>.
        /// </summary>
        public static uint operator -(TimeTicks until, TimeTicks since)
        {
            return unchecked(until._milliseconds - since._milliseconds);
        }

        public override string ToString()
        {
            return _milliseconds.ToString();
        }
    }
}
