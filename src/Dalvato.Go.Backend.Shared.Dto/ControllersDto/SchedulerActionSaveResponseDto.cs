/*
 * Returns the posted scheduled action, the full list of scheduled actions, and a flag set when
 * validation failed.
 */
using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.Business.ScheduledActions;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class SchedulerActionSaveResponseDto
    {
        public bool IsValidationError { get; set; }
        public ScheduledActionDto PostedAction { get; set; }
        public List<ScheduledActionDto> ScheduledActions { get; set; }
    }
}
