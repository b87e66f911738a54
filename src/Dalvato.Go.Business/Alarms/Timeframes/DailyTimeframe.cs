/*
 * Accepts moments whose time of day falls in the FromTime–ToTime window, on any day.
 */
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using System;
using System.Globalization;

namespace Dalvato.Go.Business.Alarms.Timeframes
{
    public class DailyTimeframe : AbstractTimeframe
    {
        public DailyTimeframe(string name, Time from, Time to, bool isEnabled) : base(name, from, to, isEnabled)
        {
        }

        internal override bool Check(DateTime dateTime)
        {
            // Matching uses hours and minutes only.
            var t = new Time(dateTime.Hour, dateTime.Minute, 0, 0);

            if (!IsCrossMidnight) return Utilities.InBetween(t, FromTime, ToTime);

            // When IsCrossMidnight holds, the window wraps. With 22:00–06:00, both 23:30 and 05:00
            // match.
            return t <= ToTime || FromTime <= t;
        }

        public override string ToString()
        {
            // Today's date only anchors the time for formatting with the invariant short time
            // pattern, HH:mm.
            string a = DateTime.Now.Date.Add(FromTime).ToString(CultureInfo.InvariantCulture.DateTimeFormat.ShortTimePattern);
            string b = DateTime.Now.Date.Add(ToTime).ToString(CultureInfo.InvariantCulture.DateTimeFormat.ShortTimePattern);

            return Name + @" (" + a + @" > " + b + @")";
        }

        public override TimeframeType Type => TimeframeType.Daily;
    }
}
