using System;
using System.Diagnostics.CodeAnalysis;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Scheduler.Schedules
{
	/// <summary>
	/// A schedule that only runs on-demand.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
		Justification = "Only spans two classes and it is quite clearly written.")]
	[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity",
		Justification = "Only spans two classes and it is quite clearly written.")]
	public sealed class OnDemandSchedule : MultipleTimeSchedule
	{
		/// <summary>
		/// Creates a new OnDemandSchedule.
		/// </summary>
		public OnDemandSchedule()
			: base(DateTime.MinValue, null, default(Time))
		{ }

		// No GetHashCode and no Equals() by intent.

		/// <summary>
		/// Returns a string that represents this instance.
		/// </summary>
		/// <returns>A string that represents this instance.</returns>
		public override string ToString()
		{
			// Fixed text: this schedule has no dates or times of its own to describe.
			return "Execute On Demand";
		}

		/// <summary>
		/// Returns the first time that this schedule should be executed.
		/// </summary>
		protected override DateTime CalculateFirstExecution()
		{
			// MaxValue stands for "never": a caller comparing against the first execution never
			// reaches it on its own.
			return DateTime.MaxValue;
		}

		/// <summary>
		/// Gets whether the schedule could execute on the provided date.
		/// </summary>
		/// <param name="date">The date to test.</param>
		/// <returns>True if the schedule would execute on the provided date, false otherwise.</returns>
		/// <remarks>This function gets called only if <paramref name="date"/> falls between
		/// StartDay and EndDay.</remarks>
		protected override bool CouldExecuteOn(Date date)
		{
			// No date is ever a run day, so the day scan in the base class always falls through
			// and finds nothing.
			return false;
		}

		/// <summary>
		/// Gets the maximum amount of days for this schedule unit period.
		/// </summary>
		/// <value>The maximum amount of days for this schedule unit period.</value>
		// ReSharper disable once UnusedMember.Local
		protected override int MaxPeriodInDays
		{
			get
			{
				// Zero makes the base class's day scan run no iterations at all.
				return 0;
			}
		}
	}
}
