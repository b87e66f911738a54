using Dalvato.Go.Business.Alarms.Timeframes;

namespace Dalvato.Go.Business.Offline
{
    /// <summary>
    /// A time frame of an offline site, as the time frames page gives and takes it: hours and
    /// minutes as text, days of week (0 = Sunday) and of month as numbers, and IsContinuous 0 for
    /// a continuous range.
    /// </summary>
    public class OfflineTimeFrame
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public TimeframeType Type { get; set; }

        public short IsContinuous { get; set; }

        public short FromDayWeek { get; set; }

        public short ToDayWeek { get; set; }

        public short FromDayMonth { get; set; }

        public short ToDayMonth { get; set; }

        public string FromTimeH { get; set; }

        public string FromTimeM { get; set; }

        public string ToTimeH { get; set; }

        public string ToTimeM { get; set; }
    }
}
