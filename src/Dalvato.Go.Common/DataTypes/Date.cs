using System;

namespace Dalvato.Go.Common.DataTypes
{
    /// <summary>
    /// A calendar day, held as the DateTime of its midnight.
    /// </summary>
    [Serializable]
    public struct Date : IComparable<Date>, IComparable, IEquatable<Date>
    {
        private DateTime _midnight;

        public Date(DateTime dateTime)
        {
            _midnight = dateTime.Date;
        }

        public Date(int year, int month, int day)
        {
            _midnight = new DateTime(year, month, day);
        }

        public DateTime Midnight => _midnight;
        public int Year => _midnight.Year;
        public int Month => _midnight.Month;
        public int Day => _midnight.Day;
        public DayOfWeek DayOfWeek => _midnight.DayOfWeek;
        public int DayOfYear => _midnight.DayOfYear;

        /// <summary>
        /// Moves this date on by one month, to the same day or the month's last one.
        /// </summary>
        public void NextMonth() => _midnight = _midnight.AddMonths(1);

        public Date AddDays(int days) => new Date(_midnight.AddDays(days));
        public Date AddMonths(int months) => new Date(_midnight.AddMonths(months));
        public Date AddYears(int years) => new Date(_midnight.AddYears(years));

        public static implicit operator Date(DateTime dateTime) => new Date(dateTime);

        public static Date operator +(Date date, int days) => date.AddDays(days);
        public static Date operator -(Date date, int days) => date.AddDays(-days);
        public static int operator -(Date x, Date y) => (int)(x._midnight - y._midnight).TotalDays;
        public static Date operator ++(Date date) => date.AddDays(1);
        public static Date operator --(Date date) => date.AddDays(-1);

        public static bool operator ==(Date x, Date y) => x._midnight == y._midnight;
        public static bool operator !=(Date x, Date y) => x._midnight != y._midnight;
        public static bool operator <(Date x, Date y) => x._midnight < y._midnight;
        public static bool operator >(Date x, Date y) => x._midnight > y._midnight;
        public static bool operator <=(Date x, Date y) => x._midnight <= y._midnight;
        public static bool operator >=(Date x, Date y) => x._midnight >= y._midnight;

        public int CompareTo(Date other) => _midnight.CompareTo(other._midnight);

        public int CompareTo(object obj) => obj is Date date ? CompareTo(date) : 1;

        public bool Equals(Date other) => _midnight == other._midnight;

        public override bool Equals(object obj) => obj is Date date && Equals(date);

        public override int GetHashCode() => _midnight.GetHashCode();

        public override string ToString() => _midnight.ToShortDateString();
    }
}
