/*
 * Gathers other general settings: restart and scheduler export start times as time spans, plus
 * boolean switches for showing alarm resources and for naming snapshot export parameters.
 */
using Dalvato.Go.Backend.Shared.Dto.GenericSettings;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class SettingsGenericOtherDto
    {
        public GenericSettingTimeSpanDto RestartAfterTime { get; set; }
        public GenericSettingTimeSpanDto SchedulerDataExportStartTime { get; set; }

        public GenericSettingBooleanDto ShowAlarmResourcesInRealTimeData { get; set; }
        public GenericSettingBooleanDto ShowAlarmResourcesInHistoricalData { get; set; }
        public GenericSettingBooleanDto NamingSnapshotExportParameters { get; set; }
    }
}
