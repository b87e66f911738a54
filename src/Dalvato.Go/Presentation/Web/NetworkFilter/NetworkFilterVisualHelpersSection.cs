/*
 * Renders the visual helpers part of the network filter. It always shows a checkbox for table
 * headers; when at least one legend flag is set, it adds a legend checkbox and a legend block. The
 * block holds up to four keyed sub-tables, each appended by a private method to the same builder
 * in a fixed order: network elements, element status, alarms status, controlling status. Callers
 * set the six boolean properties before calling Render. All six start false, so by default only
 * the table-headers checkbox appears.
 */
using System.Text;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.NetworkFilter
{
    public sealed class NetworkFilterVisualHelpersSection : NetworkFilterSection
    {
        /// <summary>
        /// Shared by Render and the four legend helpers, which append into it directly; Render
        /// clears it first so repeated calls don't accumulate markup.
        /// </summary>
        private readonly StringBuilder _htmlStringBuilder = new StringBuilder();

        /// <summary>
        /// Sets every flag to false, the same as their default values, so a new section shows no
        /// legend.
        /// </summary>
        public NetworkFilterVisualHelpersSection()
        {
            ShowTableLegendChecked = false;
            ShowTableHeadersChecked = false;
            ShowAlarmsStatusLegend = false;
            ShowElementStatusLegend = false;
            ShowNetworksElementLegend = false;
            ShowControllingStatusLegend = false;
        }

        /// <summary>
        /// Each of the four Show*Legend flags adds one sub-table to the legend, and any one of them
        /// being true also turns on the legend checkbox.
        /// </summary>
        public bool ShowAlarmsStatusLegend { get; set; }
        public bool ShowControllingStatusLegend { get; set; }
        public bool ShowElementStatusLegend { get; set; }
        public bool ShowNetworksElementLegend { get; set; }
        /// <summary>
        /// Decides only whether the header checkbox renders checked, not whether it renders at all.
        /// </summary>
        public bool ShowTableHeadersChecked { get; set; }
        /// <summary>
        /// Checked state of the legend checkbox, which itself appears only when ShowLegend is true.
        /// </summary>
        public bool ShowTableLegendChecked { get; set; }

        public override string Render()
        {
            _htmlStringBuilder.Remove(0, _htmlStringBuilder.Length);

            var sotTitle = Translate(1173);
            var chkTabHeadLabel = Translate(1174);
            // CheckedAttribute comes from the base section; the empty string leaves the box
            // unchecked.
            var tabHeadChecked = ShowTableHeadersChecked ? CheckedAttribute : "";

            // Every caption goes through SanitizationHelper.Sanitize before insertion; the markup
            // around it is literal.
            _htmlStringBuilder.Append("<h6><span id=\"\">" + SanitizationHelper.Sanitize(sotTitle) + "</span></h6>");
            _htmlStringBuilder.Append("<table id=\"sgnVisualShow_Helpers\">");
                                // The header checkbox is rendered unconditionally, before any
                                // legend check.
                                _htmlStringBuilder.Append("<tr><td><input id=\"sgnVisualShow_chkTabHead\" type=\"checkbox\" name=\"sgnVisualShow_chkTabHead\" " + tabHeadChecked + "/><label for=\"sgnVisualShow_chkTabHead\">" + SanitizationHelper.Sanitize(chkTabHeadLabel) + "</label></td></tr>");

            // ShowLegend is evaluated here and again below; the flags don't change during Render,
            // so both checks agree and the legend checkbox and block appear together.
            if (ShowLegend())
            {
                var chkLegendChecked = ShowTableLegendChecked ? CheckedAttribute : "";
                var chkLegendLabel = Translate(DictionaryConstants.Legend);
                // The same translated Legend caption serves as the checkbox label here and as the
                // block heading below.
                _htmlStringBuilder.Append("<tr><td><input id=\"sgnVisualShow_chkLegend\" type=\"checkbox\" name=\"sgnVisualShow_chkLegend\" " + chkLegendChecked + "/><label for=\"sgnVisualShow_chkLegend\">" + SanitizationHelper.Sanitize(chkLegendLabel) + "</label></td></tr>");
            }

            // This empty row is appended whether or not the legend checkbox is present.
            _htmlStringBuilder.Append("<tr><td></td></tr>");
            _htmlStringBuilder.Append("</table>");

            // The legend block sits after the closing table tag, in its own span, not inside the
            // helpers table.
            if (ShowLegend())
            {
                var legendLabel = Translate(DictionaryConstants.Legend);
                // The span's id uses the sgnVisualShow_ prefix shared with the two checkbox ids.
                _htmlStringBuilder.Append("<span id=\"sgnVisualShow_wrpLegend\" class=\"wrpSuperGridNetworkTable\">");
                                    _htmlStringBuilder.Append("<h6><span id=\"\">" + SanitizationHelper.Sanitize(legendLabel) + "</span></h6>");
                                    // The four helpers below each append a full tr to this table,
                                    // so they must run between its opening and closing tags.
                                    _htmlStringBuilder.Append("<table class=\"legend\">");
                                        // Example: with only ShowAlarmsStatusLegend and
                                        // ShowControllingStatusLegend true, the legend holds the
                                        // alarms sub-table followed by the states sub-table.
                                        if (ShowNetworksElementLegend)
                                        {
                                            RenderNetworksElementsStatus();
                                        }

                                        if (ShowElementStatusLegend)
                                        {
                                            RenderElementsStatus();
                                        }

                                        if (ShowAlarmsStatusLegend)
                                        {
                                            RenderAlarmsStatusLegend();
                                        }

                                        if (ShowControllingStatusLegend)
                                        {
                                            RenderControllingStatusLegend();
                                        }
                                    // Closed whatever flags are set; with ShowLegend true, at
                                    // least one helper has added a row.
                                    _htmlStringBuilder.Append("</table>");
                _htmlStringBuilder.Append("</span>");
            }

            return _htmlStringBuilder.ToString();
        }

        /// <summary>
        /// Appends one row holding a heading and a keys table of three entries, styled by the
        /// alrActive, alrConfirmed and alrSleeping row classes.
        /// </summary>
        private void RenderAlarmsStatusLegend()
        {
            string lblAlarms = Translate(DictionaryConstants.ALARMS);
            string lblActiveAlarms = Translate(DictionaryConstants.ACTIVE_ALARMS);
            string lblConfirmedAlarms = Translate(DictionaryConstants.CONFIRMED_ALARMS);
            string lblInactiveAlarms = Translate(DictionaryConstants.INACTIVE_ALARMS);
            
            _htmlStringBuilder.Append("<tr>");
                _htmlStringBuilder.Append("<td>");
                    _htmlStringBuilder.Append("<h6><span id=\"\">" + SanitizationHelper.Sanitize(lblAlarms) + "</span></h6>");
                    _htmlStringBuilder.Append("<table class=\"keys\">");
                        _htmlStringBuilder.Append("<tbody>");
                            // Each key row is an empty th, coloured by the row class, beside a
                            // caption td.
                            _htmlStringBuilder.Append("<tr class=\"alrActive\">");
                                _htmlStringBuilder.Append("<th></th><td>" + SanitizationHelper.Sanitize(lblActiveAlarms) + "</td>");
                            _htmlStringBuilder.Append("</tr>");

                            _htmlStringBuilder.Append("<tr class=\"alrConfirmed\">");
                                _htmlStringBuilder.Append("<th></th><td>" + SanitizationHelper.Sanitize(lblConfirmedAlarms) + "</td>");
                            _htmlStringBuilder.Append("</tr>");

                            // The inactive-alarms caption is paired with the alrSleeping class.
                            _htmlStringBuilder.Append("<tr class=\"alrSleeping\">");
                                _htmlStringBuilder.Append("<th></th><td>" + SanitizationHelper.Sanitize(lblInactiveAlarms) + "</td>");
                            _htmlStringBuilder.Append("</tr>");
                        _htmlStringBuilder.Append("</tbody>");
                    _htmlStringBuilder.Append("</table>");
                _htmlStringBuilder.Append("</td>");
            _htmlStringBuilder.Append("</tr>");
        }

        /// <summary>
        /// Appends one row with four entries, each showing an on image and an off image before its
        /// caption, in the order cooling, defrosting, fan, door.
        /// </summary>
        private void RenderControllingStatusLegend()
        {
            string lblStates = Translate(DictionaryConstants.STATES);
            string lblCooling = Translate(349);
            string lblDefrosting = Translate(548);
            string lblFan = Translate(350);
            string lblDoor = Translate(971);

            _htmlStringBuilder.Append("<tr>");
                _htmlStringBuilder.Append("<td>");
                    _htmlStringBuilder.Append("<h6><span id=\"\">" + SanitizationHelper.Sanitize(lblStates) + "</span></h6>");
                    _htmlStringBuilder.Append("<table class=\"keys\">");
                        _htmlStringBuilder.Append("<tbody>");
                            // Image paths are fixed absolute site paths; only the captions pass
                            // through translation and sanitizing.
                            _htmlStringBuilder.Append("<tr>");
                                // The two images in each row appear in On then Off order.
                                _htmlStringBuilder.Append("<th class=\"ico\"><img src=\"/media/img/Networks/Devices/CompressorOn.gif\" /></th>");
                                _htmlStringBuilder.Append("<th class=\"ico\"><img src=\"/media/img/Networks/Devices/CompressorOff.gif\" /></th>");
                                _htmlStringBuilder.Append("<td>" + SanitizationHelper.Sanitize(lblCooling) + "</td>");
                            _htmlStringBuilder.Append("</tr>");

                            _htmlStringBuilder.Append("<tr>");
                                _htmlStringBuilder.Append("<th class=\"ico\"><img src=\"/media/img/Networks/Devices/DefrostOn.gif\" /></th>");
                                _htmlStringBuilder.Append("<th class=\"ico\"><img src=\"/media/img/Networks/Devices/DefrostOff.gif\" /></th>");
                                _htmlStringBuilder.Append("<td>" + SanitizationHelper.Sanitize(lblDefrosting) + "</td>");
                            _htmlStringBuilder.Append("</tr>");

                            _htmlStringBuilder.Append("<tr>");
                                _htmlStringBuilder.Append("<th class=\"ico\"><img src=\"/media/img/Networks/Devices/FanOn.gif\" /></th>");
                                _htmlStringBuilder.Append("<th class=\"ico\"><img src=\"/media/img/Networks/Devices/FanOff.gif\" /></th>");
                                _htmlStringBuilder.Append("<td>" + SanitizationHelper.Sanitize(lblFan) + "</td>");
                            _htmlStringBuilder.Append("</tr>");

                            _htmlStringBuilder.Append("<tr>");
                                _htmlStringBuilder.Append("<th class=\"ico\"><img src=\"/media/img/Networks/Devices/DoorOn.gif\" /></th>");
                                _htmlStringBuilder.Append("<th class=\"ico\"><img src=\"/media/img/Networks/Devices/DoorOff.gif\" /></th>");
                                _htmlStringBuilder.Append("<td>" + SanitizationHelper.Sanitize(lblDoor) + "</td>");
                            _htmlStringBuilder.Append("</tr>");
                        _htmlStringBuilder.Append("</tbody>");
                    _htmlStringBuilder.Append("</table>");
                _htmlStringBuilder.Append("</td>");
            _htmlStringBuilder.Append("</tr>");
        }

        /// <summary>
        /// Appends one row with six device-status entries, told apart by the colour modifiers on
        /// the hdwDevice class: none, green, red, gray, disabled, then gray again.
        /// </summary>
        private void RenderElementsStatus()
        {
            string lblElements = Translate(1280);
            string lblNormal = Translate(1206);
            string lblNew = Translate(DictionaryConstants.NEW);
            string lblUnknown = Translate(DictionaryConstants.UNKNOWN);
            string lblDetected = Translate(DictionaryConstants.NOT_DETECTED_MALE);
            string lblNoConnect = Translate(DictionaryConstants.OUT_OF_NETWORK);
            // Uses the two-argument Translate overload, the only caption in this file that does.
            string lblAlarmWithoutValue = Translate(212, 0);

            _htmlStringBuilder.Append("<tr>");
                _htmlStringBuilder.Append("<td>");
                    _htmlStringBuilder.Append("<h6><span id=\"\">" + SanitizationHelper.Sanitize(lblElements) + "</span></h6>");
                    _htmlStringBuilder.Append("<table class=\"keys\">");
                        _htmlStringBuilder.Append("<tbody>");
                            // The plain hdwDevice row, with no modifier, carries the normal
                            // caption from id 1206.
                            _htmlStringBuilder.Append("<tr class=\"hdwDevice\">");
                                _htmlStringBuilder.Append("<th></th><td>" + SanitizationHelper.Sanitize(lblNormal) + "</td>");
                            _htmlStringBuilder.Append("</tr>");

                            _htmlStringBuilder.Append("<tr class=\"hdwDevice green\">");
                                _htmlStringBuilder.Append("<th></th><td>" + SanitizationHelper.Sanitize(lblNew) + "</td>");
                            _htmlStringBuilder.Append("</tr>");

                            _htmlStringBuilder.Append("<tr class=\"hdwDevice red\">");
                                _htmlStringBuilder.Append("<th></th><td>" + SanitizationHelper.Sanitize(lblUnknown) + "</td>");
                            _htmlStringBuilder.Append("</tr>");

                            _htmlStringBuilder.Append("<tr class=\"hdwDevice gray\">");
                                _htmlStringBuilder.Append("<th></th><td>" + SanitizationHelper.Sanitize(lblDetected) + "</td>");
                            _htmlStringBuilder.Append("</tr>");

                            // This entry also marks its th as disabled, on top of the row class.
                            _htmlStringBuilder.Append("<tr class=\"hdwDevice disabled\">");
                                _htmlStringBuilder.Append("<th class=\"disabled\"></th><td>" + SanitizationHelper.Sanitize(lblNoConnect) + "</td>");
                            _htmlStringBuilder.Append("</tr>");

                            // Shares the gray row class with the not-detected entry; the nolink
                            // class on its th is what sets it apart.
                            _htmlStringBuilder.Append("<tr class=\"hdwDevice gray\">");
                                _htmlStringBuilder.Append("<th class=\"nolink\"></th><td>" + SanitizationHelper.Sanitize(lblAlarmWithoutValue) + "</td>");
                            _htmlStringBuilder.Append("</tr>");                       
                        _htmlStringBuilder.Append("</tbody>");
                    _htmlStringBuilder.Append("</table>");
                _htmlStringBuilder.Append("</td>");
            _htmlStringBuilder.Append("</tr>");
        }

        /// <summary>
        /// Appends one row with six entries, one per network element kind: interface, device, then
        /// analog, digital, state and alarm resources, each styled by its hdw row class.
        /// </summary>
        private void RenderNetworksElementsStatus()
        {
            string lblNetworks = Translate(1271);
            string lblInterface = Translate(DictionaryConstants.INTERFACE);
            string lblDevice = Translate(DictionaryConstants.DEVICE);
            string lblAnalogInput = Translate(142);
            string lblDigitalInput = Translate(143);
            string lblState = Translate(DictionaryConstants.STATE);
            string lblAlarm = Translate(DictionaryConstants.ALARM);

            _htmlStringBuilder.Append("<tr>");
                _htmlStringBuilder.Append("<td>");
                    _htmlStringBuilder.Append("<h6><span id=\"\">" + SanitizationHelper.Sanitize(lblNetworks) + "</span></h6>");
                    _htmlStringBuilder.Append("<table class=\"keys\">");
                        _htmlStringBuilder.Append("<tbody>");
                            // These row classes differ from the elements legend, where hdwDevice
                            // takes colour modifiers instead.
                            _htmlStringBuilder.Append("<tr class=\"hdwInterface\">");
                                _htmlStringBuilder.Append("<th></th><td>" + SanitizationHelper.Sanitize(lblInterface) + "</td>");
                            _htmlStringBuilder.Append("</tr>");

                            _htmlStringBuilder.Append("<tr class=\"hdwDevice\">");
                                _htmlStringBuilder.Append("<th></th><td>" + SanitizationHelper.Sanitize(lblDevice) + "</td>");
                            _htmlStringBuilder.Append("</tr>");

                            // The analog and digital input captions use numeric dictionary ids;
                            // the others use named constants.
                            _htmlStringBuilder.Append("<tr class=\"hdwResAnalog\">");
                                _htmlStringBuilder.Append("<th></th><td>" + SanitizationHelper.Sanitize(lblAnalogInput) + "</td>");
                            _htmlStringBuilder.Append("</tr>");

                            _htmlStringBuilder.Append("<tr class=\"hdwResDigital\">");
                                _htmlStringBuilder.Append("<th></th><td>" + SanitizationHelper.Sanitize(lblDigitalInput) + "</td>");
                            _htmlStringBuilder.Append("</tr>");                        
                                                            
                            _htmlStringBuilder.Append("<tr class=\"hdwResState\">");
                                _htmlStringBuilder.Append("<th></th><td>" + SanitizationHelper.Sanitize(lblState) + "</td>");
                            _htmlStringBuilder.Append("</tr>");

                            _htmlStringBuilder.Append("<tr class=\"hdwResAlarm\">");
                                _htmlStringBuilder.Append("<th></th><td>" + SanitizationHelper.Sanitize(lblAlarm) + "</td>");
                            _htmlStringBuilder.Append("</tr>");
                        _htmlStringBuilder.Append("</tbody>");
                    _htmlStringBuilder.Append("</table>");
                _htmlStringBuilder.Append("</td>");
            _htmlStringBuilder.Append("</tr>");
        }

        /// <summary>
        /// True when any of the four legend flags is set; the two table-level checked flags play no
        /// part.
        /// </summary>
        private bool ShowLegend()
        {
            return ShowAlarmsStatusLegend || ShowControllingStatusLegend
                   || ShowElementStatusLegend || ShowNetworksElementLegend;
        }
    }
}
