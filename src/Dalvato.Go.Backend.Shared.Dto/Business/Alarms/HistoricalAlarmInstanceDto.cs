/*
 * Summarizes one historical alarm instance. Dates and duration are kept as preformatted strings,
 * and it carries an icon state and a Detail object that stays null unless set.
 */
namespace Dalvato.Go.Backend.Shared.Dto.Business.Alarms
{
    public class HistoricalAlarmInstanceDto
    {
        public int Id { get; set; }

        public AlarmIconState IconState { get; set; }
        public string EndDate { get; set; }
        public string Duration { get; set; }
        public bool HasNote { get; set; }
        public string AlarmName { get; set; }
        public string SuppressedTime { get; set; }
        public string DeviceName { get; set; }
        public string AlarmCode { get; set; }
        public string Created { get; set; }
    
        public HistoricalAlarmInstanceDetailDto Detail { get; set; }
    }
}
