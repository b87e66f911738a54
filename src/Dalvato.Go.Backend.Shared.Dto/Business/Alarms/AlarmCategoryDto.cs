/*
 * Describes an alarm category with its numeric level, escalation and scope flags, and the sending
 * actions and time frames attached to it.
 */
using Dalvato.Go.Backend.Shared.Dto.Business.Actions;
using System.Collections.Generic;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Alarms
{
    public class AlarmCategoryDto
    {
        /// <summary>
        /// Both lists start empty, so callers can add to or enumerate them without a null check
        /// unless a setter replaces them with null.
        /// </summary>
        public AlarmCategoryDto()
        {
            Actions = new List<SendingActionDto>();
            TimeFrames = new List<AlarmTimeFrameDto>();
        }
        public int Id { get; set; }
        public string Name { get; set; }
        public bool Escalate { get; set; }
        public bool IsActive { get; set; }
        public int LevelNumeric { get; set; }
        public bool AppliesToAllDevices { get; set; }
        public bool AppliesToAllAlarms { get; set; }
        public bool IsAlarmLevelPlant { get; set; }

        public List<SendingActionDto> Actions { get; set; }
        public List<AlarmTimeFrameDto> TimeFrames { get; set; }
    }
}
