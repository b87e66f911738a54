using System.ComponentModel;

namespace Dalvato.Go.Constants.Enums
{
    /// <summary>
    /// Enumeration defining status of an alarm. (Legacy)
    /// </summary>
    public enum AlarmsStatus
    {
        /// <summary>
        /// Values below zero mark not-yet-real states, and higher values are more current alarm
        /// states.
        /// </summary>
        [Description("NotComputable")] NotComputable = -3,
        [Description("None")] None = -2,
        [Description("Sleeping")] Sleeping = -1,
        [Description("Ended")] Ended = 0,
        [Description("Confirmed")] Confirmed = 1,
        [Description("Active")] Active = 2
    }
}
