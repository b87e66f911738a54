/*
 * Wraps the scheduled action list for the scheduler controller.
 */
using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.Business.ScheduledActions;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class SchedulerControllerDto
    {
        public List<ScheduledActionDto> ScheduledActions { get; set; }
    }
}
