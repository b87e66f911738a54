/*
 * Defines the XML-serialized schedule kinds: on demand (which carries no data), daily, periodic
 * and weekly. Each keeps XML-facing attributes and typed [XmlIgnore] views that convert on every
 * access. Time-of-day lists are parsed and written through ConfigurationSchedule.GetTimesOfDay and
 * SetTimesOfDay. Day and week periods are kept at 1 or more, and the periodic interval is floored
 * at 30 seconds when set.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Linq;

using Dalvato.Go.Common.Helpers;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants.Enums;

#endregion

namespace Dalvato.Go.Business.ScheduledActions.Schedules
{
	//- ------------------------------------------------------------------------------------------------------------------------------------

	[XmlType(AnonymousType = true)]
	public class ScheduleOnDemand
	{
	}



	//- ------------------------------------------------------------------------------------------------------------------------------------

	[XmlType(AnonymousType = true)]
	public class ScheduleDaily
	{
		string _timeAsString;
		int _period = 1;

		[DefaultValue(1)]
		[XmlAttribute("period")]
		public int Period
		{
			// Clamped on both set and get, so setting 0 or -3 stores 1.
			get { return Math.Max(_period, 1); }
			set { _period = Math.Max(value, 1); }
		}

		[XmlAttribute("timesOfDay")]
		public string TimeAsString
		{
			get { return _timeAsString; }
			set
			{
				_timeAsString = value;
			}
		}

		[XmlIgnore]
		public List<Time> TimesOfDay
		{
			// Parsed again on each read, so edits to the returned list are lost unless the list is
			// assigned back.
			get { return ConfigurationSchedule.GetTimesOfDay(_timeAsString); }
			set { _timeAsString = ConfigurationSchedule.SetTimesOfDay(value); }
		}
	}	// class ScheduleDaily



	//- ------------------------------------------------------------------------------------------------------------------------------------

	[XmlType(AnonymousType = true)]
	public class SchedulePeriodic
	{
		static readonly TimeSpan MinimumPeriod = TimeSpan.FromSeconds(30);

		[XmlIgnore]
		public TimeSpan Period
		{
			// The floor applies only when setting, so 10 s is stored as "PT30S". A shorter value
			// already in the XML is returned as read, and a missing attribute reads as 30 s.
			set { PeriodAsString = XmlConvert.ToString(DateTimeHelper.Max(value, MinimumPeriod)); }
			get { return PeriodAsString == null ? MinimumPeriod : XmlConvert.ToTimeSpan(PeriodAsString); }
		}

		[XmlAttribute("period")]
		public string PeriodAsString { get; set; }
	}	// class SchedulePeriodic


	
	//- ------------------------------------------------------------------------------------------------------------------------------------

	[XmlType(AnonymousType = true)]
	public class ScheduleWeekly
	{
		static readonly Map<DaysOfWeek, string> MAP_DAYS_OF_WEEK = new Map<DaysOfWeek, string>(
			0, string.Empty,
			DaysOfWeek.Sunday, "sunday",
			DaysOfWeek.Monday, "monday",
			DaysOfWeek.Tuesday, "tuesday",
			DaysOfWeek.Wednesday, "wednesday",
			DaysOfWeek.Thursday, "thursday",
			DaysOfWeek.Friday, "friday",
			DaysOfWeek.Saturday, "saturday",
			DaysOfWeek.All, "all");

		static readonly Map<DayOfWeek, string> MAP_DAY_OF_WEEK = new Map<DayOfWeek, string>(new object[] {
			DayOfWeek.Sunday, "sunday",
			DayOfWeek.Monday, "monday",
			DayOfWeek.Tuesday, "tuesday",
			DayOfWeek.Wednesday, "wednesday",
			DayOfWeek.Thursday, "thursday",
			DayOfWeek.Friday, "friday",
			DayOfWeek.Saturday, "saturday" });
		string _timeAsString;
		int _period = 1;

		public ScheduleWeekly()
		{
			// Starts as "all", which matches the DefaultValue, so the XML serializer omits the
			// attribute while every day is selected.
			DaysAsString = "all";
		}

		[XmlIgnore]
		public DaysOfWeek Days
		{
			set { ListOfDays = value.ToDayOfWeek(); }
			get { return ListOfDays.ToDaysOfWeek(); }
		}

		[XmlAttribute("days")]
		[DefaultValue("all")]
		public string DaysAsString { get; set; }

		[XmlIgnore]
		public List<DayOfWeek> ListOfDays
		{
			get
			{
				// Reading with an empty days string has a side effect: the string is rewritten to
				// "sunday".
				if (string.IsNullOrEmpty(DaysAsString))
					DaysAsString = MAP_DAY_OF_WEEK[DayOfWeek.Sunday];
			
				var days = DaysAsString.ToLower().Split(' ');
				// Tokens are lower-cased and split on single spaces, so "Monday Friday" gives
				// [Monday, Friday]. Any "all" token returns the map's AValues list instead.
				return !days.Contains("all") ? days.Select(s => MAP_DAY_OF_WEEK[s]).ToList() : MAP_DAY_OF_WEEK.AValues;
			}
			set
			{
				// Seven distinct days collapse to "all"; any other set is written as lower-case
				// day names separated by spaces.
				DaysAsString = value.Distinct().Count() != 7 ? value.Select(d => MAP_DAY_OF_WEEK[d]).Listing(" ") : "all";
			}
		}

		[DefaultValue(1)]
		[XmlAttribute("period")]
		public int Period
		{
			get { return Math.Max(_period, 1); }
			set { _period = Math.Max(value, 1); }
		}

		[XmlAttribute("timesOfDay")]
		public string TimeAsString
		{
			get { return _timeAsString; }
			set
			{
				_timeAsString = value;
				// Unlike the daily setter, this setter also runs GetTimesOfDay on the new string
				// and discards the result, so whatever that call does with the string happens at
				// assignment time.
				ConfigurationSchedule.GetTimesOfDay(_timeAsString);
			}
		}

		[XmlIgnore]
		public List<Time> TimesOfDay
		{
			get { return ConfigurationSchedule.GetTimesOfDay(_timeAsString); }
			set { _timeAsString = ConfigurationSchedule.SetTimesOfDay(value); }
		}
	}   // ScheduleWeekly
}	// namespace Dalvato.Go.Business.ScheduledActions.Schedules
