using System;
using Dalvato.Go.Alarms;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Business
{
    /// <summary>
    /// An alarm transition that a business action has still to handle (an alarm message not yet
    /// sent): persisted when the action takes it, deleted when done, and reloaded at start so the
    /// action can be rebuilt from its transition.
    /// </summary>
    public sealed class PendingAlarmState
    {
        public PendingAlarmState()
        {
            PersistenceState = new Integer1BasedPersistenceState();
        }

        public AlarmInternalState AfterInternal { get; set; }

        public ResourceExternalState AfterExternal { get; set; }

        public int? AlarmCategoryId { get; set; }

        public int AlarmInstanceId { get; set; }

        public AlarmInternalState BeforeInternal { get; set; }

        public ResourceExternalState BeforeExternal { get; set; }

        public int BusinessActionId { get; set; }

        public Integer1BasedPersistenceState PersistenceState { get; private set; }

        public DateTime Timestamp { get; set; }

        /// <summary>
        /// The transition the states give; its alarm instance is left for the caller to set.
        /// </summary>
        public AlarmTransition Transition
        {
            get { return new AlarmTransition(BeforeInternal, BeforeExternal, AfterInternal, AfterExternal); }
        }

        public override string ToString()
        {
            return string.Format(
                "Pending alarm state {0} a.i.:{1} b.a.:{2} a.c.:{3} ({4}: {5}/{6} -> {7}/{8})",
                PersistenceState, AlarmInstanceId, BusinessActionId,
                AlarmCategoryId.HasValue ? AlarmCategoryId.ToString() : "/",
                Timestamp, BeforeInternal, BeforeExternal, AfterInternal, AfterExternal);
        }
    }
}
