using System;
using System.Text;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.NetworkFilter
{
    /// <summary>
    /// This class allows to filter by visual property.
    /// </summary>
    public sealed class NetworkFilterVisualHelpersSection : NetworkFilterSection
    {
        #region Fields

        /// <summary>
        /// The Html string builder.
        /// </summary>
        readonly StringBuilder _htmlStringBuilder = new StringBuilder();

        #endregion Fields

        #region Contructors

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkFilterVisualHelpersSection"/> class.
        /// </summary>
        public NetworkFilterVisualHelpersSection()
        {
            // All legend and checkbox flags start off, so Render emits only the table-headers
            // checkbox until a caller turns a legend on.
            ShowTableLegendChecked = false;
            ShowTableHeadersChecked = false;
            ShowAlarmsStatusLegend = false;
            ShowElementStatusLegend = false;
            ShowNetworksElementLegend = false;
            ShowControllingStatusLegend = false;
        }

        #endregion Contructors

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether [show alarms status legend].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show alarms status legend]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowAlarmsStatusLegend { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show controlling status legend].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show controlling status legend]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowControllingStatusLegend { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show element status legend].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show element status legend]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowElementStatusLegend { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show networks element legend].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show networks element legend]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowNetworksElementLegend { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show table headers checked].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show table headers checked]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowTableHeadersChecked { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show table legend checked].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show table legend checked]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowTableLegendChecked { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Renders the list of alarms status (active, confirmed, expired).
        /// </summary>
        private void RenderAlarmsStatusLegend()
        {
            // Each label goes through Translate, and every translated string is passed to
            // SanitizationHelper.Sanitize before it is concatenated into HTML. The images and
            // class names are fixed literals and are appended as they are.
            var alarmsString = Translate(DictionaryConstants.ALARMS);
            var activeString = Translate(DictionaryConstants.ACTIVE_ALARMS);
            var confirmedString = Translate(DictionaryConstants.CONFIRMED_ALARMS);
            var expiredString = Translate(DictionaryConstants.INACTIVE_ALARMS);

            // Each legend block is wrapped in its own row and cell, so it becomes one row of the
            // outer "legend" table that Render opens.
            _htmlStringBuilder.Append("<tr><td>");

            _htmlStringBuilder.Append("<h6><span id=\"\">" + SanitizationHelper.Sanitize(alarmsString) + "</span></h6><table class=\"keys\"><tbody>");

            // The row classes alrActive, alrConfirmed and alrSleeping carry the visual marker,
            // which is why the th cell is empty. The order here is the order shown to the user.
            _htmlStringBuilder.Append("<tr class=\"alrActive\"><th></th><td>" + SanitizationHelper.Sanitize(activeString) + "</td></tr>");
            _htmlStringBuilder.Append("<tr class=\"alrConfirmed\"><th></th><td>" + SanitizationHelper.Sanitize(confirmedString) + "</td></tr>");
            _htmlStringBuilder.Append("<tr class=\"alrSleeping\"><th></th><td>" + SanitizationHelper.Sanitize(expiredString) + "</td></tr>");

            _htmlStringBuilder.Append("</tbody></table>");

            _htmlStringBuilder.Append("</td></tr>");
        }

        /// <summary>
        /// Renders the list of elements statuses (compressor, defrost, fan, door).
        /// </summary>
        private void RenderControllingStatusLegend()
        {
            // Each state row shows two icons, the On image first and then the Off image, followed
            // by one label, so every row has three cells.
            var statesString = Translate(DictionaryConstants.STATES);
            var compressorString = Translate(349);
            var defrostString = Translate(548);
            var fanString = Translate(350);
            var doorString = Translate(971);

            _htmlStringBuilder.Append("<tr><td>");

            _htmlStringBuilder.Append("<h6><span id=\"\">" + SanitizationHelper.Sanitize(statesString) + "</span></h6><table class=\"keys\"><tbody>");

            // The trailing comments name the attribute each fragment belongs to. The src path is
            // split across three Append calls, so a path edit touches only the middle call.
            _htmlStringBuilder.Append("<tr><th class=\"ico\"><img src=\""); // class="ico"
            _htmlStringBuilder.Append("/media/img/Networks/Devices/CompressorOn.gif"); // src
            _htmlStringBuilder.Append("\" /></th>"); // src

            _htmlStringBuilder.Append("<th class=\"ico\"><img src=\""); // class="ico"
            _htmlStringBuilder.Append("/media/img/Networks/Devices/CompressorOff.gif"); // src
            _htmlStringBuilder.Append("\" /></th>"); // src
            _htmlStringBuilder.Append("<td>" + SanitizationHelper.Sanitize(compressorString) + "</td></tr>");

            _htmlStringBuilder.Append("<tr><th class=\"ico\"><img src=\""); // class="ico"
            _htmlStringBuilder.Append("/media/img/Networks/Devices/DefrostOn.gif"); // src
            _htmlStringBuilder.Append("\" /></th>"); // src

            _htmlStringBuilder.Append("<th class=\"ico\"><img src=\""); // class="ico"
            _htmlStringBuilder.Append("/media/img/Networks/Devices/DefrostOff.gif"); // src
            _htmlStringBuilder.Append("\" /></th>"); // src
            _htmlStringBuilder.Append("<td>" + SanitizationHelper.Sanitize(defrostString) + "</td></tr>");

            _htmlStringBuilder.Append("<tr><th class=\"ico\"><img src=\""); // class="ico"
            _htmlStringBuilder.Append("/media/img/Networks/Devices/FanOn.gif"); // src
            _htmlStringBuilder.Append("\" /></th>"); // src

            _htmlStringBuilder.Append("<th class=\"ico\"><img src=\""); // class="ico"
            _htmlStringBuilder.Append("/media/img/Networks/Devices/FanOff.gif"); // src
            _htmlStringBuilder.Append("\" /></th>"); // src
            _htmlStringBuilder.Append("<td>" + SanitizationHelper.Sanitize(fanString) + "</td></tr>");

            _htmlStringBuilder.Append("<tr><th class=\"ico\"><img src=\""); // class="ico"
            _htmlStringBuilder.Append("/media/img/Networks/Devices/DoorOn.gif"); // src
            _htmlStringBuilder.Append("\" /></th>"); // src

            _htmlStringBuilder.Append("<th class=\"ico\"><img src=\""); // class="ico"
            _htmlStringBuilder.Append("/media/img/Networks/Devices/DoorOff.gif"); // src
            _htmlStringBuilder.Append("\" /></th>"); // src
            _htmlStringBuilder.Append("<td>" + SanitizationHelper.Sanitize(doorString) + "</td></tr>");

            _htmlStringBuilder.Append("</tbody></table>");

            _htmlStringBuilder.Append("</td></tr>");
        }

        /// <summary>
        /// Renders the list of elements statuses (enabled, new, not supported, not detected, out of network).
        /// </summary>
        private void RenderElementsStatus()
        {
            // The rows below show, in order: enabled, new, not supported, not detected, out of
            // network and unknown. They differ only by their CSS classes on hdwDevice.
            var elementsString = Translate(1280); // Element state
            var enabledString = Translate(1206); // Enabled controller
            var newString = Translate(DictionaryConstants.NEW);
            var notSupportedString = Translate(DictionaryConstants.NOT_SUPPORTED);
            var notDetectedString = Translate(DictionaryConstants.NOT_DETECTED_MALE);
            var outNetworkString = Translate(DictionaryConstants.OUT_OF_NETWORK);
            // This is the only Translate call here with a second argument.
            var unknownString = Translate(212, 0); // Unknown

            _htmlStringBuilder.Append("<tr><td>");

            // The opening tr for the first (enabled) row is appended at the end of this string,
            // and its closing tag comes in the next Append. Keep the two calls together when
            // reordering rows.
            _htmlStringBuilder.Append("<h6><span id=\"\">" + SanitizationHelper.Sanitize(elementsString) + "</span></h6><table class=\"keys\"><tbody><tr class=\"hdwDevice\">");
            _htmlStringBuilder.Append("<th></th><td>" + SanitizationHelper.Sanitize(enabledString) + "</td></tr><tr class=\"hdwDevice green\"><th></th><td>" + SanitizationHelper.Sanitize(newString) + "</td></tr>");
            _htmlStringBuilder.Append("<tr class=\"hdwDevice red\"><th></th><td>" + SanitizationHelper.Sanitize(notSupportedString) + "</td></tr>");
            _htmlStringBuilder.Append("<tr class=\"hdwDevice gray\"><th></th><td>" + SanitizationHelper.Sanitize(notDetectedString) + "</td></tr>");
            // The out-of-network row also marks its th as disabled, and the unknown row below
            // marks its th as nolink. The "gray" class alone is shared with the not-detected row.
            _htmlStringBuilder.Append("<tr class=\"hdwDevice disabled\"><th class=\"disabled\"></th><td>" + SanitizationHelper.Sanitize(outNetworkString) + "</td></tr>");
            _htmlStringBuilder.Append("<tr class=\"hdwDevice gray\"><th class=\"nolink\"></th><td>" + SanitizationHelper.Sanitize(unknownString) + "</td></tr>");
            _htmlStringBuilder.Append("</tbody></table>");

            _htmlStringBuilder.Append("</td></tr>");
        }

        /// <summary>
        /// Renders the list of networks elements.
        /// </summary>
        private void RenderNetworksElementsStatus()
        {
            // The whole table is built in one Append, with rows in the order interface, device,
            // analog resource, digital resource, state and alarm.
            var networkElementsString = Translate(1271);
            var interfaceString = Translate(DictionaryConstants.INTERFACE);
            var deviceString = Translate(DictionaryConstants.DEVICE);
            var analogResourceString = Translate(142);
            var digitalResourceString = Translate(143);
            var stateString = Translate(DictionaryConstants.STATE);
            var alarmString = Translate(DictionaryConstants.ALARM);

            _htmlStringBuilder.Append("<tr><td>");

            _htmlStringBuilder.Append("<h6><span id=\"\">" + SanitizationHelper.Sanitize(networkElementsString) + "</span></h6><table class=\"keys\"><tbody>" + 
                "<tr class=\"hdwInterface\"><th></th><td>" + SanitizationHelper.Sanitize(interfaceString) + "</td></tr>" 
                + "<tr class=\"hdwDevice\"><th></th><td>" + SanitizationHelper.Sanitize(deviceString) + "</td></tr>" 
                + "<tr class=\"hdwResAnalog\"><th></th><td>" + SanitizationHelper.Sanitize(analogResourceString) + "</td></tr>" 
                + "<tr class=\"hdwResDigital\"><th></th><td>" + SanitizationHelper.Sanitize(digitalResourceString) + "</td></tr>" 
                + "<tr class=\"hdwResState\"><th></th><td>" + SanitizationHelper.Sanitize(stateString) + "</td></tr>" 
                + "<tr class=\"hdwResAlarm\"><th></th><td>" + SanitizationHelper.Sanitize(alarmString) + "</td></tr>" +
                "</tbody></table>");

            _htmlStringBuilder.Append("</td></tr>");
        }

        /// <summary>
        /// Indicates if the legend should be rendered.
        /// </summary>
        /// <returns></returns>
        private bool ShowLegend()
        {
            // The legend checkbox and the legend block are emitted only when at least one legend
            // kind is enabled. If all four flags are false, Render outputs just the table-headers
            // option.
            return ShowAlarmsStatusLegend || ShowControllingStatusLegend || ShowElementStatusLegend || ShowNetworksElementLegend;
        }

        /// <summary>
        /// Method that renders the HTML for list sections.
        /// </summary>
        /// <returns></returns>
        public override string Render()
        {
            // The builder is a field that is reused across calls, so it is cleared first. Without
            // this, a second Render would return the previous output followed by the new one.
            _htmlStringBuilder.Remove(0, _htmlStringBuilder.Length);
            var showStatesString = Translate(1173); // Show
            var tableHeadersString = Translate(1174); // Table headers
            // CheckedAttribute is inserted into the input tag only when the flag is set. Otherwise
            // an empty string leaves the checkbox unchecked.
            var chkheadersString = ShowTableHeadersChecked ? CheckedAttribute : "";

            _htmlStringBuilder.Append("<h6><span id=\"\">" + SanitizationHelper.Sanitize(showStatesString) + "</span></h6>");
            _htmlStringBuilder.Append("<table id=\"sgnVisualShow_Helpers\">");
            _htmlStringBuilder.Append("<tr><td><input id=\"sgnVisualShow_chkTabHead\" type=\"checkbox\" name=\"sgnVisualShow_chkTabHead\" " + chkheadersString + "/>");
            _htmlStringBuilder.Append("<label for=\"sgnVisualShow_chkTabHead\">" + SanitizationHelper.Sanitize(tableHeadersString) + "</label></td></tr>");

            // The legend toggle is only offered when there is a legend to toggle.
            if (ShowLegend())
            {
                var chkLegendString = ShowTableLegendChecked ? CheckedAttribute : "";
                var legendString = Translate(DictionaryConstants.Legend);

                _htmlStringBuilder.Append("<tr><td><input id=\"sgnVisualShow_chkLegend\" type=\"checkbox\" name=\"sgnVisualShow_chkLegend\" " + chkLegendString + "/>");
                _htmlStringBuilder.Append("<label for=\"sgnVisualShow_chkLegend\">" + SanitizationHelper.Sanitize(legendString) + "</label></td></tr>");
            }

            // An empty row is always appended before the options table closes.
            _htmlStringBuilder.Append("<tr><td></td></tr>");
            _htmlStringBuilder.Append("</table>");

            // The same condition is checked again here because the legend content sits after the
            // options table, outside it. The span wrapper keeps the legend separate from the
            // checkbox.
            if (ShowLegend())
            {
                var legendString = Translate(DictionaryConstants.Legend);

                _htmlStringBuilder.Append("<span id=\"sgnVisualShow_wrpLegend\" class=\"wrpSuperGridNetworkTable\">");
                _htmlStringBuilder.Append("<h6><span id=\"\">" + SanitizationHelper.Sanitize(legendString) + "</span></h6>");
                _htmlStringBuilder.Append("<table class=\"legend\">");

                // The legend sections appear in this fixed order no matter which flags are set:
                // network elements, element status, alarms, then controlling states. Each section
                // adds one row to the "legend" table.
                if (ShowNetworksElementLegend)
                    RenderNetworksElementsStatus();
                if (ShowElementStatusLegend)
                    RenderElementsStatus();
                if (ShowAlarmsStatusLegend)
                    RenderAlarmsStatusLegend();
                if (ShowControllingStatusLegend)
                    RenderControllingStatusLegend();

                _htmlStringBuilder.Append("</table></span>");
            }

            return _htmlStringBuilder.ToString();
        }

        #endregion Methods
    }
}
