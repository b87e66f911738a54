using System;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Scheduler.Schedules
{
	/// <summary>
	/// Represents a schedule that executes on a given set months,
	/// on a certain day, at a certain time.
	/// </summary>
	public abstract class MonthlySchedule : MultipleTimeSchedule
	{
		/// <summary>
		/// Gets allowed months.
		/// </summary>
		/// <value>
		/// Allowed months.
		/// </value>
		public MonthsOfYear AllowedMonths
		{
			get;
		}

		/// <summary>
		/// Creates a new MonthlySchedule.
		/// </summary>
		/// <param name="startDay">The date the schedule starts.</param>
		/// <param name="endDay">The date the schedule ends.</param>
		/// <param name="dailyTimes">An array of times the schedule will trigger.</param>
		/// <param name="allowedMonths">Bitwise mask of allowed months [Jan, ..., Dec].</param>
		protected MonthlySchedule(Date startDay, Date? endDay, Time[] dailyTimes, MonthsOfYear allowedMonths)
			: base(startDay, endDay, dailyTimes)
		{
			AllowedMonths = allowedMonths;

			return;

			///////////////////////////////
		}

		/// <summary>
		/// Takes the given date and returns its first allowed month,
		/// starting from the date's month and moving forwards up to
		/// 12 months.
		/// </summary>
		/// <param name="date">The date to start from.</param>
		/// <returns>The first allowed month for this schedule.</returns>
		/// <exception cref="InvalidOperationException">12 months have
		/// been checked and none of them is allowed.</exception>
		protected Date CalculateFirstAllowedMonth(Date date)
		{
			// Checks the starting month and the 11 after it. The Date is a copy, so moving it
			// forward does not change the caller's value.
			for(Int32 month = 0x00; month < 0x0C; month++)
			{
				if(IsMonthAllowed(date))
				{
					return date;

					///////////////////////////////
				}

				date.NextMonth();
			}

			// Reached only when AllowedMonths has no bit set for any month.
			Tracer.Trace(TraceLevel.Error, this, "CalculateFirstAllowedMonth(Date date)", null, MultipleTimeSchedule.BadProgramAssumptionAboutScheduleInterval);

			throw new InvalidOperationException(MultipleTimeSchedule.BadProgramAssumptionAboutScheduleInterval);

			///////////////////////////////
		}

		/// <summary>
		/// Returns whether a schedule could execute on the provided date.
		/// </summary>
		/// <param name="date">The date being tested.</param>
		/// <returns>True if the schedule could execute on the provided date, or false otherwise.</returns>
		/// <remarks>This function gets called only if <paramref name="date"/> falls in StartDay - EndDay interval.</remarks>
		protected override Boolean CouldExecuteOn(Date date)
		{
			// The cheaper month test comes second. Subclasses decide the day test.
			return IsDayAllowed(date) && IsMonthAllowed(date);

			///////////////////////////////
		}

		/// <summary>
		/// Returns whether a certain day shall be executed or not.
		/// </summary>
		/// <param name="date">The day being tested.</param>
		/// <returns>True if the day can be executed, or false otherwise.</returns>
		protected abstract Boolean IsDayAllowed(Date date);

		/// <summary>
		/// Returns whether the month of a given <see cref="Date"/> is allowed or not as per <see cref="AllowedMonths"/>.
		/// </summary>
		/// <param name="date">The <see cref="Date"/> being tested.</param>
		/// <returns>True if the month of <paramref name="date"/> is allowed, or false otherwise.</returns>
		private Boolean IsMonthAllowed(Date date)
		{
			switch(date.Month)
			{
				case 0x01:
				{
					return (AllowedMonths & MonthsOfYear.January) != 0;

					///////////////////////////////
				}

				case 0x02:
				{
					return (AllowedMonths & MonthsOfYear.February) != 0;

					///////////////////////////////
				}

				case 0x03:
				{
					return (AllowedMonths & MonthsOfYear.March) != 0;

					///////////////////////////////
				}

				case 0x04:
				{
					return (AllowedMonths & MonthsOfYear.April) != 0;

					///////////////////////////////
				}

				case 0x05:
				{
					return (AllowedMonths & MonthsOfYear.May) != 0;

					///////////////////////////////
				}

				case 0x06:
				{
					return (AllowedMonths & MonthsOfYear.June) != 0;

					///////////////////////////////
				}

				case 0x07:
				{
					return (AllowedMonths & MonthsOfYear.July) != 0;

					///////////////////////////////
				}

				case 0x08:
				{
					return (AllowedMonths & MonthsOfYear.August) != 0;

					///////////////////////////////
				}

				case 0x09:
				{
					return (AllowedMonths & MonthsOfYear.September) != 0;

					///////////////////////////////
				}

				case 0x0A:
				{
					return (AllowedMonths & MonthsOfYear.October) != 0;

					///////////////////////////////
				}

				case 0x0B:
				{
					return (AllowedMonths & MonthsOfYear.November) != 0;

					///////////////////////////////
				}

				case 0x0C:
				{
					return (AllowedMonths & MonthsOfYear.December) != 0;

					///////////////////////////////
				}

				default:
				{
					String wtfbro = String.Format("Unexpected case: {0}", date.Month);

					Tracer.Trace(TraceLevel.Error, this, "IsMonthAllowed(Date date)", null, wtfbro);

					throw new InvalidOperationException(wtfbro);

					///////////////////////////////
				}
			}
		}

		/// <summary>
		/// Gets the maximum amount of days for this schedule unit period.
		/// </summary>
		/// <value>The maximum amount of days for this schedule unit period.</value>
		// ReSharper disable once UnusedMember.Global
		protected override Int32 MaxPeriodInDays
		{
			get
			{
				// A year of days covers any allowed month and day.
				return MaximumDaysPerYear;

				///////////////////////////////
			}
		}
	}
}
