using System;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Scheduler.Schedules
{
	/// <summary>
	/// Class to launch on single execution Schedule.
	/// </summary>
	public sealed class SingleExecutionSchedule : SingleTimeSchedule
	{
		/// <summary>
		/// Creates a new SingleExecutionSchedule.
		/// </summary>
		public SingleExecutionSchedule()
			: this(DateTime.Now)
		{
			return;

			///////////////////////////////
		}

		/// <summary>
		/// Creates a new SingleExecutionSchedule.
		/// </summary>
		/// <param name="executionTime">The date to start from.</param>
		public SingleExecutionSchedule(DateTime executionTime)
			: base(new Date(executionTime), null, new Time(executionTime), null)
		{ }

		// No GetHashCode and no Equals() by intent.

		/// <summary>
		/// Gets or sets whether the schedule has been executed.
		/// It must be therefore manually reset or edited if it hasn't yet been executed.
		/// </summary>
		/// <value>True if a schedule has correctly terminated, be it successfully or not.</value>
		internal Boolean HasBeenExecuted
		{
			private get;
			set;
		}

		/// <summary>
		/// Returns the exact time the schedule will fire.
		/// </summary>
		/// <param name="dateTime">The 'current' time to evaluate.</param>
		/// <returns>The first time that this schedule should be executed.</returns>
		// ReSharper disable once SuspiciousTypeConversion.Global
		public override DateTime? CalculateNextExecutionFrom(DateTime dateTime)
		{
			// Once flagged as executed, it never fires again. Until then, every query returns the
			// same first run, even one already past.
			if(HasBeenExecuted)
			{
				return null;

				///////////////////////////////
			}

			return FirstExecution;

			///////////////////////////////
		}

		/// <summary>
		/// Returns a string that represents this instance.
		/// </summary>
		/// <returns>A string that represents this instance.</returns>
		public override String ToString()
		{
			return String.Format("Execute at {0} only", FirstExecution);

			///////////////////////////////
		}

		/// <summary>
		/// Returns the first time that this schedule should be executed.
		/// </summary>
		protected override DateTime CalculateFirstExecution()
		{
			// The date and time-of-day from the constructor join back into the exact instant.
			return StartDay.Midnight + StartTime.AsTimeSpan;

			///////////////////////////////
		}
	}
}
