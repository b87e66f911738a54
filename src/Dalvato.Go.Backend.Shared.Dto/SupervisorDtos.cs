using System;
using System.Collections.Generic;

namespace Dalvato.Go.Backend.Shared.Dto
{
    /// <summary>
    /// The supervisor's state shown in the status bar; the statuses travel as their enum numbers
    /// and the session counts as text (null when none).
    /// </summary>
    public class SupervisorStatusDto
    {
        public bool RestartNeeded { get; set; }
        public bool NetworkDetectionNeeded { get; set; }
        public bool PersistenceIsDummy { get; set; }
        public int DataAcquisitionStatus { get; set; }
        public int AlarmStatus { get; set; }
        public DateTime? RestartAcquisitionTime { get; set; }
        public string OpenedSessionCount { get; set; }
        public string OpenedServiceSessionCount { get; set; }
        public SupervisorBootInfoDto BootInfo { get; set; }
        public bool NotReady { get; set; }
    }

    /// <summary>
    /// The steps of the supervisor's start so far.
    /// </summary>
    public class SupervisorBootInfoDto
    {
        public List<SupervisorBootStepDto> Steps { get; set; } = new List<SupervisorBootStepDto>();
    }

    /// <summary>
    /// One step of the start: its name, when it began and last reported, whether it failed, and
    /// its messages.
    /// </summary>
    public class SupervisorBootStepDto
    {
        public SupervisorBootStepDto()
        {
        }

        public SupervisorBootStepDto(string name, string message)
        {
            Name = name;
            Messages.Add(message);
        }

        public string Name { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public bool IsError { get; set; }
        public List<string> Messages { get; set; } = new List<string>();
    }
}
