/*
 * Writes historical alarms as CSV text through a caller-supplied writer delegate, passing one
 * complete line per call. Generate loads the alarms for the profile's interval, writes a header,
 * then writes one row per alarm. Header and rows both use the culture's list separator between
 * fields and CRLF line endings. Every field goes through Prepare, which quotes and escapes it when
 * needed.
 */
using System;
using System.Globalization;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.Business.Profiles;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants;
using Dalvato.Go.Supervisor;

namespace Dalvato.Go.Presentation.Common
{
   //  ---------------------------------------------------------------------------
   /// <summary>
   /// Provides alarm export generation.
   /// </summary>
   public static class HistoricalAlarmExport
   {
      //  ------------------------------------------------------------------------
      private const string NewLine = "\r\n";

      //  ------------------------------------------------------------------------
      /// <summary>
      /// Generates the CSV file using the alarms selected by the profile.
      /// </summary>
      /// <param name="writer">The writer receiving the CSV text.</param>
      /// <param name="profile">The profile to use.</param>
      /// <param name="culture">The culture to use.</param>
      public static void Generate(Action<string> writer, HistoricalAlarmProfile profile, CultureInfo culture)
      {
         // ShowSuppressedToo selects all alarms; otherwise only the external query type is loaded.
         HistoricalAlarmCollection alarms = TheSupervisor.Instance.LoadHistoricalAlarms(
            profile.Interval, 
            profile.ShowSuppressedToo ? Alarms.HistoricalAlarmQueryType.All : Alarms.HistoricalAlarmQueryType.External,
            // The statuses too: the suppressed time of each row is summed from them.
            Alarms.HistoricalAlarmQueryLevel.InstanceAndStatuses);
         // The header is written first, so its six columns fix the order each row must follow.
         RenderTableHeader(writer, culture);
         foreach (var alarm in alarms)
         {
            // The supervisor's alarm computer is passed on because AlarmFormatter needs it to
            // build the alarm name.
            RenderTableRow(writer, alarm, culture, TheSupervisor.Instance.AlarmComputer);
         }
      }

      //  ------------------------------------------------------------------------
      private static string Prepare(string text, string fieldSeparator)
      {
         // Empty text is returned as it is, so an empty field stays empty between two separators.
         if (text.Length == 0) return text;

         // All four checks run on the original text, before any quote doubling.
         bool doubleQuotesInText = (text.IndexOf("\"", StringComparison.InvariantCulture) >= 0);
         bool separatorInText = (text.IndexOf(fieldSeparator, StringComparison.InvariantCulture) >= 0);
         bool newLineInText = (text.IndexOf(NewLine, StringComparison.InvariantCulture) >= 0);
         bool spacesOnBounds = (text.Trim().Length != text.Length);

         // Embedded quotes are doubled, so He said "hi" becomes "He said ""hi""" once wrapped.
         if (doubleQuotesInText) text = text.Replace("\"", "\"\"");
         // Text without quotes, separators, CRLF or leading and trailing whitespace is written
         // bare; quoting the whitespace case keeps those spaces for readers that would otherwise
         // trim them.
         if (!(doubleQuotesInText || separatorInText || newLineInText || spacesOnBounds))
            return text;

         return "\"" + text + "\"";
      }

      //  ------------------------------------------------------------------------
      private static void RenderTableHeader(Action<string> writer, CultureInfo culture)
      {
         // The field separator comes from the culture, for example "," for en-US and ";" for
         // fr-FR.
         string fieldSeparator = culture.TextInfo.ListSeparator;

         string field1 = Prepare(DictionaryConstants.DEVICE.Translate(culture), fieldSeparator);
         string field2 = Prepare(DictionaryConstants.CODE.Translate(culture), fieldSeparator);
         string field3 = Prepare(DictionaryConstants.ALARM.Translate(culture), fieldSeparator);
         string field4 = Prepare(DictionaryConstants.BEGIN.Translate(culture), fieldSeparator);
         string field5 = Prepare(DictionaryConstants.SUPPRESSED_INTERNAL_ALARM_STATE.Translate(culture), fieldSeparator);
         string field6 = Prepare(DictionaryConstants.END.Translate(culture), fieldSeparator);

         // The last field ends with NewLine instead of a separator, so each writer call is one
         // full record.
         writer(field1 + fieldSeparator +
                field2 + fieldSeparator +
                field3 + fieldSeparator +
                field4 + fieldSeparator +
                field5 + fieldSeparator +
                field6 + NewLine);
      }

      //  ------------------------------------------------------------------------
      private static void RenderTableRow(
         Action<string> writer, 
         HistoricalAlarmInstance alarmInstance, 
         CultureInfo cultureCode,
         Alarms.IAlarmComputer alarmComputer)
      {
         // Same culture-derived separator as the header, so the columns line up.
         string fieldSeparator = cultureCode.TextInfo.ListSeparator;
         IGeneralDevice device = alarmInstance.Device;
         // Without a device, both the device and the code columns are left empty.
         string field1 = Prepare((device != null) ? DeviceFormatter.Name(device, NamingPriority.LongAliasThenLongName) : string.Empty, fieldSeparator);
         string field2 = Prepare((device != null) ? ResourceFormatter.Name(cultureCode, alarmInstance.Resource, NamingPriority.LongName) : string.Empty, fieldSeparator);
         string field3 = Prepare(AlarmFormatter.GetAlarmName(cultureCode, alarmInstance, alarmComputer), fieldSeparator);
         // Begin and end timestamps use the culture's default date and time format.
         string field4 = Prepare(alarmInstance.Instance.Created.ToString(cultureCode), fieldSeparator);
         // A zero or negative suppressed time leaves the column empty instead of showing an
         // elapsed time.
         string field5 = Prepare(alarmInstance.Suppressed > TimeSpan.Zero ? 
            AlarmFormatter.TranslateAlarmElapsedTime(cultureCode, alarmInstance.Suppressed) 
            : string.Empty, fieldSeparator);
         // The end column is empty when the instance has no End value.
         string field6 = Prepare(alarmInstance.Instance.End.HasValue ? 
            alarmInstance.Instance.End.Value.ToString(cultureCode) 
            : string.Empty, fieldSeparator);
         writer(field1 + fieldSeparator +
                field2 + fieldSeparator +
                field3 + fieldSeparator +
                field4 + fieldSeparator +
                field5 + fieldSeparator +
                field6 + NewLine);
      }
   }
}
