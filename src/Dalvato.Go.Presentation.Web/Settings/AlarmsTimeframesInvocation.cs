/*
 * Builds JSON day charts of alarm timeframes for the settings page. Process reads the query form
 * value. For "timeframe" it builds an unnamed timeframe from posted fields, and for "categoryId"
 * it takes an alarm category's schedule for this month. Both go through the shared GetChart, which
 * splits the schedule into days and writes each day's intervals as fractions of the day. Any other
 * query value writes an empty string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Business.Alarms.Timeframes;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Supervisor;
using Newtonsoft.Json;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public class AlarmsTimeframesInvocation : WebRemoteInvocation
    {
        #region abstract methods

        public override string Key
        {
            get { return "AlarmsTimeframesInvocation"; }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Maps the posted type to a timeframe with an empty name: Disabled yields null, Always
        /// yields the shared AbstractTimeframe.Always, and an unknown type value throws. Weekly
        /// casts the day numbers straight to DayOfWeek, so 0 is Sunday.
        /// </summary>
        private static AbstractTimeframe CreateTemporaryTimeframe(TimeframeType type, bool isContinuous, Time from, Time to, Int16 fromDayWeek, Int16 toDayWeek, Int16 fromDayMonth, Int16 toDayMonth)
        {
            switch (type)
            {
                case TimeframeType.Disabled: return null;
                case TimeframeType.Daily: return new DailyTimeframe("", from, to, true);
                case TimeframeType.Weekly: return new WeeklyTimeframe("", (DayOfWeek)fromDayWeek, (DayOfWeek)toDayWeek, from, to, isContinuous, true);
                case TimeframeType.Monthly: return new MonthlyTimeframe("", fromDayMonth, toDayMonth, from, to, isContinuous, true);
                case TimeframeType.Always: return AbstractTimeframe.Always;

                default: throw new ArgumentOutOfRangeException();
            }
        }

        private string GetChart(int alarmCategoryId)
        {
            // An unknown category id gives an empty string rather than an empty chart; otherwise
            // the chart covers the current month and marks the present five-minute slot with the
            // now class.
            AlarmCategory alarmCategory = TheSupervisor.Instance.AlarmCategories.FirstOrDefault(ac => ac.PersistenceState.Id == alarmCategoryId);
            if (alarmCategory == null) return string.Empty;
            TimeInterval months = TimeInterval.ThisMonth;
            return GetChart(TimeframeType.Monthly, months, alarmCategory.GetSchedule(months, 5), "now");
        }
        private string GetChart(AbstractTimeframe timeframe)
        {
            TimeframeType type = timeframe.Type;
            // Monthly timeframes are drawn over a generic 31-day month, and all other types over
            // the current week starting on the culture's first day of week; no now marker is added
            // here.
            TimeInterval range = type == TimeframeType.Monthly ? TimeInterval.Generic31DaysMonth : TimeInterval.ThisWeek(CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek);
            return GetChart(type, range, timeframe.GetSchedule(range, 5), null);
        }

        private string GetChart(TimeframeType type, TimeInterval encompassing, List<TimeInterval> intervals, String nowCssClass = null)
        {
            // The day count is capped at 366, and Convert.ToInt32 rounds the double, so a range of
            // 30.0 days gives 30 chart days.
            Int32 maxDays = Convert.ToInt32(Utilities.NoMoreThan(encompassing.Span.TotalDays, 366d));
            List<TimeInterval> splitted = new List<TimeInterval>();
            // Intervals are cut at day boundaries and grouped by date so each chart day can pick
            // up its own pieces; a day with no group gets an empty list.
            foreach (TimeInterval interval in intervals) splitted.AddRange(interval.SplitOnDays());
            List<IGrouping<DateTime, TimeInterval>> splittedGrouped = splitted.GroupBy(interval => interval.Since.Date).ToList();
            TimeframeChart dayChart = new TimeframeChart();
            IEnumerable<DateTime> days = encompassing.SplitOnDays().Select(i => i.Since).Take(maxDays);
            foreach (DateTime day in days)
            {
                IGrouping<DateTime, TimeInterval> dayIntervals = splittedGrouped.FirstOrDefault(g => g.Key == day);
                // Monthly charts label days by day of month, other types by the localized weekday
                // name.
                string label = type == TimeframeType.Monthly ? day.Day.ToString()
                                                             : Translation.DayOfWeek(CultureInfo.CurrentCulture, day.DayOfWeek, true);
                TimeframeChartDay chartDay = new TimeframeChartDay { Label = label, Intervals = dayIntervals == null ? new List<TimeframeChartInterval>() : dayIntervals.Select(TimeframeChartInterval.CreateFrom).ToList() };
                if (nowCssClass != null && DateTime.Today == day)
                {
                    // The marker is the five-minute slot holding the current time. At 10:07 the
                    // time of day is 607 minutes and floor(607 / 5) = 121, so the slot starts at
                    // 121 x 5 = 605 minutes, which is 10:05, and lasts five minutes.
                    TimeSpan slot = TimeSpan.FromMinutes(5d);
                    long nowTicks = DateTime.Now.TimeOfDay.Ticks;
                    Double slotIndex = Math.Floor(1d * nowTicks / slot.Ticks);
                    TimeframeChartInterval nowInterval = TimeframeChartInterval.CreateFrom(new TimeInterval(day + DateTimeHelper.Multiply(slot, slotIndex), slot));
                    nowInterval.CssClass = nowCssClass;
                    chartDay.Intervals.Add(nowInterval);
                }
                dayChart.Days.Add(chartDay);
            }
            String result = JsonConvert.SerializeObject(dayChart, Formatting.Indented);
            return result;
        }

        #endregion

        #region handlers

        protected override void Process()
        {
            String query = Request["query"] as String;
            if (String.IsNullOrEmpty(query)) return;

            String chart = "";
            switch (Request.Form["query"])
            {
                case "timeframe":
                    TimeframeType type = (TimeframeType)Convert.ToInt16(Request.Form.Get("type"));
                    // A continuous value of 0 means continuous; a missing field also converts to 0
                    // and so also yields a continuous timeframe.
                    Boolean isContinuous = Convert.ToInt16(Request.Form.Get("continuous")) == 0;
                    // Missing hour or minute fields convert to 0, while non-numeric text makes
                    // Convert throw.
                    Int32 fromH = Convert.ToInt32(Request.Form["fromTimeH"]);
                    Int32 fromM = Convert.ToInt32(Request.Form["fromTimeM"]);
                    Time from = new Time(fromH, fromM, 0, 0);

                    Int32 toH = Convert.ToInt32(Request.Form["toTimeH"]);
                    Int32 toM = Convert.ToInt32(Request.Form["toTimeM"]);
                    Time to = new Time(toH, toM, 0, 0);

                    Int16 fromDayWeek = Convert.ToInt16(Request.Form.Get("fromDayWeek"));
                    Int16 toDayWeek = Convert.ToInt16(Request.Form.Get("toDayWeek"));
                    Int16 fromDayMonth = Convert.ToInt16(Request.Form.Get("fromDayMonth"));
                    Int16 toDayMonth = Convert.ToInt16(Request.Form.Get("toDayMonth"));
                    AbstractTimeframe timeframe = CreateTemporaryTimeframe(type, isContinuous, from, to, fromDayWeek, toDayWeek, fromDayMonth, toDayMonth);
                    // CreateTemporaryTimeframe returns null for Disabled, which writes an empty
                    // chart.
                    chart = timeframe == null ? "" : GetChart(timeframe);
                    break;

                case "categoryId":
                    Int32 alarmCategoryId = Convert.ToInt32(Request.Form.Get("id"));
                    chart = GetChart(alarmCategoryId);
                    break;
            }

            Response.Write(chart);
        }

        #endregion

        #region helper classes

        public class TimeframeChartInterval
        {
            public static TimeframeChartInterval CreateFrom(TimeInterval interval)
            {
                Double nowPercent = interval.Until.PercentOfDay();
                Double dayStartPercent = interval.Since.PercentOfDay();
                // Both ends become fractions of the day. An end value within 0.0001 of zero is
                // replaced by 1, so the interval is drawn to the end of the day rather than ending
                // before it starts.
                TimeframeChartInterval chartInterval = new TimeframeChartInterval(dayStartPercent, Math.Abs(nowPercent - 0) < 0.0001 ? 1 : nowPercent);
                return chartInterval;
            }

            public TimeframeChartInterval() { }
            public TimeframeChartInterval(String cssClass, Double from, Double to) : this() { CssClass = cssClass; From = from; To = to; }
            public TimeframeChartInterval(Double from, Double to) : this("", from, to) { }

            public override string ToString()
            {
                // Debug text showing both ends as percentages with two decimals, followed by the
                // CSS class if there is one.
                return String.Format("{0:P2} > {1:P2} {2}", From, To, CssClass).Trim();
            }

            [JsonProperty("cssClass")]
            public String CssClass { get; set; }

            [JsonProperty("from")]
            public Double From { get; set; }

            [JsonProperty("to")]
            public Double To { get; set; }
        }

        public class TimeframeChartDay
        {
            private List<TimeframeChartInterval> _intervals;

            public override string ToString()
            {
                return String.Format("{0} ({1})", Label, Intervals.Count);
            }

            [JsonProperty("intervals")]
            public List<TimeframeChartInterval> Intervals
            {
                // The list is created on first read, so Intervals is never null after a get and
                // serializes as an array even when empty.
                get { return _intervals ?? (_intervals = new List<TimeframeChartInterval>()); }
                set { _intervals = value; }
            }

            [JsonProperty("label")]
            public String Label { get; set; }
        }

        public class TimeframeChart
        {
            private List<TimeframeChartDay> _days;

            public override string ToString()
            {
                return Days.Count == 0 ? "no day" : Days.Count == 1 ? Days[0].Label : Days[0].Label + " > " + Days.Last().Label;
            }

            [JsonProperty("days")]
            public List<TimeframeChartDay> Days
            {
                // Created lazily like TimeframeChartDay.Intervals, so GetChart can add days
                // without initializing the list.
                get { return _days ?? (_days = new List<TimeframeChartDay>()); }
                set { _days = value; }
            }
        }

        #endregion
    }
}
