/*
 * Record of one business-action run for an alarm instance. Save hands it to the parent's
 * persister, and CompareTo orders records by timestamp and then by outcome.
 */
using System;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Alarms.Persistence
{
    public sealed class AlarmActionPersistenceItem : PersistenceItem, IComparable<AlarmActionPersistenceItem>
    {
        public AlarmActionPersistenceItem(IAlarmComputer parent)
        {
            Parent = parent;
            // Starts with a fresh persistence state marked Uncleanable.
            PersistenceState = new Integer1BasedPersistenceState {Uncleanable = true};
        }

        public Nullable<int> AlarmCategoryId { get; set; }

        public int AlarmInstanceId { get; set; }

        public int BusinessActionId { get; set; }

        public ActionOutcome Outcome { get; set; }

        public Integer1BasedPersistenceState PersistenceState { get; private set; }

        public short RetriesLeft { get; set; }

        public short RetryCount { get; set; }

        public DateTime Timestamp { get; set; }

        public short TransitionEdge { get; set; }

        private IAlarmComputer Parent { get; }

        public override void Save()
        {
            // Nothing is saved when the parent or its persister is null.
            Parent?.Persister?.SaveAlarmAction(this);
        }

        public override string ToString()
        {
            return string.Format(
                "{0} a.i.:{1} b.a.:{2} a.c.:{3} ({4}:{5}/{6} {7} {8})",
                PersistenceState, AlarmInstanceId, BusinessActionId,
                AlarmCategoryId.HasValue ? AlarmCategoryId.ToString() : "/",
                Timestamp, RetryCount, RetriesLeft, TransitionEdge, Outcome);
        }

        public int CompareTo(AlarmActionPersistenceItem other)
        {
            int result;

            result = Timestamp.CompareTo(other.Timestamp);
            if (result != 0)
            {
                return result;
            }

            // For equal timestamps a Success record sorts first and a RunScheduled record sorts
            // last. For example, RunScheduled against Success gives 1, and any two other outcomes
            // compare as equal.
            if (Outcome.CompareTo(other.Outcome) == 0)
            {
                return 0;
            }

            switch (Outcome)
            {
                case ActionOutcome.RunScheduled:
                {
                    return 1;
                }

                case ActionOutcome.Success:
                {
                    return -1;
                }
            }

            switch (other.Outcome)
            {
                case ActionOutcome.RunScheduled:
                {
                    return -1;
                }

                case ActionOutcome.Success:
                {
                    return 1;
                }
            }

            return 0;
        }
    }
}
