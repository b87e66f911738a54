using System;
using System.Collections.Generic;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Business.Profiles
{
    /// <summary>
    /// What the temporal profiles share: the date their whole-history interval starts from, and
    /// the length of each relative interval type.
    /// </summary>
    public static class ProfileConstants
    {
        public static readonly DateTime BaseDate = new DateTime(2000, 1, 1);

        public static readonly Dictionary<HistoricalIntervalType, TimeSpan> INTERVAL_MAP = new Dictionary<HistoricalIntervalType, TimeSpan>
        {
            { HistoricalIntervalType.LastHour, TimeSpan.FromHours(1) },
            { HistoricalIntervalType.Last2Hours, TimeSpan.FromHours(2) },
            { HistoricalIntervalType.Last3Hours, TimeSpan.FromHours(3) },
            { HistoricalIntervalType.Last6Hours, TimeSpan.FromHours(6) },
            { HistoricalIntervalType.Last12Hours, TimeSpan.FromHours(12) },
            { HistoricalIntervalType.LastDay, TimeSpan.FromDays(1) },
            { HistoricalIntervalType.Last2Days, TimeSpan.FromDays(2) },
            { HistoricalIntervalType.LastWeek, TimeSpan.FromDays(7) },
            { HistoricalIntervalType.ALL, DateTime.Now - BaseDate },
            // A request's proposed profile and a profile's own kind before any choice: no file gives their length; the
            // historical list starts on the last 24 hours (015 HybridProfilesSelectorHelper)
            { HistoricalIntervalType.SynchronousBased, TimeSpan.FromDays(1) },
            { HistoricalIntervalType.FirstOpening, TimeSpan.FromDays(1) }
        };
    }
}
