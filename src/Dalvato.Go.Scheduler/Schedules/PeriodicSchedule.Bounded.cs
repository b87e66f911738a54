using System;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Scheduler.Schedules
{
	public sealed partial class PeriodicSchedule
	{
		/// <summary>
		/// Creates a new PeriodicSchedule that stops at a given instant.
		/// </summary>
		/// <param name="startsAt">Date and Time to start running at.</param>
		/// <param name="endsAt">Date and Time after which it runs no more; null to run for ever.</param>
		/// <param name="period">Period of execution.</param>
		public PeriodicSchedule(DateTime startsAt, DateTime? endsAt, TimeSpan period)
			: base(startsAt.AsDate(), endsAt?.AsDate(), startsAt.AsTime(), endsAt?.AsTime())
		{
			Period = period;
		}
	}
}
