/*
 * Bundles a historical alarm instance's note with its action and status records; neither list is
 * initialized here.
 */
using System.Collections.Generic;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Alarms
{
    public class HistoricalAlarmInstanceDetailDto
    {
        public string Note { get; set; }

        public List<HistoricalAlarmActionDto> Actions { get; set; }
        public List<HistoricalAlarmStatusDto> Statuses { get; set; }
    }
}
