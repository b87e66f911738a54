/*
 * Action that moves a suppressed alarm to Awaking when its suppression delay expires; any other
 * state, or a parent still initializing, is only traced as an inconsistency.
 */
using System;
using Dalvato.Go.BusinessObjects;

namespace Dalvato.Go.Alarms.AlarmActionItems
{
    internal sealed class AlarmAwaking : AlarmActionItem
    {
        public AlarmAwaking(IAlarmComputer parent, string alarmCoordinates, DateTime timestamp)
            : base(parent, alarmCoordinates, timestamp) { }

        protected override void Action(Alarm alarm)
        {
            if (!Parent.IsInitializing && alarm.Value.Internal == AlarmInternalState.Suppressed)
            {
                alarm.SetInternal(AlarmInternalState.Awaking, nameof(AlarmAwaking));
            }
            else
            {
                HandleInconsistency(alarm);
            }
        }
    }
}
