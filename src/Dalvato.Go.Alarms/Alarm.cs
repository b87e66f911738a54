/*
 * Keeps one alarm's pair of states, an internal lifecycle state and an external resource state,
 * and turns each change of either into an alarm transition. Action items call SetExternal or
 * SetInternal; these open, update and close the alarm instance under an instance lock, record a
 * status, then persist both. Persistence goes through Parent.PersistenceQueue or an immediate
 * Save, depending on UseSyncQueuesOnAlarms. Listeners are then told through ValueChanged and, for
 * alerting transitions, AlertingTransitionRisen. A suppression delay is kept by a one-shot
 * scheduler task that later runs Awake, which in turn issues an AlarmAwaking action for this
 * alarm.
 */
using System;
using Dalvato.Go.Alarms.AlarmActionItems;
using Dalvato.Go.Alarms.Persistence;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Exceptions;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Scheduler;
using Dalvato.Go.Scheduler.Schedules;
using Dalvato.Go.Scheduler.ScheduledActions;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Alarms
{
    public sealed class Alarm
    {
        /// <summary>
        /// Public lock that guards only the CurrentInstance getter and setter; other code may lock
        /// it to read the instance consistently.
        /// </summary>
        public readonly object Synch = new object();

        /// <summary>
        /// Makes the check-then-change steps in CreateInstance, CreateStatus and CloseInstance
        /// atomic with respect to each other.
        /// </summary>
        private readonly object _alarmInstanceSynchronization = new object();

        /// <summary>
        /// Serializes SetExternal and SetInternal. SetExternal calls SetInternal while holding it,
        /// which works because a C# lock can be re-entered by the same thread.
        /// </summary>
        private readonly object _alarmSettersSynchronization = new object();

        internal Alarm(
            IAlarmComputer parent,
            string alarmKey,
            string deviceKey,
            string interfaceKey,
            AlarmInternalState internalState,
            ResourceExternalState externalState,
            TimeSpan suppressionTime)
        {
            Parent = parent;
            AlarmKey = alarmKey;
            DeviceKey = deviceKey;
            InterfaceKey = interfaceKey;
            SuppressionTime = suppressionTime;
            Value.Internal = internalState;
            Value.External = externalState;
        }

        /// <summary>
        /// Raised only by SetInternal, after the setter lock is released, when the transition is
        /// alerting and the external state is Offline or Running.
        /// </summary>
        public event EventHandler<EventArgs<AlarmTransition>> AlertingTransitionRisen;

        /// <summary>
        /// Raised after every real internal change, and after external changes while an instance is
        /// open.
        /// </summary>
        public event EventHandler<EventArgs<AlarmTransition>> ValueChanged;

        public bool AcquisitionStateRefractory { get; internal set; }

        /// <summary>
        /// Built on first use and cached; an empty result is rebuilt on the next read.
        /// </summary>
        public string AlarmCoordinates
        {
            get
            {
                if (string.IsNullOrEmpty(_alarmCoordinates))
                {
                    _alarmCoordinates = Constants.BuildAlarmCoordinates(InterfaceKey, DeviceKey, AlarmKey);
                }

                return _alarmCoordinates;
            }
        }

        public AlarmInstance CurrentInstance
        {
            get { lock (Synch) return _currentInstance; }

            internal set { lock (Synch) _currentInstance = value; }
        }

        /// <summary>
        /// Current internal and external state; the setters change it under
        /// _alarmSettersSynchronization.
        /// </summary>
        public AlarmValue Value;

        private string _alarmCoordinates;

        private AlarmInstance _currentInstance;

        private string _deviceCoordinates;

        private TimeSpan? _spikePreventionTime;

        private TimeSpan _suppressionTime;

        public TimeSpan? SpikePreventionTime
        {
            get
            {
                return _spikePreventionTime;
            }

            set
            {
                // A null assignment is stored as TimeSpan.Zero, so the getter returns Zero rather
                // than null afterwards; other values are passed through DateTimeHelper.Abs before
                // being stored.
                _spikePreventionTime = value == null ? TimeSpan.Zero : DateTimeHelper.Abs((TimeSpan)value);
            }
        }

        internal string DeviceCoordinates
        {
            get
            {
                if (string.IsNullOrEmpty(_deviceCoordinates))
                {
                    _deviceCoordinates = Constants.BuildDeviceCoordinates(InterfaceKey, DeviceKey);
                }

                return _deviceCoordinates;
            }
        }

        internal string InterfaceKey { get; }

        internal TimeSpan SuppressionTime
        {
            get
            {
                return _suppressionTime;
            }

            set
            {
                // Negative delays are clamped, so -10 s is stored as zero. DeviceStatusChange then
                // skips Suppressed and goes straight to Awaking.
                if (value < TimeSpan.Zero)
                {
                    value = TimeSpan.Zero;
                }

                _suppressionTime = value;
            }
        }

        private IAlarmComputer Parent { get; }

        private string AlarmKey { get; }

        private MasterScheduledTask AwakingTask { get; set; }

        private string DeviceKey { get; }

        /// <summary>
        /// True while the open instance holds a Suppressed status, which means an awaking is
        /// pending.
        /// </summary>
        private bool IsAwakingDelayed
        {
            get { return SuppressionStartTimestamp != null; }
        }

        private bool NoLinkStateRefractory { get; set; }

        private DateTime? SuppressionStartTimestamp
        {
            get
            {
                // Time of the first Suppressed status in the open instance; null when no instance
                // is open or it was never suppressed.
                var firstOff = CurrentInstance?.GetFirst(AlarmInternalState.Suppressed);
                return (firstOff == null) ? (DateTime?)null : firstOff.Timestamp;
            }
        }

        public void SetExternal(ResourceExternalState newExternal, string caller)
        {
            lock (_alarmSettersSynchronization)
            {
                // While the no-link refractory flag is set, Offline reports are dropped entirely,
                // before any logging.
                if (NoLinkStateRefractory && newExternal == ResourceExternalState.Offline)
                {
                    return;
                }

                if (GenericSettings.AdvancedAlarmComputerLogging == true)
                {
                    Tracer.Trace(
                        TraceLevel.Verbose.Scope(TraceScopes.AlarmComputer),
                        this,
                        nameof(SetExternal),
                        null,
                        $"key:{AlarmCoordinates}, caller:{caller}, {Value.External} -> {newExternal}");
                }

                // During acquisition refractory only two updates pass: Disabled, or any state when
                // the current external state is Unknown. In the second case a non-Disabled value
                // is stored as Offline; for example, a Running update on an Unknown alarm becomes
                // Offline.
                if (AcquisitionStateRefractory)
                {
                    var allowPass = false;
                    if (newExternal == ResourceExternalState.Disabled)
                    {
                        allowPass = true;
                    }
                    else if (Value.External == ResourceExternalState.Unknown)
                    {
                        newExternal = newExternal == ResourceExternalState.Disabled 
                            ? newExternal 
                            : ResourceExternalState.Offline;
                        allowPass = true;
                    }

                    if (!allowPass)
                    {
                        return;
                    }
                }

                var previousExternal = Value.External;
                Value.External = newExternal;
                // Going offline during suppression re-anchors the awaking at the suppression start
                // plus SuppressionTime rather than at now. If that moment has already passed, the
                // task runs as soon as possible.
                if (newExternal == ResourceExternalState.Offline
                    && IsAwakingDelayed
                )
                {
                    ResumeAwaking();
                }

                AlarmInstance oldInstance = null;
                // With no open instance only Value changes: no status, no persistence and no
                // event.
                if (CurrentInstance != null)
                {
                    // Recognized is recorded even when it repeats the previous external state.
                    if (newExternal != previousExternal || newExternal == ResourceExternalState.Recognized)
                    {
                        AlarmStatus status;
                        // The returned flag says whether the instance's Begin or End moved. Here
                        // the status is persisted before the instance; SetInternal uses the
                        // opposite order.
                        bool instanceUpdated = CreateStatus(out status);

                        if (status != null)
                        {
                            var aspi = new AlarmStatusPersistenceItem(Parent, status);
                            // When the setting is true the item is queued for later; otherwise it
                            // is written at once on this thread.
                            if (GenericSettings.UseSyncQueuesOnAlarms == true)
                            {
                                Parent.PersistenceQueue.Enqueue(aspi);
                            }
                            else
                            {
                                aspi.Save();
                            }
                        }

                        if (instanceUpdated)
                        {
                            var aipi = new AlarmInstancePersistenceItem(Parent, CurrentInstance);
                            if (GenericSettings.UseSyncQueuesOnAlarms == true)
                            {
                                Parent.PersistenceQueue.Enqueue(aipi);
                            }
                            else
                            {
                                aipi.Save();
                            }
                        }

                        // Disabling an alarm that is in alarm drops it back to InAcquisition. The
                        // nested SetInternal re-enters the setter lock and raises its own events
                        // before this method's event.
                        if (Value.Internal == AlarmInternalState.InAlarm
                            && Value.External == ResourceExternalState.Disabled)
                        {
                            SetInternal(AlarmInternalState.InAcquisition, nameof(SetExternal));
                        }

                        // An alarm already in alarm whose resource goes to an offline-like state
                        // has no further use for a pending awaking.
                        if (Value.Internal == AlarmInternalState.InAlarm
                            && Constants.OfflineStates.Contains(Value.External))
                        {
                            RevokeAwaking();
                        }

                        // Disabled closes the instance if the nested SetInternal left it open. The
                        // closed instance is still attached to the event, so listeners can see
                        // which instance ended.
                        if (newExternal == ResourceExternalState.Disabled && CurrentInstance != null)
                        {
                            oldInstance = CloseInstance();
                        }

                        // Both sides carry the same internal state, so this transition describes
                        // only the external change. Unlike SetInternal, the event is raised while
                        // the setter lock is held.
                        var transition =
                            new AlarmTransition(
                                Value.Internal,
                                previousExternal,
                                Value.Internal,
                                Value.External)
                            {
                                AlarmInstance = oldInstance ?? CurrentInstance,
                            };

                        OnValueChanged(transition);
                    }
                }
            }
        }

        public override string ToString()
        {
            return AlarmCoordinates ?? "";
        }

        /// <summary>
        /// Removes any pending awaking task from the scheduler and forgets it; does nothing when
        /// none is pending.
        /// </summary>
        internal void RevokeAwaking()
        {
            if (AwakingTask == null)
            {
                return;
            }
            Parent.Scheduler.RemoveTask(AwakingTask);
            AwakingTask = null;
        }

        internal void ScheduleAwaking()
        {
            // The delay counts from now; for example, a SuppressionTime of 30 s set at 10:00:00
            // wakes the alarm at 10:00:30.
            ScheduleAwaking(DateTime.Now + SuppressionTime);
        }

        internal void SetInternal(AlarmInternalState value, string caller)
        {
            AlarmTransition transition;
            bool risesAlertingTransition;
            lock (_alarmSettersSynchronization)
            {
                var oldInternal = Value.Internal;
                // The value is stored before the equality check, so setting the same state returns
                // with no logging, persistence or events.
                Value.Internal = value;
                if (value == oldInternal)
                {
                    return;
                }

                if (GenericSettings.AdvancedAlarmComputerLogging == true)
                {
                    Tracer.Trace(
                        TraceLevel.Verbose.Scope(TraceScopes.AlarmComputer),
                        this,
                        nameof(SetInternal),
                        null,
                        $"key:{AlarmCoordinates}, caller:{caller}, {oldInternal} -> {value}");
                }

                // The external state is the same on both sides; only the internal state moves.
                transition = new AlarmTransition(oldInternal, Value.External, Value.Internal, Value.External);
                var instanceUpdated = false;
                // The instance is created first so that the status below belongs to it; a fresh
                // instance always counts as updated.
                if (transition.IsInstanceCreating)
                {
                    CreateInstance();
                    instanceUpdated = true;
                }

                AlarmStatus status = null;
                if (CurrentInstance != null)
                {
                    transition.AlarmInstance = CurrentInstance;
                    // The |= keeps the true value set by instance creation even when CreateStatus
                    // reports no Begin or End change.
                    instanceUpdated |= CreateStatus(out status);
                }

                if (instanceUpdated)
                {
                    // The instance is persisted before its status on this path.
                    var aipi = new AlarmInstancePersistenceItem(Parent, CurrentInstance);
                    if (GenericSettings.UseSyncQueuesOnAlarms == true)
                    {
                        Parent.PersistenceQueue.Enqueue(aipi);
                    }
                    else
                    {
                        aipi.Save();
                    }
                }

                if (status != null)
                {
                    var aspi = new AlarmStatusPersistenceItem(Parent, status);
                    if (GenericSettings.UseSyncQueuesOnAlarms == true)
                    {
                        Parent.PersistenceQueue.Enqueue(aspi);
                    }
                    else
                    {
                        aspi.Save();
                    }
                }

                // Closing comes after the status is recorded, so the last status lands in the
                // instance before it is detached. The event then carries the closed instance.
                if (transition.IsInstanceClosing)
                {
                    var closedInstance = CloseInstance();
                    if (closedInstance != null)
                    {
                        transition.AlarmInstance = closedInstance;
                    }
                }

                // Worked out under the lock, but both events are raised after it is released.
                risesAlertingTransition =
                    (Value.External == ResourceExternalState.Offline
                     || Value.External == ResourceExternalState.Running)
                    && transition.IsAlerting;
            }

            if (risesAlertingTransition)
            {
                OnAlertingTransitionRisen(transition);
            }

            OnValueChanged(transition);
        }

        /// <summary>
        /// Sets whether SetExternal ignores Offline reports.
        /// </summary>
        internal void SetNoLinkStateRefractory(bool value)
        {
            NoLinkStateRefractory = value;
        }

        private void Awake()
        {
            // Runs on the scheduler when the delay expires. It only issues an AlarmAwaking for
            // these coordinates, which re-checks the state before acting.
            var action = new AlarmAwaking(Parent, AlarmCoordinates, DateTime.Now);
            if (GenericSettings.UseSyncQueuesOnAlarms == true)
            {
                Parent.AlarmActionQueue.Enqueue(action);
            }
            else
            {
                action.Execute();
            }
        }

        /// <summary>
        /// Detaches the open instance and cancels its awaking, returning it. When none is open it
        /// traces an error and returns null.
        /// </summary>
        private AlarmInstance CloseInstance()
        {
            AlarmInstance alarmInstance = null;
            lock (_alarmInstanceSynchronization)
            {
                if (CurrentInstance != null)
                {
                    RevokeAwaking();
                    alarmInstance = CurrentInstance;
                    CurrentInstance = null;
                }
                else
                {
                    Tracer.Trace(TraceLevel.Error, this, "CloseInstance()", null, "Cannot close a null alarm instance.");
                    var bex = new BusinessLayerException("Cannot close a null alarm instance.");
                }
            }

            return alarmInstance;
        }

        private void CreateInstance()
        {
            lock (_alarmInstanceSynchronization)
            {
                // Opens an instance only when none is open; otherwise it traces an error and keeps
                // the existing instance.
                if (CurrentInstance == null)
                {
                    CurrentInstance = new AlarmInstance(Parent, AlarmCoordinates);
                }
                else
                {
                    var bex =
                        new BusinessLayerException(
                            "Cannot create a new alarm instance because the previous one was not closed.");
                    Tracer.Trace(TraceLevel.Error, this, "CreateInstance()", null, 
                        "Cannot create a new alarm instance because the previous one was not closed.");
                }
            }
        }

        /// <summary>
        /// Asks the open instance to record a status from Value at the current time. It returns
        /// true when that moved Begin or End, for example End going from null to a timestamp. With
        /// no instance open, status is null and the result is false.
        /// </summary>
        private bool CreateStatus(out AlarmStatus status)
        {
            lock (_alarmInstanceSynchronization)
            {
                if (CurrentInstance != null)
                {
                    var beginBefore = CurrentInstance.Begin;
                    var endBefore = CurrentInstance.End;
                    status = CurrentInstance.CreateStatus(Value, DateTime.Now);
                    return (!Nullable.Equals(beginBefore, CurrentInstance.Begin)
                            || !Nullable.Equals(endBefore, CurrentInstance.End));
                }
                else
                {
                    Tracer.Trace(TraceLevel.Error, this, "CreateStatus()", null,
                        "Cannot create a new alarm status because there is no current instance.");
                    var bex =
                        new BusinessLayerException("Cannot create a new alarm status because there is no current instance.");
                }

                status = null;
                return false;
            }
        }

        private void OnAlertingTransitionRisen(AlarmTransition transition)
        {
            AlertingTransitionRisen?.Invoke(this, new EventArgs<AlarmTransition>(transition));
        }

        private void OnValueChanged(AlarmTransition transition)
        {
            ValueChanged?.Invoke(this, new EventArgs<AlarmTransition>(transition));
        }

        private void ResumeAwaking()
        {
            if (SuppressionStartTimestamp == null)
            {
                return;
            }
            RevokeAwaking();
            ScheduleAwaking(SuppressionStartTimestamp.Value + SuppressionTime);
        }

        /// <summary>
        /// Replaces the AwakingTask reference with a new one-shot task that calls Awake at atTime.
        /// </summary>
        private void ScheduleAwaking(DateTime atTime)
        {
            AwakingTask = new SimpleActivityScheduledTask(Awake);
            AwakingTask.Name = "Scheduled Awaking for " + AlarmCoordinates;
            AwakingTask.SetSchedule(new SingleExecutionSchedule(atTime));
            // A time already in the past is marked as-soon-as-possible, and " ASAP" is added to
            // the task name.
            if (atTime < DateTime.Now)
            {
                AwakingTask.SetAsAsSoonAsPossible();
                AwakingTask.Name += " ASAP";
            }

            Parent.Scheduler.AddTask(AwakingTask);
        }
    }
}
