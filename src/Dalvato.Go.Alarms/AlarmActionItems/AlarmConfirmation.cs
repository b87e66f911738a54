/*
 * Action that raises an awaking alarm to InAlarm; any other state, or a parent still initializing,
 * is only traced as an inconsistency.
 */
using System;
using Dalvato.Go.BusinessObjects;

namespace Dalvato.Go.Alarms.AlarmActionItems
{
    internal sealed class AlarmConfirmation : AlarmActionItem
    {
        public AlarmConfirmation(IAlarmComputer parent, string alarmCoordinates, DateTime timestamp)
            : base(parent, alarmCoordinates, timestamp) { }

        protected override void Action(Alarm alarm)
        {
            if (!Parent.IsInitializing && alarm.Value.Internal == AlarmInternalState.Awaking)
            {
                alarm.SetInternal(AlarmInternalState.InAlarm, nameof(AlarmConfirmation));
            }
            else
            {
                HandleInconsistency(alarm);
            }
        }
    }
}
