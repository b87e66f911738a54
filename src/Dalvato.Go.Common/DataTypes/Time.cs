using System;

namespace Dalvato.Go.Common.DataTypes
{
    /// <summary>
    /// A time of day, from midnight to the last millisecond before the next midnight.
    /// </summary>
    [Serializable]
    public struct Time : IComparable<Time>, IComparable, IEquatable<Time>
    {
        private readonly TimeSpan _sinceMidnight;

        public static readonly Time Midnight = new Time(TimeSpan.Zero);
        public static readonly Time LastMillisecond = new Time(TimeSpan.FromDays(1) - TimeSpan.FromMilliseconds(1));

        /// <summary>
        /// Spans of a day or more, or negative ones, are brought back within the day.
        /// </summary>
        public Time(TimeSpan sinceMidnight)
        {
            long ticks = sinceMidnight.Ticks % TimeSpan.TicksPerDay;
            _sinceMidnight = new TimeSpan(ticks < 0 ? ticks + TimeSpan.TicksPerDay : ticks);
        }

        public Time(DateTime dateTime) : this(dateTime.TimeOfDay)
        {
        }

        public Time(int hour, int minute) : this(hour, minute, 0, 0)
        {
        }

        public Time(int hour, int minute, int second, int millisecond)
            : this(new TimeSpan(0, hour, minute, second, millisecond))
        {
        }

        public TimeSpan AsTimeSpan => _sinceMidnight;
        public int Hour => _sinceMidnight.Hours;
        public int Minute => _sinceMidnight.Minutes;
        public int Second => _sinceMidnight.Seconds;
        public int Millisecond => _sinceMidnight.Milliseconds;

        public static implicit operator TimeSpan(Time time) => time._sinceMidnight;

        public static DateTime operator +(Date date, Time time) => date.Midnight + time._sinceMidnight;

        public static bool operator ==(Time x, Time y) => x._sinceMidnight == y._sinceMidnight;
        public static bool operator !=(Time x, Time y) => x._sinceMidnight != y._sinceMidnight;
        public static bool operator <(Time x, Time y) => x._sinceMidnight < y._sinceMidnight;
        public static bool operator >(Time x, Time y) => x._sinceMidnight > y._sinceMidnight;
        public static bool operator <=(Time x, Time y) => x._sinceMidnight <= y._sinceMidnight;
        public static bool operator >=(Time x, Time y) => x._sinceMidnight >= y._sinceMidnight;

        public int CompareTo(Time other) => _sinceMidnight.CompareTo(other._sinceMidnight);

        public int CompareTo(object obj) => obj is Time time ? CompareTo(time) : 1;

        public bool Equals(Time other) => _sinceMidnight == other._sinceMidnight;

        public override bool Equals(object obj) => obj is Time time && Equals(time);

        public override int GetHashCode() => _sinceMidnight.GetHashCode();

        public override string ToString() => _sinceMidnight.ToString(@"hh\:mm\:ss");
    }
}
