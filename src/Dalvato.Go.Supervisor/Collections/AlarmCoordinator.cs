using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Alarms;
using Dalvato.Go.Business.Actions;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Business.Filters;
using Dalvato.Go.Business.Helpers;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Lean;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Persistence.Manager;
using Dalvato.Go.Trace;
using ResourceCoordinates = Dalvato.Go.BusinessObjects.Ids.ResourceCoordinates;

namespace Dalvato.Go.Supervisor.Collections
{
    /// <summary>
    /// Alarm Coordinator class. Deputed for storing alarm categories into a collection,
    /// as well as to dispatch alarm transitions to the actions of the matching categories.
    /// </summary>
    public sealed class AlarmCoordinator : SynchronizedList<AlarmCategory>
    {
        #region Constants

        private const int HighestAlarmLevel = 1;
        private const int LowestAlarmLevel = 4;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor (internal, to allow TheSupervisor to invoke it).
        /// </summary>
        internal AlarmCoordinator(TheSupervisor supervisor, IGlobalPersistence persistence, IAlarmComputer alarmComputer)
        {
            Supervisor = supervisor;
            Computer = alarmComputer;
            // Subscribed before categories are loaded, so a transition raised during loading is
            // processed against a partial list.
            Computer.AlertingTransitionRisen += InstanceAlertingTransitionRisen;
            Persistence = persistence;
            // The base Introduce is used so that loading neither re-saves the categories nor
            // re-biases them against a hierarchy; biasing waits for the first Hierarchy access.
            Persistence.LoadAlarmCategories().ForEach(category => { base.Introduce(category); });
        }

        #endregion

        #region Helper properties and methods

        private IAlarmComputer Computer { get; }

        /// <summary>
        /// High-level caching resort for hierarchy-bound considerations.
        /// </summary>
        private IGeneralHierarchy _cachedHierarchy;
        private IGeneralHierarchy Hierarchy
        {
            get
            {
                var hierarchy = Supervisor.GetCurrentHierarchy();
                // Comparison is by reference: a new hierarchy object re-biases all categories even
                // if its content is equal.
                if (ReferenceEquals(hierarchy, _cachedHierarchy)/*Hierarchy has not changed from last time*/) return _cachedHierarchy;

                _cachedHierarchy = hierarchy;
                foreach (var category in this)
                {
                    BiasCategory(category, _cachedHierarchy);
                }
                return _cachedHierarchy;
            }
        }

        private IGlobalPersistence Persistence { get; }

        private TheSupervisor Supervisor { get; }

        private static void BiasCategory(AlarmCategory category, IGeneralHierarchy hierarchy)
        {
            category?.BiasOn(BusinessObjects.Settings.GenericSettings.GenericSettings.SystemLanguage.Culture, hierarchy);
        }

        private void CoreRemove(AlarmCategory category)
        {
            base.Remove(category);
            Persistence.DeleteAlarmCategory(category);
        }

        private void InstanceAlertingTransitionRisen(object sender, EventArgs<AlarmSnapshot> e)
        {
            Process(e.Value);
        }

        /// <summary>
        /// Determines whether the action is in use, by quickly looking into action references of the alarm categories.
        /// </summary>
        /// <param name="action">
        /// The action to be pondered for usage.
        /// </param>
        /// <returns>
        /// A <see cref="Boolean"/> signaling whether the action is used by some category (true) or not (false).
        /// </returns>
        private bool IsUsing(AbstractBusinessAction action)
        {
            // With the universal category setting on, every action counts as used.
            if (BusinessObjects.Settings.GenericSettings.GenericSettings.UniversalAlarmCategory) return true;

            return this
                .SelectMany(c => c.Actions, (c, a) => a)
                .Any(a => a.Equals(action));
        }

        /// <summary>
        /// The alarm processor (from the alarm computer).
        /// </summary>
        /// <param name="snapshot">
        /// The alarm snapshot.
        /// </param>
        private void Process(AlarmSnapshot snapshot)
        {
            object[] parameters = {snapshot};

            var alarm = snapshot.Alarm;

            // Consistency checks.
            if (alarm == null)
            {
                Tracer.Trace(new TraceScope(TraceLevel.ErrorWarning, TraceScopes.Alarms), this, "Process(AlarmSnapshot)",
                    parameters, "A snapshot without alarms has been provided.");
                return;
            }

            if (alarm.AlarmCoordinates == null)
            {
                Tracer.Trace(new TraceScope(TraceLevel.ErrorWarning, TraceScopes.Alarms), this, "Process(AlarmSnapshot)",
                    parameters, "Alarm coordinates are null. Alarm is not processed.");
                return;
            }

            // Reading Hierarchy may re-bias every category when the current hierarchy object has
            // changed, so the first access here can be costly.
            if (Hierarchy == null)
            {
                Tracer.Trace(new TraceScope(TraceLevel.ErrorWarning, TraceScopes.Alarms), this, "Process(AlarmSnapshot)",
                    parameters, "No current site has been set. Alarm is not processed.");
                return;
            }

            var alarmCoordinates = alarm.AlarmCoordinates.ToResource();

            // Resource discovery.
            var alarmResource = Hierarchy.LogicalSpace[alarmCoordinates];

            // An existing but unreachable resource is only marked externally and not dispatched,
            // unless the snapshot itself concerns leaving the network.
            if (alarmResource != null && !alarmResource.IsOnline && !snapshot.GoesOutOfNetwork)
            {
                alarm.SetExternal(ResourceExternalState.NoLink, nameof(AlarmCoordinator) + "." + nameof(Process));
                return;
            }
            
            // Fallback chain for alarms reporting loss of network: current hierarchy, then
            // previous hierarchy, then static lookup in persistence. Each later step runs only
            // while the resource is still null.
            if (alarmResource == null /*Resource is not found into the current hierarchy*/
                && snapshot.GoesOutOfNetwork /*Even though the snapshot is alerting anyway*/)
            {
                // Alarm is in off-line mode, and yet it has managed to show up: the resource used to exist.
                // We can then try to retrieve it from the previous hierarchy (and we must fail in dong so alone).
                var previousHierarchy = Supervisor.GetPreviousHierarchy();
                alarmResource = previousHierarchy?.LogicalSpace[alarmCoordinates];
            }

            if (alarmResource == null && snapshot.GoesOutOfNetwork)
            {
                // Even in the previous hierarchy, there was no alarm.
                // Hence, the hierarchy does not accommodate for the resource with the given
                // alarm coordinates, so we try to just use them, if we are able to resolve them statically.
                alarmResource = Supervisor.Lean.Persistence.GetResource(alarmCoordinates);
            }

            if (alarmResource == null)
            {
                Tracer.Trace(new TraceScope(TraceLevel.ErrorWarning, TraceScopes.Alarms), this, "Process(AlarmSnapshot)",
                    parameters,
                    $"Alarm with given coordinates ({alarmCoordinates}) does not exist into the current nor in the previous configuration. Alarm is not processed.");
                return;
            }

            // The network parent is required later, when tracing rationale through DoesActivate.
            if (alarmResource.Device?.Network?.Parent == null)
            {
                Tracer.Trace(new TraceScope(TraceLevel.ErrorWarning, TraceScopes.Alarms), this, "Process(AlarmSnapshot)",
                    parameters,
                    $"Alarm with given coordinates ({alarmCoordinates}) has no associated hierarchy. Alarm is not processed.");
                return;
            }

            if (snapshot.Transition.AlarmInstance == null)
            {
                Tracer.Trace(new TraceScope(TraceLevel.ErrorWarning, TraceScopes.Alarms), this, "Process(AlarmSnapshot)",
                    parameters, "No alarm instance is tied to the snapshot. Alarm is not processed.");
                return;
            }
            // A zero delta is neither rising nor falling, so no action could be chosen for it.
            if (snapshot.Transition.Delta == 0)
            {
                Tracer.Trace(new TraceScope(TraceLevel.Paranoia, TraceScopes.Alarms), this, "Process(AlarmSnapshot snapshot)",
                    parameters, "Weird condition: the snapshot's transition is neither raising nor falling. Alarm is not processed.");
                return;
            }

            var hasAlarmsBeenProcessed = false;

            var isMaintenanceMode = alarmResource.Device.IsInMaintenanceMode;

            // breakFurtherEscalation will trigger as soon as a level provides an action hosted by no escalating categories.
            var breakFurtherEscalation = true;
            var priorityFound = false;
            // Starting value is irrelevant, since the first matching category always overwrites it
            // through categoryPriorityFound.
            short candidatePriority = 1000;
            bool categoryPriorityFound = false;

            // Levels run from 4 down to 1, so lower levels are evaluated before higher ones and
            // can stop escalation for every level visited after them.
            for (var level = LowestAlarmLevel; level >= HighestAlarmLevel; level--)
            {
                var categoriesFound = InternalList.Where(c => c.LevelNumeric == level).ToList();
                int validNonEscalating = 0, validEscalating = 0;
                foreach (AlarmCategory category in categoriesFound)
                {
                    #region Core tests

                    var isCategoryEnabled = category.IsEnabled;
                    var isAlarmManagedByCategory = category.DoesActivate(alarmCoordinates);
                    var isValidPeriod = category.IsValidPeriod(snapshot.Timestamp);
                    // Captured per category, so every category of the same level sees the
                    // escalation state left by the lower levels only.
                    var isEscalationAllowing = breakFurtherEscalation;

                    // Priority is gathered only until a level has produced one; within that level
                    // the smallest category priority wins. Since levels are visited from 4 down,
                    // the first level having a matching enabled category in a valid period decides
                    // the priority.
                    if (!priorityFound && isCategoryEnabled && isAlarmManagedByCategory && isValidPeriod)
                    {
                        // According to the lowest level with specified priority (100 >= p >= 1), this is the priority that
                        // must be assigned to the current alarm instance. From the last level we will have it set accordingly.
                        if (!categoryPriorityFound || category.Priority < candidatePriority)
                        {
                            candidatePriority = category.Priority;
                            categoryPriorityFound = true;
                        }
                    }

                    #endregion

                    foreach (var action in category.Actions)
                    {
                        var isActionEnabled = action.IsEnabled;

                        // Data structure under ctor-supplied values.
                        var rationale = new AlarmActionActivationRationale
                        {
                            IsAlarmManagedByCategory = isAlarmManagedByCategory,
                            IsCategoryEnabled = isCategoryEnabled,
                            IsValidPeriod = isValidPeriod,
                            IsEscalationAllowing = isEscalationAllowing,
                            IsActionEnabled = isActionEnabled
                        };

                        // Baseline-managedness.
                        var isCanonicallyManaged = rationale.IsCanonicallyManaged;

                        // Closer supervision.
                        var needsCloserSupervision = action.ShouldBeManagedAnyway(snapshot, category, rationale, isMaintenanceMode);

                        // Execution, only of action needing closer supervision.
                        if (isCanonicallyManaged || needsCloserSupervision)
                        {
                            action.AppendExecution(new AlarmContext(Computer, alarmResource, snapshot, category, action, isMaintenanceMode));

                            // Counted only for actions that actually run, so a category whose
                            // actions are all skipped does not affect escalation.
                            validNonEscalating += category.Escalate ? 0 : 1;
                            validEscalating += category.Escalate ? 1 : 0;
                            hasAlarmsBeenProcessed = true;
                        }
                    }
                }

                // Priority determination.
                if (categoryPriorityFound) priorityFound = true;

                // Escalation check.
                breakFurtherEscalation &= validEscalating > 0 || validNonEscalating == 0;
            }

            // Priority is set only on rising transitions; falling transitions keep the priority
            // assigned when the alarm rose.
            if (snapshot.Transition.IsRising)
            {
                // Patching the alarm priority to be managed by the instance as soon as possible.
                // If there is no category to be managed, priority is default.
                var chosenPriority = categoryPriorityFound ? candidatePriority : (short)100;
                snapshot.Alarm.CurrentInstance.Priority = chosenPriority;
                // Stained so the priority change is persisted with the instance.
                snapshot.Alarm.CurrentInstance.PersistenceState.Stain();
            }

            if (!hasAlarmsBeenProcessed) TraceRationale(snapshot, alarmCoordinates, alarmResource);
        }

        /// <summary>
        /// Removal goes on after a guarded failure, so the result is false if any category was
        /// kept, while the others are still removed and deleted from persistence.
        /// </summary>
        private bool RemoveAll(IEnumerable<AlarmCategory> categories, bool safeGuard)
        {
            var output = true;
            foreach (var category in categories)
            {
                if (!safeGuard || IsSafeToDelete(category))
                {
                    // Also removes from persistence.
                    CoreRemove(category);
                }
                else
                {
                    output = false;
                }
            }

            // Aggregated action state is reset even when nothing was removed.
            TheSupervisor.Instance.ResetAggregatedActionsState();

            return output;
        }
            
        private void TraceRationale(AlarmSnapshot snapshot, ResourceCoordinates alarmCoordinates, IGeneralResource alarmResource)
        {
            static string BuildRationale(List<string> explanations)
            {
                return StringHelper.Listing(explanations, ", ", " and ");
            }

            Tracer.Trace(new TraceScope(TraceLevel.Paranoia, TraceScopes.Alarms), $"The snapshot {snapshot} has not been managed by any action.");

            for (var level = LowestAlarmLevel; level >= HighestAlarmLevel; level--)
            {
                Tracer.Trace(new TraceScope(TraceLevel.Paranoia, TraceScopes.Alarms), $"\tExamining level {level}");
                foreach (var category in InternalList.Where(c => c.LevelNumeric == level))
                {
                    var explanations = new List<string>();
                    // Uses the network parent, which Process has already checked is non-null
                    // before this runs.
                    if (!category.DoesActivate(alarmCoordinates, alarmResource.Device.Network.Parent)) explanations.Add("coordinates are not caught");

                    if (!category.IsValidPeriod(snapshot.Timestamp)) explanations.Add($"period is not valid at {snapshot.Timestamp}");
                    if (!category.IsEnabled) explanations.Add("category is not enabled");
                    if (category.Actions.All(a => !a.IsEnabled)) explanations.Add("category has no enabled actions");
                    Tracer.Trace(new TraceScope(TraceLevel.Paranoia, TraceScopes.Alarms), "\t\tCategory [" + category.Name + "]: " + BuildRationale(explanations));
                }
            }
        }

        #endregion

        #region Public API

        public IOrderedEnumerable<AlarmCategory> Sorted => this.OrderBy(a => a.Level).ThenBy(a => a.Name);

        /// <summary>
        /// Determines whether an action can be removed should no alarm category rely upon it.
        /// </summary>
        /// <param name="action">
        /// The action of interest.
        /// </param>
        /// <returns>
        /// Whether the item can be removed (true) or not (false).
        /// </returns>
        public bool CanRemove(AbstractBusinessAction action)
        {
            if (BusinessObjects.Settings.GenericSettings.GenericSettings.UniversalAlarmCategory) return true;

            return !IsUsing(action);
        }

        /// <summary>
        /// Clear all alarm categories, safely.
        /// </summary>
        public override void Clear()
        {
            // Guarded: the sole Red category survives Clear.
            RemoveAll(ToList(), true);
        }

        /// <summary>
        /// Clear all alarm categories, including the universal one.
        /// </summary>
        public void ClearAndRemoveUniversalToo()
        {
            // Unguarded: can leave no Red category at all. A later Universal read then creates and
            // saves a new one.
            RemoveAll(ToList(), false);
        }

        public AlarmCategory GetByPersistenceId(int id)
        {
            return InternalList.Find(c => c.PersistenceState.Id == id);
        }

        /// <summary>
        /// Builds up a resource filter made of resources associated to the chosen category.
        /// </summary>
        /// <param name="category">
        /// The category of interest.
        /// </param>
        /// <returns>
        /// A resource filter for use in a view.
        /// </returns>
        public ResourceFilter GetFilter(AlarmCategory category)
        {
            // Here we account for dynamic changes in biased categories (where the filter predicate is lagging at best).
            if (category.MustBeBiased) BiasCategory(category, Hierarchy);

            // The predicate reads category.AlarmCoordinates on each call, so later re-biasing
            // changes what the filter matches.
            return new ResourceFilter(r => category.AlarmCoordinates.Contains(r.Coordinates));
        }

        /// <summary>
        /// Introducing interface (through insertion control).
        /// </summary>
        /// <param name="item">
        /// The alarm category to introduce.
        /// </param>
        /// <returns>
        /// True in case of insertion, false otherwise.
        /// </returns>
        public override bool Introduce(AlarmCategory item)
        {
            // Biased before insertion so the coordinates match the current hierarchy. The item is
            // saved even when the base insertion returns false.
            BiasCategory(item, Hierarchy);
            var baseResult = base.Introduce(item);

            // Always saving on insertion, mo matter.
            Persistence.SaveAlarmCategory(item);

            Supervisor.ResetAggregatedActionsState();

            return baseResult;
        }

        /// <summary>
        /// Determines whether an alarm category is safe to delete or not:
        /// the universal one is, for example, unsafe to delete.
        /// </summary>
        /// <param name="item">
        /// The category for which to infer safety.
        /// </param>
        /// <returns>
        /// Whether the given category can be safely deleted (true) or not (false).
        /// </returns>
        public bool IsSafeToDelete(AlarmCategory item)
        {
            // The only category of last level cannot be deleted.
            var lastLevelCategories = this.Where(c => c.Level == AlarmLevel.Red).ToList();
            // Only blocked when exactly one Red category exists and it is the given one; with two
            // or more Red categories, any of them may be removed.
            return lastLevelCategories.Count != 1 || !ReferenceEquals(item, lastLevelCategories[0]);
        }

        /// <summary>
        /// Remove interface (through safe state control).
        /// </summary>
        /// <param name="item">
        /// The category to remove.
        /// </param>
        /// <returns>
        /// True in case of removal, false otherwise.
        /// </returns>
        public override bool Remove(AlarmCategory item)
        {
            return RemoveAll(item.Singleton(), true);
        }

        internal AlarmCategory Universal
        {
            get
            {
                // Only a non-escalating Red category qualifies. An escalating Red category makes
                // the getter create another one.
                var item = this.FirstOrDefault(c => c.Level == AlarmLevel.Red && c.Escalate == false);
                // We search for the (universal) category of last level to not be an escalating one.
                if (item != null) return item;

                item = new AlarmCategory
                {
                    AppliesToAllAlarms = true,
                    AppliesToAllDevices = true,
                    Name = "Universal",
                    Escalate = false
                };
                item.Add(Supervisor.Timeframes.Always);
                // Introduce saves the new category and resets aggregated action state, so reading
                // this property can write to persistence.
                Introduce(item);
                return item;
            }
        }

        /// <summary>
        /// Counts alarms on all actions, where it is appropriate.
        /// It is dependent on an alarm's instance begin time if not supplied explictly by user (i.e. DateTime.Now, presumably).
        /// </summary>
        /// <param name="instance">
        /// The alarm instance of interest.
        /// </param>
        /// <param name="atTime">
        /// Time description (there are tests with artificially computed historical alarm instances).
        /// </param>
        internal void CountAlarmsOnActions(DateTime? atTime, AlarmInstance instance)
        {
            // Instances that never began are not counted.
            if (!instance.Begin.HasValue) return;

            // Defaults the evaluation time to the instance begin.
            atTime ??= instance.Begin;
            var coordinates = instance.AlarmCoordinates.ToResource();
            var noIntLessEscalating = true;

            for (var level = LowestAlarmLevel; level >= HighestAlarmLevel; level--)
            {
                var categories = InternalList.Where(c => c.LevelNumeric == level).ToList();

                int validNonEscalating = 0, validEscalating = 0;
                foreach (var category in categories)
                {
                    // Core category rationale extracted.
                    var isCategoryEnabled = category.IsEnabled;
                    // Time-aware activation: a category counts only if its period covers atTime.
                    var isAlarmManagedByCategory = category.DoesActivate(coordinates, atTime.Value);

                    if (isCategoryEnabled)
                    {
                        // Increasing metrics only when alarms are consistent and enabled.
                        if (noIntLessEscalating && isAlarmManagedByCategory)
                        {
                            foreach (var action in category.Actions)
                            {
                                // Counts every enabled action of a matching category, without the
                                // closer-supervision checks used when dispatching.
                                if (action.IsEnabled) action.AlarmCount++;
                            }

                            if (category.Escalate) validEscalating++;
                            else validNonEscalating++;
                        }
                    }
                }

                // Same escalation rule as in Process, applied to matching categories instead of
                // executed actions.
                noIntLessEscalating &= validEscalating > 0 || validNonEscalating == 0;
            }
        }

        #endregion
    }
}
