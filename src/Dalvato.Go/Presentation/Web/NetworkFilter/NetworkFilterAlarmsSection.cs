/*
 * Renders the alarm filter panel as a heading and a three-row table of checkboxes for active,
 * confirmed and inactive alarms. The active box is always emitted checked and disabled. The
 * confirmed and inactive boxes take their checked state from ConfirmedChecked and SleepingChecked,
 * which are both true by default. Each label is translated with the section's culture and passed
 * through SanitizationHelper.Sanitize before insertion.
 */
using System.Text;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.NetworkFilter
{
    public sealed class NetworkFilterAlarmsSection : NetworkFilterSection
    {
        readonly StringBuilder _htmlStringBuilder = new StringBuilder();

        /// <summary>
        /// Attiva l'opzione del pannello "confermati"
        /// </summary>
        public bool ConfirmedChecked { get; set; }

        /// <summary>
        /// Attiva l'opzione del pannello "dormienti"
        /// </summary>
        public bool SleepingChecked { get; set; }

        public NetworkFilterAlarmsSection()
        {
            SleepingChecked = true;
            ConfirmedChecked = true;
        }

        public override string Render()
        {
            // The builder is kept on the instance, so it is emptied first; otherwise a second
            // Render call would return the previous markup followed by the new one.
            _htmlStringBuilder.Remove(0, _htmlStringBuilder.Length);
            string sAlarms = Translate(DictionaryConstants.ALARM_FILTER);

            //READ: Lasciare id=\"\" per evitare il wrapping di jqueryui che causa problemi col banner spostandoli in alto
            _htmlStringBuilder.Append("<h6><span id=\"\">" + SanitizationHelper.Sanitize(sAlarms) + "</span></h6>");
           
            _htmlStringBuilder.Append("<table id=\"sgnFilterShow_Alarms\">");

            // Each flag becomes either the shared checked="checked" attribute or an empty string,
            // which leaves that box unchecked.
            string checkedConfirmedAlarms = ConfirmedChecked ? CheckedAttribute : "";
            string checkedSleepingAlarms = SleepingChecked ? CheckedAttribute : "";
            string sActiveAlarms = Translate(DictionaryConstants.ACTIVE_ALARMS);
            string sConfirmedAlarms = Translate(DictionaryConstants.CONFIRMED_ALARMS);
            string sInactiveAlarms = Translate(DictionaryConstants.INACTIVE_ALARMS);

            _htmlStringBuilder.Append("<tr class=\"alrActive\"><th></th><td><input id=\"sgnFilterShow_chkAlrActive\" type=\"checkbox\" name=\"sgnFilterShow_chkAlrActive\" checked=\"checked\" disabled=\"disabled\" /><label for=\"sgnFilterShow_chkAlrActive\">" + SanitizationHelper.Sanitize(sActiveAlarms) + "</label></td></tr>");

            _htmlStringBuilder.Append("<tr class=\"alrConfirmed\"><th></th><td><input id=\"sgnFilterShow_chkAlrConfirmed\" type=\"checkbox\" name=\"sgnFilterShow_chkAlrConfirmed\" " + checkedConfirmedAlarms + " /><label for=\"sgnFilterShow_chkAlrConfirmed\">" + SanitizationHelper.Sanitize(sConfirmedAlarms) + "</label></td></tr>");

            // The inactive row carries display:none, so the box is in the markup with its checked
            // state but is hidden when the page loads.
            _htmlStringBuilder.Append("<tr class=\"alrSleeping\" style=\"display:none\"><th></th><td><input id=\"sgnFilterShow_chkAlrSleeping\" type=\"checkbox\" name=\"sgnFilterShow_chkAlrSleeping\" " + checkedSleepingAlarms + " /><label for=\"sgnFilterShow_chkAlrSleeping\">" + SanitizationHelper.Sanitize(sInactiveAlarms) + "</label></td></tr>");

            _htmlStringBuilder.Append("</table>");

            return _htmlStringBuilder.ToString();
        }
    }
}
