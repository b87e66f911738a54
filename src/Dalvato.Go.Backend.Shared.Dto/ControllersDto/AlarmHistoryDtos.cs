using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.Business.Alarms;
using Dalvato.Go.Backend.Shared.Dto.Business.Profiles;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    /// <summary>
    /// The alarm history page's starting data: a default profile and the interval types offered,
    /// by value, with their translated labels.
    /// </summary>
    public class AlarmHistoryProfilesDto
    {
        public HistoricalAlarmProfileDto HistoricalAlarmProfile { get; set; }

        public Dictionary<int, string> HistoricalIntervalTypes { get; set; }
    }

    /// <summary>
    /// The historical alarms of a profile, with the translated captions of its interval and the
    /// name of the CSV export file.
    /// </summary>
    public class AlarmHistoryDataDto
    {
        public string TimeIntervalTypeTranslation { get; set; }

        public string DateFromTranslation { get; set; }

        public string DateToTranslation { get; set; }

        public string ExportCsvFileName { get; set; }

        public HistoricalAlarmProfileDto HistoricalAlarmProfile { get; set; }

        public List<HistoricalAlarmInstanceDto> Alarms { get; set; }
    }
}
