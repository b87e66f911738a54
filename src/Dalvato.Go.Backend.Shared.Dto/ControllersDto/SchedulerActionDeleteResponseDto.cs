/*
 * Returns the scheduled actions after a delete as a whole list rather than a single item.
 */
using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.Business.ScheduledActions;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class SchedulerActionDeleteResponseDto
    {
        public List<ScheduledActionDto> ScheduledActions { get; set; }
    }
}
