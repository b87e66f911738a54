using System;
using System.Diagnostics.CodeAnalysis;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Scheduler.Schedules
{
	/// <summary>
	/// Represents a schedule that runs every given period of time.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Only spans two classes.")]
	public sealed partial class PeriodicSchedule : SingleTimeSchedule
	{
		/// <summary>
		/// The minimum period allowed.
		/// </summary>
		private static readonly TimeSpan MinimumPeriod = new TimeSpan(0x00, 0x00, 0x00, 0x00, 0x64);
		/// <summary>
		/// The execution period.
		/// </summary>
		private TimeSpan _period;

		/// <summary>
		/// Creates a new PeriodicSchedule.
		/// </summary>
		/// <param name="startsAt">Date and Time to start running at.</param>
		/// <param name="period">Period of execution.</param>
		public PeriodicSchedule(DateTime startsAt, TimeSpan period)
			: this(startsAt, null, period)
		{
			// The period is set again after the chained constructor; if it is below the minimum,
			// this throws.
			Period = period;

			return;

			///////////////////////////////
		}

		/// <summary>
		/// Returns the first time after the given instant at which this schedule will execute.
		/// </summary>
		/// <param name="dateTime">The time to test.</param>
		/// <returns>The first execution time after <paramref name="dateTime"/>, or null.</returns>
		public override DateTime? CalculateNextExecutionFrom(DateTime dateTime)
		{
			// Despite its name, this holds elapsed ticks since the first run, not a count of
			// periods.
			Int64 periods = dateTime.Ticks - FirstExecution.Ticks;

			if(periods < 0x00)
			{
				return FirstExecution;

				///////////////////////////////
			}

			Int64 remainder = periods % Period.Ticks;

			// Moves forward to the next period boundary. An instant exactly on a boundary moves a
			// whole period on. Example: first run 00:00, 1 h period, 02:30 gives 03:00.
			DateTime retVal = dateTime.AddTicks(Period.Ticks - remainder);

			// Here, unlike in the multiple-time schedules, a run exactly at LastChance is still
			// allowed.
			return retVal > LastChance ? null : (DateTime?)retVal;

			///////////////////////////////
		}

		// No GetHashCode and no Equals() by intent.

		/// <summary>
		/// Returns a string that represents this instance.
		/// </summary>
		/// <returns>A string that represents this instance.</returns>
		public override String ToString()
		{
			String classDescription = String.Format("Execute every {0}.", Period);

			return classDescription;

			///////////////////////////////
		}

		/// <summary>
		/// Gets or sets the execution period.
		/// </summary>
		/// <value>The execution period.</value>
		public TimeSpan Period
		{
			get
			{
				return _period;

				///////////////////////////////
			}

			private set
			{
				if(value < PeriodicSchedule.MinimumPeriod)
				{
					// Milliseconds is only the millisecond part of the value, so a value of
					// several seconds can show as a small number.
					String log = String.Format("Minimum scheduling Period is {0} milliseconds; {1} were passed.", PeriodicSchedule.MinimumPeriod.Milliseconds, value.Milliseconds);

					Tracer.Trace(TraceLevel.Error, this, "set_Period", new Object[] { value }, log);

					throw new ArgumentOutOfRangeException("value", log);
				}

				_period = value;

				///////////////////////////////
			}
		}

		/// <summary>
		/// Returns the first time that this schedule should be executed.
		/// </summary>
		protected override DateTime CalculateFirstExecution()
		{
			return StartDay.Midnight + StartTime.AsTimeSpan;
		}

		/// <summary>
		/// Gets whether the schedule is sensitive to precise, specific time on days.
		/// </summary>
		/// <value>Whether the schedule is sensitive to precise, specific time on days.</value>
		protected override sealed Boolean DefaultOriginSensibility
		{
			get
			{
				// This value forces Period to be taken into consideration.

				return true;

				///////////////////////////////
			}
		}
	}
}
