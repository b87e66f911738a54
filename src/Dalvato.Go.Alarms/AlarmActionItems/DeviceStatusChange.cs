/*
 * Applies a device on or off report, carrying the report's timestamp, to the matched alarms'
 * internal state. Suppressed alarms are first settled by how long they have been suppressed. Other
 * alarms go through a state table that schedules or cancels the awaking. CompareTo orders reports
 * by timestamp only.
 */
using System;
using Dalvato.Go.BusinessObjects;

namespace Dalvato.Go.Alarms.AlarmActionItems
{
    public sealed class DeviceStatusChange : AlarmActionItem, IComparable<DeviceStatusChange>
    {
        public DeviceStatusChange(IAlarmComputer parent, string alarmCoordinates, bool deviceState, DateTime timestamp)
            : base(parent, alarmCoordinates, timestamp)
        {
            Value = deviceState;
        }

        private bool Value { get; }

        public int CompareTo(DeviceStatusChange other)
        {
            return DateTime.Compare(Timestamp, other.Timestamp);
        }

        protected override void Action(Alarm alarm)
        {
            if (Parent.IsInitializing)
            {
                return;
            }

            // The report is ignored unless the external state is Offline or Running, or
            // acquisition refractory is set.
            if (alarm.Value.External != ResourceExternalState.Offline
                && alarm.Value.External != ResourceExternalState.Running
                && alarm.AcquisitionStateRefractory == false)
            {
                return;
            }

            // A suppressed alarm with an open instance may be settled by SuppressedToRunning
            // alone; when that returns true, the state table below is skipped.
            if (alarm.CurrentInstance != null && alarm.Value.Internal == AlarmInternalState.Suppressed)
            {
                var firstOff = alarm.CurrentInstance.LastTransition(Constants.OfflineStates, ResourceExternalState.Offline);
                if (firstOff != null)
                {
                    var rising = SuppressedToRunning(alarm, firstOff, Value);
                    // A device-off report cancels any pending awaking whether or not the
                    // suppression was settled.
                    if (!Value)
                    {
                        alarm.RevokeAwaking();
                    }

                    if (rising)
                    {
                        return;
                    }
                }
            }

            AlarmInternalState? futureState = null;
            // Device on. From Unknown, InAcquisition or Disabled, the alarm enters Suppressed with
            // an awaking scheduled when SuppressionTime is positive, or goes straight to Awaking
            // when it is zero. The active states keep their value, so SetInternal returns early
            // for them.
            if (Value)
            {
                switch (alarm.Value.Internal)
                {
                    // A fresh alarm (Unknown, as the runtime starts it) takes the device's first state.
                    case AlarmInternalState.Unknown:
                    case AlarmInternalState.InAcquisition:
                    case AlarmInternalState.Disabled:
                        {
                            if (alarm.SuppressionTime > TimeSpan.Zero)
                            {
                                futureState = AlarmInternalState.Suppressed;
                                alarm.ScheduleAwaking();
                            }
                            else
                            {
                                futureState = AlarmInternalState.Awaking;
                            }

                            break;
                        }

                    case AlarmInternalState.Suppressed:
                    case AlarmInternalState.Awaking:
                    case AlarmInternalState.InAlarm:
                        {
                            futureState = alarm.Value.Internal;
                            break;
                        }
                }
            }
            else
            {
                // Device off. Every listed state except Disabled becomes Disabled, and any pending
                // awaking is cancelled.
                switch (alarm.Value.Internal)
                {
                    case AlarmInternalState.Unknown:
                    case AlarmInternalState.InAcquisition:
                    case AlarmInternalState.Suppressed:
                    case AlarmInternalState.Awaking:
                    case AlarmInternalState.InAlarm:
                    {
                        futureState = AlarmInternalState.Disabled;
                        alarm.RevokeAwaking();
                        break;
                    }

                    case AlarmInternalState.Disabled:
                    {
                        futureState = alarm.Value.Internal;
                        break;
                    }
                }
            }

            // futureState stays null only for an internal state missing from both switches; that
            // case is traced instead.
            if (futureState != null)
            {
                alarm.SetInternal((AlarmInternalState) futureState, nameof(DeviceStatusChange));
            }
            else
            {
                HandleInconsistency(alarm);
            }
        }

        /// <summary>
        /// Measures from the first Suppressed status to this report's Timestamp. With 60 s
        /// suppression and suppression starting at 10:00:00, a report at 10:00:40 only disables the
        /// alarm if the device is off. A report at 10:01:10 moves the alarm to Awaking, then to
        /// Disabled if the device is off. Either way the result is true. With zero SuppressionTime,
        /// or no Suppressed or off status, it returns false so the state table decides.
        /// </summary>
        private bool SuppressedToRunning(Alarm alarm, AlarmStatus off, bool deviceState)
        {
            var firstOn = alarm.CurrentInstance.GetFirst(AlarmInternalState.Suppressed);
            if (firstOn == null || off == null)
            {
                return false;
            }

            if (alarm.SuppressionTime > TimeSpan.Zero)
            {
                var upForTime = Timestamp - firstOn.Timestamp;
                var suppressionTime = alarm.SuppressionTime;
                if (upForTime < suppressionTime)
                {
                    if (!deviceState)
                    {
                        alarm.SetInternal(AlarmInternalState.Disabled, nameof(SuppressedToRunning));
                    }
                }
                else
                {
                    alarm.SetInternal(AlarmInternalState.Awaking, nameof(SuppressedToRunning));
                    if (!deviceState)
                    {
                        alarm.SetInternal(AlarmInternalState.Disabled, nameof(SuppressedToRunning));
                    }
                }

                return true;
            }

            return false;
        }
    }
}
