/*
 * Runs scheduled tasks from a periodic timer. Each task sits in one of three collections guarded
 * by _syncCollections: a sorted waiting queue, an executing list, or a list of masters locked by
 * dependencies. On each tick, TimerRang refreshes the watchdog and calls ExecuteNext, which looks
 * at the head of the queue and then starts it, drops it or leaves it. When an attempt ends,
 * OnAttemptTerminated acts on the result, advances the task past the current tick, requeues it and
 * releases unlocked masters. Start must be called before anything fires.
 */
#region USING DIRECTIVES

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Common.Watchdog;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Trace;
using Dalvato.Go.Scheduler.Schedules;

#endregion


namespace Dalvato.Go.Scheduler
{
    public sealed class TaskScheduler : IActor
    {
        #region STATIC PROPERTIES

        /// <summary>
        /// Lazily created shared scheduler. The lock makes concurrent first reads get the same
        /// instance, and creating it through GetNewScheduler also adds it to Registered.
        /// </summary>
        public static TaskScheduler Instance
        {
            get
            {
                lock (SyncInstances)
                {
                    if (instance != null) return instance;

                    Tracer.Trace(TraceLevel.Weak, typeof(TaskScheduler), "Instance_get()", null, "Initialization...");
                    instance = GetNewScheduler();
                    return instance;
                }
            }
        }

        #endregion
        #region STATIC METHODS

        /// <summary>
        /// Every scheduler made here is added to Registered, and this class never removes it, so
        /// MoveTimeOrigin reaches all of them.
        /// </summary>
        public static TaskScheduler GetNewScheduler()
        {
            lock (SyncInstances)
            {
                TaskScheduler newInstance = new TaskScheduler();

                Registered.Add(newInstance);

                return newInstance;
            }
        }

        /// <summary>
        /// Shifts the time origin of every registered scheduler's waiting tasks. Running schedulers
        /// are paused first so no tick fires during the shift. Each task then moves its origin and
        /// each queue is re-sorted because times changed. Finally, only the schedulers that were
        /// running before are started again.
        /// </summary>
        public static void MoveTimeOrigin(TimeSpan offset)
        {
            // Pausa:
            List<TaskScheduler> activeSchedulers = Registered.FindAll(
                delegate(TaskScheduler where)
                    {
                        // The predicate pauses each running scheduler as it collects it;
                        // schedulers that were paused or stopped are not collected and stay as
                        // they were.
                        if (where.State != SchedulerStatus.Running) return false;
                        where.Pause(); return true;
                    });

            // Offset:
            foreach (TaskScheduler scheduler in Registered)
            {
                lock (scheduler._syncCollections)
                {
                    // Iterates a copy, so changes made to the queue while shifting cannot break
                    // the loop.
                    foreach (IScheduledTask task in scheduler.WaitingTasks.ToList())
                        task.MoveTimeOrigin(offset);
                }

                // Riordina:
                scheduler.RescheduleAll();
            }

            // Riattiva:
            foreach (TaskScheduler scheduler in activeSchedulers)
                scheduler.Start();
        }

        #endregion
        #region INSTANCES

        /// <summary>
        /// Every scheduler ever created; read by MoveTimeOrigin.
        /// </summary>
        private static readonly List<TaskScheduler> Registered = new List<TaskScheduler>();

        private static readonly object SyncInstances = new object();
        private static TaskScheduler instance;
        /// <summary>
        /// Serializes ExecuteNext across timer callbacks that may overlap.
        /// </summary>
        private readonly object _executeNextSynchronization = new object();
        /// <summary>
        /// Guards WaitingTasks, ExecutingTasks and LockedTasks. It is taken again by nested calls
        /// on the same thread (for example Reschedule calling MoveToWaitQueue), which works because
        /// Monitor locks are reentrant.
        /// </summary>
        private readonly object _syncCollections = new object();
        /// <summary>
        /// Default timer period in ms. OnAttemptTerminated also uses it as the look-ahead window
        /// when skipping executions that are already due.
        /// </summary>
        public const int DefaultTimerGranularity = 200; // ms
        private const string TaskSchedulerMainThreadDescription = "Timer Rang in TaskScheduler";
        private const uint TaskSchedulerWatchdogTime = 600;
        private TimeSpan _continuityProtection;
        /// <summary>
        /// Stops re-entry into ExecuteNext; every exit path resets it to false.
        /// </summary>
        private bool _isExecutingNext;
        private int _timerGranularity;

        private TaskScheduler()
        {
            Initialize();
        }

        #endregion

        #region INSTANCE PROPERTIES

        /// <summary>Safely retrieves an enumerable collection of all tasks: waiting for execution, executing or locked by something else.</summary>
        public ReadOnlyList<IScheduledTask> AllTasks
        {
            get
            {
                // Late lock on resource:
                lock (_syncCollections)
                {
                    // Lockable and executing tasks:
                    List<IScheduledTask> allTasks = WaitingTasks
                        .Union(ExecutingTasks)
                        .Union(LockedTasks.Select(m => m as IScheduledTask)).ToList();

                    // Union drops duplicates, so a task held in two collections is listed once.
                    return new ReadOnlyList<IScheduledTask>(allTasks);
                }
            }
        }

        public TimeSpan ContinuityProtection
        {
            get { return _continuityProtection; }
            // Negative values are clamped: setting -5 s stores TimeSpan.Zero.
            set { _continuityProtection = DateTimeHelper.Max(value, TimeSpan.Zero); }
        }

        public Boolean DetailedTrace { get; set; }

        public ReadOnlyList<IScheduledTask> Executing
        {
            get { return new ReadOnlyList<IScheduledTask>(ExecutingTasks); }
        }

        /// <summary>The list of tasks whose startup is currently locked by a non-disabled task, typically because it has been delayed for a non absolute retry strategy.</summary>
        public ReadOnlyList<MasterScheduledTask> Locked
        {
            get { return new ReadOnlyList<MasterScheduledTask>(LockedTasks); }
        }

        public ReadOnlyList<IScheduledTask> Tasks
        {
            get { lock (_syncCollections) { return new ReadOnlyList<IScheduledTask>(WaitingTasks); } }
        }

        public int TimerGranularity
        {
            get { return _timerGranularity; }
            set
            {
                // Zero or negative values are ignored. A new value reaches the timer only on the
                // next Start, which passes it as the period.
                if (value > 0) _timerGranularity = value;
            }
        }

        #endregion

        #region PRIVATE PROPERTIES

        // ---- Execution:
        private List<IScheduledTask> ExecutingTasks { get; set; }

        // ---- Locks:
        private List<MasterScheduledTask> LockedTasks { get; set; }

        private IScheduledTask NextTask
        {
            get
            {
                IScheduledTask result;

                // Peek gives the task ordered first without removing it; the result is null when
                // the queue is empty.
                lock (_syncCollections)
                    result = WaitingTasks.Count == 0 ? null : WaitingTasks.Peek();

                return result;
            }
        }

        private Timer ScheduleTimer { get; set; }
        private SchedulerStatus State { get; set; }
        /// <summary>
        /// ExecuteNext only ever looks at the head of this queue, so its ordering decides which
        /// task can fire.
        /// </summary>
        private SortedQueue<IScheduledTask> WaitingTasks { get; set; }

        // ---- Supervision:
        private SmartWatchdogToken Watchdog { get; set; }

        #endregion
        #region INSTANCE METHODS

        public void AddTask(IScheduledTask task)
        {
            AddTasks(task.Singleton());
        }

        /// <summary>
        /// For each task: subscribes it to reorder notifications, binds masters to this scheduler,
        /// and raises MasterScheduled with a clone of the last context. Reschedule then places
        /// every task in the waiting queue or the locked list. Null entries are traced and skipped,
        /// and an empty list returns at once.
        /// </summary>
        public void AddTasks(List<IScheduledTask> tasks)
        {
            // Shortcut:
            if (tasks.Count == 0) return;

            // Set before execution:
            foreach (IScheduledTask task in tasks)
            {
                if (task == null)
                {
                    Tracer.Trace(TraceLevel.Serious, this, "AddTasks(List<IScheduledTask>)", null, "An attempt to add a null task was performed.");
                    continue;
                }

                // Callbacks:
                task.RescheduleNeeded += OnScheduleOrderChanged;

                MasterScheduledTask master = task as MasterScheduledTask;
                if (master != null)
                {
                    master.Scheduler = this;

                    // Allow master to copy it:
                    task.Master.OnLifeCycleChange(TaskLifecycleStep.MasterScheduled, task.Master.LastContext.Clone() as BaseScheduledTaskContext);
                }
            }

            // Actual insert and sort:
            Reschedule(tasks);
        }

        public String GetSummary()
        {
            try
            {
                // No need to lock:
                Int32 allRetries = LockedTasks.Count + WaitingTasks.OfType<SpawnedRetry>().Count() + ExecutingTasks.OfType<SpawnedRetry>().Count();
                // Every locked master counts toward R. Example: 1 locked, 3 waiting (one a
                // SpawnedRetry) and 2 executing gives [L1/W3/X2 R2]. Any exception while counting
                // yields the dashed placeholder.
                return String.Format("[L{0}/W{1}/X{2} R{3}]", LockedTasks.Count, WaitingTasks.Count, ExecutingTasks.Count, allRetries);
            }
            catch { return "[---/---/---]"; }
        }

        public void RemoveTask(IScheduledTask task)
        {
            RemoveTasks(task.Singleton());
        }

        /// <summary>
        /// Unsubscribes both handlers and detaches masters, then removes each task from whichever
        /// collections hold it. All of this happens under one lock, so ExecuteNext, which takes the
        /// same lock, never sees a half-removed task.
        /// </summary>
        public void RemoveTasks(List<IScheduledTask> tasks)
        {
            // Shortcut:
            if (tasks.Count == 0) return;

            lock (_syncCollections)
            {
                // Set before execution:
                foreach (IScheduledTask task in tasks)
                {
                    if (task == null)
                    {
                        Tracer.Trace(TraceLevel.Serious, this, "RemoveTasks(List<IScheduledTask>)", null, "An attempt to remove a null task was performed.");
                        continue;
                    }

                    // Callbacks:
                    task.RescheduleNeeded -= OnScheduleOrderChanged;
                    task.AttemptTerminated -= OnAttemptTerminated;

                    MasterScheduledTask master = task as MasterScheduledTask;
                    if (master != null) master.Scheduler = null;
                }

                // Remove actual task:
                foreach (IScheduledTask task in tasks)
                {
                    if (task == null) continue;

                    if (WaitingTasks.Contains(task)) WaitingTasks.Remove(task);
                    if (ExecutingTasks.Contains(task)) ExecutingTasks.Remove(task);

                    MasterScheduledTask master = task as MasterScheduledTask;
                    if (master != null && LockedTasks.Contains(master)) LockedTasks.Remove(master);
                }
            }
            // No need for a reschedule
        }

        /// <summary>
        /// A due time of 0 fires the first tick at once, then one every TimerGranularity ms.
        /// </summary>
        public void Start()
        {
            if (State == SchedulerStatus.Running) return;
            State = SchedulerStatus.Running;
            ScheduleTimer.Change(0, TimerGranularity);
        }

        /// <summary>
        /// Clears the waiting queue, so tasks must be added again after a restart; executing and
        /// locked tasks stay where they are.
        /// </summary>
        public void Stop()
        {
            if (State == SchedulerStatus.NotRunning) return;

            lock (_syncCollections)
            {
                State = SchedulerStatus.NotRunning;
                WaitingTasks.Clear();
            }
            ScheduleTimer.Change(Timeout.Infinite, Timeout.Infinite);
            // Discards the watchdog token as Pause does, since no more ticks will refresh it.
            Watchdog.Discard();
        }

        public override string ToString()
        {
            lock (_syncCollections)
            {
                // Tasks, Locked and Executing each build their own snapshot. Tasks takes this same
                // lock again, which is allowed because the lock is reentrant.
                string tasksSummary = Tasks.Select(t => string.Format("{0} ({1}/{2})", t.Name, t.Enabled ? "ON" : "OFF", (t.NextExecution.HasValue) ? t.NextExecution.Value.ToString(CultureInfo.InvariantCulture) : "NULL")).Listing();
                return string.Format("[{0}] {{{1}}} <{2}>", Locked.Listing(), tasksSummary, Executing.Listing());
            }
        }

        #endregion

        #region PRIVATE INSTANCE METHODS

        /// <summary>
        /// Looks only at the head of the waiting queue, so at most one task starts per tick and a
        /// head that is not yet due holds back every task behind it. The task's timing is read
        /// under the task's own lock.
        /// </summary>
        private void ExecuteNext(DateTime executionCallingTime)
        {
            // Just one execution at time limit:
            lock (_executeNextSynchronization)
            {
                lock (_syncCollections)
                {
                    // Execusion:
                    if (_isExecutingNext)
                        return;
                    _isExecutingNext = true;

                    // Check NextExecution:
                    Boolean asap;
                    Boolean nextExNotNull;
                    Int64 nextExecution;

                    IScheduledTask task = NextTask;
                    if (task == null)
                    {
                        _isExecutingNext = false;
                        return;
                    }

                    lock (task)
                    {
                        asap = task.IsAsSoonAsPossible;
                        nextExNotNull = task.NextExecution != null;
                        // When NextExecution is null, the 0 is never compared: that case reaches
                        // the due check only with asap set, and asap uses the tick time instead.
                        nextExecution = nextExNotNull ? DateTimeHelper.Min(task.NextExecution.Value, DateTime.MaxValue).Ticks : 0;

                        // The task is stamped with the tick time even when it turns out not to be
                        // due.
                        task.SetExecutionTimestamp(executionCallingTime);
                    }

                    if (nextExNotNull || asap)
                    {
                        // An as-soon-as-possible task compares the tick time with itself, so it is
                        // always due. Example: for a tick at 10:00:00.200, a NextExecution of
                        // 10:00:00.150 runs now, while 10:00:00.300 waits for a later tick.
                        long checkTime = asap
                                             ? DateTimeHelper.Min(executionCallingTime, DateTime.MaxValue).Ticks
                                             : nextExecution;

                        if (checkTime <= executionCallingTime.Ticks)
                        {
                            // The flag is set before Execute is called, not after the attempt
                            // finishes.
                            SingleExecutionSchedule singleExecSched = task.Master.Schedule as SingleExecutionSchedule;
                            if (singleExecSched != null)
                                singleExecSched.HasBeenExecuted = true;

                            // Run just this execution:
                            MoveToExecutingList(task);
                            if (task.Master.TraceLifecycle)
                            {
                                Tracer.Trace(task.Scope(TraceLevel.Regular), "Task " + task.Name + " fired");
                            }

                            // Subscribed just before Execute; OnAttemptTerminated unsubscribes
                            // itself when the attempt ends.
                            task.AttemptTerminated += OnAttemptTerminated;
                            task.Execute();

                            // Traces:
                            TraceDetails();
                        }
                        else
                        {
                            // Not due yet: the task stays at the head for a later tick.
                            _isExecutingNext = false;
                            return;
                        }
                    }
                    else
                    {
                        // Never execute:
                        task.RescheduleNeeded -= OnScheduleOrderChanged;
                        task.AttemptTerminated -= OnAttemptTerminated;

                        // With no due time and no asap flag the task can never run, so it leaves
                        // the queue with both handlers removed.
                        WaitingTasks.Remove(task);
                    }

                    // Done...
                    _isExecutingNext = false;
                }
            }
        }

        /// <summary>
        /// Builds empty collections, the watchdog token and a disabled timer (infinite due time and
        /// period), so nothing runs until Start.
        /// </summary>
        private void Initialize()
        {
            // Default gran.:
            TimerGranularity = DefaultTimerGranularity;

            WaitingTasks = new SortedQueue<IScheduledTask>();
            ExecutingTasks = new List<IScheduledTask>();
            LockedTasks = new List<MasterScheduledTask>();

            Watchdog = new SmartWatchdogToken(
                TaskSchedulerWatchdogTime, TaskSchedulerMainThreadDescription, false);

            ScheduleTimer = new Timer(TimerRang, null, Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// Leaves the task only in the executing list; the Contains checks make repeated calls
        /// harmless.
        /// </summary>
        private void MoveToExecutingList(IScheduledTask task)
        {
            lock (_syncCollections)
            {
                MasterScheduledTask master = task as MasterScheduledTask;

                if (master != null && LockedTasks.Contains(master))
                    LockedTasks.Remove(master);
                if (WaitingTasks.Contains(task))
                    WaitingTasks.Remove(task);

                if (!ExecutingTasks.Contains(task))
                    ExecutingTasks.Add(task);
            }
        }

        /// <summary>
        /// Mirror of MoveToExecutingList for the waiting queue; a task that is already waiting is
        /// not enqueued twice.
        /// </summary>
        private void MoveToWaitQueue(IScheduledTask task)
        {
            lock (_syncCollections)
            {
                MasterScheduledTask master = task as MasterScheduledTask;

                if (master != null && LockedTasks.Contains(master))
                    LockedTasks.Remove(master);
                if (ExecutingTasks.Contains(task))
                    ExecutingTasks.Remove(task);

                if (!WaitingTasks.Contains(task))
                    WaitingTasks.Enqueue(task);
            }
        }

        /// <summary>
        /// Runs when an attempt ends. It traces the result and raises a master lifecycle step, then
        /// advances the task past the current tick and requeues it if it still has an execution. It
        /// also removes the task from the executing list and releases masters that are no longer
        /// locked.
        /// </summary>
        private void OnAttemptTerminated(IScheduledTask task, BaseScheduledTaskContext context)
        {
            lock (_syncCollections)
            {
                // Deregister the task:
                task.AttemptTerminated -= OnAttemptTerminated;

                // Lifecycle handlers receive a clone of the master's last context taken at this
                // point.
                BaseScheduledTaskContext masterContext = task.Master.LastContext.Clone() as BaseScheduledTaskContext;

                String summary = GetSummary();
                // Used only for the trace messages below.
                DateTime? nextMaster = task.Master.Schedule.CalculateNextExecutionFrom(DateTime.Now);
                String nextMasterS = nextMaster == null ? "never" : nextMaster.ToString();

                switch (context.LastResult)
                {
                    case TaskResult.Success:
                        {
                            // The master is about to be culled:
                            if (task.Master.TraceLifecycle)
                            {
                                Tracer.Trace(task.Scope(TraceLevel.Regular), summary + " Task " + task.Name + " terminated successfully. Next scheduled execution: " + nextMasterS);
                            }
                            task.Master.OnLifeCycleChange(TaskLifecycleStep.MasterSucceded, masterContext); // Inside lock() to avoid Start after Succeded, but not the other I.
                            break;
                        }

                    case TaskResult.RetryLater:
                        {
                            if (task.Master.TraceLifecycle)
                            {
                                Tracer.Trace(task.Scope(TraceLevel.Serious), string.Format("{0} Task {1} failed its retry #{2}", summary, task.Name, context.SlotsAttempted));
                            }

                            // SpawnRetry returns null when no further retry is available, and that
                            // case falls through to failing the master.
                            SpawnedRetry newTask = task.SpawnRetry();

                            if (newTask != null)
                            {
                                if (task.Master.TraceLifecycle)
                                {
                                    Tracer.Trace(task.Scope(TraceLevel.Regular), string.Format("{0} Enqueue retry for {1} at {2}", summary, newTask.Name, newTask.NextExecution));
                                }

                                // A new task is submitted for retry:
                                AddTask(newTask);
                                // AddTask above takes _syncCollections again on this thread, which
                                // the reentrant lock allows.
                                task.Master.OnLifeCycleChange(TaskLifecycleStep.RetryScheduled, masterContext);
                                break;
                            }

                            // No other planned action... just abandon the execution:
                            if (task.Master.TraceLifecycle)
                            {
                                Tracer.Trace(task.Scope(TraceLevel.Critical), summary + " Task " + task.Name + " aborted");
                            }
                            // Once retries are exhausted CouldLock is cleared, as in the default
                            // branch.
                            context.CouldLock = false;
                            task.Master.OnLifeCycleChange(TaskLifecycleStep.MasterFailed, masterContext);
                            break;
                        }

                    case TaskResult.Abort:
                        {
                            // The master is about to be culled
                            if (task.Master.TraceLifecycle)
                            {
                                Tracer.Trace(task.Scope(TraceLevel.Critical), string.Format("{0} Task {1} has been aborted because of an error at retry {2}. Next scheduled execution: {3}", summary, task.Name, context.SlotsAttempted, nextMasterS));
                            }
                            task.Master.OnLifeCycleChange(TaskLifecycleStep.MasterFailed, masterContext); // Inside lock() to!
                            break;
                        }

                    case TaskResult.None:
                        {
                            // This can happen when a task is disabled between its execution and ending sequence.
                            if (task.Master.TraceLifecycle)
                            {
                                Tracer.Trace(task.Scope(TraceLevel.Regular), summary + " Task " + task.Name + " is not enabled. Next scheduled execution: " + nextMasterS);
                            }

                            // A disabled task is reported to its master as succeeded, not failed.
                            task.Master.OnLifeCycleChange(TaskLifecycleStep.MasterSucceded, masterContext); // Inside lock() to!
                            break;
                        }

                    default:
                        if (task.Master.TraceLifecycle)
                        {
                            Tracer.Trace(task.Scope(TraceLevel.Critical), this, "OnTaskTerminated(IScheduledTask, BaseScheduledTaskContext)", new object[] { task, context }, string.Format("Unexpected enumeration case: {0}", context.LastResult));
                        }
                        context.CouldLock = false;
                        break;
                }

                // Select next execution:
                while (task.NextExecution != null && task.NextExecution <= DateTime.Now.AddMilliseconds(TaskScheduler.DefaultTimerGranularity))
                {
                    // Skips every execution falling within the default granularity (200 ms) of
                    // now, so a slot that passed while the task ran does not fire at once.
                    // Example: now+50 ms is advanced, now+300 ms is kept.
                    task.PrepareNextExecution();
                }

                // Move to waiting or stopped:
                if (task.NextExecution != null)
                {
                    // A task with no further execution ends up in no collection after the removal
                    // below.
                    MoveToWaitQueue(task);
                }
                // Needed when the task was not requeued; after MoveToWaitQueue the task is already
                // gone from this list.
                ExecutingTasks.Remove(task);
                // A finished task can clear other masters' dependencies, so locked masters are
                // checked again now.
                UnlockTasks(summary);
            }
        }

        /// <summary>
        /// Only a task already in the waiting queue is placed again; executing or locked tasks
        /// follow their own paths. The lock is released before Reschedule, which takes it again.
        /// </summary>
        private void OnScheduleOrderChanged(object sender, EventArgs e)
        {
            IScheduledTask task = sender as IScheduledTask;

            if (task != null)
            {
                lock (_syncCollections)
                {
                    if (!WaitingTasks.Contains(task))
                        return;
                }
                
                Reschedule(task);
            }
            else
            {
                // A sender that is not an IScheduledTask is only traced.
                Tracer.Trace(TraceLevel.Serious, this, "OnScheduleOrderChanged(Object sender, EventArgs e)",
                    new object[] { sender, e },
                    string.Format("An instance of an unhandled type ({0}) was fired.", sender.GetType()));
            }
        }

        /// <summary>Puts the scheduler in pause</summary>
        private void Pause()
        {
            // Unlike Stop, the waiting queue is kept, so Start resumes with the same tasks.
            if (State != SchedulerStatus.Running) return;

            State = SchedulerStatus.Paused;
            ScheduleTimer.Change(Timeout.Infinite, Timeout.Infinite);
            Watchdog.Discard();
        }

        // ReSharper disable PossibleMultipleEnumeration
        private void Reschedule(IList<IScheduledTask> tasks)
        {
            // Shortcut:
            if (tasks.Count == 0) return;

            // Each task is taken out of the queue and placed again, so a changed NextExecution
            // moves it. Masters that are still locked go to LockedTasks; every other task goes to
            // the waiting queue.
            lock (_syncCollections)
            {
                // Actual insert and sort:
                foreach (IScheduledTask task in tasks)
                {
                    if (task == null) continue;

                    // Remove the old, if any:
                    if (WaitingTasks.Contains(task))
                        WaitingTasks.Remove(task);

                    // Actual scheduling:
                    MasterScheduledTask master = task as MasterScheduledTask;
                    // A locked master stays out of the waiting queue until UnlockTasks finds
                    // IsLocked false.
                    if (master != null && master.IsLocked())
                    {
                        if (!LockedTasks.Contains(master))
                            LockedTasks.Add(master);

                        Tracer.Trace(task.Scope(TraceLevel.Regular),
                                     string.Format("{0} Task {1} is locked by ({2}).", GetSummary(), master,
                                                   master.Dependencies.Listing()));
                    }
                    else
                    {
                        MoveToWaitQueue(task);
                    }
                }
            }

            // Trace parsing:
            TraceDetails();
        }
        // ReSharper restore PossibleMultipleEnumeration

        /// <summary>The non-generic passage for Reschedule</summary>
        private void Reschedule(IScheduledTask task)
        {
            Reschedule(task.Singleton());
        }

        /// <summary>Re-Sorts every task. This methods forces also the sorting when no changes have been issued.</summary>
        private void RescheduleAll()
        {
            lock (_syncCollections)
            {
                // Sorts in place; MoveTimeOrigin needs this after every waiting task's time has
                // shifted at once.
                WaitingTasks.Sort();
            }
        }

        /// <summary>
        /// Timer callback. The tick time is captured before the watchdog refresh and the 10 ms
        /// sleep, so due checks use the moment the tick fired.
        /// </summary>
        private void TimerRang(object state)
        {
            DateTime executionTimeReference = DateTime.Now;

            // Refresh:
            try
            {
                Watchdog.Refresh();
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceLevel.Weak, string.Format("\t ========> AA19/5 [WatchDog] Token {0} error refreshing {2}. state: {1}", instance, Instance.State, ex.StackTrace));
            }
            finally
            {
                // Reset a potential false alarm:
                // Yeild for other parts of your code to refresh WD:
                Thread.Sleep(10);
                // Refreshed again after the short sleep, whether or not the first refresh threw.
                Watchdog.Refresh();
            }

            // Actual execution:
            ExecuteNext(executionTimeReference);
        }

        /// <summary>
        /// Dumps all three collections at Weak level, but only when DetailedTrace is on.
        /// </summary>
        private void TraceDetails()
        {
            if (!DetailedTrace)
                return;

            lock (_syncCollections)
            {
                Tracer.Trace(TraceLevel.Weak, "Scheduler LOCKED tasks: " + LockedTasks.Count);

                foreach (MasterScheduledTask locked in LockedTasks)
                {
                    // A null NextExecution prints as never.
                    object execS = (object)locked.NextExecution ?? "never";
                    string awaits = locked.Dependencies.Listing();

                    Tracer.Trace(TraceLevel.Weak, string.Format("\t{0}\t{1},\tawaits for:{2}",
                                                                execS, locked.Name, awaits));
                }

                Tracer.Trace(TraceLevel.Weak, "Scheduler WAITING tasks: " + WaitingTasks.Count);

                foreach (IScheduledTask wait in WaitingTasks.AsEnumerable())
                {
                    object execS = (object)wait.NextExecution ?? "never";
                    string retryT = wait is SpawnedRetry ? "\t[Retry]" : "";
                    string disabledT = wait.Enabled ? "" : "\t[Disabled]";

                    Tracer.Trace(TraceLevel.Weak, string.Format("\t{0}\t{1}{2}{3}", execS, wait.Name,
                                                                retryT, disabledT));
                }

                Tracer.Trace(TraceLevel.Weak, "Scheduler EXECUTING tasks: " + ExecutingTasks.Count);

                foreach (IScheduledTask exec in ExecutingTasks)
                {
                    object execS = (object)exec.NextExecution ?? "never";
                    string retryT = exec is SpawnedRetry ? "\t[Retry]" : "";
                    string disabledT = exec.Enabled ? "" : "\t[Disabled]";

                    Tracer.Trace(TraceLevel.Weak, string.Format("\t{0}\t{1}{2}{3}", execS, exec.Name,
                                                                retryT, disabledT));
                }
            }
        }
        /// <summary>
        /// Unlocked masters are copied into a list first, because MoveToWaitQueue removes them from
        /// LockedTasks and that list cannot change while it is being enumerated.
        /// </summary>
        private void UnlockTasks(string summary)
        {
            lock (_syncCollections)
            {
                // Unlock masters:
                IList<MasterScheduledTask> masters = LockedTasks.Where(master => !master.IsLocked()).ToList();
                foreach (MasterScheduledTask master in masters)
                {
                    MoveToWaitQueue(master);
                    Tracer.Trace(master.Scope(TraceLevel.Weak), summary + "->" + GetSummary() + " Task " + master.Name + " has been unlocked.");
                }
            }
        }

        #endregion
    }
}
