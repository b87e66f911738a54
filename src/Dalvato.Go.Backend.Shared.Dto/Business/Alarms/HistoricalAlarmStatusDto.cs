/*
 * Records one status change of a historical alarm, with separate changed flags for the internal
 * and external states.
 */
namespace Dalvato.Go.Backend.Shared.Dto.Business.Alarms
{
    public class HistoricalAlarmStatusDto
    {
        public string Timestamp { get; set; }
        
        public bool IsInternalChanged { get; set; }
        public string AlarmInternalState { get; set; }

        public bool IsExternalChanged { get; set; }
        public string ExternalState { get; set; }
        public bool IsExternalIrrelevant { get; set; }
    }
}
