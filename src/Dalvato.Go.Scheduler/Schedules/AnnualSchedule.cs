using System;
using System.Diagnostics.CodeAnalysis;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Scheduler.Schedules
{
	/// <summary>
	/// A schedule that executes every year on precise days (for example on the 14th of July,
	/// or every second Thursday of June, or every ...).
	/// </summary>
	public sealed class AnnualSchedule : MultipleTimeSchedule
	{
		/// <summary>
		/// Backing field for <see cref="AllowedDays"/>.
		/// </summary>
		private RangeSet<Int32> _allowedDays;

		/// <summary>
		/// Creates a new AnnualSchedule.
		/// </summary>
		/// <param name="startDay">The date the schedule starts.</param>
		/// <param name="endDay">The date the schedul ends.</param>
		/// <param name="theOnlyTime">The time of day the schedule will trigger.</param>
		/// <param name="allowedDays">Valid days in the year [0..365] (Jan 1st = 0, Dec 31st = 364).</param>
		public AnnualSchedule(Date startDay, Date? endDay, Time theOnlyTime, Int32[] allowedDays)
			: base(startDay, endDay, theOnlyTime)
		{
			// Callers pass 0-based days; the set keeps them 1-based, so input 0 (Jan 1st) is
			// stored as 1. Example: {13, 364} becomes {14, 365}.
			AllowedDays = new RangeSet<Int32>(allowedDays, i => i + 0x01);

			return;

			///////////////////////////////
		}

		/// <summary>
		/// Creates a new AnnualSchedule.
		/// </summary>
		/// <param name="startDay">The date the schedule starts.</param>
		/// <param name="endDay">The date the schedule ends.</param>
		/// <param name="dailyTimes">The times of day the schedule will trigger.</param>
		/// <param name="allowedDays">Valid days in the range [0..365] (Jan 1st = 0, Dec 31st = 364).</param>
		public AnnualSchedule(Date startDay, Date? endDay, Time[] dailyTimes, Int32[] allowedDays)
			: base(startDay, endDay, dailyTimes)
		{
			AllowedDays = new RangeSet<Int32>(allowedDays, i => i + 0x01);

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
			String classDescription = String.Format("Execute on {0} (as days of the year) at {1}.", AllowedDays, DailyTimes.Listing());

			return classDescription;

			///////////////////////////////
		}

		/// <summary>
		/// Valid days in the year (Jan 1st = 1, Dec 31st = 365).
		/// </summary>
		/// <value>Valid days in the year (Jan 1st = 1, Dec 31st = 365).</value>
		public RangeSet<Int32> AllowedDays
		{
			get
			{
				// A clone is handed out so callers cannot change the schedule's days through the
				// returned set.
				return _allowedDays.Clone() as RangeSet<Int32>;

				///////////////////////////////
			}

			private set
			{
				// Checked before trimming, so null or empty input gets the null-argument error and
				// not the out-of-range one.
				if((value == null) || value.IsEmpty)
				{
					Tracer.Trace(TraceLevel.Error, this, "AllowedDays", new Object[] { value }, "A null or empty set of allowed days was provided.");

					throw new ArgumentNullException("value", "A null or empty set of allowed days was provided.");
				}

				_allowedDays = value;
				// Days outside [1, 366] are dropped here; if every day was outside, the set is now
				// empty and the check below rejects it.
				_allowedDays.Trim(0x01, MaximumDaysPerYear);

				if(_allowedDays.IsEmpty)
				{
					String message = String.Format("The range set has to contain at least one day in the [{0}, {1}] interval.", 0x01, MaximumDaysPerYear);

					Tracer.Trace(TraceLevel.Error, this, "AllowedDays", new Object[] { value }, message);

					throw new ArgumentException("value", message);
				}

				///////////////////////////////
			}
		}

		/// <summary>
		/// Returns the first time that this schedule should be executed.
		/// </summary>
		/// <returns>The first time that this schedule should be executed.</returns>
		protected override DateTime CalculateFirstExecution()
		{
			// Scans one year's worth of days from StartDay; any non-empty set of days in [1, 366]
			// is found within that span.
			for(Int32 day = 0x00; day < MaximumDaysPerYear; day++)
			{
				Date current = new Date(StartDay.Midnight.AddDays(day));

				if(CouldExecuteOn(current))
				{
					// Only the earliest daily time is used for the first run, because DailyTimes
					// is kept sorted.
					return current.Midnight.Add(DailyTimes[0x00].AsTimeSpan);

					///////////////////////////////
				}
			}

			Tracer.Trace(TraceLevel.Error, this, "CalculateFirstExecution", null, MultipleTimeSchedule.BadProgramAssumptionAboutScheduleInterval);

			throw new InvalidOperationException(MultipleTimeSchedule.BadProgramAssumptionAboutScheduleInterval);

			///////////////////////////////
		}

		/// <summary>
		/// Gets whether the schedule could execute on the provided date.
		/// </summary>
		/// <param name="date">The date to test.</param>
		/// <returns>True if the schedule could execute on the provided date, false otherwise.</returns>
		/// <remarks>This function gets called only if <paramref name="date"/> falls between
		/// StartDay and EndDay.</remarks>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "It is immediately understandable.")]
		protected override bool CouldExecuteOn(Date date)
		{
			// Day numbers follow a leap-year calendar: from March on, a common year is shifted by
			// one so that, for example, March 1st is always day 61 whether or not the year has a
			// Feb 29th.
			if((date.Month >= 0x03) && (DateTime.IsLeapYear(date.Year) == false))
			{
				return AllowedDays.Contains(date.Midnight.DayOfYear + 0x01);
			}

			return AllowedDays.Contains(date.Midnight.DayOfYear);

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
				// One leap year of days is enough for the base scan to reach every allowed day.
				return MaximumDaysPerYear;

				///////////////////////////////
			}
		}
	}
}
