using System;
using System.Diagnostics.CodeAnalysis;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Scheduler.Schedules
{
	/// <summary>
	/// OrdinalWeekMonthlySchedule is a MonthlySchedule that executes on given months,
	/// on a given day of the week of a given week of the month (or of the last week of the month).
	/// </summary>
	public sealed class OrdinalWeekMonthlySchedule : MonthlySchedule
	{
		/// <summary>
		/// Nonexistent day constant.
		/// </summary>
		private const Int32 NonexistentDay = -1;

		/// <summary>
		/// Creates a new OrdinalWeekMonthlySchedule.
		/// </summary>
		/// <param name="startDay">The date the schedule starts.</param>
		/// <param name="endDay">The date the schedul ends.</param>
		/// <param name="theOnlyTime">The time of day the schedule will trigger.</param>
		/// <param name="dayOfWeek">The day of the week the schedule will trigger.</param>
		/// <param name="week">The week of the month the schedule will trigger.</param>
		/// <param name="allowedMonths">Bitwise mask of allowed months [Jan, ..., Dec].</param>
		public OrdinalWeekMonthlySchedule(Date startDay, Date? endDay, Time theOnlyTime, DayOfWeek dayOfWeek, WeekOfMonth week, MonthsOfYear allowedMonths)
			: this(startDay, endDay, new[] { theOnlyTime }, dayOfWeek, week, allowedMonths)
		{
			return;

			///////////////////////////////
		}

		/// <summary>
		/// Creates a new OrdinalWeekMonthlySchedule.
		/// </summary>
		/// <param name="startDay">The date the schedule starts.</param>
		/// <param name="endDay">The date the schedul ends.</param>
		/// <param name="dailyTimes">The times of day the schedule will trigger.</param>
		/// <param name="dayOfWeek">The day of the week the schedule will trigger.</param>
		/// <param name="week">The week of the month the schedule will trigger.</param>
		/// <param name="allowedMonths">Bitwise mask of allowed months [Jan, ..., Dec].</param>
		public OrdinalWeekMonthlySchedule(Date startDay, Date? endDay, Time[] dailyTimes, DayOfWeek dayOfWeek, WeekOfMonth week, MonthsOfYear allowedMonths)
			: base(startDay, endDay, dailyTimes, allowedMonths)
		{
			DayOfWeek = dayOfWeek;
			Week = week;

			return;

			///////////////////////////////
		}

		// No GetHashCode and no Equals() by intent.

		/// <summary>
		/// Returns a string that represents this instance.
		/// </summary>
		/// <returns>A string that represents this instance.</returns>
		public override string ToString()
		{
			String classDescription = String.Format(
				"Execute every {0} {1} of {2} at {3}.",
				Week,
				DayOfWeek,
				AllowedMonths,
				DailyTimes.Listing());

			return classDescription;

			///////////////////////////////
		}

		/// <summary>
		/// Gets the day of week the schedule will trigger.
		/// </summary>
		/// <value>The day of the week the schedule will trigger.</value>
		public DayOfWeek DayOfWeek
		{
			get;
		}

		/// <summary>
		/// Gets the week of the month the schedule will trigger.
		/// </summary>
		/// <value>The week of the month the schedule will trigger.</value>
		public WeekOfMonth Week
		{
			get;
		}

		/// <summary>
		/// Returns the day-of-month of the requested week of the month.
		/// </summary>
		/// <param name="year">The year to test.</param>
		/// <param name="month">The month to test.</param>
		/// <param name="day">The day of the week to test.</param>
		/// <param name="week">The week of the month to test.</param>
		/// <returns>The day-of-month of the requested week of the month, or
		/// <see cref="OrdinalWeekMonthlySchedule.NonexistentDay"/> if the day does not exist.</returns>
		private static Int32 GetDayFromWeek(Int32 year, Int32 month, DayOfWeek day, WeekOfMonth week)
		{
			// Last week: start from the month's final day and step back to the latest matching
			// weekday, which is always within 7 days.
			if(week == WeekOfMonth.Last)
			{
				DateTime current = new DateTime(year, month, 0x01);
				current = current.AddMonths(1);

				DateTime target = current.AddDays(-1);
				while(target.DayOfWeek != day)
				{
					target = target.AddDays(-1);
				}

				return target.Day;

				///////////////////////////////
			}

			// Counts matching weekdays forward from the 1st until the counter drops below zero; if
			// the month ends first the day does not exist, such as a fifth Monday in a month that
			// has only four.
			Int32 weeksLeft = (Int32)week;
			DateTime candidate = new DateTime(year, month, 0x01);
			// The 1st is counted here, because the loop advances the day before it is checked.
			if(candidate.DayOfWeek == day)
			{
				weeksLeft--;
			}
			while(((weeksLeft >= 0x00) || (candidate.DayOfWeek != day)) && (candidate.Month == month))
			{
				candidate = candidate.AddDays(1);

				if(candidate.DayOfWeek == day)
				{
					weeksLeft--;
				}
			}

			if(candidate.Month != month)
			{
				return OrdinalWeekMonthlySchedule.NonexistentDay;
			}

			return candidate.Day;

			///////////////////////////////
		}

		/// <summary>
		/// Returns the first time that this schedule should be executed.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity",
			Justification = "LOL, no.")]
		protected override DateTime CalculateFirstExecution()
		{
			Date startMonth = StartDay;
			Date currentMonth;
			Int32 day;
			DateTime ret;

			do
			{
				// Moves to the first allowed month on or after startMonth. Throws if none of the
				// 12 months is allowed.
				currentMonth = CalculateFirstAllowedMonth(startMonth);

				day = OrdinalWeekMonthlySchedule.GetDayFromWeek(currentMonth.Year, currentMonth.Month, DayOfWeek, Week);

				// MinValue is a marker for "this month has no such day"; it also fails the
				// StartDay test below, so the loop goes round again.
				ret = (day == OrdinalWeekMonthlySchedule.NonexistentDay)
					? DateTime.MinValue
					: new DateTime(currentMonth.Year, currentMonth.Month, day).Add(DailyTimes[0x00].AsTimeSpan);

				// Skips a month whose matching day falls before StartDay, or which lacks the
				// requested week.
				if((ret < StartDay.Midnight) || (day == OrdinalWeekMonthlySchedule.NonexistentDay))
				{
					startMonth.NextMonth();
				}

				///////////////////////////////
			}
			while((ret < StartDay.Midnight) || (day == OrdinalWeekMonthlySchedule.NonexistentDay));

			return ret;

			///////////////////////////////
		}

		/// <summary>
		/// Returns whether a certain day shall be executed or not.
		/// </summary>
		/// <param name="date">The day being tested.</param>
		/// <returns>True if the day can be executed, or false otherwise.</returns>
		protected override Boolean IsDayAllowed(Date date)
		{
			// A month with no such day returns -1, which never equals a real day of the month.
			return OrdinalWeekMonthlySchedule.GetDayFromWeek(date.Year, date.Month, DayOfWeek, Week) == date.Day;

			///////////////////////////////
		}
	}
}
