/*
 * Alarm-managing action that acts on the aggregated state of its alarms rather than on each
 * transition. It keeps a running AlarmCount from transition deltas, and the subclass-chosen
 * EdgeManagement decides which edges are passed on. Rejected transitions are saved as suppressed
 * if rising or ignored if falling. While rising edges of a category stay open, alarms of that
 * category are still managed.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Dalvato.Go.Alarms;
using Dalvato.Go.Alarms.Persistence;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Common.Interfaces;

namespace Dalvato.Go.Business.Actions
{
    public abstract class AggregatedAlarmManagingBusinessAction<S, X> : AlarmManagingBusinessAction<S, X> where S : class, INotifyPropertyChanged, IConcurring<S>
    {
        protected AggregatedAlarmManagingBusinessAction(AbstractBusinessActionType type) : base(type)
        {
        }

        public override bool ShouldBeManagedAnyway(AlarmSnapshot snapshot, Alarms.AlarmCategory category, AlarmActionActivationRationale rationale, bool isInMaintenacneMode)
        {
            // Requires an open rising edge in this category and every rationale flag except
            // IsValidPeriod.
            return CategoriesManagingCurrentSession.Contains(category) &&
                   rationale.IsActionEnabled &&
                   rationale.IsCategoryEnabled &&
                   rationale.IsAlarmManagedByCategory &&
                   rationale.IsEscalationAllowing;
        }

        protected override bool MayBeAppended<E>(E eventData)
        {
            if (!(eventData is Alarms.AlarmContext context))
                return base.MayBeAppended(eventData);

            // let us first manage alarm count
            AlarmCount += context.Snapshot.Transition.Delta;

            // AlarmCount is updated before the check, so the first rising edge sees 1 and the last
            // falling edge sees 0.
            if (EdgeManagement.Check(context.Snapshot.Transition.IsRising, context.Snapshot.Transition.IsFalling, AlarmCount))
                return true;

            // 0 marks a rising edge and 1 a falling one; the value feeds both Outcome and
            // TransitionEdge.
            var outcome = context.Snapshot.Transition.IsRising ? 0 : 1;
            var recorder = new AlarmActionPersistenceItem(context.AlarmComputer)
            {
                Outcome = outcome == 0 ? ActionOutcome.AlarmSuppressedByAction : ActionOutcome.AlarmIgnoredByAction,
                RetryCount = 0,
                RetriesLeft = 0,
                Timestamp = context.Snapshot.Timestamp,
                TransitionEdge = (short) outcome,
                AlarmInstanceId = context.Snapshot.Transition.AlarmInstance.PersistenceState.Id,
                BusinessActionId = PersistenceState.Id
            };
            // The category id is recorded only when the context has a category.
            if (context.Category != null)
                recorder.AlarmCategoryId = context.Category.PersistenceState.Id;
            recorder.Save();

            return false;
        }
        
        protected abstract EdgeManagementBehavior EdgeManagement { get; }

        protected struct EdgeManagementBehavior
        {
            public bool EachFallingEdge;
            public bool EachRisingEdge;
            public bool FirstRisingEdge;
            public bool LastFallingEdge;

            /// <summary>
            /// Rising at count 1 passes with FirstRisingEdge, and at count 2 only with
            /// EachRisingEdge. Falling at count 0 passes with LastFallingEdge. A transition that is
            /// neither rising nor falling never passes.
            /// </summary>
            public bool Check(bool isRising, bool isFalling, int alarmCount)
            {
                if (isRising)
                    return alarmCount == 1 && FirstRisingEdge || EachRisingEdge;
                return isFalling && (alarmCount == 0 && LastFallingEdge || EachFallingEdge);
            }
        }
    }
}
