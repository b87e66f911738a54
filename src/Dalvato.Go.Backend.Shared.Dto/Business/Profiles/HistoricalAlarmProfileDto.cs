/*
 * Holds the time window and options for a historical alarm query: absolute and relative interval
 * bounds, an IsAbsolute flag, an interval type code, and whether suppressed alarms are included.
 */
using System;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Profiles
{
	public class HistoricalAlarmProfileDto
	{
		public DateTime AbsoluteIntervalSince { get; set; }
		public DateTime AbsoluteIntervalUntil { get; set; }
		public DateTime IntervalSince { get; set; }
		public DateTime IntervalUntil { get; set; }
		public bool IsAbsolute { get; set; }
		public int HistoricalIntervalType { get; set; }
		public bool ShowSuppressedToo { get; set; }
	}
}
