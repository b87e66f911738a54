/*
 * Renders the historical alarm list for the session's current alarm profile as one HTML table.
 * Render checks the profile, loads the alarms for its interval from the supervisor and sorts them.
 * It then appends the header and one row per alarm to a shared StringBuilder, which is written to
 * the response in a single call. RenderTableRow reads the profile again, so it must only run from
 * Render after the null check.
 */
using System;
using System.Text;

using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Business.Helpers;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Supervisor;

using HistoricalAlarmQueryType = Dalvato.Go.Alarms.HistoricalAlarmQueryType;

namespace Dalvato.Go.Presentation.Web.UC
{
    /// <summary>
    /// UserControl for displaying historical alarms
    /// </summary>
    public class HistoricalAlarms : WebUserControl
    {
        #region overrides

        /// <summary>
        /// The whole markup is gathered first, so a query or formatter that throws leaves nothing
        /// half-written in the output.
        /// </summary>
        protected override void Render( System.Web.UI.HtmlTextWriter stream )
        {
            var sb = new StringBuilder( 4000 );

            // With no profile there is no interval to query, so only the translated entry 1008 is
            // written and no table is produced.
            if( SessionHelper.CurrentAlarmProfile == null )
            {
                sb.Append( SanitizationHelper.Sanitize( Translate( 1008 ) ) );
            }
            else
            {
                var profile = SessionHelper.CurrentAlarmProfile;
                // Suppressed alarms are included only when the profile asks for them; otherwise
                // only the External query type is requested.
                var queryResult = TheSupervisor.Instance.LoadHistoricalAlarms(
                    profile.Interval,
                    profile.ShowSuppressedToo ? HistoricalAlarmQueryType.All : HistoricalAlarmQueryType.External,
                    Dalvato.Go.Alarms.HistoricalAlarmQueryLevel.InstanceAndStatuses
                    );
                // Rows come out in the order set by the result's own Sort.
                queryResult.Sort();
                RenderTableHeader( sb );

                // The counter gives each row the id r0, r1, r2 and so on, in sorted order.
                int rowCount = 0;

                foreach( var alarmInstance in queryResult )
                {
                    RenderTableRow( sb, rowCount, alarmInstance );

                    rowCount++;
                }

                // Closes the table that RenderTableHeader opened.
                sb.Append( "</tbody></table>" );
            }

            stream.Write( sb.ToString() );
        }

        /// <summary>
        /// Writes the opening table tag and the header row. The two blank leading columns sit above
        /// each row's note-highlight cell and icon-link cell, and every translated caption is
        /// sanitized before it is inserted.
        /// </summary>
        private void RenderTableHeader( StringBuilder stream )
        {
            var tableSummary = Translate( 1209 );
            var deviceCaption = Translate( DictionaryConstants.DEVICE );
            var codeCaption = Translate( DictionaryConstants.CODE );
            var alarmCaption = Translate( DictionaryConstants.ALARM );
            var beginCaption = Translate( DictionaryConstants.BEGIN );
            var suppressedCaption = Translate( DictionaryConstants.SUPPRESSED_INTERNAL_ALARM_STATE );
            var endCaption = Translate( DictionaryConstants.END );
            var durationCaption = Translate( DictionaryConstants.DURATION );

            stream.Append(
                "<table rules=\"all\" cellspacing=\"0\" border=\"1\" " +
                "style=\"border-collapse: collapse;\" " +
                "id=\"gridHistAlarms\" " +
                "collapsetext=\"-\" expandtext=\"+\" collapseclass=\"grtCollapseButton\" expandclass=\"grtExpandButton\" " +
                "class=\"preformatted\">" +
                 "<caption style=\"display: none;\" id=\"shatVisualShow_Suppression\">" + SanitizationHelper.Sanitize( tableSummary ) + "</caption>" +
                 "<thead>" +
                  "<tr>" +
                   "<th colspan=\"2\"></th>" +
                    "<th>" + SanitizationHelper.Sanitize( deviceCaption ) + "</th>" +
                    "<th>" + SanitizationHelper.Sanitize( codeCaption ) + "</th>" +
                    "<th>" + SanitizationHelper.Sanitize( alarmCaption ) + "</th>" +
                    "<th>" + SanitizationHelper.Sanitize( beginCaption ) + "</th>" +
                    "<th>" + SanitizationHelper.Sanitize( suppressedCaption ) + "</th>" +
                    "<th>" + SanitizationHelper.Sanitize( endCaption ) + "</th>" +
                    "<th>" + SanitizationHelper.Sanitize( durationCaption ) + "</th>" +
                   "</tr>" +
                  "</thead>"
                  );
        }

        private void RenderTableRow( StringBuilder stream, int rowCount, HistoricalAlarmInstance alarmInstance )
        {
            var begin = alarmInstance.Instance.Begin;
            var end = alarmInstance.Instance.End;
            var dateUntil = SessionHelper.CurrentAlarmProfile.Interval.Until;

            // An alarm that has not begun shows the sleeping icon; one with no end, or an end
            // after the profile's Until, counts as still active. For example, with Until at 10:00
            // an alarm ending at 10:05 is shown active and one ending at 09:55 is shown ended.
            var alarmImage = begin == null ? "AlarmSleeping.gif" : (end == null || end.Value > dateUntil ? "AlarmActive.gif" : "AlarmEnded.gif");

            // A non-empty note turns the first cell yellow.
            var style = !String.IsNullOrEmpty( alarmInstance.Instance.Note ) ? "background-color:#FFCC00;" : String.Empty;

            var device = alarmInstance.Resource != null ? alarmInstance.Resource.Device : null;
            var coordinates = alarmInstance.Instance.AlarmCoordinates.ToResource();
            // When no device is resolved, both name columns fall back to the raw alarm
            // coordinates.
            var deviceName = device != null ? DeviceFormatter.Name( device, NamingPriority.LongAliasThenLongName ) : coordinates.DeviceCoordinates.ToString();
            var resourceName = device != null && alarmInstance.Resource != null ? ResourceFormatter.Name( CultureInfo, alarmInstance.Resource, NamingPriority.LongAliasThenLongName) : coordinates.ResourceId.ToString();
            var alarmName = AlarmFormatter.GetAlarmName( CultureInfo, alarmInstance, TheSupervisor.Instance.AlarmComputer );
            // A zero or negative suppressed time leaves the cell empty.
            var alarmSuppressedTimeFormatted = alarmInstance.Suppressed > TimeSpan.Zero ? AlarmFormatter.TranslateAlarmElapsedTime( SessionHelper.CultureInfo, alarmInstance.Suppressed ) : String.Empty;
            // The begin column shows the instance's Created time rather than Begin.
            var alarmBeginFormatted = alarmInstance.Instance.Created.ToString( CultureInfo );
            var alarmEndingFormatted = end.HasValue ? end.Value.ToString( CultureInfo ) : String.Empty;
            // Duration is shown only when both begin and end are known.
            var alarmDurationFormatted = end.HasValue && begin.HasValue ? AlarmFormatter.TranslateAlarmElapsedTime( CultureInfo, alarmInstance.Duration ) : String.Empty;

            // The icon links to the alarm detail page in a new window, passing the instance's
            // persistence id as ai.
            stream.Append(
                String.Format( "<tr id=\"r{0}\">", rowCount ) +
                  "<td style=\"" + style + "\"></td>" +
                  String.Format( "<td><a target=\"_blank\" href=\"{0}?ai={1}\">", "/Alarms/AlarmHistory03_dets.aspx", alarmInstance.Instance.PersistenceState.Id ) +
                    "<img src=\"/media/img/Networks/Alarms/" + alarmImage + "\"/></a>" +
                   "</td>" +
                    "<td>" + SanitizationHelper.Sanitize( deviceName ) + "</td>" +
                    "<td>" + SanitizationHelper.Sanitize( resourceName ) + "</td>" +
                    "<td>" + SanitizationHelper.Sanitize( alarmName ) + "</td>" +
                    "<td>" + alarmBeginFormatted + "</td>" +
                    "<td>" + SanitizationHelper.Sanitize( alarmSuppressedTimeFormatted ) + "</td>" +
                   "<td>" + alarmEndingFormatted + "</td>" +
                   "<td>" + SanitizationHelper.Sanitize( alarmDurationFormatted ) + "</td>" +
                  "</tr>" );
        }
        /// <summary>
        /// Nothing to set here, because the captions are translated while the header is rendered.
        /// </summary>
        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
        }
        #endregion

    }
}
