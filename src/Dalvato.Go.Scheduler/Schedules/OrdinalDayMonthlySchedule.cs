using System;
using System.Diagnostics.CodeAnalysis;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Scheduler.Schedules
{
	/// <summary>
	/// Represents a schedule that executes on a given set months,
	/// on a certain day, at a certain time.
	/// </summary>
	public sealed class OrdinalDayMonthlySchedule : MonthlySchedule
	{
		/// <summary>
		/// Backing field for <see cref="OrdinalDay"/>.
		/// </summary>
		private Int32 _ordinalDay;

		/// <summary>
		/// Creates a new OrdinalDayMonthlySchedule.
		/// </summary>
		/// <param name="startDay">The date the schedule starts.</param>
		/// <param name="endDay">The date the schedul ends.</param>
		public OrdinalDayMonthlySchedule(DateTime startDay, Date? endDay)
			: this(startDay, endDay, MultipleTimeSchedule.MidnightOnly, 0x01, MonthsOfYear.All)
		{
			// Defaults: midnight, on the 1st of every month.
			return;

			///////////////////////////////
		}

		/// <summary>
		/// Creates a new OrdinalDayMonthlySchedule.
		/// </summary>
		/// <param name="startDay">The date the schedule starts.</param>
		/// <param name="endDay">The date the schedul ends.</param>
		/// <param name="dailyTimes">The times of day the schedule will trigger.</param>
		/// <param name="ordinalDay">The day of the month the schedule will trigger.</param>
		/// <param name="allowedMonths">Bitwise mask of allowed months [Jan, ..., Dec].</param>
		public OrdinalDayMonthlySchedule(Date startDay, Date? endDay, Time[] dailyTimes, Int32 ordinalDay, MonthsOfYear allowedMonths)
			: base(startDay, endDay, dailyTimes, allowedMonths)
		{
			OrdinalDay = ordinalDay;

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
			String classDescription = String.Format("Execute on {0} at {1} of the {2}th day.",
				AllowedMonths,
				DailyTimes.Listing(),
				OrdinalDay);

			return classDescription;

			///////////////////////////////
		}

		/// <summary>
		/// Gets or sets the day of the month the schedule will trigger.
		/// </summary>
		/// <value>The day of the month the schedule will trigger.</value>
		public Int32 OrdinalDay
		{
			get
			{
				return _ordinalDay;

				///////////////////////////////
			}

			[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
				Justification = "Tracer is too important to let an exception happen in any case.")]
			private set
			{
				// An out-of-range day is traced and replaced by 1, not rejected.
				if((value < 0x01) || (value > 0x1F))
				{
					Tracer.Trace(
						TraceLevel.Error,
						this,
						"OrdinalDay_set", null,
						String.Format("OrdinalDay must fall in the [1..31] interval, but a {0} was provided.", value));

					value = 0x01;

					///////////////////////////////
				}

				_ordinalDay = value;

				///////////////////////////////
			}
		}

		/// <summary>
		/// Returns the first time that this schedule should be executed.
		/// </summary>
		/// <returns>The first time that this schedule should be executed.</returns>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
			Justification = "Tracer is too important to let an exception happen in any case.")]
		protected override DateTime CalculateFirstExecution()
		{
			Date currentMonth = StartDay;
			Boolean try_over = true;

			// Throws when none of the AllowedMonths can hold OrdinalDay.
			Int32 maxPeriodInDays = MaxPeriodInDays;

			do
			{
				currentMonth = CalculateFirstAllowedMonth(currentMonth);

				// Goes to day OrdinalDay by adding days; if the month is too short this rolls into
				// the next month. Example: day 31 in April gives May 1st.
				DateTime currentOrdinalDay = new DateTime(currentMonth.Year, currentMonth.Month, 0x01).AddDays(OrdinalDay - 0x01);
				if(currentOrdinalDay.Month != currentMonth.Month)
				{
					// Picks up from the rolled-over date, so the next allowed-month search starts
					// in the following month.
					currentMonth = currentOrdinalDay;

					continue;
					///////////////////////////////
				}

				// The ordinal day of the start month may already have passed.
				if(currentOrdinalDay < new DateTime(StartDay.Year, StartDay.Month, StartDay.Day))
				{
					currentMonth = new DateTime(currentMonth.Year, currentMonth.Month, 0x01).AddMonths(0x01);

					continue;
					///////////////////////////////
				}

				try_over = false;
				///////////////////////////////
			}
			while(try_over);

			// The result never falls before StartDay.
			return new DateTime(currentMonth.Year, currentMonth.Month, OrdinalDay).Add(DailyTimes[0x00].AsTimeSpan);

			///////////////////////////////
		}

		/// <summary>
		/// Returns whether a certain day shall be executed or not.
		/// </summary>
		/// <param name="date">The day being tested.</param>
		/// <returns>True if the day can be executed, or false otherwise.</returns>
		// ReSharper disable once UnusedMember.Local
		// ReSharper disable once UnusedParameter.Local
		protected override Boolean IsDayAllowed(Date date)
		{
			return date.Day == OrdinalDay;

			///////////////////////////////
		}

		/// <summary>
		/// Gets the maximum amount of days for this schedule unit period.
		/// </summary>
		/// <value>The maximum amount of days for this schedule unit period.</value>
		// ReSharper disable once UnusedMember.Local
		protected override Int32 MaxPeriodInDays
		{
			[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity",
				Justification = "It's more readable like this.")]
			get
			{
				// 4 × 366 = 1464 days, enough to span the gap between one Feb 29th and the next.
				const Int32 daysSinceLastPossibleLeap = 0x04 * MultipleTimeSchedule.MaximumDaysPerYear;

				// A schedule for Feb 29th only runs in leap years, so the scan must cover several
				// years.
				if((OrdinalDay == 0x1D) && (AllowedMonths == MonthsOfYear.February))
				{
					return daysSinceLastPossibleLeap;

					///////////////////////////////
				}

				Boolean has30Days = (AllowedMonths & MonthsOfYear.ThirtyDaysMonths) != 0;
				Boolean has31Days = (AllowedMonths & MonthsOfYear.ThirtyOneDaysMonths) != 0;

				// Day 30 needs at least one month with 30 or 31 days; February alone can never
				// match.
				if((OrdinalDay == 0x1E) && !has30Days && !has31Days)
				{
					throw new InvalidOperationException("OrdinalDay cannot be higher than 29 for none of the AllowedMonths.");

					///////////////////////////////
				}

				// Day 31 needs at least one 31-day month among the allowed months.
				if((OrdinalDay == 0x1F) && !has31Days)
				{
					throw new InvalidOperationException("OrdinalDay cannot be higher than 30 for none of the AllowedMonths.");

					///////////////////////////////
				}

				return MaximumDaysPerYear;

				///////////////////////////////
			}
		}
	}
}
