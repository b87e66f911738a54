using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Scheduler.Schedules
{
	/// <summary>
	/// DailySchedule represents a schedule that executes every certain number of days at given times.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "This is a domain class.")]
	public sealed class DailySchedule : MultipleTimeSchedule
	{
		/// <summary>
		/// Backing field for <see cref="DailyPeriod"/>.
		/// </summary>
		private Int32 _dailyPeriod;

		/// <summary>
		/// Creates a new DailySchedule starting on the given date at the given offset with the given execution period.
		/// </summary>
		/// <param name="startDay">The date the schedule starts.</param>
		/// <param name="endDay">The date the schedule ends.</param>
		/// <param name="offset">The time of day the schedule will trigger in its first period.</param>
		/// <param name="period">The interval that separates successive executions of the schedule.</param>
		public static DailySchedule FromPeriod(Date startDay, Date? endDay, Time? offset, TimeSpan period)
		{
			// The period is clamped to [1 s, 24 h].
			period = period.Between(TimeSpan.FromSeconds(0x01), TimeSpan.FromHours(0x18));

			TimeSpan current = offset ?? TimeSpan.Zero;

			TimeSpan accumulator = TimeSpan.Zero;

			List<Time> newSchedule = new List<Time>();

			do
			{
				newSchedule.Add(new Time(current));

				// Wraps past midnight, so the times spread across a whole day. Example: offset
				// 22:00 with a 6 h period gives 22:00, 04:00, 10:00, 16:00.
				current = (current + period).DayModulo();
				// Stops after one full day of periods, so there is at most one time per period
				// slot. The base class sorts the times later.
				accumulator += period;

				///////////////////////////////
			}
			while(accumulator <= Time.LastMillisecond);

			return new DailySchedule(startDay, endDay, newSchedule.ToArray());

			///////////////////////////////
		}

		/// <summary>
		/// Creates a new DailySchedule.
		/// </summary>
		/// <param name="startDay">The date the schedule starts.</param>
		/// <param name="theOnlyTime">The time the schedule will trigger.</param>
		public DailySchedule(Date startDay, Time theOnlyTime)
			: this(startDay, null, theOnlyTime, 0x01)
		{
			return;

			///////////////////////////////
		}

		/// <summary>
		/// Creates a new DailySchedule.
		/// </summary>
		/// <param name="startDay">The date the schedule starts.</param>
		/// <param name="endDay">The date the schedul ends.</param>
		/// <param name="theOnlyTime">The time of day the schedule will trigger.</param>
		public DailySchedule(Date startDay, Date? endDay, Time theOnlyTime)
			: this(startDay, endDay, theOnlyTime, 0x01)
		{
			return;

			///////////////////////////////
		}

		/// <summary>
		/// Creates a new DailySchedule.
		/// </summary>
		/// <param name="startDay">The date the schedule starts.</param>
		/// <param name="endDay">The date the schedul ends.</param>
		/// <param name="dailyTimes">The times of day the schedule will trigger.</param>
		public DailySchedule(Date startDay, Date? endDay, Time[] dailyTimes)
			: this(startDay, endDay, dailyTimes, 0x01)
		{
			return;

			///////////////////////////////
		}

		/// <summary>
		/// Creates a new DailySchedule.
		/// </summary>
		/// <param name="startDay">The date the schedule starts.</param>
		/// <param name="endDay">The date the schedul ends.</param>
		/// <param name="theOnlyTime">The time of day the schedule will trigger.</param>
		/// <param name="dailyPeriod">The interval that separates successive executions of the schedule.</param>
		public DailySchedule(Date startDay, Date? endDay, Time theOnlyTime, Int32 dailyPeriod)
			: base(startDay, endDay, theOnlyTime)
		{
			DailyPeriod = dailyPeriod;

			return;

			///////////////////////////////
		}

		/// <summary>
		/// Creates a new DailySchedule.
		/// </summary>
		/// <param name="startDay">The date the schedule starts.</param>
		/// <param name="endDay">The date the schedul ends.</param>
		/// <param name="dailyTimes">The times of day the schedule will trigger.</param>
		/// <param name="dailyPeriod">The interval that separates successive executions of the schedule.</param>
		public DailySchedule(Date startDay, Date? endDay, Time[] dailyTimes, Int32 dailyPeriod)
			: base(startDay, endDay, dailyTimes)
		{
			DailyPeriod = dailyPeriod;

			return;

			///////////////////////////////
		}

		// No GetHashCode and no Equals() by intent.

		/// <summary>
		/// Returns a string that represents this instance.
		/// </summary>
		/// <returns>A string that represents this instance.</returns>
		public override String ToString()
		{
			String classDescription = String.Format("Execute every {0} day(s) at {1}.", DailyPeriod, DailyTimes.Listing());

			return classDescription;

			///////////////////////////////
		}

		/// <summary>
		/// Gets or sets how many days must go by between subsequent executions.
		/// </summary>
		/// <value>The daily execution period.</value>
		public Int32 DailyPeriod
		{
			get
			{
				// Values of zero or less are read as 1, so the modulo operations that use this
				// never divide by zero.
				return Math.Max(_dailyPeriod, 0x01);

				///////////////////////////////
			}

			private set
			{
				// The Max is necessary to avoid DivisionByZero exceptions if the user inserts a 0x00
				// or negative daily period.

				_dailyPeriod = value;

				///////////////////////////////
			}
		}

		/// <summary>
		/// Returns the first time that this schedule should be executed.
		/// </summary>
		protected override DateTime CalculateFirstExecution()
		{
			// The run day is StartDay itself, since its offset is 0 and any period divides 0.
			return StartDay.Midnight + DailyTimes[0x00].AsTimeSpan;

			///////////////////////////////
		}

		/// <summary>
		/// Gets whether the schedule could execute on the provided date.
		/// </summary>
		/// <param name="date">The date to test.</param>
		/// <returns>True if the schedule could execute on the provided date, false otherwise.</returns>
		/// <remarks>This function gets called only if <paramref name="date"/> falls between StartDay and EndDay.</remarks>
		protected override Boolean CouldExecuteOn(Date date)
		{
			TimeSpan diff = date.Midnight - StartDay.Midnight;

			// Run days fall every DailyPeriod days counting from StartDay. Example: with a period
			// of 3, StartDay+0, +3, +6 are run days.
			return (diff.Days % DailyPeriod) == 0x00;

			///////////////////////////////
		}

		/// <summary>
		/// Gets the maximum amount of days for this schedule unit period.
		/// </summary>
		/// <value>The maximum amount of days for this schedule unit period.</value>
		// ReSharper disable once UnusedMember.Local
		protected override Int32 MaxPeriodInDays
		{
			get
			{
				// One period always contains exactly one run day, so the base class's scan is
				// enough.
				return DailyPeriod;

				///////////////////////////////
			}
		}
	}
}
