/*
 * Describes an alarm time frame for display and editing. It holds day-of-week and day-of-month
 * ranges as shorts, start and end times split into hour and minute strings, a type code, and
 * translated overview texts.
 */
namespace Dalvato.Go.Backend.Shared.Dto.Business.Alarms
{
    public class AlarmTimeFrameDto
    {
        public string OverviewTranslatedName { get; set; }
        public string OverviewShortDescription { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsTimeFrameOfTypeAlways { get; set; }
        public short IsContinuous { get; set; }
        public short FromDayWeek { get; set; }
        public short ToDayWeek { get; set; }
        public short FromDayMonth { get; set; }
        public short ToDayMonth { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public string FromTimeH { get; set; }
        public string FromTimeM { get; set; }
        public string ToTimeH { get; set; }
        public string ToTimeM { get; set; }
        public int Type { get; set; }
        public string Description { get; set; }
    }
}
