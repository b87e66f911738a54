/*
 * Records one action run in an alarm's history: its timestamp, a rising flag, its category and
 * action names, its outcome and its retry count.
 */
namespace Dalvato.Go.Backend.Shared.Dto.Business.Alarms
{
    public class HistoricalAlarmActionDto
    {
        public string TimeStamp { get; set; }

        public bool IsRising { get; set; }

        public string CategoryName { get; set; }

        public string BusinessActionName { get; set; }

        public string BusinessActionDesciption { get; set; }

        public string Outcome { get; set; }

        public int RetryCount { get; set; }
    }
}
