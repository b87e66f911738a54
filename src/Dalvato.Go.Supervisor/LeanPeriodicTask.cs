using System;
using System.Collections.Generic;

using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Scheduler;
using Dalvato.Go.Scheduler.ScheduledActions;
using Dalvato.Go.Scheduler.Schedules;

namespace Dalvato.Go.Supervisor
{
	/// <summary>
	/// Wraps a scheduled action; the scheduler task exists only after Initialize, so Start, Stop
	/// and period changes before it are no-ops or stored for later.
	/// </summary>
	public class LeanPeriodicTask
	{
		protected string Name { get; }
		protected IScheduledTask _task;
		private TimeSpan _periodicity;

		protected TimeSpan Periodicity
		{
			get
			{
				return _periodicity;
			}
			private set
			{
				_periodicity = value;
				// Rescheduling starts from today's date with the new period; before Initialize
				// only the stored value changes.
				_task?.SetSchedule(DailySchedule.FromPeriod((Date)DateTime.Today, null, null, _periodicity));
			}
		}

		protected TimeSpan? QuietTraceTime { get; private set; }

		private Func<TaskResult> Action { get; }

		private static readonly TimeSpan DefaultQuietTime = TimeSpan.FromMinutes(5); // Do not trace frequent tasks which end up very fast.

		public static LeanPeriodicTask Create(string name, Func<ScheduledTaskContext<object>, TaskResult> function, TimeSpan periodicity)
		{
			return Create(name, function, DefaultQuietTime, periodicity);
		}

		public static LeanPeriodicTask Create<T>(string name, Func<ScheduledTaskContext<T>, TaskResult> function, T context, TimeSpan periodicity)
		{
			// We can't use default named parameters because otherwise the compiler thinks there's an ambiguity here.
			return LeanPeriodicTask<T>.Create(name, function, context, periodicity, DefaultQuietTime);
		}

		public static LeanPeriodicTask Create(string name, Func<TaskResult> action, TimeSpan periodicity)
		{
			// We can't use default named parameters because otherwise the compiler thinks there's an ambiguity here.
			return new LeanPeriodicTask(name, action, periodicity, DefaultQuietTime);
		}

		public LeanPeriodicTask AssignTo(out LeanPeriodicTask reference)
		{
			reference = this;
			return this;
		}

		public virtual void Initialize(TaskScheduler scheduler)
		{
			// Created disabled, so nothing runs until Start is called.
			_task = new FunctionalActivityScheduledTask(Action)
			{
				Creator = this,
				Name = Name,
				Enabled = false,
				TraceLifecycle = false,
				QuietTraceTime = QuietTraceTime,
				TraceScopeTags = new List<string> { "Lean" },
			};
			_task.SetSchedule(DailySchedule.FromPeriod((Date)DateTime.Today, null, null, Periodicity));
			scheduler.AddTask(_task);
		}

		public void SetPeriod(TimeSpan period)
		{
			Periodicity = period;
		}

		public void Start()
		{
			if (_task == null)
			{
				return;
			}
			_task.Enabled = true;
		}

		public void Stop()
		{
			if (_task == null)
			{
				return;
			}
			_task.Enabled = false;
		}

		/// <summary>
		/// Overrides the tracing verbosity setting for this task.
		/// </summary>
		/// <param name="quietTraceTime">
		/// Task runs that end within a time frame lower than this value will be regarded as quiet. Those runs won't be traced thus improving
		/// performance. Setting <c>null</c> effectively disables this feature.
		/// </param>
		/// <returns>The current instance for chaining purposes.</returns>
		public LeanPeriodicTask WithQuietTime(TimeSpan? quietTraceTime)
		{
			QuietTraceTime = quietTraceTime;
			// Only a task that is a MasterScheduledTask receives the new quiet time; otherwise it
			// applies at the next Initialize.
			if (_task is MasterScheduledTask master)
			{
				master.QuietTraceTime = quietTraceTime;
			}

			return this;
		}

		protected LeanPeriodicTask(string name, Func<TaskResult> action, TimeSpan periodicity, TimeSpan? quietTraceTime = null)
		{
			Name = name;
			Periodicity = periodicity;
			Action = action;
			QuietTraceTime = quietTraceTime;
		}
	}


	public class LeanPeriodicTask<T> : LeanPeriodicTask
	{
		private T Context { get; }

		private Func<ScheduledTaskContext<T>, TaskResult> Function { get; }

		public static LeanPeriodicTask Create(string name, Func<ScheduledTaskContext<T>, TaskResult> function, T context, TimeSpan periodicity, TimeSpan? quietTraceTime = null)
		{
			return new LeanPeriodicTask<T>(name, function, context, periodicity, quietTraceTime);
		}

		/// <summary>
		/// The base action is null; this subclass must override Initialize to schedule Function
		/// with its Context instead.
		/// </summary>
		private LeanPeriodicTask(string name, Func<ScheduledTaskContext<T>, TaskResult> function, T context, TimeSpan periodicity, TimeSpan? quietTraceTime = null)
			: base(name, null, periodicity, quietTraceTime)
		{
			Function = function;
			Context = context;
		}

		public override void Initialize(TaskScheduler scheduler)
		{
			_task = new FunctionalActivityScheduledTask<T>(Function, Context)
			{
				Creator = this,
				Name = Name,
				Enabled = false,
				TraceLifecycle = false,
				QuietTraceTime = QuietTraceTime,
				TraceScopeTags = new List<string> { "Lean" },
			};
			_task.SetSchedule(DailySchedule.FromPeriod((Date)DateTime.Today, null, null, Periodicity));
			scheduler.AddTask(_task);
		}
	}
}
