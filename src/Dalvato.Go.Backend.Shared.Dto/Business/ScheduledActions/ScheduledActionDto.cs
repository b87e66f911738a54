/*
 * Describes a scheduled action in two shapes. ScheduledActionDto is the read view, with slots for
 * several action kinds (parameter writing, command, data export) and for several schedule kinds
 * (periodic, daily, weekly, on demand); the null slots are left out of its JSON.
 * ScheduledActionPostedDto is the write shape. It has the same nested objects, but puts the name,
 * dates, retry values and filters directly on itself instead of in ActionDetails.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.ScheduledActions
{
	/// <summary>
	/// Every property of this class that is null is left out of the JSON, so only the action and
	/// schedule parts that are filled in are written.
	/// </summary>
	[JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
	public class ScheduledActionDto
	{
		public int Id { get; set; }
		public string SchedulePeriodicityOverflowsGenericSettingsThresholdsMessage { get; set; }
		public string TaskOfThisActionDisabledBecauseTooManyActiveMessage { get; set; }
		public bool ActionDisabled { get; set; }
		public string ActionName { get; set; }
		public int AffectedDeviceCount { get; set; }
		public string NextExecution { get; set; }
		public string ScheduleValue { get; set; }
		public string Description { get; set; }

		public ScheduledActionDetailDto ActionDetails { get; set; }
		public ScheduledActionParameterWritingDto ParameterWriting { get; set; }
		public ScheduledCommandDto Command { get; set; }
		public SchedualedDataExportDto DataExport { get; set; }
		public ScheduleTimePeriodic ScheduleTimePeriodic { get; set; }
		public ScheduleTimeDaily ScheduleTimeDaily { get; set; }
		public ScheduleTimeWeekly ScheduleTimeWeekly { get; set; }
		public ScheduleTimeOnDemand ScheduleTimeOnDemand { get; set; }
	}

	/// <summary>
	/// An action's timing, retry settings, selected device ids, filters and culture. ScheduleEnd is
	/// nullable and ScheduleStart is not.
	/// </summary>
	public class ScheduledActionDetailDto
	{
		public DateTime ScheduleStart { get; set; }
		public DateTime? ScheduleEnd { get; set; }
		/// <summary>
		/// Retry values are kept as strings, not as TimeSpan, so their format depends on whatever
		/// code writes them.
		/// </summary>
		public string RetryDuration { get; set; }
		public string RetryTimeout { get; set; }
		public List<string> SelectedDeviceIds { get; set; }
		public string Filters { get; set; }
		public string Culture { get; set; }
	}

	public class ScheduledActionParameterWritingDto
	{
		/// <summary>
		/// The parameter file name and the parameters, stored together as one serialized string.
		/// </summary>
		public string ParamFileName { get; set; }
		public string SerializedParameters { get; set; }
	}

	/// <summary>
	/// Has no members.
	/// </summary>
	public class SheduledActionWithFilterDto
	{
	}

	public class ScheduledCommandDto
	{
		public string CommandId { get; set; }
		public string CommandArguments { get; set; }
	}

	/// <summary>
	/// Each export target has a Has flag next to it, for example HasExportFolder with ExportFolder
	/// and HasExportEmailRecipients with ExportEmailRecipients. ExportPeriod and
	/// ExportUndersamplingIndex are integer codes whose meanings are not defined here.
	/// </summary>
	public class SchedualedDataExportDto
	{
		public string ProfileKey { get; set; }
		public bool HasExportFolder { get; set; }
		public string ExportFolder { get; set; }
		public bool HasExportEmailRecipients { get; set; }
		public string ExportEmailRecipients { get; set; }
		public bool HasExportCsv { get; set; }
		public bool HasExportPdf { get; set; }
		public bool HasExportPrint { get; set; }
		public int ExportPeriod { get; set; }
		public bool ExportVariations { get; set; }
		public int ExportUndersamplingIndex { get; set; }
	}

	public class ScheduleTimePeriodic
	{
		public string PeriodTime { get; set; }
	}

	/// <summary>
	/// A daily schedule: an integer period plus the times of day, stored as one serialized string.
	/// </summary>
	public class ScheduleTimeDaily
	{
		public int PeriodInt { get; set; }
		public string SerializedTimes { get; set; }
	}

	/// <summary>
	/// Like the daily schedule, but also lists the days as DayOfWeek values. Json.NET writes these
	/// as numbers, for example Monday as 1, unless a string enum converter is set.
	/// </summary>
	public class ScheduleTimeWeekly
	{
		public int PeriodInt { get; set; }
		public string SerializedTimes { get; set; }
		public List<DayOfWeek> Days { get; set; }
	}

	/// <summary>
	/// Has no properties, so a non-null instance serializes as an empty JSON object.
	/// </summary>
	public class ScheduleTimeOnDemand
	{
	}

	/// <summary>
	/// The write shape. It has no SelectedDeviceIds or Culture, and it carries no JsonObject null
	/// handling, so its nulls follow the serializer's settings.
	/// </summary>
	public class ScheduledActionPostedDto
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public bool Enabled { get; set; }
		public string Filters { get; set; }
		public string RetryDuration { get; set; }
		public string RetryTimeout { get; set; }
		public DateTime StartDate { get; set; }
		public DateTime? EndDate { get; set; }

		public ScheduledActionParameterWritingDto ParameterWriting { get; set; }
		public ScheduledCommandDto Command { get; set; }
		public SchedualedDataExportDto DataExport { get; set; }
		public ScheduleTimePeriodic ScheduleTimePeriodic { get; set; }
		public ScheduleTimeDaily ScheduleTimeDaily { get; set; }
		public ScheduleTimeWeekly ScheduleTimeWeekly { get; set; }
		public ScheduleTimeOnDemand ScheduleTimeOnDemand { get; set; }
	}
}
