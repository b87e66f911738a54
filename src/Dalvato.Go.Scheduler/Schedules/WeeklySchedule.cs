using System;
using System.Diagnostics.CodeAnalysis;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Scheduler.Schedules
{
	/// <summary>
	/// WeeklySchedule represents a schedule that executes every certain number of weeks on a given set of days of the week, at a given time of day.
	/// </summary>
	public sealed class WeeklySchedule : MultipleTimeSchedule
	{
		/// <summary>
		/// Backing field for <see cref="WeeklyPeriod"/>.
		/// </summary>
		private Int32 _weeklyPeriod;

		/// <summary>
		/// Creates a new weekly schedule.
		/// </summary>
		/// <param name="startDay">The date the schedule starts.</param>
		/// <param name="endDay">The date the schedul ends.</param>
		/// <remarks>Unless overridden by the last constructor overload, this constructor will build a schedule that runs at midnight every day,
		/// every week, between the specified dates.</remarks>
		public WeeklySchedule(Date startDay, Date? endDay)
			: this(startDay, endDay, MultipleTimeSchedule.MidnightOnly, 0x01, DaysOfWeek.All)
		{
			// Every day of every week, at midnight.
			return;

			///////////////////////////////
		}

		/// <summary>
		/// Creates a new WeeklySchedule.
		/// </summary>
		/// <param name="startDay">The date the schedule starts.</param>
		/// <param name="endDay">The date the schedul ends.</param>
		/// <param name="theOnlyTime">The time of day the schedule will trigger.</param>
		/// <param name="allowedDays">Bitwise mask of allowed days of the week [Sun, Mon, ..., Sat].</param>
		public WeeklySchedule(Date startDay, Date? endDay, Time theOnlyTime, DaysOfWeek allowedDays)
			: this(startDay, endDay, new[] { theOnlyTime }, 0x01, allowedDays)
		{
			return;

			///////////////////////////////
		}

		/// <summary>
		/// Creates a new WeeklySchedule.
		/// </summary>
		/// <param name="startDay">The date the schedule starts.</param>
		/// <param name="endDay">The date the schedul ends.</param>
		/// <param name="dailyTimes">The times of day the schedule will trigger.</param>
		/// <param name="allowedDays">Bitwise mask of allowed days of the week [Sun, Mon, ..., Sat].</param>
		[SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly",
			Justification = "The call to the other constructor will always guarantee schedules are built properly, so this contructor provides no risk.")]
		public WeeklySchedule(Date startDay, Date? endDay, Time[] dailyTimes, DaysOfWeek allowedDays)
			: this(startDay, endDay, dailyTimes, 0x01, allowedDays)
		{
			return;

			///////////////////////////////
		}

		/// <summary>
		/// Creates a new WeeklySchedule.
		/// </summary>
		/// <param name="startDay">The date the schedule starts.</param>
		/// <param name="endDay">The date the schedul ends.</param>
		/// <param name="dailyTimes">The times of day the schedule will trigger.</param>
		/// <param name="weeklyPeriod">The 1-based, whole periodicity in weeks the schedule will trigger.</param>
		/// <param name="allowedDays">Bitwise mask of allowed days of the week [Sun, Mon, ..., Sat].</param>
		public WeeklySchedule(Date startDay, Date? endDay, Time[] dailyTimes, Int32 weeklyPeriod, DaysOfWeek allowedDays)
			: base(startDay, endDay, dailyTimes)
		{
			// No check is made here: with no days set, the schedule never has a run day.
			AllowedDays = allowedDays;
			WeeklyPeriod = weeklyPeriod;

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
			String classDescription = String.Format("Execute every {0} week(s) on {1} at {2}.", WeeklyPeriod, AllowedDays, DailyTimes.Listing());

			return classDescription;

			///////////////////////////////
		}

		/// <summary>
		/// Gets the allowed days of the week to execute the schedule on.
		/// </summary>
		/// <value>The allowed days of the week to execute the schedule on.</value>
		public DaysOfWeek AllowedDays
		{
			get;
		}

		/// <summary>
		/// Gets or sets how many weeks must go by between subsequent executions.
		/// </summary>
		/// <value>How many weeks must go by between subsequent executions.</value>
		public Int32 WeeklyPeriod
		{
			get
			{
				return _weeklyPeriod;

				///////////////////////////////
			}

			protected set
			{
				// A period below 1 is taken as 1, so the divisions in the week test never divide
				// by zero.
				if(value < 0x01)
				{
					value = 0x01;

					///////////////////////////////
				}

				_weeklyPeriod = value;

				///////////////////////////////
			}
		}

		/// <summary>
		/// Returns the first time that this schedule should be executed.
		/// </summary>
		protected override DateTime CalculateFirstExecution()
		{
			// One full cycle of WeeklyPeriod weeks contains every allowed weekday of the first
			// allowed week.
			Int32 daysToTest = (7 * WeeklyPeriod);

			for(Date current = StartDay; current < (StartDay + daysToTest); current++)
			{
				if(CouldExecuteOn(current))
				{
					return current.Midnight.Add(DailyTimes[0x00].AsTimeSpan);

					///////////////////////////////
				}
			}

			Tracer.Trace(TraceLevel.Error, this, "CalculateFirstExecution", null,
				String.Format("No day in the given period satisfies the condition. Context is: StartDay={0}, AllowedDays={1}, WeeklyPeriod={2}, DailyTimes[0]={3}.",
					StartDay,
					AllowedDays,
					WeeklyPeriod,
					DailyTimes[0x00]));

			// Reached only when AllowedDays selects no day. MinValue is returned after tracing,
			// instead of throwing.
			return DateTime.MinValue;

			///////////////////////////////
		}

		/// <summary>
		/// Gets whether the schedule could execute on the provided date.
		/// </summary>
		/// <param name="date">The date to test.</param>
		/// <returns>True if the schedule could execute on the provided date, false otherwise.</returns>
		/// <remarks>This function gets called only if <paramref name="date"/> falls between
		/// StartDay and EndDay.</remarks>
		protected override Boolean CouldExecuteOn(Date date)
		{
			return IsWeekAllowed(date) && IsDayOfWeekAllowed(date);

			///////////////////////////////
		}

		/// <summary>
		/// Determines whether [is day of week allowed] [the specified date].
		/// </summary>
		/// <param name="date">The date.</param>
		/// <returns>
		///   <c>true</c> if [is day of week allowed] [the specified date]; otherwise, <c>false</c>.
		/// </returns>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Too important to be only possible on the main effective code path.")]
		private Boolean IsDayOfWeekAllowed(Date date)
		{
			switch(date.Midnight.DayOfWeek)
			{
				case System.DayOfWeek.Sunday:
				{
					return (AllowedDays & DaysOfWeek.Sunday) != 0;

					///////////////////////////////
				}

				case System.DayOfWeek.Monday:
				{
					return (AllowedDays & DaysOfWeek.Monday) != 0;

					///////////////////////////////
				}

				case System.DayOfWeek.Tuesday:
				{
					return (AllowedDays & DaysOfWeek.Tuesday) != 0;

					///////////////////////////////
				}

				case System.DayOfWeek.Wednesday:
				{
					return (AllowedDays & DaysOfWeek.Wednesday) != 0;

					///////////////////////////////
				}

				case System.DayOfWeek.Thursday:
				{
					return (AllowedDays & DaysOfWeek.Thursday) != 0;

					///////////////////////////////
				}

				case System.DayOfWeek.Friday:
				{
					return (AllowedDays & DaysOfWeek.Friday) != 0;

					///////////////////////////////
				}

				case System.DayOfWeek.Saturday:
				{
					return (AllowedDays & DaysOfWeek.Saturday) != 0;

					///////////////////////////////
				}

				default:
				{
					return false;

					///////////////////////////////
				}
			}
		}

		/// <summary>
		/// Is week allowed?
		/// </summary>
		/// <param name="date">The date.</param>
		private Boolean IsWeekAllowed(Date date)
		{
			TimeSpan diff = date.Midnight - StartDay.Midnight;

			// Weeks are counted from StartDay, not by calendar week. Example: StartDay on a
			// Wednesday, period 2: days 0–6 are allowed, 7–13 are not, 14–20 are again.
			Int32 weeks = diff.Days / 0x07;

			return (weeks % WeeklyPeriod) == 0x00;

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
				// Scanning one full cycle is enough to reach the next allowed day.
				return WeeklyPeriod * 0x07;

				///////////////////////////////
			}
		}
	}
}
