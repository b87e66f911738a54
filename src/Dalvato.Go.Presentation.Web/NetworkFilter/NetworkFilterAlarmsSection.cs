namespace Dalvato.Go.Presentation.Web.NetworkFilter {
    #region USING DIRECTIVES

    using System;
    using System.Text;

    using Dalvato.Go.Constants;

    #endregion USING DIRECTIVES

    /// <summary>
    /// Represents the class for representing the alarms section filter of the Network Filter UI.
    /// </summary>
    public sealed class NetworkFilterAlarmsSection : NetworkFilterSection {
        #region FIELDS

        /// <summary>
        /// The HTML string builder
        /// </summary>
        private readonly StringBuilder _htmlStringBuilder = new StringBuilder();

        #endregion FIELDS

        #region CONSTRUCTORS AND DESTRUCTORS

        /// <summary>
        /// Confirmed and inactive alarms start included; active alarms are always included because
        /// their checkbox is fixed on.
        /// </summary>
        public NetworkFilterAlarmsSection() {
            SleepingChecked = true;
            ConfirmedChecked = true;
        }
        #endregion CONSTRUCTORS AND DESTRUCTORS

        #region PROPERTIES

        /// <summary>
        /// Gets a value indicating whether [confirmed checked].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [confirmed checked]; otherwise, <c>false</c>.
        /// </value>
        public bool ConfirmedChecked { get; set; }

        /// <summary>
        /// Gets a value indicating whether [sleeping checked].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [sleeping checked]; otherwise, <c>false</c>.
        /// </value>
        public bool SleepingChecked { get; set; }

        #endregion PROPERTIES

        #region PUBLIC METHODS

        /// <summary>
        /// Renders this instance.
        /// </summary>
        /// <returns>the rendered html string</returns>
        public override string Render() {
            // The builder is cleared so repeated renders do not accumulate.
            _htmlStringBuilder.Remove(0, _htmlStringBuilder.Length);

            var title = Translate(DictionaryConstants.ALARM_FILTER);
            var confirmedChecked = ConfirmedChecked ? CheckedAttribute : string.Empty;
            var sleepingChecked = SleepingChecked ? CheckedAttribute : string.Empty;

            var active = Translate(DictionaryConstants.ACTIVE_ALARMS);
            var confirmed = Translate(DictionaryConstants.CONFIRMED_ALARMS);
            var inactive = Translate(DictionaryConstants.INACTIVE_ALARMS);

            _htmlStringBuilder.Append($"<h6><span id=\"\">{SanitizationHelper.Sanitize(title)}</span></h6>");
            _htmlStringBuilder.Append("<table id=\"sgnFilterShow_Alarms\">");
            // The active checkbox is always checked and disabled; disabled inputs are not
            // submitted with a form, so no value for it is posted.
            _htmlStringBuilder.Append($"<tr class=\"alrActive\"><th></th><td><input id=\"sgnFilterShow_chkAlrActive\" type=\"checkbox\" name=\"sgnFilterShow_chkAlrActive\" checked=\"checked\" disabled=\"disabled\" /><label for=\"sgnFilterShow_chkAlrActive\">{SanitizationHelper.Sanitize(active)}</label></td></tr>");
            _htmlStringBuilder.Append($"<tr class=\"alrConfirmed\"><th></th><td><input id=\"sgnFilterShow_chkAlrConfirmed\" type=\"checkbox\" name=\"sgnFilterShow_chkAlrConfirmed\" {confirmedChecked} /><label for=\"sgnFilterShow_chkAlrConfirmed\">{SanitizationHelper.Sanitize(confirmed)}</label></td></tr>");
            // The sleeping row is hidden with display:none, yet its checkbox keeps its checked
            // state and is still posted.
            _htmlStringBuilder.Append($"<tr class=\"alrSleeping\" style=\"display:none\"><th></th><td><input id=\"sgnFilterShow_chkAlrSleeping\" type=\"checkbox\" name=\"sgnFilterShow_chkAlrSleeping\" {sleepingChecked} /><label for=\"sgnFilterShow_chkAlrSleeping\">{SanitizationHelper.Sanitize(inactive)}</label></td></tr>");
            _htmlStringBuilder.Append("</table>");

            var htmlToShow = _htmlStringBuilder.ToString();
            return htmlToShow;
        }

        #endregion PUBLIC METHODS
    }
}
