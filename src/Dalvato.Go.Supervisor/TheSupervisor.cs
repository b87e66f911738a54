/*
 * Runs the backend's single supervisor object: InitializeInstance builds it under a lock, and
 * Initialize wires delegates into the business layer, creates the lean supervisor with the
 * callback that restores the alarm computer, ensures the universal alarm category and the default
 * routers, replays stored alarm notifications, queues the maintenance and life-test tasks, and
 * finally starts the lean supervisor. The shared collections (accounts, alarm categories, business
 * actions, profiles, timeframes) and the persistence and alarm computer are created on first
 * access and cached in fields. Acquisitions start and stop through Lean.Runtime, and a stop
 * schedules a one-shot automatic restart. Historical requests join lean data after the migration
 * date with legacy sites before it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

using Dalvato.Go.Alarms;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Actions;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Business.Alarms.DataModel;
using Dalvato.Go.Business.Alarms.Timeframes;
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.Business.Data.Living;
using Dalvato.Go.Business.Helpers;
using Dalvato.Go.Business.Lean;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Lean;
using Dalvato.Go.Business.Network.Logical;
using Dalvato.Go.Business.Parameters;
using Dalvato.Go.Business.Profiles;
using Dalvato.Go.Business.Services;
using Dalvato.Go.Business.ScheduledActions.Actions;
using Dalvato.Go.Business.Templates;
using Dalvato.Go.Business.UserActivityLogging;
using Dalvato.Go.Business.Users;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Recipients;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Users;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.Persistence.Manager;
using Dalvato.Go.Persistence.Manager.Lean;
using Dalvato.Go.Scheduler;
using Dalvato.Go.Scheduler.Retries;
using Dalvato.Go.Scheduler.Schedules;
using Dalvato.Go.Supervisor.Collections;
using Dalvato.Go.Supervisor.LeanTemplates;
using Dalvato.Go.Supervisor.LogicalParts;
using Dalvato.Go.Trace;

using BusinessActions = Dalvato.Go.Supervisor.Collections.BusinessActions;
using Database = Dalvato.Go.BusinessObjects.Settings.GenericSettings.GenericSettings;
using DataAcquisitionModule = Dalvato.Go.DataAcquisition.Engine.DataAcquisitionModule;
using Resource = Dalvato.Go.Business.Network.Logical.LogicalResource;
using ResourceType = Dalvato.Go.Constants.Enums.Legacy.ResourceType;
using SimpleActivityScheduledTask = Dalvato.Go.Scheduler.ScheduledActions.SimpleActivityScheduledTask;
using Time = Dalvato.Go.Common.DataTypes.Time;
using TraceScopeExtender = Dalvato.Go.Trace.TraceScopeExtender;

namespace Dalvato.Go.Supervisor {
	/// <summary>
	/// The Backend Supervisor can control some aspects of the Backend.
	/// </summary>
	public sealed partial class TheSupervisor {
		#region Properties

		#region DataTransfer Module

		/// <summary>
		/// Assigned in Initialize; the hierarchy accessors, acquisitions, maintenance and metadata
		/// updates all dereference it, so they can only run once Initialize has assigned it.
		/// </summary>
		public LeanSupervisor Lean { get; private set; }

		public LeanHierarchy GetCurrentHierarchy() {
			return Lean.Runtime.GetCurrentHierarchy();
		}

		/// <summary>The current site (the pages' name for the current hierarchy).</summary>
		public LeanHierarchy CurrentSite => GetCurrentHierarchy();

		public LeanHierarchy GetCurrentHierarchySynchronized() {
			return Lean.Runtime.GetCurrentHierarchySynchronized();
		}

		internal LeanHierarchy GetPreviousHierarchy() {
			return Lean.Runtime.GetPreviousHierarchy();
		}

		public static bool NetworkDetectionNeeded => false;

		public DateTime? ServiceStartedAt { get; private set; }

		/// <summary>
		/// A pending stop-and-go request forces a start regardless of the stored flag; otherwise
		/// the persisted AcquisitionsRunning setting decides. Choosing stop still schedules the
		/// automatic restart through StopAcquisitions.
		/// </summary>
		public void RestoreAcquisitionStatus() {
			InitializationMonitor.Instance.Append(I18N.Init.RestoreDataAcquisitionStatus);

			// Stays null until this restore has run at least once.
			ServiceStartedAt = DateTime.Now;

			bool shouldIGo;
			var stopAndGo = false;

			if (StopAndGoAcquisitionHelper.ShouldIGo) {
				stopAndGo = true;
				shouldIGo = true;
			} else {
				shouldIGo = Database.AcquisitionsRunning;
			}

			if (shouldIGo) {
				StartAcquisitions();
			} else {
				StopAcquisitions();
			}

			// The stop-and-go request is revoked only after the start has been issued, so it is
			// consumed only once it has been acted on.
			if (stopAndGo) {
				StopAndGoAcquisitionHelper.RevokeStopAndGo();
			}
		}

		#endregion

		#region Supervisor Module

		/// <summary>
		/// Cache for the lazily built task properties below; each stays null until its property is
		/// first read, except _restartAcquisitionsTask, which ScheduleRestartAcquisitions replaces
		/// and RevokeRestartAcquisitions clears.
		/// </summary>
		private Dalvato.Go.Scheduler.ScheduledActions.SimpleActivityScheduledTask _commandCouplesRefreshTask;
		private Dalvato.Go.Scheduler.ScheduledActions.SimpleActivityScheduledTask _dailyMaintenanceTask;
		private Dalvato.Go.Scheduler.ScheduledActions.SimpleActivityScheduledTask _emailLifeTestPeriodicTask;
		private Dalvato.Go.Scheduler.ScheduledActions.SimpleActivityScheduledTask _purgeSequentialDataTableTask;
		private Dalvato.Go.Scheduler.ScheduledActions.SimpleActivityScheduledTask _restartAcquisitionsTask;
		private Dalvato.Go.Scheduler.ScheduledActions.SimpleActivityScheduledTask _twinLifeTestInitialTask;
		private Dalvato.Go.Scheduler.ScheduledActions.SimpleActivityScheduledTask _twinLifeTestPeriodicTask;

		/// <summary>
		/// Loaded from its template file on the first TwinLifeTest call and reused afterwards.
		/// </summary>
		private Dalvato.Go.Business.Templates.AlarmMessageTemplate _twinLifeTestTemplate;

		private Dalvato.Go.Supervisor.Collections.Accounts _accounts;
		private Dalvato.Go.Supervisor.Collections.AlarmCoordinator _alarmCategories;
		private Dalvato.Go.Alarms.IAlarmComputer _alarmComputer;
		private Dalvato.Go.Supervisor.Collections.BusinessActions _businessActions;
		private Dalvato.Go.Persistence.Manager.IGlobalPersistence _persistence;
		private Dalvato.Go.Supervisor.Collections.ResourceProfiles _resourceProfiles;
		private Dalvato.Go.Supervisor.Collections.Timeframes _timeframes;
		private UploadManager _uploadManager;

		/// <summary>
		/// Set once in Initialize; a null argument there becomes a default options object, so this
		/// is never null afterwards.
		/// </summary>
		internal SupervisorInitializationOptions InitializationOptions { get; private set; }

		/// <summary>
		/// Handed to LeanSupervisor as its alarm-computer initialization callback. It loads the
		/// open instances once, brackets the restoration between SetInitializationState(true) and
		/// (false), sets inactive alarms before active ones, rebuilds the action alarm counts from
		/// the same filtered list, and only then loads the instances into the computer and reports
		/// it Running.
		/// </summary>
		private void AlarmComputerInitializationTasks(Dalvato.Go.Business.Network.IGeneralHierarchy hierarchy) {
			InitializationMonitor.Instance.Append(Dalvato.Go.Constants.I18N.Init.LoadAlarmsAndAlarmInstances);
			var openedInstances = Persistence.LoadOpenedAlarmInstances();
			AlarmComputer.SetInitializationState(true);
			// Drops duplicates, instances without a status and instances whose resource is no
			// longer an online alarm; everything after this step works on the surviving list only.
			var instances = this.AlarmsFilterErroneousAndOutOfNetworkInstances(hierarchy, openedInstances);
			this.AlarmsInitializeInactiveOnes(hierarchy, instances);
			this.AlarmsInitializeActiveOnes(hierarchy, instances);
			// Passing the filtered list avoids a second load and keeps the counts in line with the
			// instances actually restored; closed duplicates are not counted.
			ResetAggregatedActionsState(DateTime.Now, instances);
			AlarmComputer.LoadAlarmInstances(instances);
			Lean.Runtime.AlarmComputerLastKnownHierarchy = hierarchy;
			AlarmComputer.SetInitializationState(false);
			AlarmComputer.ExternalStateChanged(string.Empty, ResourceExternalState.Running);
		}

		/// <summary>
		/// Instances are grouped by alarm coordinates. In a group of three created at t1 &lt; t2
		/// &lt; t3, the t1 and t2 instances are closed and only the t3 one is examined. A kept
		/// instance must have a last status and map to an online resource of Alarm type; otherwise
		/// it is removed from the computer, or closed when Remove returns false.
		/// </summary>
		private List<Dalvato.Go.Alarms.AlarmInstance> AlarmsFilterErroneousAndOutOfNetworkInstances(Dalvato.Go.Business.Network.IGeneralHierarchy hierarchy, IEnumerable<Dalvato.Go.Alarms.AlarmInstance> openedInstances) {
			var operative = new List<Dalvato.Go.Alarms.AlarmInstance>();
			foreach (var group in openedInstances.GroupBy(i => i.AlarmCoordinates)) {
				var num = group.Count();

				if (num > 1) {
					foreach (var pair in group.OrderBy(i => i.Created).Take(num - 1)) {
						AlarmComputer.CloseAlarmInstance(pair);
					}
				}

				var ins = group.OrderByDescending(i => i.Created).FirstOrDefault();

				if (ins == null) {
					continue;
				}

				var resourceCoordinates = AlarmCoordinatesHelper.ToResource(ins.AlarmCoordinates);

				// An instance without statuses is traced and left out of the result, but neither
				// closed nor removed; its alarm resource is then initialized as inactive by
				// AlarmsInitializeInactiveOnes.
				if (ins.LastStatus == null) {
					Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.AlarmComputer), this, "AlarmComputerInitializationTasks(...)", new object[] { hierarchy }, $"Alarm instance {ins} has no statuses.");
				} else {
					var resource = hierarchy.GetResource(resourceCoordinates);

					if ((resource == null) || (resource.ResourceType != ResourceType.Alarm) || !resource.IsOnline) {
						if (!AlarmComputer.Remove(ins.AlarmCoordinates)) {
							AlarmComputer.CloseAlarmInstance(ins);
						}
					} else {
						operative.Add(ins);
					}
				}
			}

			return operative;
		}

		/// <summary>
		/// For each kept instance, the alarm resource's current value takes the last internal state
		/// stamped with the instance creation time, and the alarm computer is seeded with the last
		/// internal and external states, the resource's computed delay, a zero TimeSpan and two
		/// flags derived from the resource.
		/// </summary>
		private void AlarmsInitializeActiveOnes(Dalvato.Go.Business.Network.IGeneralHierarchy hierarchy, List<Dalvato.Go.Alarms.AlarmInstance> instances) {
			foreach (var option in instances) {
				var last = option.LastStatus;
				var resourceCoordinates = AlarmCoordinatesHelper.ToResource(option.AlarmCoordinates);
				var resource = hierarchy.GetResource(resourceCoordinates);

				if ((last != null) && (resource != null) && (resource.ResourceType == ResourceType.Alarm) && resource.IsOnline) {
					(resource.CurrentValue as AlarmStateResourceValue)?.SetLastValue(last.Value.Internal, option.Created);
					string categoryCoordinates, deviceCoordinates, alarmCoordinates;
					// The composite alarm coordinates are split into category, device and alarm
					// parts, which InitializeAlarmStatus takes separately.
					Alarms.Constants.SplitAlarmCoordinates(option.AlarmCoordinates, out categoryCoordinates, out deviceCoordinates, out alarmCoordinates);
					// A resource counts as a system resource when its network interface id equals
					// the system interface coordinates value.
					var isSystemResource = resource.Coordinates.NetworkInterfaceId == (int) InterfaceCoordinates.SystemInterfaceCoordinates;
					AlarmComputer.InitializeAlarmStatus(alarmCoordinates, deviceCoordinates, categoryCoordinates, last.Value.Internal, last.Value.External, resource.ComputedAlarmDelay, isSystemResource, resource.Id == CompactResource.NoLinkResourceId, TimeSpan.Zero);
				}
			}
		}

		/// <summary>
		/// Seeds every online alarm resource that has no surviving instance as Inactive with
		/// external state NoLink and a null timestamp. Exists scans the whole list for each
		/// resource, so the cost grows with resources times instances.
		/// </summary>
		private void AlarmsInitializeInactiveOnes(Dalvato.Go.Business.Network.IGeneralHierarchy hierarchy, List<Dalvato.Go.Alarms.AlarmInstance> instances) {
			foreach (var resource in GeneralHierarchyHelper.Resources(hierarchy).Where(r => r.IsAlarm && r.IsOnline)) {
				var coordinates = AlarmCoordinatesHelper.ToAlarm(resource.Coordinates);
				if (instances.Exists(i => i.AlarmCoordinates == coordinates)) {
					continue;
				}

				(resource.CurrentValue as AlarmStateResourceValue)?.SetLastValue(AlarmInternalState.Inactive, null);
				string categoryCoordinates, deviceCoordinates, alarmCoordinates;
				Alarms.Constants.SplitAlarmCoordinates(coordinates, out categoryCoordinates, out deviceCoordinates, out alarmCoordinates);
				
				bool isSystemResource = resource.Coordinates.NetworkInterfaceId == (int) InterfaceCoordinates.SystemInterfaceCoordinates;
				AlarmComputer.InitializeAlarmStatus(alarmCoordinates, deviceCoordinates, categoryCoordinates, AlarmInternalState.Inactive, ResourceExternalState.NoLink, resource.ComputedAlarmDelay, isSystemResource, resource.Id == CompactResource.NoLinkResourceId, TimeSpan.Zero);
			}
		}

		/// <summary>
		/// Rebuilds the context an action needs from a stored pending state: the alarm instance is
		/// reloaded, attached to the stored transition and wrapped in a snapshot carrying the
		/// stored timestamp. Null is returned when the instance, its alarm, or the alarm's resource
		/// in the current logical space is missing. UsedPeriod is the time since that timestamp: a
		/// state stored ten minutes before a restart gives ten minutes.
		/// </summary>
		private AlarmContext BuildAlarmContext(LeanHierarchy hierarchy, PendingAlarmState pendingAlarmState, AbstractBusinessAction action)
		{
			var instance = Persistence.LoadAlarmInstance(pendingAlarmState.AlarmInstanceId);

			if (instance?.Alarm == null) {
				return null;
			}

			var alarm = instance.Alarm;
			var transition = pendingAlarmState.Transition;
			transition.AlarmInstance = instance;
			var snapshot = new AlarmSnapshot(alarm, transition) {
				Timestamp = pendingAlarmState.Timestamp
			};
			var resource = hierarchy.LogicalSpace[AlarmCoordinatesHelper.ToResource(alarm.AlarmCoordinates)];

			if (resource == null) {
				return null;
			}

			var context = new AlarmContext(AlarmComputer, resource, snapshot, null, action, false) {
				UsedPeriod = DateTime.Now - pendingAlarmState.Timestamp
			};

			return context;
		}

		/// <summary>
		/// For each of the email, SMS and phone-call route types, a sending action is created only
		/// when no action of that type exists yet. Email uses the default email address, while SMS
		/// and phone call both use the default phone number. A missing sending type is only traced,
		/// and startup goes on without that router.
		/// </summary>
		private void EnsureDefaultProvidersExistence()
		{
			InitializationMonitor.Instance.Append(I18N.Init.EnsureDefaultRoutersExist);

			var availableService = BusinessActions.OfRouteType(EnumeratedRouteType.Email);
			if (availableService.Count == 0) {
				var subType = BusinessActionTypes.Instance.GetSending(EnumeratedRouteType.Email);
				if (subType == null) {
					Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Routers), "Mail router is missing.");
				} else {
					var action = subType.Create(Database.DefaultEmailAddress);
					action.Name = "Mail";
					Instance.BusinessActions.Introduce(action);
				}
			}

			availableService = BusinessActions.OfRouteType(EnumeratedRouteType.Sms);
			if (availableService.Count == 0) {
				var subType = BusinessActionTypes.Instance.GetSending(EnumeratedRouteType.Sms);
				if (subType == null) {
					Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Routers), "SMS router is missing.");
				} else {
					var action = subType.Create(Database.DefaultPhoneNumber);
					action.Name = "SMS";
					Instance.BusinessActions.Introduce(action);
				}
			}

			availableService = BusinessActions.OfRouteType(EnumeratedRouteType.PhoneCall);
			if (availableService.Count == 0) {
				var subType = BusinessActionTypes.Instance.GetSending(EnumeratedRouteType.PhoneCall);
				if (subType == null) {
					Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Routers), "Phone Call router is missing.");
				} else {
					var action = subType.Create(Database.DefaultPhoneNumber);
					action.Name = "Phone Call";
					Instance.BusinessActions.Introduce(action);
				}
			}
		}

		/// <summary>
		/// Any category at Universal level counts, enabled or not; only when none exists is the
		/// collection's Universal category introduced.
		/// </summary>
		private void EnsureUniversalAlarmCategoryExistence() {
			InitializationMonitor.Instance.Append(I18N.Init.EnsureUniversalAlarmCategoryExists);
			// Is there any universal category (no matter if active or not)?
			if (Instance.AlarmCategories.Any(c => c.Level == AlarmLevel.Universal)) {
				return;
			}

			var alarmCategory = Instance.AlarmCategories.Universal;
			Instance.AlarmCategories.Introduce(alarmCategory);
		}

		/// <summary>
		/// With no categories, the universal one is introduced and the method calls itself again so
		/// the one-category branch can tie it to the Always timeframe. With exactly one category,
		/// Always is added only when it has no timeframes, and the category is introduced again to
		/// store the change. With two or more categories nothing is changed.
		/// </summary>
		private void EnsureUniversalCategoryIsTiedToAlways() {
			InitializationMonitor.Instance.Append(I18N.Init.EnsureUniversalAlarmCategoryIsAlwaysActive);
			switch (Instance.AlarmCategories.Count) {
			case 0:
				this.EnsureUniversalAlarmCategoryExistence();
				this.EnsureUniversalCategoryIsTiedToAlways();
				break;
			case 1:
				var alarmCategory = Instance.AlarmCategories.Universal;

				if (alarmCategory.Timeframes.Count == 0) {
					alarmCategory.Add(Instance.Timeframes.Always);
					Instance.AlarmCategories.Introduce(alarmCategory);
				}
				break;
			}
		}

		/// <summary>
		/// Registered with ScheduledDataExport in Initialize. The first profile whose name matches
		/// exactly (ordinal, case-sensitive) is returned, or null; any type other than Historical
		/// or Filtering throws.
		/// </summary>
		private IResourceProfile GetProfileByName(ProfileType type, string name) {
			switch (type) {
			case ProfileType.Historical:
				return HistoricalProfiles.FirstOrDefault(p => string.Equals(name, p.Name));
			case ProfileType.Filtering:
				return FilteringProfiles.FirstOrDefault(p => string.Equals(name, p.Name));
			default:
				throw new ArgumentOutOfRangeException("type");
			}
		}

		/// <summary>
		/// Verifies if there is anything to delete of non-used condemned actions; if so, removes them.
		/// A condemned action could be removed if the relative Business Action id is not present
		/// in the PersistenceState.Id within any Alarm Computer instance and in any Historical
		/// Alarm in the database.
		/// </summary>
		private void RemoveCondemnedActions(IEnumerable<PendingAlarmState> pendingAlarms) {
			// With condemned ids 4, 7 and 9, historical alarms referring to 7 and pending states
			// referring to 9, only action 4 is deleted. The pending ids come from every state
			// loaded at startup, including those that could not be restored.
			var allCondemned = BusinessActions.Condemned;

			if (allCondemned.Count == 0) {
				return;
			}

			var actionsInPendingSet = pendingAlarms 
				.Select(p => p.BusinessActionId)
				.Distinct()
				.ToList();

			var actionsInHistoricalSet = Persistence.LoadBusinessActionIdsInHistoricalAlarms();

			var toKeep = allCondemned
				.Where(c => actionsInHistoricalSet.Contains(c.PersistenceState.Id) || actionsInPendingSet.Contains(c.PersistenceState.Id))
				.ToList();

			foreach (var abstractBusinessAction in allCondemned) {
				if (!toKeep.Contains(abstractBusinessAction)) {
					BusinessActions.Delete(abstractBusinessAction);
				}
			}
		}

		#endregion

		#endregion

		#region Scheduled tasks

		/// <summary>
		/// Built once and cached, so the settings it reads (the refresh period) are taken at first
		/// access only; later changes to them do not reach the cached task. The schedule is
		/// anchored at midnight today, and a run may take at most one hour.
		/// </summary>
		private Dalvato.Go.Scheduler.ScheduledActions.SimpleActivityScheduledTask CommandCouplesRefreshTask {
			get {
				if (_commandCouplesRefreshTask != null) {
					return _commandCouplesRefreshTask;
				}

				_commandCouplesRefreshTask = new SimpleActivityScheduledTask(CommandCoupleUpdate, RetryStrategies.Linear(TimeSpan.FromMinutes(30), TimeSpan.FromMinutes(5))) {
					Creator = this,
					Name = "Command Couple Actions Refresh",
					MaxExecutionTime = TimeSpan.FromHours(1)
				};

				_commandCouplesRefreshTask.SetSchedule(new PeriodicSchedule(DateTime.Today, Database.AlarmCommandCouplesRefreshPeriod));
				return _commandCouplesRefreshTask;
			}
		}

		private Dalvato.Go.Scheduler.ScheduledActions.SimpleActivityScheduledTask DailyMaintenanceTask {
			get {
				if (_dailyMaintenanceTask != null) {
					return _dailyMaintenanceTask;
				}

				// The configured maintenance time is passed through Utilities.Between with bounds
				// of zero and one day before becoming a time of day.
				var time = new Time(Utilities.Between(Database.DatabaseMaintenanceTime.Value, TimeSpan.Zero, TimeSpan.FromDays(1)));
				_dailyMaintenanceTask = new SimpleActivityScheduledTask(DailyMaintenance) {
					Creator = this,
					Name = "Daily Maintenance"
				};

				_dailyMaintenanceTask.SetSchedule(new DailySchedule(DateTime.Now, time));
				return _dailyMaintenanceTask;
			}
		}

		/// <summary>
		/// Cached like the other task properties. The first run falls on today's date plus the
		/// configured starting hour, and the period is that many hours: an interval setting of 6
		/// repeats every six hours from the starting hour.
		/// </summary>
		private Dalvato.Go.Scheduler.ScheduledActions.SimpleActivityScheduledTask EmailLifeTestPeriodicTask {
			get {
				if (_emailLifeTestPeriodicTask != null) {
					return _emailLifeTestPeriodicTask;
				}

				_emailLifeTestPeriodicTask = new SimpleActivityScheduledTask(EmailLifeTest, RetryStrategies.LinearWithJitter(TimeSpan.FromMinutes(30), TimeSpan.FromMinutes(5))) {
					Creator = this,
					Name = "Email Life Test",
					MaxExecutionTime = TimeSpan.FromHours(1)
				};

				_emailLifeTestPeriodicTask.SetSchedule(new PeriodicSchedule(DateTime.Today + Database.EmailLifeTestStartingHour, DateTimeHelper.Multiply(TimeSpan.FromHours(1), (int) Database.EmailLifeTestInterval)));
				return _emailLifeTestPeriodicTask;
			}
		}

		private Dalvato.Go.Scheduler.ScheduledActions.SimpleActivityScheduledTask PurgeSequentialDataTableTask {
			get {
				if (_purgeSequentialDataTableTask != null) {
					return _purgeSequentialDataTableTask;
				}

				_purgeSequentialDataTableTask = new SimpleActivityScheduledTask(PurgeSequentialDataTable) {
					Creator = this,
					Name = "SequentialData Purge"
				};

				// The clean-up offset is reduced by DateTimeHelper.DayModulo to a time of day, and
				// the clean-up period drives DailySchedule.FromPeriod. The task is queued even
				// when the sequential table is off; PurgeSequentialDataTable then returns at once.
				var time = new Time(DateTimeHelper.DayModulo(Database.HistoricalSequentialTableCleanUpOffset.Value));
				_purgeSequentialDataTableTask.SetSchedule(DailySchedule.FromPeriod(DateTime.Now, null, time, Database.HistoricalSequentialTableCleanUpPeriod));
				return _purgeSequentialDataTableTask;
			}
		}

		private Dalvato.Go.Scheduler.ScheduledActions.SimpleActivityScheduledTask TwinLifeTestInitialTask {
			get {
				if (_twinLifeTestInitialTask != null) {
					return _twinLifeTestInitialTask;
				}

				// Runs once, TwinLifeTestDelay after first access; when it runs,
				// TwinLifeTestInitial queues the periodic task.
				_twinLifeTestInitialTask = new SimpleActivityScheduledTask(TwinLifeTestInitial, RetryStrategies.LinearWithJitter(Database.TwinLifeTestActionDuration, Database.TwinLifeTestRetryTimeout)) {
					Creator = this,
					Name = "Twin Life Test Initial",
					MaxExecutionTime = TimeSpan.FromHours(1)
				};

				_twinLifeTestInitialTask.SetSchedule(new SingleExecutionSchedule(DateTime.Now + Database.TwinLifeTestDelay));
				return _twinLifeTestInitialTask;
			}
		}

		private Dalvato.Go.Scheduler.ScheduledActions.SimpleActivityScheduledTask TwinLifeTestPeriodicTask {
			get {
				if (_twinLifeTestPeriodicTask != null) {
					return _twinLifeTestPeriodicTask;
				}

				// Only TwinLifeTestInitial reads this property, so its DateTime.Now anchor, and
				// hence the periodic cycle, begins when the initial test runs rather than at
				// startup.
				_twinLifeTestPeriodicTask = new SimpleActivityScheduledTask(TwinLifeTest, RetryStrategies.LinearWithJitter(Database.TwinLifeTestActionDuration, Database.TwinLifeTestRetryTimeout)) {
					Creator = this,
					Name = "Twin Life Test Periodic",
					MaxExecutionTime = TimeSpan.FromHours(1)
				};

				_twinLifeTestPeriodicTask.SetSchedule(new PeriodicSchedule(DateTime.Now, Database.TwinLifeTestInterval));
				return _twinLifeTestPeriodicTask;
			}
		}
		#endregion

		#region Configuration from files

		/// <summary>
		/// Every driver lookup below goes through this one module; GetDrivers and GetDriver cast it
		/// to the concrete DataAcquisitionModule and throw InvalidCastException for any other
		/// implementation.
		/// </summary>
		private static IDataAcquisitionModule Dam => TheOneAndOnlyDam.DataAcquisitionModule;

		/// <summary>
		/// Gets the Drivers from the Application Data path.
		/// </summary>
		public List<Driver> GetDrivers(bool excludeAlgorithms) {
			return ((DataAcquisitionModule) Dam).GetDrivers(excludeAlgorithms);
		}

		/// <summary>
		/// Gets the Driver with the same Original Filename.
		/// </summary>
		public Driver GetDriver(string driverOriginalFileName) {
			return ((DataAcquisitionModule) Dam).GetDriver(driverOriginalFileName);
		}

		#endregion Configuration from files

		/// <summary>
		/// Each run creates a fresh email action addressed to the configured recipient and composes
		/// the configured template without an alarm context.
		/// </summary>
		private static void EmailLifeTest() {
			var action = AbstractBusinessAction.Create(BusinessActionTypes.Instance.GetSending(EnumeratedRouteType.Email).Id, "Email Life Test", "Email Life Test", Database.EmailLifeTestRecipient, true, false);
			var template = new AlarmMessageTemplate(Database.EmailLifeTestTemplate);
			var composition = template.Compose(null);
			action.AppendExecution(composition, false);
		}

		/// <summary>
		/// Sent when Initialize finds the dummy persistence. Each entry of the emergency recipient
		/// list that has a route type with a sending type gets its own enabled action, with a
		/// one-year duration and linear retries, carrying the emergency message formatted in the
		/// system language with a fixed product name and the plant name; other entries are skipped.
		/// </summary>
		private static void SendDatabaseErrorAlarm()
		{
			var list = new SimplifiedRoutingList(Database.EmergencyAlarmRecipient.Value);
			foreach (var routing in list.Entries) {
				if (!routing.RouteType.HasValue) {
					continue;
				}

				var action = BusinessActionTypes.Instance.GetSending(routing.RouteType.Value)?.Create(routing.Recipient);

				if (action == null) {
					continue;
				}

				action.ActionDuration = TimeSpan.FromDays(365);
				action.RetryType = RetryType.Linear;
				action.Name = "Emergency Database error alarm (" + routing.Recipient + ")";
				action.IsEnabled = true;
				action.AppendExecution(string.Format(DictionaryConstants.EMERGENCY_ALARM_MESSAGE_FORMAT_X_Y[Database.SystemLanguage.Culture], "TelevisGo", Database.PlantName.Value), false);
			}
		}

		/// <summary>
		/// ClearAssets is given the union, as strings, of the template ids used by current devices
		/// and every template id in the library; Union also drops the duplicates between the two.
		/// </summary>
		private void AssetManagerMaintenance() {
			var alreadyUsed = Lean.Runtime.Equipment.GetDevices().Select(d => d.Template.Id.ToString()).ToList();
			var allTemplates = Lean.TemplateLibrary.GetAllTemplates().Select(t => t.Id.ToString());
			Lean.AssetManager.ClearAssets(alreadyUsed.Union(allTemplates));
		}

		/// <summary>
		/// Target of the one-shot restart task: logs a start entry without a user, then starts
		/// acquisitions.
		/// </summary>
		private void AutomaticallyRestartAcquisitions() {
			UserAction.Instance.Trace(null, UserActivityLoggingType.StartStop, "{{{0}}} {1} {{{2}}} {3}", new StartStopInfo(DictionaryConstants.RUNNING[Database.SystemLanguage.Culture], String.Empty));
			StartAcquisitions();
		}

		/// <summary>
		/// Each enabled category drives its command couples ON when it has at least one active
		/// alarm and OFF otherwise. Disabled and condemned couple actions are skipped, and a failed
		/// command is only traced; the next periodic run sends the value again.
		/// </summary>
		private void CommandCoupleUpdate() {
			foreach (var category in AlarmCategories.Where(c => c.IsEnabled)) {
				var stickers = category.Actions.OfType<AlarmCommandCoupleAction>().ToList();
				bool commandValue = category.ActiveAlarmCount > 0;

				foreach (var sticker in stickers) {
					if (!sticker.IsEnabled) {
						continue;
					}

					if (sticker.IsCondemned) {
						continue;
					}

					if (!sticker.ExecuteCommand(commandValue, GetCurrentHierarchy())) {
						Tracer.Trace(TraceLevel.Warning.Scope(TraceScopes.Alarms),$"Commands on alarm synchronization: failed to send {(commandValue ? "ON" : "OFF")} command to {sticker.Settings.Coordinates}.");
					}
				}
			}
		}

		/// <summary>
		/// Database work runs before the asset clean-up.
		/// </summary>
		private void DailyMaintenance()
		{
			DatabaseMaintenance();
			AssetManagerMaintenance();
		}

		/// <summary>
		/// Purges run first: lean long-term and quick data, then the three purge scripts, then the
		/// sequential table is emptied when it is not kept, and finally the daily script with its
		/// synchronous flag taken from settings. The size check that follows therefore measures the
		/// database after purging.
		/// </summary>
		private void DatabaseMaintenance()
		{
			// Purge operations.
			Lean.PurgeOldLongTermHistoricalData(Persistence);
			Lean.PurgeOldQuickHistoricalData(Persistence);
			Persistence.ExecuteScript(Path.Combine(Paths.SqlScriptsFolder, "PurgeOldLongTermHistoricalData.sql"), true);
			Persistence.ExecuteScript(Path.Combine(Paths.SqlScriptsFolder, "PurgeOldAsyncHistoricalData.sql"), true);
			Persistence.ExecuteScript(Path.Combine(Paths.SqlScriptsFolder, "PurgeOldQuickHistoricalData.sql"), true);
			if (!Database.HistoricalAlsoSaveDataInSequentialTable) {
				Persistence.ClearSequentialData();
			}
			Persistence.ExecuteScript(Path.Combine(Paths.SqlScriptsFolder, "DailyMaintenance.sql"), Database.DatabaseSynchronousDailyMaintenanceScript);
			
			ArchiveManager.Initialize();
			var check = Persistence.VerifyPersistenceSize(Database.ArchiveSettings.Value.WarningThreshold, Database.ArchiveSettings.Value.ShrinkThreshold);
			var initial = check;
			// Negative settings become zero. With a limit of 3, a ShrinkNeeded start, Warning
			// after one shrink and NormalSize after a second, the loop stops with one attempt left
			// and the trace reports two shrinks.
			var attempts = Math.Max(0, Database.DatabaseMaintenanceMaximumConsecutiveShrinks);
			var initialAttempts = attempts;

			// Shrinking starts only from ShrinkNeeded, yet the loop goes on at any level other
			// than NormalSize, Warning included; the renewal time is stamped even when no attempts
			// were allowed.
			if (check == PersistenceSizeLevel.ShrinkNeeded) {
				while ((check != PersistenceSizeLevel.NormalSize) && (attempts > 0)) {
					Persistence.ShrinkPersistence(Database.DatabaseMaintenanceRecyclePeriod);
					check = Persistence.VerifyPersistenceSize(Database.ArchiveSettings.Value.WarningThreshold, Database.ArchiveSettings.Value.ShrinkThreshold);
					attempts--;
				}

				Database.ArchiveLatestRenewal.Value = DateTime.Now;
			}

			// The final level is traced next to the initial one and stored so it can be read
			// without a new check.
			Persistence.InvalidateCachedInfo();
			Tracer.Trace(TraceLevel.Info, this, "DatabaseMaintenance()", null, string.Format(DictionaryConstants.DATABASE_SIZE_CHECK[Database.SystemLanguage.Value], initial, check, initialAttempts - attempts));
			Database.CurrentPersistenceSizeLevel.Value = check;
		}

		/// <summary>
		/// When the sequential table is not kept, DatabaseMaintenance already empties it, so this
		/// script runs only while it is in use.
		/// </summary>
		private void PurgeSequentialDataTable() {
			if (!Database.HistoricalAlsoSaveDataInSequentialTable) {
				return;
			}

			Persistence.ExecuteScript(Path.Combine(Paths.SqlScriptsFolder, "SequentialDataPurge.sql"), false);
		}

		/// <summary>
		/// Recounts from the alarm instances currently open in persistence, with no reference time.
		/// </summary>
		internal void ResetAggregatedActionsState() {
			ResetAggregatedActionsState(null, null);
		}

		/// <summary>
		/// Every action count is reset to zero before counting, so the counts are rebuilt rather
		/// than added to; a null list is replaced by the open instances loaded from persistence.
		/// </summary>
		private void ResetAggregatedActionsState(DateTime? atTime, List<Dalvato.Go.Alarms.AlarmInstance> openedInstances) 
		{
			if (openedInstances == null) {
				openedInstances = Persistence.LoadOpenedAlarmInstances();
			}

			foreach (var action in BusinessActions) {
				action.AlarmCount = 0;
			}

			foreach (var instance in openedInstances) {
				AlarmCategories.CountAlarmsOnActions(atTime, instance);
			}
		}

		/// <summary>
		/// After this, GetRestartAcquisitionTime returns null.
		/// </summary>
		private void RevokeRestartAcquisitions() {
			if (_restartAcquisitionsTask != null) {
				Dalvato.Go.Scheduler.TaskScheduler.Instance.RemoveTask(_restartAcquisitionsTask);
			}
			_restartAcquisitionsTask = null;
		}

		/// <summary>
		/// Revoking first keeps at most one restart pending: with a thirty-minute timeout, a stop
		/// at time t restarts at t plus thirty minutes even if an earlier stop had scheduled
		/// another time.
		/// </summary>
		private void ScheduleRestartAcquisitions(TimeSpan timeout) {
			this.RevokeRestartAcquisitions();
			this._restartAcquisitionsTask = new SimpleActivityScheduledTask(this.AutomaticallyRestartAcquisitions) {
				Creator = this,
				Name = "Scheduled acquisition restart"
			};
			this._restartAcquisitionsTask.SetSchedule(new SingleExecutionSchedule(DateTime.Now + timeout));
			Dalvato.Go.Scheduler.TaskScheduler.Instance.AddTask(this._restartAcquisitionsTask);
		}

		/// <summary>
		/// Starts true and is cleared once the initial twin life test has run.
		/// </summary>
		private bool _inhibitTwinLifetest = true;
		/// <summary>
		/// Sends the composed twin life-test message to every non-condemned action of Twin route
		/// type. Any exception, template loading included, is traced here and does not leave the
		/// method.
		/// </summary>
		private void TwinLifeTest() {
			try {
				if (_twinLifeTestTemplate == null) {
					_twinLifeTestTemplate = new AlarmMessageTemplate("TwinLifeTest.frm");
				}

				var composition = _twinLifeTestTemplate.Compose(null);

				foreach (var recipient in BusinessActions.OfRouteType(EnumeratedRouteType.Twin).Where(t => !t.IsCondemned)) {
					recipient.AppendExecution(composition, false);
				}
			} catch (Exception exception) {
				Tracer.Trace(TraceLevel.Error, this, "TwinLifeTest()", null, "Problems: exception thrown.", exception);
			}
		}

		/// <summary>
		/// The periodic task is queued only after the first test has run, so the two never overlap
		/// at startup.
		/// </summary>
		private void TwinLifeTestInitial() {
			this.TwinLifeTest();
			this._inhibitTwinLifetest = false;
			Dalvato.Go.Scheduler.TaskScheduler.Instance.AddTask(this.TwinLifeTestPeriodicTask);
		}

		#region Singleton

		/// <summary>
		/// Guards only the lazy creation of Accounts, which user sessions reach through the finder
		/// set in Initialize; the other lazy properties take no lock.
		/// </summary>
		private static readonly object AccountSync = new object();

		/// <summary>
		/// Static object used to lock multi-threaded calls.
		/// </summary>
		private static readonly object InstanceSync = new object();

		/// <summary>
		/// Gets the instance of the Supervisor.
		/// </summary>
		public static TheSupervisor Instance { get; private set; }

		#endregion Singleton

		/// <summary>
		/// Tells whether a restart is needed to have some changes take effect.
		/// </summary>
		public static bool RestartNeeded { get; set; }

		public Accounts Accounts {
			get {
				lock (AccountSync) {
					return _accounts ?? (_accounts = new Accounts());
				}
			}
		}

		public DateTime? AcquisitionsStartedAt { get; set; }

		public DateTime? AcquisitionsStoppedAt { get; set; }

		/// <summary>
		/// Creating the coordinator also creates Persistence and AlarmComputer on demand if they do
		/// not exist yet.
		/// </summary>
		public AlarmCoordinator AlarmCategories
		{
			get {
				if (_alarmCategories != null) {
					return _alarmCategories;
				}

				_alarmCategories = new AlarmCoordinator(this, Persistence, AlarmComputer);
				return _alarmCategories;
			}
		}

		public IAlarmComputer AlarmComputer
		{
			get
			{
				return _alarmComputer ?? (_alarmComputer = new Dalvato.Go.Alarms.AlarmComputer());
			}
		}

		/// <summary>
		/// Each device's alarm count is added, starting from an empty AlarmCount, and the status of
		/// the total is returned; with no devices, the status of the empty count is returned.
		/// </summary>
		public AlarmsStatus AlarmStatus {
			get {
				var info = Lean.Runtime.Register.GetDevicesRuntimeInfo();
				var aggregate = info.Aggregate(new AlarmCount(), (current, deviceInfo) => current + deviceInfo.ApplianceState.Alarm);
				return aggregate.Status;
			}
		}

		public BusinessActions BusinessActions {
			get {
				return _businessActions ?? (_businessActions = new BusinessActions());
			}
		}

		/// <summary>
		/// The first network interface whose settings have an SMInterface interface type.
		/// </summary>
		public IDaNetworkInterface DefaultModbusTunnelingInterface
		{
			get
			{
				return Dam.GetNetworkInterfaces().FirstOrDefault(i => i.Value.InterfaceSettings.InterfaceType is SMInterface).Value;
			}
		}

		/// <summary>
		/// Quick access to all the FilteringProfiles from within the SupervisorBL.
		/// </summary>
		public IEnumerable<FilteringProfile> FilteringProfiles {
			get {
				return this.ResourceProfiles.Filtering;
			}
		}

		/// <summary>
		/// Quick access to all the HistoricalDataProfiles from within the SupervisorBL.
		/// </summary>
		public IEnumerable<HistoricalDataProfile> HistoricalProfiles {
			get {
				return this.ResourceProfiles.Historicals;
			}
		}

		/// <summary>
		/// Set by SoftResetService and never cleared in this class; each historical request polls
		/// it to stop retrieving.
		/// </summary>
		public bool IsResetting { get; private set; }

		public DataAcquisitionStatus LeanDataAcquisitionStatus => Lean.Runtime.LeanDataAcquisitionStatus;

		/// <summary>
		/// The shared persistence manager instance, fetched on first use; Initialize later casts it
		/// to ILeanPersistenceManager.
		/// </summary>
		public IGlobalPersistence Persistence =>
			_persistence ?? (_persistence = PersistenceManager.Instance);

		public bool RefreshLayout { get; set; }

		public ResourceProfiles ResourceProfiles {
			get {
				return _resourceProfiles ?? (_resourceProfiles = new ResourceProfiles());
			}
		}

		public Timeframes Timeframes {
			get {
				return _timeframes ?? (_timeframes = new Timeframes());
			}
		}

		public UploadManager UploadManager {
			get {
				return _uploadManager ?? (_uploadManager = new UploadManager(this));
			}
		}

		/// <summary>
		/// Gets the DriverFileInfo from the specified file path.
		/// </summary>
		/// <param name="filePath">The file path of the Driver to read.</param>
		/// <returns>The DriverFileInfo read from the specified file path; <c>null</c> otherwise.</returns>
		public static IDriverFileInfo GetDriverFileInfo(string filePath) {
			return Dam.GetDriverFileInfo(filePath);
		}

		/// <summary>
		/// Instance is assigned before Initialize runs because initialization code reaches the
		/// supervisor through Instance. A second call throws, even when the first Initialize
		/// failed, since Instance is already set by then.
		/// </summary>
		public static TheSupervisor InitializeInstance(SupervisorInitializationOptions options = null)
		{
			lock (InstanceSync) {
				if (Instance != null) {
					throw new InvalidOperationException("The Supervisor was already initialized. ");
				}

				Instance = new TheSupervisor();
				Instance.Initialize(options);
				return Instance;
			}
		}

		/// <summary>
		/// A new historical data request over lean data after the migration to lean and over the
		/// old sites before it; the retrieval stops when the service is being reset.
		/// </summary>
		public IHistoricalDataRequest GetNewHistoricalDataRequest() {
			// Without a recorded migration date the split point is DateTime.MinValue. Legacy sites
			// are found by LegacySiteFinder, and IsResetting is read each time it is polled.
			return new CompositeDataRequest(Persistence.MigrationToLeanDate ?? DateTime.MinValue, new LeanDataFinder(Lean), Lean.Persistence.GetLeanData, LegacySiteFinder, Persistence.LoadHistoricalData, () => IsResetting);
		}

		/// <summary>
		/// Hooks the supervisor into the business layer, loads and starts the lean supervisor (its
		/// post-initialization action restores the alarm computer), completes the alarm framework,
		/// resends the alarm notifications still pending, and schedules the supervisor tasks.
		/// </summary>
		private void Initialize(SupervisorInitializationOptions options) {
			InitializationMonitor.Instance.Append(I18N.Init.SupervisorInstantiationBegin);
			InitializationOptions = options ?? new SupervisorInitializationOptions();

			InitializationMonitor.Instance.Append(I18N.Init.InitializeUserSessionManager);
			// The finder resolves names through Accounts on each call, so the account collection
			// is created on first use.
			Sessioneer.Instance.UserFinder = userName => Accounts.GetUser(userName, false);

			// Delegates are registered before Lean exists; GetHierarchyGuardian returns
			// Lean.Runtime, so it must not be invoked before Lean is assigned below.
			ServiceCommon.SetSupervisor(GetHierarchyGuardian);
			ScheduledDataExport.SetDelegates(GetProfileByName);
			ScheduledActions.RealTimeMetadataUpdater = UpdateRealTimeMetadata;
			AlarmCommandCoupleAction.WhiteLists.Initialize();

			// Without a database the program runs on the dummy persistence: the emergency
			// recipients are told.
			if (Persistence.IsDummy) {
				// Only the emergency recipients from settings are told; startup goes on with the
				// dummy persistence.
				SendDatabaseErrorAlarm();
			}

			InitializationMonitor.Instance.Append(I18N.Init.InitializeLeanTemplateLibrary);
			// The global persistence must also implement the lean interface; otherwise this cast
			// throws and initialization stops.
			var leanPersistence = (ILeanPersistenceManager) Persistence;
			var templateLibrary = new LeanTemplateLibrary(leanPersistence, true);
			// AlarmComputerInitializationTasks is passed in here and run by the lean supervisor,
			// not by this method.
			Lean = new LeanSupervisor(this, leanPersistence, Dam, TheOneAndOnlyDam.NewDataAcquisition, templateLibrary, AlarmComputer, TaskScheduler.Instance, AlarmComputerInitializationTasks);

			InitializationMonitor.Instance.Append(I18N.Init.InitializeFerryman);
			Lean.Initialize(new FerrymanToLean(this, Dam.DriverKeeper as DriverKeeper));

			// These run after Lean.Initialize: the category and router checks may call back
			// through Instance, and restoring notifications needs the current hierarchy.
			EnsureUniversalCategoryIsTiedToAlways();
			EnsureDefaultProvidersExistence();
			RestorePendingAlarmNotifications(GetCurrentHierarchy());

			InitializationMonitor.Instance.Append(I18N.Init.AddInitializationTasks);
			// Each property builds its task on this first read, so the schedules are anchored at
			// this moment.
			TaskScheduler.Instance.AddTask(DailyMaintenanceTask);
			TaskScheduler.Instance.AddTask(PurgeSequentialDataTableTask);
			TaskScheduler.Instance.AddTask(CommandCouplesRefreshTask);
			TaskScheduler.Instance.AddTask(EmailLifeTestPeriodicTask);
			TaskScheduler.Instance.AddTask(TwinLifeTestInitialTask);

			// Started last, once the tasks are queued and the pending notifications have been
			// replayed.
			Lean.Startup();
			InitializationMonitor.Instance.Append(I18N.Init.SupervisorInstantiationEnd);
		}

		/// <summary>
		/// Each stored pending state is dropped and its alarm context appended again to its action,
		/// which stores it anew; states whose action, instance or resource is gone are only
		/// dropped. Condemned actions that nothing refers to any more are then deleted.
		/// </summary>
		private void RestorePendingAlarmNotifications(LeanHierarchy hierarchy) {
			InitializationMonitor.Instance.Append(I18N.Init.RestorePendingAlarmNotifications);
			var pendingAlarms = Persistence.LoadPendingAlarms();

			foreach (var pendingAlarm in pendingAlarms) {
				Persistence.DeletePendingAlarm(pendingAlarm);
				var action = BusinessActions.FirstOrDefault(a => a.PersistenceState.Id == pendingAlarm.BusinessActionId);
				var context = action == null ? null : BuildAlarmContext(hierarchy, pendingAlarm, action);

				if (context == null) {
					Tracer.Trace(TraceLevel.Warning.Scope(TraceScopes.Alarms), $"Pending alarm notification of action {pendingAlarm.BusinessActionId} and alarm instance {pendingAlarm.AlarmInstanceId} cannot be restored.");
					continue;
				}

				action.AppendExecution(context);
			}

			// All loaded states are passed, restored or not, so any condemned action they name is
			// kept.
			RemoveCondemnedActions(pendingAlarms);
		}

		/// <summary>
		/// Changes the System Date and Time. Requires administrative privileges.
		/// </summary>
		/// <param name="dateTime">The new system date and time.</param>
		public static void SetNewDateTime(DateTime dateTime) {
			// Returns silently when time changes are not allowed or the system call fails. The
			// offset is computed in UTC and moves the scheduler's time origin; a shift of two
			// minutes or more in either direction, such as three minutes back, flags a restart,
			// while ninety seconds does not.
			if (!Database.AllowSystemTimeChange) {
				return;
			}

			var originalDateTime = DateTime.Now.ToUniversalTime();
			var toSet = dateTime.ToUniversalTime();
			var offset = toSet - originalDateTime;

			if (!SystemHelper.SetSystemDateTime(toSet)) {
				return;
			}

			TaskScheduler.MoveTimeOrigin(offset);

			if (DateTimeHelper.Abs(offset) >= TimeSpan.FromMinutes(2)) {
				RestartNeeded = true;
			}
		}

		/// <summary>
		/// The alarm state is confirmed before any check, so false can be returned even though the
		/// confirmation took place; false means there was no state, no current instance or no
		/// stored historical record for the note.
		/// </summary>
		public bool AcknowledgeAlarmState(AlarmStateResourceValue alarmState, string notes) {
			alarmState?.Confirm(AlarmComputer);
			var id = alarmState?.Alarm?.CurrentInstance?.PersistenceState.Id;

			if (!id.HasValue) {
				return false;
			}

			var alarm = this.GetAlarmInstance(id.Value);

			if (alarm == null) {
				return false;
			}

			alarm.Instance.Note = notes;
			alarm.Instance.Save();
			return true;
		}

		/// <summary>
		/// Applies changes read from file.
		/// </summary>
		/// <param name="filePath">The file path to read the file from.</param>
		/// <param name="options">Settings for templating (<c>null</c> if no templating is to take place and everything shoould be applied).</param>
		public ActionResult ApplyUserDataFromFile(string filePath, NetworkTemplatingOptions options) {
			if (!File.Exists(filePath)) {
				return ActionResult.Error();
			}

			// The hierarchy is saved only when applying succeeded; a failed result is returned
			// without saving.
			var result = XmlUserDataApplier.ApplyFromFile(filePath, this.GetCurrentHierarchy(), options);

			if (result.IsSuccessful) {
				Lean.InvalidateAndSave();
			}

			return result;
		}

		/// <summary>
		/// Gives the resources of the given devices the aliases of a device template (by resource id).
		/// </summary>
		public void ApplyControllerTemplate(ControllerTemplate template, IEnumerable<DeviceCoordinates> coordinates) {
			// Devices missing from the logical space, setting ids that do not parse as resource
			// ids and resources absent from a device are skipped; the hierarchy is saved once at
			// the end, even when nothing matched.
			var hierarchy = this.GetCurrentHierarchy();

			foreach (var deviceCoordinates in coordinates) {
				var device = hierarchy.LogicalSpace[deviceCoordinates];
				if (device == null) {
					continue;
				}

				foreach (var setting in template.Settings) {
					if (!ResourceId.TryParse(setting.Id, out ResourceId resourceId)) {
						continue;
					}

					var resource = hierarchy.LogicalSpace[deviceCoordinates + resourceId];
					if (resource != null) {
						resource.LongAlias = setting.Alias;
					}
				}
			}

			Lean.InvalidateAndSave();
		}

		/// <summary>
		/// Gets an Alarm instance from the database.
		/// </summary>
		/// <param name="id">The id of the instance to retrieve.</param>
		/// <returns>The corresponding AlarmInstance.</returns>
		public HistoricalAlarmInstance GetAlarmInstance(int id) {
			// Logical information is attached only when the loaded resource is a LogicalResource.
			var alarmInstance = Persistence.LoadHistoricalAlarm(id);

			if (alarmInstance == null) {
				return null;
			}

			if (alarmInstance.Resource is Resource resource) {
				LogicalPartProvider.SetLogicalInfo(resource);
			}

			return alarmInstance;
		}

		public DateTime? EwsLastWrongIdRequest { get; set; }

		/// <summary>
		/// Gets the restart time in effect or <c>null</c> if the restart has never been scheduled.
		/// </summary>
		/// <returns>The nullable restart time currently in effect.</returns>
		public DateTime? GetRestartAcquisitionTime() {
			// Null both before any stop and after the restart has been revoked.
			return _restartAcquisitionsTask?.Schedule.NextExecution;
		}

		public List<CompactSite> GetSites(TimeInterval interval) {
			return Persistence.LoadSites(interval, LoadSiteOptions.HeaderOnly, 0);
		}

		/// <summary>
		/// The start of the interval is passed by reference, so persistence may move it; the
		/// aggregated-site callback captures the variable and therefore queries with the adjusted
		/// start.
		/// </summary>
		public HistoricalAlarmCollection LoadHistoricalAlarms(TimeInterval interval, HistoricalAlarmQueryType queryType, HistoricalAlarmQueryLevel queryLevel, ICollection<ResourceCoordinates> coordinates = null) {
			var since = interval.Since;
			var instances = Persistence.LoadAlarmInstances(ref since, interval.Until, queryType, queryLevel, coordinates);
			var collection = new HistoricalAlarmCollection(
				Lean.CreateHistoricalHierarchy(EquipmentRetrievalOption.All, null),
				() => GetAggregatedHistoricalSite(new TimeInterval(since, interval.Until)));
			return collection.Add(instances);
		}

		/// <summary>
		/// Deletes current alarm categories framework and replaces it with what specified within the XML file.
		/// </summary>
		/// <param name="filePath">The file path to read the alarm categories from.</param>
		/// <returns><code>true</code> if the replacement was successful, <code>false</code> otherwise.</returns>
		public bool ReplaceAlarmCategoryFramework(string filePath)
		{
			// A missing file or a failed deserialization returns false with the existing framework
			// untouched. Past that point the timeframes, actions and all categories, the universal
			// one included, are cleared and refilled from the file in that order, with timeframes
			// and actions introduced before the categories that list them.
			if (!File.Exists(filePath)) {
				return false;
			}
			
			var export = GenericSerializerXml.Deserialize<AlarmCategoriesExport>(File.ReadAllText(filePath));

			if (export == null) {
				return false;
			}

			var framework = export.GetFramework();

			this.Timeframes.Clear();
			this.BusinessActions.Clear();
			this.AlarmCategories.ClearAndRemoveUniversalToo();

			foreach (var timeframe in framework.Timeframes) {
				this.Timeframes.Introduce(timeframe);
			}

			foreach (var action in framework.Actions) {
				this.BusinessActions.Introduce(action);
			}

			foreach (var category in framework.Categories) {
				this.AlarmCategories.Introduce(category);
			}

			return true;
		}

		/// <summary>
		/// Uses AlarmCategories.xml in the backend folder.
		/// </summary>
		public bool ReplaceAlarmCategoryFramework() => this.ReplaceAlarmCategoryFramework(Path.Combine(Dalvato.Go.Common.Paths.BackendFolder, "AlarmCategories.xml"));

		/// <summary>
		/// Resets the Backend using the SystemHelper.
		/// </summary>
		/// <param name="message">The message to trace in the log in relation with the reset.</param>
		public void SoftResetService(string message, bool userInitiatedReset = false) {
            // Flagged before closing persistence so running historical requests stop. When Close
            // throws, the five-second wait is skipped, the error is traced and the reset still
            // proceeds.
            IsResetting = true;
            Tracer.Trace(TraceLevel.Info, "System is being reset...");
			try {
                Persistence.Close();
                Thread.Sleep(5000);
			} catch (Exception exception) {
				Tracer.Trace(TraceLevel.Error, this, "Reset()", null, "An error has occurred while closing persistence.", exception);
			}
			
			SystemHelper.ResetService(message, userInitiatedReset);
		}

		/// <summary>
		/// Starts data acquisitions.
		/// </summary>
		public void StartAcquisitions()
		{
			AcquisitionsStartedAt = DateTime.Now;
			Lean.Runtime.StartAutoAcquisitions();
		}

		/// <summary>
		/// Stops data acquisitions.
		/// </summary>
		public void StopAcquisitions() {
			// Every stop, including the one chosen by RestoreAcquisitionStatus, schedules the
			// automatic restart after RestartAfterTime.
			Lean.Runtime.StopAutoAcquisitions();
			ScheduleRestartAcquisitions(Database.RestartAfterTime);
		}

		/// <summary>
		/// Arguments are grouped by device, and each argument records its own outcome: device
		/// missing, no parameter support, unknown label, syntax error, or the parameter's last
		/// write result. All values parsed for a device go out in one write. If two arguments of a
		/// device resolve to the same parameter instance, Dictionary.Add throws ArgumentException.
		/// </summary>
		public void WriteParameters<T>(IEnumerable<ParameterWriteArguments<T>> arguments, CultureInfo culture) {
			foreach (var args in arguments.GroupBy(a => a.DeviceCoordinates)) {
				var numeric = GetCurrentHierarchy()[args.Key];

				if (numeric == null) {
					foreach (var argument in args) {
						argument.DeviceNotFound = true;
					}

					continue;
				}

				var drawer = numeric.GetParameterSession();

				if (drawer == null) {
					foreach (var argument in args) {
						argument.DeviceDoesNotSupportParameters = true;
					}

					continue;
				}

				// The session is told to read before writing.
				drawer.DoReadBeforeWriting = true;
				var toWrite = new Dictionary<DeviceParameterAbstractInstance, object>();
				foreach (var argument in args) {
					var instance = drawer.GetParameterOfLabel(argument.Label);

					if (instance == null) {
						argument.ParameterDoesNotExist = true;
						continue;
					}

					object value;
					// Parsed with the caller's culture, so decimal separators follow that culture.
					if (!Dalvato.Go.Business.Presentation.Presentation.Facade.TryParse(culture, instance, argument.TextValue, out value)) {
						argument.WritingResult = ParameterWritingResult.SyntaxError;
						continue;
					}

					toWrite.Add(instance, value);
					argument.Parameter = instance;
				}

				// No write is issued when every argument of the device failed earlier.
				if (toWrite.Count > 0) {
					drawer.Write(toWrite, true);
				}

				// Arguments that failed before the write have a null Parameter and keep the flag
				// set on them.
				foreach (var argument in args) {
					if (argument.Parameter != null) {
						argument.WritingResult = argument.Parameter.LastWriteResult;
					}
				}
			}
		}

		#region MyPlant companion

		internal List<CompactSite> GetDetailedSites(TimeInterval interval) {
			return Persistence.LoadSites(interval, LoadSiteOptions.Resources, 0);
		}

		#endregion

		/// <summary>
		/// Logical parts are attached to every site before CompactSite.Aggregate merges them into
		/// one.
		/// </summary>
		private CompactSite GetAggregatedHistoricalSite(TimeInterval interval) {
			var sites = Persistence.LoadSites(interval, LoadSiteOptions.Resources, 0);

			foreach (var site in sites) {
				LogicalPartProvider.AttachLogicalPart(site, false, AlarmComputer);
			}

			return CompactSite.Aggregate(sites, true);
		}

		/// <summary>
		/// Keeps sites that have data or are open-ended and cuts each valid end at the migration
		/// date, so legacy sites end where lean data begins. Without a migration date the bound is
		/// DateTime.MinValue, and every site's valid end becomes that value.
		/// </summary>
		private IEnumerable<CompactSite> LegacySiteFinder(TimeInterval interval) {
			bool IsValidSite(CompactSite s) => s.HasData || s.IsOpenEnded;

			var sites = Persistence.LoadSites(interval, LoadSiteOptions.Resources, 0)
				.Where(IsValidSite)
				.ToList();

			var migrationDate = Persistence.MigrationToLeanDate ?? DateTime.MinValue;

			foreach (var site in sites) {
				site.ValidEndTime = DateTimeHelper.Min(new[] { site.ValidEndTime, migrationDate });
				LogicalPartProvider.AttachLogicalPart(site, false, AlarmComputer);
			}

			return sites;
		}

		/// <summary>
		/// Registered as ScheduledActions.RealTimeMetadataUpdater; a null profile means
		/// FilteringProfile.All.
		/// </summary>
		private void UpdateRealTimeMetadata(IResourceProfile profile, IGeneralHierarchy hierarchy) {
			if (profile == null) {
				profile = FilteringProfile.All;
			}

			// A fallback is searched only when the window is positive and some projected resource
			// is offline or invalid. Coalescences are reversed, and the first match in that order,
			// the most recent, is kept as the fallback, so its value must be Actual and Valid.
			if ((TimeSpan) Database.FlashReportFallBackWindow > TimeSpan.Zero) {
				// Resources qualify when they have a current value that is not Online or not
				// Valid.
				var fallbackResources = profile.Project(hierarchy).Resources
					.Where(r => (r.CurrentValue != null) && ((r.CurrentValue.External != DeviceStatus.Online) || (r.CurrentValue.DataAcquisitionStatus != ValueStatus.Valid)))
					.ToList();

				if (fallbackResources.Count > 0) {
					var now = DateTime.Now;
					var request = GetNewHistoricalDataRequest();
					request.BaseProfile = ResourceProfiles.GetHistoricalDraftFrom(profile);
					// The historical draft of the real-time profile is narrowed to the last
					// FlashReportFallBackWindow before now, with every stored value requested, not
					// only variations.
					request.BaseProfile.Absolute = new TimeInterval(now - (TimeSpan) Database.FlashReportFallBackWindow, now);
					request.SetCoordinates(fallbackResources.Select(r => r.Coordinates));
					request.Options.VariationsOnly = false;
					request.InvalidateOptions();
					request.Start();
					// int.MaxValue pulls everything. Coalescences at t1 < t2 < t3 are checked in
					// the order t3, t2, t1, so the newest usable value wins.
					var coalescences = Enumerable.Reverse(request.Pull(int.MaxValue, null)).ToList();

					// Old fallbacks are cleared only on this path; when the window is zero or no
					// resource qualifies, fallback values set earlier are left as they were.
					foreach (var resource in GeneralHierarchyHelper.Resources(hierarchy)) {
						if (resource.CurrentValue != null) {
							resource.CurrentValue.Metadata.FallbackValue = null;
						}
					}

					foreach (var resource in fallbackResources) {
						var coordinates = resource.Coordinates;
						HistoricalResourceValue fallback = null;

						foreach (var coalescence in coalescences) {
							if (!coalescence.ContainsValue(coordinates)) {
								continue;
							}

							var value = coalescence[coordinates];

							if ((value.Historical == HistoricalStatus.Present) && (value.Internal == ValueStatus.Valid)) {
								fallback = value;
								break;
							}
						}

						if (fallback != null) {
							resource.CurrentValue.Metadata.FallbackValue = fallback;
						}
					}
				}
			}

			// For HACCP profiles the defrost metadata of each visible resource is copied from the
			// last regular coalescence; with no regular coalescence, nothing is changed.
			if (profile.IsHaccp) {
				var haccpRequest = GetNewHistoricalDataRequest();
				haccpRequest.BaseProfile = ResourceProfiles.GetHistoricalDraftFrom(profile);
				haccpRequest.Start();
				var last = haccpRequest.Last(c => c.Type == CoalescenceType.Regular);

				if (last == null) {
					return;
				}

				foreach (var coordinates in haccpRequest.BaseProfile.Visible) {
					hierarchy.LogicalSpace[coordinates].CurrentValue.Metadata.Defrost = last[coordinates].Metadata.Defrost;
				}
			}
		}

		/// <summary>
		/// Handed to ServiceCommon in Initialize, so it returns the runtime of whichever Lean is
		/// assigned when called.
		/// </summary>
		private IHierarchyGuardian GetHierarchyGuardian() {
			return Lean.Runtime;
		}

		#region Helper data classes

		/// <summary>
		/// Supplies the composite request with historical hierarchies containing only the equipment
		/// that has data on the requested interval.
		/// </summary>
		private sealed class LeanDataFinder : ILeanDataFinder
		{
			private readonly LeanSupervisor _leanSupervisor;

			public LeanDataFinder(LeanSupervisor instance)
			{
				this._leanSupervisor = instance;
			}

			public IGeneralHierarchy GetHierarchy(TimeInterval interval)
			{
				return this._leanSupervisor.CreateHistoricalHierarchy(EquipmentRetrievalOption.DataOnInterval, interval);
			}
		}
		#endregion
	}
}
