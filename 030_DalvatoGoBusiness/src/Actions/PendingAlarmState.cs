using System;
using Dalvato.Go.Alarms;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Business.Actions
{
    /// <summary>
    /// An alarm transition a business action has still to deliver, kept so that it is delivered
    /// after a restart: which action, which alarm instance (and category), when, and the alarm
    /// values before and after.
    /// </summary>
    public class PendingAlarmState
    {
        public Integer1BasedPersistenceState PersistenceState { get; } = new Integer1BasedPersistenceState();

        public int BusinessActionId { get; set; }

        public int AlarmInstanceId { get; set; }

        public int? AlarmCategoryId { get; set; }

        public DateTime Timestamp { get; set; }

        public AlarmInternalState BeforeInternal { get; set; }

        public ResourceExternalState BeforeExternal { get; set; }

        public AlarmInternalState AfterInternal { get; set; }

        public ResourceExternalState AfterExternal { get; set; }

        /// <summary>
        /// The transition the state records (without its instance).
        /// </summary>
        public AlarmTransition Transition => new AlarmTransition(BeforeInternal, BeforeExternal, AfterInternal, AfterExternal);
    }
}
