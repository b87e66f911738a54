using System;
using System.Diagnostics.CodeAnalysis;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Scheduler.Schedules
{
	/// <summary>
	/// MultipleTimeSchedule represents a schedule that runs at different times the same day.
	/// </summary>
	public abstract class MultipleTimeSchedule : Schedule
	{
		/// <summary>
		/// Backing field for <see cref="DailyTimes"/>.
		/// </summary>
		private Time[] _dailyTimes;

		/// <summary>
		/// Constant message to be used when building schedules that involve month bit mask, days of month and days of week.
		/// </summary>
		protected const String BadProgramAssumptionAboutScheduleInterval =
			"The schedule is into an inconsistent state beacuse of a too narrow day interval was intended, and/or there are no allowed days in the given interval.";

		/// <summary>
		/// Maximum days of a year.
		/// </summary>
		protected const Int32 MaximumDaysPerYear = 0x16E;

		/// <summary>
		/// Creates a new MultipleTimeSchedule.
		/// </summary>
		/// <param name="startDay">The date the schedule starts.</param>
		/// <param name="endDay">The date the schedul ends.</param>
		/// <param name="theOnlyTime">The only time the schedule will trigger.</param>
		protected MultipleTimeSchedule(Date startDay, Date? endDay, Time theOnlyTime)
			: this(startDay, endDay, new[] { theOnlyTime })
		{
			return;

			///////////////////////////////
		}

		/// <summary>
		/// Creates a new MultipleTimeSchedule.
		/// </summary>
		/// <param name="startDay">The date the schedule starts.</param>
		/// <param name="endDay">The date the schedul ends.</param>
		/// <param name="dailyTimes">An array of times the schedule will trigger.</param>
		protected MultipleTimeSchedule(Date startDay, Date? endDay, Time[] dailyTimes)
			: base(startDay, endDay)
		{
			DailyTimes = dailyTimes;

			return;

			///////////////////////////////
		}

		/// <summary>
		/// Returns whether a schedule could execute on the provided date.
		/// </summary>
		/// <param name="date">The date to test.</param>
		/// <returns>True if the schedule could execute on the provided date, or false otherwise.</returns>
		/// <remarks>This function gets called only if <paramref name="date"/> falls in StartDay - EndDay interval.</remarks>
		protected abstract Boolean CouldExecuteOn(Date date);

		/// <summary>
		/// Gets the maximum amount of days for this schedule unit period.
		/// </summary>
		/// <value>The maximum amount of days for this schedule unit period.</value>
		protected abstract Int32 MaxPeriodInDays { get; }

		/// <summary>
		/// Returns the first time after the given instant at which this schedule will execute.
		/// </summary>
		/// <param name="dateTime">The time being tested.</param>
		/// <returns>The first time after <paramref name="dateTime"/> at which this schedule will execute.</returns>
		// ReSharper disable once SuspiciousTypeConversion.Global
		public override DateTime? CalculateNextExecutionFrom(DateTime dateTime)
		{
			#region Initial checks

			// Any instant before the first run maps to the first run itself.
			if(dateTime < FirstExecution)
			{
				return FirstExecution;

				///////////////////////////////
			}

			Date currentDay = dateTime.AsDate();

			Time? currentTime = GetFirstTimeAfter(dateTime.AsTime());

			// No time is left today after dateTime, so the search starts from the earliest time
			// tomorrow.
			if(currentTime == null)
			{
				currentDay++;
				currentTime = DailyTimes[0x00];
			}

			#endregion

			// Scans at most one unit period of days; if no allowed day is found in that window,
			// the result is null.
			for(Date current = currentDay; current < (currentDay + MaxPeriodInDays); current++)
			{
				if(CouldExecuteOn(current))
				{
					DateTime ret = current.Midnight + currentTime.Value.AsTimeSpan;

					// A run at or after LastChance is reported as null, meaning no more runs.
					return ret >= LastChance ? null : (DateTime?)ret;

					///////////////////////////////
				}

				// Only the starting day may use a later time; every later day starts from its
				// earliest time.
				currentTime = DailyTimes[0x00];
			}

			return null;

			///////////////////////////////
		}

		/// <summary>
		/// Gets the daily times the schedule will trigger within the &lt;StartDay, EndDay&gt;.
		/// </summary>
		/// <value>The daily times the schedule will trigger within the &lt;StartDay, EndDay&gt;interval.</value>
		public Time[] DailyTimes
		{
			get
			{
				if(_dailyTimes == null)
				{
					return null;

					///////////////////////////////
				}

				Time[] ret = new Time[_dailyTimes.Length];
				// A copy is returned, so callers cannot reorder or change the stored times.
				_dailyTimes.CopyTo(ret, 0x00);

				return ret;

				///////////////////////////////
			}

			private set
			{
				if((value == null) || (value.Length == 0x00))
				{
					throw new ArgumentException("DailyTimes must be non-null and non-empty.", "value");

					///////////////////////////////
				}

				_dailyTimes = value;
				// Sorted ascending, so element 0 is always the earliest time and the scan for the
				// next time can stop at the first one found.
				Array.Sort(_dailyTimes);

				///////////////////////////////
			}
		}

		/// <summary>
		/// Returns the first time within <see cref="DailyTimes"/> greater than <paramref name="time"/>.
		/// </summary>
		/// <param name="time">The time to test.</param>
		/// <returns>The first time within <see cref="DailyTimes"/> greater than <paramref name="time"/>, or null.</returns>
		private Time? GetFirstTimeAfter(Time time)
		{
			// Strictly greater: a time equal to the one given is not returned, so an execution
			// instant never maps to itself.
			foreach(Time dailyTime in DailyTimes)
			{
				if(dailyTime > time)
				{
					return dailyTime;

					///////////////////////////////
				}
			}

			return null;

			///////////////////////////////
		}

		/// <summary>
		/// Basic useful MidnightOnly Time array.
		/// </summary>
		protected static readonly Time[] MidnightOnly =
		{
			Time.Midnight
		};
	}
}
