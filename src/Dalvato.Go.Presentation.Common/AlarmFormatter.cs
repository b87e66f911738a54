/*
 * Turns alarm data into display text for a culture. Internal states and action outcomes go through
 * fixed tables of dictionary entries. Alarm and device names come from historical alarm instances.
 * Elapsed times become a rounded number plus a unit. Naming falls back step by step, from the
 * resource attached to the instance, to a logical resource resolved from the alarm coordinates,
 * and last to the translated raw resource id.
 */
using System;
using System.Globalization;
using Dalvato.Go.Alarms;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Business.Helpers;
using Dalvato.Go.Business.Network.Logical;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Supervisor.LogicalParts;

namespace Dalvato.Go.Presentation.Common
{
    public static class AlarmFormatter
    {
        /// <summary>
        /// The labels do not follow the member names. Aborted shows the generic error entry, Error
        /// shows the failed entry, and Failed shows the retrying entry.
        /// </summary>
        private static readonly Map<ActionOutcome, TranslationEntry> MapActionOutcome = new Map<ActionOutcome, TranslationEntry>(
            ActionOutcome.Aborted, DictionaryConstants.ERROR,
            ActionOutcome.Completed, DictionaryConstants.DONE,
            ActionOutcome.Error, DictionaryConstants.ACTION_OUTCOME_FAILED,
            ActionOutcome.Failed, DictionaryConstants.ACTION_OUTCOME_RETRYING,
            ActionOutcome.NotExecutedCauseDeviceOff, DictionaryConstants.PLANT_POWER_OFF_EXTERNAL_STATE,
            ActionOutcome.QueuedPending, DictionaryConstants.ACTION_OUTCOME_SCHEDULED,
            ActionOutcome.ExecutionStarted, DictionaryConstants.ACTION_OUTCOME_STARTED,
            ActionOutcome.AlreadyDone, DictionaryConstants.ACTION_OUTCOME_ALREADY_DONE,
            ActionOutcome.PendingMaintenance, DictionaryConstants.ACTION_OUTCOME_TO_BE_DONE,
            ActionOutcome.IgnoredForMaintenance, DictionaryConstants.ACTION_OUTCOME_IGNORED_FOR_MAINTENANCE);

        /// <summary>
        /// Unlike MapActionOutcome, this map receives AlarmInternalState.Unknown ahead of its
        /// pairs. It covers the five states Unknown, Sleeping, Suppressed, Active and Acknowledged.
        /// </summary>
        private static readonly Map<AlarmInternalState, TranslationEntry> MapInternalAlarmState = new Map<AlarmInternalState, TranslationEntry>(AlarmInternalState.Unknown,
            AlarmInternalState.Unknown, DictionaryConstants.UNKNOWN,
            AlarmInternalState.Sleeping, DictionaryConstants.SLEEPING_INTERNAL_ALARM_STATE,
            AlarmInternalState.Suppressed, DictionaryConstants.SUPPRESSED_INTERNAL_ALARM_STATE,
            AlarmInternalState.Active, DictionaryConstants.ACTIVE,
            AlarmInternalState.Acknowledged, DictionaryConstants.ACKNOWLEDGED_INTERNAL_ALARM_STATE);

        public static string GetAlarmInternalState(CultureInfo cultureCode, AlarmInternalState state)
        {
            return MapInternalAlarmState[state].Translate(cultureCode);
        }

        /// <summary>
        /// Uses the resource stored on the instance when there is one. Otherwise it resolves a
        /// logical part from the alarm coordinates through the given alarm computer, and finally
        /// falls back to the translated resource id.
        /// </summary>
        public static string GetAlarmName(CultureInfo culture, HistoricalAlarmInstance instance, IAlarmComputer alarmComputer)
        {
            var resource = instance.Resource;
            if (resource != null)
                return ResourceFormatter.Name(culture, resource, NamingPriority.LongAliasThenLongName);

            var coordinates = instance.Instance.AlarmCoordinates.ToResource();
            resource = LogicalPartProvider.GetLogical(coordinates, alarmComputer);
            if (resource == null) return Translation.ResourceId(culture, coordinates.ResourceId);

            // The cast requires GetLogical to return a LogicalResource here. Its logical info is
            // set before the name is formatted.
            LogicalPartProvider.SetLogicalInfo((LogicalResource)resource);
            return ResourceFormatter.Name(culture, resource, NamingPriority.LongAliasThenLongName);
        }

        public static string GetDeviceName(HistoricalAlarmInstance instance)
        {
            // Without a device object, the raw device coordinates from the alarm are shown instead
            // of a formatted name.
            return instance.Device == null
                       ? instance.Instance.AlarmCoordinates.ToResource().DeviceCoordinates.ToString()
                       : DeviceFormatter.Name(instance.Device, NamingPriority.LongAliasThenLongName, false);
        }

        public static string GetResourceExternalState(CultureInfo cultureCode, ResourceExternalState state)
        {
            return Translation.ExternalResourceState(cultureCode, state);
        }

        public static string TranslateActionOutcome(CultureInfo cultureCode, ActionOutcome outcome)
        {
            return MapActionOutcome[outcome].Translate(cultureCode);
        }

        /// <summary>
        /// Picks the largest unit whose threshold is not exceeded: under 60 s uses seconds, under
        /// 180 min uses minutes, under 48 h uses hours, and anything longer uses days. A negative
        /// span lands in the seconds branch.
        /// </summary>
        public static string TranslateAlarmElapsedTime(CultureInfo cultureCode, TimeSpan elapsed)
        {
            var culture = cultureCode.Name;
            string timeMeasureUnit;
            double value;

            if (elapsed < TimeSpan.FromSeconds(60))
            {
                value = Math.Round(elapsed.TotalSeconds);
                timeMeasureUnit = Math.Abs(value - 1) < 0.01 ? culture.WithEntry(DictionaryConstants.SECOND) : culture.WithEntry(DictionaryConstants.SECONDS);
            }
            else if (elapsed < TimeSpan.FromMinutes(180))
            {
                // Math.Round rounds halves to even. For example, 150 s is 2.5 minutes, which
                // rounds to 2 and gives "2 minutes". Likewise 179.6 min gives "180 minutes".
                value = Math.Round(elapsed.TotalMinutes);
                // The value is a double, so the singular is chosen when it is within 0.01 of 1
                // rather than by exact equality.
                timeMeasureUnit = Math.Abs(value - 1) < 0.01 ? culture.WithEntry(DictionaryConstants.MINUTE) : culture.WithEntry(DictionaryConstants.MINUTES);
            }
            else if (elapsed < TimeSpan.FromHours(48))
            {
                value = Math.Round(elapsed.TotalHours);
                timeMeasureUnit = Math.Abs(value - 1) < 0.01 ? culture.WithEntry(DictionaryConstants.HOUR) : culture.WithEntry(DictionaryConstants.HOURS);
            }
            else
            {
                value = Math.Round(elapsed.TotalDays);
                timeMeasureUnit = Math.Abs(value - 1) < 0.01 ? culture.WithEntry(DictionaryConstants.DAY) : culture.WithEntry(DictionaryConstants.DAYS);
            }

            // The value is already rounded, so it prints with no decimals. The unit is lowercased
            // with the current culture.
            return string.Format("{0} {1}", value, timeMeasureUnit.ToLower());
        }

        internal static string GetAlarmInternalStateAsNumber(CultureInfo cultureCode, AlarmInternalState state)
        {
            // Acknowledged becomes 2, Active becomes 1, and every other state becomes 0.
            var stateNumber = state == AlarmInternalState.Acknowledged ? 2 : state == AlarmInternalState.Active ? 1 : 0;
            return CultureFormatter.Format(stateNumber, cultureCode, false);
        }
    }
}
