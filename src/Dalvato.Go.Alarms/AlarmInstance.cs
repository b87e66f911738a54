using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Alarms.Persistence;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Interfaces;

namespace Dalvato.Go.Alarms
{
    /// <summary>
    /// Instances are representations of the extended duration of an active alarm which, by standards, is represented
    /// by the difference of the time between a <see cref="AlarmInternalState.PhysicalReset"/> or <see cref="AlarmInternalState.Active"/>
    /// value and the time at which this alarm vanishes (for example, a <see cref="AlarmInternalState.Inactive"/> value or a
    /// <see cref="ResourceExternalState.OutOfNetwork"/> state).
    /// </summary>
    public sealed class AlarmInstance : IDeepCloneable<AlarmInstance>, IPersisted<int>
    {
        #region Public Properties
        /// <summary>Priority when none was provided</summary>
        public const short DefaultPriority = 100;
        /// <summary>Highest priority supported value</summary>
        public const short HighestPriority = 0;
        /// <summary>Lowest priority supported value</summary>
        public const short LowestPriority = 1000;

        /// <summary>
        /// Gets a list of all tasks done stored to notify the current status of the action taken on this instance.
        /// </summary>
        public List<AlarmActionPersistenceItem> ActionsTaken => _actionsTaken ?? (_actionsTaken = new List<AlarmActionPersistenceItem>());
        /// <summary>
        /// Gets the <see cref="Alarm"/> on which this alarm instance refers to.
        /// </summary>
        public Alarm Alarm => Parent[AlarmCoordinates];
        /// <summary>
        /// Alarm's address and coordinate within the PRG file and resource tree.
        /// </summary>
        /// <remarks><note>
        /// This value, combined with <see cref="AlarmInternalState" /> and <see cref="ResourceExternalState" />, allows the instance's
        /// ending date/time to be considered and used by other internal components.
        /// </note>
        /// <note>
        /// While <see cref="Alarm" /> theoretically doesn't hold an instance of the MTXXXX resource which holds an
        /// alarm being managed by this <see cref="AlarmInstance" />, that resource object can easily be retrieved since the
        /// address value in this property is used to navigate <see cref="AlarmComputer">the same path</see>
        /// as the alarm computer's internals do.
        /// </note>
        /// </remarks>
        public string AlarmCoordinates { get; private set; }
        /// <summary>
        /// Gets the time of the first status of this instance whose internal state is <see cref="AlarmInternalState.Active"/>.
        /// </summary>
        /// <returns>A <c>System.DateTime?</c> value indicating the time at which this alarm instance would be
        /// flagged as having begun; when no such status exists, the persisted value (possibly <b>null</b>).</returns>
        public DateTime? Begin
        {
            get
            {
                // Find returns the first match in list order; CreateStatus keeps the list sorted,
                // so this is the earliest Active status if AlarmStatus sorts by time.
                var firstStatus = StatusList.Find(where => where.Value.Internal == AlarmInternalState.Active);
                // Once any Active status exists, the value set through the setter is ignored.
                return firstStatus == null ? _quickPersistedBegin : firstStatus.Timestamp;
            }

            // The value is read back only when no Active status is recorded.
            set { _quickPersistedBegin = value; }
        }
        /// <summary>
        /// Gets the time at which this <see cref="AlarmInstance"/> is deemed as being started, that is, when it was created
        /// by <c><see cref="Parent"/></c> in order to manage an <see cref="Alarm"/> in a given moment in time.
        /// </summary>
        /// <returns>A <c>System.DateTime</c> value indicating the time at which this alarm instance has been created; the
        /// time this object was allocated when no value can be retrieved from the instance's statuses.</returns>
        public DateTime Created
        {
            get
            {
                // A persisted or set value always wins over the status history.
                if (_quickPersistedCreated.HasValue)
                    return _quickPersistedCreated.Value;

                // Since no persisted date were defined, ensure now that no persisted alarm statuses were available (not just the
                // Alarm and/or AlarmInstance but the AlarmStatus in whole).
                if (FirstStatus != null)
                    _quickPersistedCreated = FirstStatus.Timestamp;

                // The earliest status time is cached, so statuses added later with an earlier
                // timestamp will not move Created.
                return _quickPersistedCreated ?? InstanceBirth;
            }
            set { _quickPersistedCreated = value; }
        }
        /// <summary>
        /// Gets the time interval that indicates for how long has this <see cref="AlarmInstance"/> been alive.
        /// </summary>
        /// <returns>A <c>System.Timespan</c> instance with a time interval.</returns>
        /// <remarks><note>
        /// The calculation of this interval is made from <see cref="Created"/> time value and a time value equal to <see cref="End"/>
        /// or <see cref="DateTime.Now">DateTime.Now</see>, depending on whether or not the resulting value from this property's
        /// value calculation is <b>null</b>.
        /// </note></remarks>
        public TimeSpan Duration => (End ?? DateTime.Now) - Created;
        /// <summary>
        /// Gets or sets the time at which an alarm goes from any status into a terminal status (which is, in this instance
        /// controller, either <see cref="AlarmInternalState.Inactive"/> or <see cref="ResourceExternalState.OutOfNetwork"/>).
        /// </summary>
        /// <returns>A <c>System.DateTime?</c> value indicating the time at which this alarm instance would be flagged as having ended;
        /// when no such status exists, the persisted value (possibly <b>null</b>).</returns>
        public DateTime? End
        {
            get
            {
                // The first status that is either Inactive or out of network marks the end; no
                // ordering between the two conditions applies.
                var terminalStatus = StatusList.Find(where =>
                        (where.Value.Internal == AlarmInternalState.Inactive) || (where.Value.External == ResourceExternalState.OutOfNetwork));

                // As with Begin, the persisted end is used only when no terminal status exists.
                return terminalStatus == null ? _quickPersistedEnd : terminalStatus.Timestamp;
            }

            set { _quickPersistedEnd = value; }
        }

        ///<summary>
        ///This value can be true either if the alarm is ACTIVE or SUPPRESSED.
        ///False otherwise.
        ///</summary>
        public bool IsOpen => End == null;

        /// <summary>
        /// Gets the last status recorded for this <see cref="AlarmInstance">instance</see> of alarm.
        /// </summary>
        public AlarmStatus LastStatus
        {
            get
            {
                // The strict comparison keeps the first of several equal latest timestamps, and a
                // status stamped exactly DateTime.MinValue is never chosen, so this returns null
                // then.
                var latestStatus = DateTime.MinValue;
                AlarmStatus result = null;
                foreach (var status in StatusList)
                {
                    if (status.Timestamp <= latestStatus) continue;
                    result = status;
                    latestStatus = status.Timestamp;
                }
                return result;
            }
        }

        /// <summary>
        /// Gets or sets a textual note written by the operator onto this instance.
        /// </summary>
        public string Note { get; set; }

        /// <summary>Gets a set of values used in persistence, holding the "<see cref="PersistenceState{T}.Id" />" of this instance and it's save status.</summary>
        public PersistenceState<int> PersistenceState => _persistenceState;

        /// <summary>Priority of this alarm instance, can be null or a value from <see cref="AlarmInstance"/>.LowestPriority to <see cref="AlarmInstance"/>.HighestPriority</summary>
        public short? Priority
        {
            // Between clamps the value, so a stored 1500 reads back as LowestPriority (1000); 0 is
            // the most urgent.
            get => _priority?.Between(HighestPriority, LowestPriority);
            set => _priority = value?.Between(HighestPriority, LowestPriority);
        }

        /// <summary>
        /// List of all statuses attributed to this instance the respective history of this instance.
        /// </summary>
        /// <seealso cref="GetTransitions"/>
        public List<AlarmStatus> Statuses
        {
            get
            {
                // A copy is returned so callers cannot add to the history without going through
                // CreateStatus, which sorts and marks the instance as changed.
                var src = StatusList;
                var res = new List<AlarmStatus>(src.Count);
                res.AddRange(src);
                return res;
            }
        }
        /// <summary>
        /// Time interval between the creation of the instance and the transition of the alarm into an
        /// <see cref="AlarmInternalState.Active">active</see> status (or its end, or now, when none is known).
        /// </summary>
        /// <seealso cref="Begin"/>
        /// <seealso cref="Created"/>
        public TimeSpan SuppressionTime => (Begin ?? End ?? DateTime.Now) - Created;
        #endregion

        #region Constructors
        /// <summary>
        /// Allocates a new instance with the given alarm controller parent.
        /// This instance is to be later added to the parent's alarm instance pool.
        /// </summary>
        /// <param name="parent">Tells the instance who is its owner parent.</param>
        private AlarmInstance(IAlarmComputer parent)
        {
            Parent = parent;
            // Each instance, clones included, starts with its own persistence state, so a clone is
            // persisted under a new identity.
            _persistenceState = new Integer1BasedPersistenceState();
            _quickPersistedCreated = null;
            // This is the last-resort creation time for Created when nothing was persisted and no
            // status exists.
            InstanceBirth = DateTime.Now;
        }

        /// <summary>
        /// Allocates a new instance with the given alarm controller parent for the alarm at the given coordinates.
        /// </summary>
        /// <param name="parent">Tells the instance who is its owner parent.</param>
        /// <param name="alarmCoordinates">Alarm's address within the PRG file and resource tree.</param>
        /// <seealso cref="AlarmCoordinates"/>
        public AlarmInstance(IAlarmComputer parent, string alarmCoordinates)
            : this(parent)
        {
            AlarmCoordinates = alarmCoordinates;
        }
        #endregion
        #region Public instance Methods

        /// <summary>
        /// Helper method that adds a new status to a <see cref="AlarmInstance"/>, helping creating one and attributing
        /// this instance before adding it to the end of the <see cref="Statuses">list of statuses</see>.
        /// </summary>
        /// <param name="value">Data set with both types of statuses this alarm type has.</param>
        /// <param name="timestamp">Point in time where the new state started being expressed.</param>
        /// <returns>The new, corresponding <see cref="AlarmStatus"/> created from the given parameters.</returns>
        public AlarmStatus CreateStatus(AlarmValue value, DateTime timestamp)
        {
            AlarmStatus newStatus = new AlarmStatus(value, timestamp) { Instance = this };
            // Duplicate values or timestamps are not rejected; each call adds one more status.
            StatusList.Add(newStatus);
            // The sort keeps LastTransition and the Find calls in Begin and End consistent with
            // their list-order assumptions.
            StatusList.Sort();
            // Stain marks the instance as changed so the next save writes it.
            PersistenceState.Stain();
            return newStatus;
        }

        /// <summary>
        /// Generates a duplicate of this alarm instance, with copies of its lists of actions and alarm statuses.
        /// </summary>
        /// <returns>A new alarm instance with a snapshot version of the current alarm instance, containing all
        /// alarm statuses and other alarm instance information, and with a new persistence state.</returns>
        /// <seealso cref="ICloneable.Clone"/>
        /// <seealso cref="DeepCloneExtension.DeepClone{T}"/>
        public AlarmInstance DeepClone()
        {
            // Priority is not copied, so a clone starts with no priority.
            var result = new AlarmInstance(Parent)
            {
                _actionsTaken = new List<AlarmActionPersistenceItem>(_actionsTaken ?? new List<AlarmActionPersistenceItem>()),
                AlarmCoordinates = AlarmCoordinates,
                Note = Note,
                InstanceBirth = InstanceBirth,
                _quickPersistedBegin = _quickPersistedBegin,
                _quickPersistedCreated = _quickPersistedCreated,
                _quickPersistedEnd = _quickPersistedEnd,
                _statuses = new List<AlarmStatus>(_statuses ?? new List<AlarmStatus>())
            };
            return result;
        }
        /// <summary>
        /// Gets a collection of statuses currently defined as being the beginning of a managed alarm-related transition.
        /// </summary>
        /// <param name="states">A list of terminal states which may define the end of an alarm instance.</param>
        /// <returns>A collection of statuses defining the begin of a transition.</returns>
        /// <remarks><note>
        /// It is used to draw the instance's history graph.
        /// </note></remarks>
        public IEnumerable<AlarmStatus> GetTransitions(params AlarmInternalState[] states)
        {
            // OrderBy sorts a copy, so the stored list order is left unchanged.
            var sortedStatuses = new List<AlarmStatus>(StatusList).OrderBy(t => t.Timestamp);
            AlarmStatus prev = null;

            foreach (var status in sortedStatuses)
            {
                // With no previous status, the first status counts when its internal state is one
                // of the requested ones.
                if (IsBeginOfTransition(prev, status, states)) yield return status;

                prev = status;
            }
        }
        /// <summary>
        /// Saves the empty or filled alarm instance which instance it refers to.
        /// </summary>
        /// <seealso cref="IPersisted{T}.Save"/>
        public void Save()
        {
            var pi = new AlarmInstancePersistenceItem(Parent, this);

            // The setting is cast straight to bool, so it must hold a value; when true the item is
            // queued and saved later, otherwise it is saved on this thread.
            if ((bool)GenericSettings.UseSyncQueuesOnAlarms)
                Parent.PersistenceQueue.Enqueue(pi);
            else pi.Save();
        }
        #endregion
        #region Public Overrides
        /// <summary>
        /// Gets a readable variant of the value of this instance, now available as a <see cref="String"/>.
        /// </summary>
        /// <returns>A string with the values of <see cref="PersistenceState{T}.Id" />, <see cref="Begin"/>, <see cref="End"/> and <see cref="Note"/>.</returns>
        public override string ToString()
        {
            // Begin and End each search the status list again; only the time of day is shown, for
            // example "12 (10:15:02/null) {note}".
            var begin = Begin == null ? "null" : Begin.Value.ToLongTimeString();
            var end = End == null ? "null" : End.Value.ToLongTimeString();
            return $"{PersistenceState.Id} ({begin}/{end}) {{{Note}}}";
        }
        #endregion

        #region Internal instance Methods
        /// <summary>
        /// Gets a reference to the first <see cref="AlarmStatus" /> in the list whose internal state equals to the internal state passed as
        /// argument.
        /// </summary>
        /// <param name="internalState">The state being compared with the one being evaluated.</param>
        /// <returns>A valid reference to the first <see cref="AlarmStatus">alarm status</see> with the status being evaluated 
        /// and the argument.</returns>
        internal AlarmStatus GetFirst(AlarmInternalState internalState)
        {
            return StatusList.Find(where => where.Value.Internal == internalState);
        }

        /// <summary>
        /// Gets a reference to the last status history state occurring before the first possible state occurring in the 
        /// <paramref name="from">list of external states</paramref> by the time before the moment that 
        /// matches the first occurrence of <paramref name="to">external state</paramref>.
        /// </summary>
        /// <param name="from">List with external states we first want to examine for the transition.</param>
        /// <param name="to">Final external state we want to verify which state was the state immediately before reaching this one.</param>
        /// <returns>The proxy to the alarm status before the one matching an external state by the argument.</returns>
        internal AlarmStatus LastTransition(IEnumerable<ResourceExternalState> from, ResourceExternalState to)
        {
            var possibleStates = from.ToList();
            // The loop stops at index 1 because every match needs a predecessor; a status at index
            // 0 can never be the target.
            for (int i = StatusList.Count - 1; i > 0; i--)
            {
                if (StatusList[i].Value.External != to) continue;

                // This relies on the list being sorted, so the neighbour one step before is the
                // status just before in time.
                var previousStatus = StatusList[i - 1];
                // Check if previous state is defined within the origin states list of states and if so, return it.
                if (possibleStates.Any(state => previousStatus.Value.External == state))
                    return previousStatus;
            }
            return null;
        }
        #endregion

        #region Private & Protected instance Properties
        // -- Alarm properties.
        private AlarmStatus FirstStatus
        {
            get
            {
                // This mirrors LastStatus: the first of equal earliest timestamps wins, and a
                // status at DateTime.MaxValue is never chosen.
                var latestStatus = DateTime.MaxValue;
                AlarmStatus result = null;
                foreach (var status in StatusList)
                {
                    if (status.Timestamp >= latestStatus) continue;
                    result = status;
                    latestStatus = status.Timestamp;
                }
                return result;
            }
        }
        private DateTime InstanceBirth { get; set; }

        private IAlarmComputer Parent { get; }
        /// <summary>
        /// Gets or defines a list of all recorded statues (<see cref="AlarmStatus">alarm status</see>) for this object.
        /// </summary>
        /// <returns>A <b>List&lt;AlarmStatus&gt;</b> with all recorded statuses for this instance.</returns>
        private List<AlarmStatus> StatusList => _statuses ?? (_statuses = new List<AlarmStatus>());

        #endregion

        #region Private instance Methods
        /// <summary>
        /// Detects if a <paramref name="before">status in a history list</paramref>, along with an 
        /// <paramref name="after">it's child status</paramref>, defines a transition of the alarm from a value to 
        /// another.
        /// </summary>
        /// <param name="before">First element, predecessor of a stage in the history of an alarm instance.</param>
        /// <param name="after">Successor of the <paramref name="before">predecessor element</paramref>.</param>
        /// <param name="goodStates">Internal states of an alarm that are considered in this logic as being successor</param>
        /// <returns>A logic value indicating if the transition of <paramref name="before"/> and <paramref name="after"/>
        /// is or not a valid transition within <paramref name="goodStates">a pool of known alarm states</paramref>.</returns>
        internal static bool IsBeginOfTransition(AlarmStatus before, AlarmStatus after, IEnumerable<AlarmInternalState> goodStates)
        {
            if (after == null) return false;
            var latestIsGood = goodStates.Contains(after.Value.Internal);
            if (before == null) return latestIsGood;

            // A status counts as a new transition only when its internal state changes, so
            // repeated Active statuses give one entry.
            return latestIsGood && before.Value.Internal != after.Value.Internal;
        }
        #endregion
        #region Private instance Fields
        private List<AlarmStatus> _statuses;

        private DateTime? _quickPersistedBegin;
        private DateTime? _quickPersistedCreated;
        private DateTime? _quickPersistedEnd;

        private readonly Integer1BasedPersistenceState _persistenceState;
        private List<AlarmActionPersistenceItem> _actionsTaken;
        private short? _priority;
        #endregion
    }
}
