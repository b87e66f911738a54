using System;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Scheduler.Schedules
{
	/// <summary>
	/// Base class for schedules to launch once during their <see cref="Schedule.StartDay"/> :: <see cref="Schedule.EndDay"/> interval.
	/// </summary>
	public abstract class SingleTimeSchedule : Schedule
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SingleTimeSchedule"/> class.
		/// </summary>
		/// <param name="startDay">The date the schedule starts.</param>
		/// <param name="endDay">The date the schedul ends.</param>
		/// <param name="startTime">The execution start-time.</param>
		/// <param name="endTime">The execution end-time.</param>
		protected SingleTimeSchedule(Date startDay, Date? endDay, Time startTime, Time? endTime)
			: base(startDay, endDay)
		{
			StartTime = startTime;
			EndTime = endTime;

			return;

			///////////////////////////////
		}

		/// <summary>
		/// Gets when the schedule should be terminated on the last day.
		/// If it's null, then it's <see cref="Time.Midnight"/>.
		/// </summary>
		/// <value>Ending time for the last day.</value>
		public Time? EndTime
		{
			get;
		}

		/// <summary>
		/// Gets the last instant at which the the schedule can execute.
		/// After this instant, whatever is scheduled will not even be evaluated again.
		/// </summary>
		/// <value>The last chance for the schedule.</value>
		protected override DateTime LastChance
		{
			get
			{
				if(EndDay == null)
				{
					return DateTime.MaxValue;

					///////////////////////////////
				}

				// When no EndTime is given, the end is pushed one day past EndDay, so the whole of the last day
				// stays open.
				return EndTime == null ? (EndDay.Value + Time.Midnight).AddDays(0x01) : EndDay.Value + EndTime.Value;

				///////////////////////////////
			}
		}

		/// <summary>
		/// Gets when the schedule should be started for the first time.
		/// </summary>
		/// <value>Starting time for the first day.</value>
		public Time StartTime
		{
			get;
		}
	}
}
