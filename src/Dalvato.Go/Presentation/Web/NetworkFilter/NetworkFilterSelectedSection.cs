/*
 * Renders a translated heading and a fieldset of three radio buttons, valued 0, 1 and 2 and
 * labelled with the all, acknowledged-alarm and ending-alarm captions. All three share one name,
 * so only one can be chosen.
 */
using System.Text;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.NetworkFilter
{
    public class NetworkFilterSelectedSection : NetworkFilterSection
    {
        /// <summary>
        /// Reused per instance and emptied at the start of each Render.
        /// </summary>
        private readonly StringBuilder _htmlStringBuilder = new StringBuilder();

        public override string Render()
        {
            _htmlStringBuilder.Remove(0, _htmlStringBuilder.Length);

            // Captions come from numeric dictionary ids, and each one is sanitized when appended.
            var elementsLabel = Translate(1176);
            var ackAlarmLabel = Translate(30017);
            var endingAlarmLabel = Translate(30042);
            var allLabel = Translate(DictionaryConstants.ALL);

            _htmlStringBuilder.Append("<h6><span id=\"\">" + SanitizationHelper.Sanitize(elementsLabel) + "</span></h6>");
            // The table and fieldset ids are fixed strings, not derived per instance.
            _htmlStringBuilder.Append("<table id=\"sgnFilterShow_Selected\">");
                                _htmlStringBuilder.Append("<tr class=\"hdwResAnalog\"><th></th><td>");
                                _htmlStringBuilder.Append("<fieldset name=\"sgnFilterShow_radSelectedFieldset\" id=\"sgnFilterShow_radSelectedFieldset\" >");
                                // No button carries a checked attribute, so the group renders with
                                // nothing selected.
                                _htmlStringBuilder.Append("<input type=\"radio\" name=\"sgnFilterShow_radSelected\" id=\"sgnFilterShow_radSelected0\" value=\"0\"/>" + SanitizationHelper.Sanitize(allLabel) + "<br />");
                                _htmlStringBuilder.Append("<input type=\"radio\" name=\"sgnFilterShow_radSelected\" id=\"sgnFilterShow_radSelected1\" value=\"1\"/>" + SanitizationHelper.Sanitize(ackAlarmLabel) + "<br />");
                                _htmlStringBuilder.Append("<input type=\"radio\" name=\"sgnFilterShow_radSelected\" id=\"sgnFilterShow_radSelected2\" value=\"2\"/>" + SanitizationHelper.Sanitize(endingAlarmLabel) + "<br />");
                                _htmlStringBuilder.Append("</fieldset>");
                                _htmlStringBuilder.Append("</td></tr>");
            _htmlStringBuilder.Append("</table>");
            return _htmlStringBuilder.ToString();
        }
    }
}
