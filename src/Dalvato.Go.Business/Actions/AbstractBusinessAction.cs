/*
 * Base for configurable, persisted business actions that receive event data, mainly alarm
 * transitions, and process it through a subclass-defined queue. AppendExecution takes the queue
 * lock and first updates the set of open rising alarm edges. Subclass hooks then decide whether
 * the data is accepted, vetoed or merged. The queue is processed either at once or after
 * QueueMergeTimeout through an Awaker activity. Setters of persisted properties stain the
 * persistence state. Durations fall back to the defaults of the action's type, and the retry
 * strategy is built from them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Dalvato.Go.Alarms;
using Dalvato.Go.Alarms.Persistence;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Constants;
using Dalvato.Go.Scheduler;
using Dalvato.Go.Scheduler.Retries;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Business.Actions
{
    public abstract class AbstractBusinessAction : IPersisted<int>, ITraceScopeProvider, IConcurring<AbstractBusinessAction>
    {
        /// <summary>
        /// Shared with subclasses; Stain marks the action as changed since it was last persisted.
        /// </summary>
        protected readonly Integer1BasedPersistenceState _persistenceState;
        /// <summary>
        /// Null means ActionDuration falls back to Type.DefaultActionDuration.
        /// </summary>
        private TimeSpan? _actionDuration;
        private int _alarmCount;
        private string _description;
        private bool _isCondemned;
        private bool _isEnabled = true;
        private string _name;
        /// <summary>
        /// Null means RetryTimeout falls back to Type.DefaultRetryTimeout.
        /// </summary>
        private TimeSpan? _retryTimeout;
        private List<string> _traceScopeTags;
        private AbstractBusinessActionType _type;

        protected AbstractBusinessAction()
        {
            _persistenceState = new Integer1BasedPersistenceState();
            // Assigning through the property instead of the field means every new instance starts
            // stained.
            IsEnabled = true;
        }

        public TimeSpan ActionDuration
        {
            get { return _actionDuration ?? Type.DefaultActionDuration; }
            set { _actionDuration = value; }
        }

        public int AlarmCount
        {
            get { return _alarmCount; }
            set
            {
                // The value passes through NoLessThan(0) before it is stored, and the trace
                // reports the stored value.
                _alarmCount = value.NoLessThan(0);
                Tracer.Trace(TraceLevel.Info.Scope(TraceScopes.Alarms), $"Alarm count for action {Name} has been set to {_alarmCount}.");
            }
        }

        public string Description
        {
            get { return _description; }
            // Private, so outside code can only set it through Create.
            private set
            {
                _description = value;
                _persistenceState.Stain();
            }
        }

        public bool IsCondemned
        {
            get { return _isCondemned; }
            set
            {
                _isCondemned = value;
                _persistenceState.Stain();
            }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                _persistenceState.Stain();
            }
        }

        public virtual string LongDescription
        {
            get { return $"{Name}: Enabled={IsEnabled} Condemned={IsCondemned} Type={Type.ActionType}"; }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                _persistenceState.Stain();
            }
        }

        public PersistenceState<int> PersistenceState => _persistenceState;

        public RetryStrategy RetryStrategy
        {
            // A new strategy is built on each read from the current ActionDuration and
            // RetryTimeout, so later changes to either take effect. Any RetryType other than the
            // two handled throws.
            get
            {
                switch (RetryType)
                {
                    case RetryType.Linear:
                        return RetryStrategies.Linear(ActionDuration, RetryTimeout);
                    case RetryType.BackoffWithJitter:
                        return RetryStrategies.BackOffWithJitter(ActionDuration, RetryTimeout);
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        public TimeSpan RetryTimeout
        {
            get { return _retryTimeout ?? Type.DefaultRetryTimeout; }
            set { _retryTimeout = value; }
        }

        public RetryType RetryType { get; set; }

        /// <summary>
        /// Created on first access, so callers never see null.
        /// </summary>
        public List<string> TraceScopeTags => _traceScopeTags ??= new List<string>();

        public AbstractBusinessActionType Type
        {
            get { return _type; }
            // Set by subclasses; ActionDuration and RetryTimeout depend on it being non-null.
            protected set
            {
                _type = value;
                _persistenceState.Stain();
            }
        }

        /// <summary>
        /// Looks up the type by GUID in the BusinessActionTypes registry. An unknown GUID is traced
        /// as an error and gives null. Otherwise the type builds the instance from the settings,
        /// and the remaining values are assigned through setters, which stains it.
        /// </summary>
        public static AbstractBusinessAction Create(Guid typeGuid, string name, string description, string settings, bool isEnabled, bool isCondemned)
        {
            AbstractBusinessActionType type = BusinessActionTypes.Instance[typeGuid];
            if (type == null)
            {
                string message = $"No {nameof(AbstractBusinessActionType)} found with this GUID: {typeGuid}";
                Tracer.Trace(TraceLevel.Error, typeof(AbstractBusinessAction), "Create()", new object[] { typeGuid, name, description, settings }, message);
                return null;
            }

            AbstractBusinessAction result = type.Create(settings);
            result.Name = name;
            result.Description = description;
            result.IsEnabled = isEnabled;
            result.IsCondemned = isCondemned;
            return result;
        }

        public void AppendExecution<E>(E eventData, bool preventMerge = false)
        {
            lock (QueueSynchronization)
            {
                // Edge tracking runs before MayBeAppended, so rising and falling edges are
                // recorded even for data that is then rejected.
                if (eventData is AlarmContext context)
                    ManageEdge(context);

                if (!MayBeAppended(eventData))
                    return;
                
                // With the default zero timeout, or any negative one, each accepted item is
                // processed synchronously within this call.
                if (QueueMergeTimeout <= TimeSpan.Zero)
                {
                    // BeforeDataEnqueue can keep the item out of the queue, but
                    // AfterEventDataEnqueue and processing still run.
                    if (BeforeDataEnqueue(eventData))
                        EventDataQueue.Enqueue(eventData);
                    AfterEventDataEnqueue(eventData);
                    ProcessAndEmptyEventQueue();
                    return;
                }

                // If we either not preventing merging and could not enqueue or we prevent merging
                var shouldForceProcessingOfCurrentEventData = preventMerge || !MayEnqueue(eventData);

                // Flushes what is already queued before adding the new item, so the item starts a
                // fresh batch. Because MayEnqueue defaults to false, every item flushes the queue
                // unless a subclass merges.
                if (shouldForceProcessingOfCurrentEventData)
                    ProcessAndEmptyEventQueue();

                if (BeforeDataEnqueue(eventData))
                    EventDataQueue.Enqueue(eventData);

                AfterEventDataEnqueue(eventData);

                string[] scope = eventData is AlarmContext ? TraceScopes.Alarms : Array.Empty<string>();
                Tracer.Trace(TraceLevel.Info.Scope(scope), $"Delaying queue processing ({QueueMergeTimeout}) of [{eventData}]");
                // Each delayed append schedules its own DelayedProcess activity after
                // QueueMergeTimeout.
                Awaker.EnableNew(new Activity($"Timeout elapsed: forced processing of enqueued event data [{eventData}].", DelayedProcess), QueueMergeTimeout);
            }
        }

        /// <summary>
        /// Default false; subclasses override it to keep managing alarms that normal activation
        /// rules would skip.
        /// </summary>
        public virtual bool ShouldBeManagedAnyway(AlarmSnapshot snapshot, AlarmCategory category, AlarmActionActivationRationale rationale, bool isInMaintenanceMode)
        {
            return false;
        }

        public abstract bool ConcordsWith(AbstractBusinessAction other);

        public abstract bool HasValidSettings();

        public abstract string SerializeSettings();

        public abstract void SetSettingsFromSerializedVersion(string serializedSettings);

        public override string ToString()
        {
            return $"{Name}: {Type.ActionType}";
        }

        /// <summary>
        /// Accessed under QueueSynchronization in AppendExecution.
        /// </summary>
        protected Queue<object> EventDataQueue { get; } = new Queue<object>();

        /// <summary>
        /// Rising edges still waiting for their matching falling edge; ManageEdge adds and removes
        /// them.
        /// </summary>
        protected Set<AlarmCoupling> ManagedRisingEdges { get; } = new Set<AlarmCoupling>();

        protected readonly object QueueSynchronization = new object();

        /// <summary>
        /// Each category appears once, even when several open rising edges share it.
        /// </summary>
        protected IEnumerable<AlarmCategory> CategoriesManagingCurrentSession => ManagedRisingEdges.Select(c => c.Category).Distinct();

        protected virtual TimeSpan QueueMergeTimeout => TimeSpan.Zero;

        protected virtual void AfterEventDataEnqueue<E>(E eventData)
        {
        }

        protected virtual bool BeforeDataEnqueue<E>(E eventData)
        {
            return true;
        }

        /// <summary>
        /// True when an earlier rising edge of the same alarm and category is still stored.
        /// </summary>
        protected bool HasMangedRisingEdgeOf(AlarmCoupling fallingCouple)
        {
            return RisingEdgeOf(fallingCouple) != null;
        }

        protected virtual bool MayBeAppended<E>(E eventData)
        {
            return true;
        }

        /// <summary>
        /// Return true to let the item join the current batch without flushing.
        /// </summary>
        protected virtual bool MayEnqueue<E>(E eventData)
        {
            return false;
        }

        protected virtual void OnLifecycleChange(TaskLifecycleEvent lifecycleEvent)
        {
        }

        protected abstract void ProcessAndEmptyEventQueue();

        /// <summary>
        /// Equality compares Snapshot and Category only; the mutable maintenance flag is excluded.
        /// </summary>
        protected sealed class AlarmCoupling : IEquatable<AlarmCoupling>
        {
            public AlarmCoupling(AlarmSnapshot snapshot, AlarmCategory category, bool isInMaintenanceMode)
            {
                Snapshot = snapshot;
                Category = category;
                IsInMaintenanceMode = isInMaintenanceMode;
            }

            public AlarmCoupling(AlarmContext context) : this(context.Snapshot, context.Category, context.IsInMaintenanceMode)
            {
            }

            public AlarmCategory Category { get; }

            public bool IsInMaintenanceMode { get; set; }

            public AlarmSnapshot Snapshot { get; }
            
            public bool Equals(AlarmCoupling other)
            {
                if (ReferenceEquals(this, other))
                    return true;
                if (other is null)
                    return false;

                return Equals(Snapshot, other.Snapshot) && Equals(Category, other.Category);
            }
        }

        protected AlarmCoupling RisingEdgeOf(AlarmCoupling fallingCouple)
        {
            // Finds the first stored edge with the same alarm coordinates and category and a
            // strictly earlier timestamp.
            return ManagedRisingEdges.FirstOrDefault(raisingCouple =>
                                                         fallingCouple.Snapshot.Alarm.AlarmCoordinates == raisingCouple.Snapshot.Alarm.AlarmCoordinates &&
                                                         fallingCouple.Snapshot.Timestamp > raisingCouple.Snapshot.Timestamp &&
                                                         fallingCouple.Category == raisingCouple.Category);
        }

        private void DelayedProcess()
        {
            // The lock is held only while reading the queue count for the trace.
            lock (QueueSynchronization)
                Tracer.Trace(TraceLevel.Info, $"Delayed queue processing fired ({EventDataQueue.Count} elements).");
            ProcessAndEmptyEventQueue();
        }

        /// <summary>
        /// Contexts without a category are ignored. A rising edge is stored. A falling edge looks
        /// up its earlier rising edge, copies maintenance mode from it and removes it. For example,
        /// a rising edge at t=1 in maintenance mode followed by a falling edge at t=2 for the same
        /// alarm and category marks the falling context as in maintenance mode and clears the
        /// stored edge.
        /// </summary>
        private void ManageEdge(AlarmContext context)
        {
            if (context?.Category == null)
                return;

            AlarmCoupling newAlarmCoupling = new AlarmCoupling(context);
            AlarmSnapshot snapshot = newAlarmCoupling.Snapshot;
            AlarmTransition transition = snapshot.Transition;
            if (transition.IsRising)
            {
                ManagedRisingEdges.Add(newAlarmCoupling);
                return;
            }

            AlarmCoupling risingAlarmCoupling = RisingEdgeOf(newAlarmCoupling);
            if (risingAlarmCoupling == null)
                return;
            
            if (risingAlarmCoupling.IsInMaintenanceMode)
                context.IsInMaintenanceMode = true;

            ManagedRisingEdges.Remove(risingAlarmCoupling);
        }
    }
}
