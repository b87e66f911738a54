/*
 * Action that pushes a new external resource state into alarms through SetExternal, skipped while
 * the parent initializes. The breadth of its effect comes from the state itself unless the
 * constructor forces a scope.
 */
using System;
using Dalvato.Go.BusinessObjects;

namespace Dalvato.Go.Alarms.AlarmActionItems
{
    internal sealed class ExternalAlarmStatusChange : AlarmActionItem
    {
        private Nullable<AlarmScope> ForcedScope { get; }

        private ResourceExternalState Value { get; }

        public ExternalAlarmStatusChange(
            IAlarmComputer parent,
            string idOrCoordinates,
            ResourceExternalState externalState,
            DateTime timestamp,
            Nullable<AlarmScope> scope = null)
        : base(parent, idOrCoordinates, timestamp)
        {
            Value = externalState;
            ForcedScope = scope;
        }

        protected override AlarmScope Scope
        {
            get
            {
                // A forced scope wins. Otherwise Unknown, Offline and Recognized reach every alarm
                // in the plant, Running and Suppressed reach alarms whose DeviceCoordinates match,
                // and all other states reach the single alarm with those coordinates.
                if (ForcedScope != null)
                {
                    return (AlarmScope) ForcedScope;
                }

                switch (Value)
                {
                    case ResourceExternalState.Unknown:
                    case ResourceExternalState.Offline:
                    case ResourceExternalState.Recognized:
                    {
                        return AlarmScope.Plant;
                    }

                    case ResourceExternalState.Running:
                    case ResourceExternalState.Suppressed:
                    {
                        return AlarmScope.Device;
                    }

                    case ResourceExternalState.Disabled:
                    case ResourceExternalState.Consolidated:
                    case ResourceExternalState.Quality:
                    default:
                    {
                        return AlarmScope.Alarm;
                    }
                }
            }
        }

        protected override void Action(Alarm alarm)
        {
            if (!Parent.IsInitializing)
            {
                alarm.SetExternal(Value, nameof(ExternalAlarmStatusChange));
            }
        }
    }
}
