using System;

namespace Dalvato.Go.Common.DataTypes
{
    /// <summary>
    /// A time of day, with no date.
    /// </summary>
    [Serializable]
    public class Time
    {
        public Time(DateTime dateTime)
        {
            TimeOfDay = dateTime.TimeOfDay;
        }

        public TimeSpan TimeOfDay { get; }
    }
}
