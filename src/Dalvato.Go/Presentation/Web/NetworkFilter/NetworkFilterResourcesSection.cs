/*
 * Renders the resource-type filter: four checkboxes for analog inputs, digital inputs, states and
 * alarms, each starting checked by default. Render chooses the layout from HideLabels. With
 * labels, all four rows go in one table with a visible label per box. Without them, each box gets
 * its own inline-block table and its translated text moves into the row's Title attribute. Both
 * layouts use the same input ids and names in the same order, and only the inline layout can add
 * the description text box controlled by ShowDescriptionFilter. The row helpers append to the
 * shared builder without clearing it, so they rely on the calling method having emptied it first.
 */
using System.Collections.Generic;
using System.Text;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;

namespace Dalvato.Go.Presentation.Web.NetworkFilter
{
    public class NetworkFilterResourcesSection : NetworkFilterSection
    {
        /// <summary>
        /// Cleared at the start of RenderInLine and RenderWithLabels, then filled by their
        /// per-checkbox helpers.
        /// </summary>
        readonly StringBuilder _htmlStringBuilder = new StringBuilder();

        public bool DigitalChecked { get; set; }

        public bool StatesChecked { get; set; }

        public bool AlarmChecked { get; set; }

        public bool AnalogChecked { get; set; }


        /// <summary>
        /// Se impostato, le opzioni vengono rese in linea senza etichette.
        /// </summary>
        public bool HideLabels { get; set; }

        /// <summary>
        /// Read only by RenderInLine. It defaults to false, so the description input is omitted
        /// unless a caller sets it.
        /// </summary>
        public bool ShowDescriptionFilter { get; set; }

        public NetworkFilterResourcesSection()
        {
            AnalogChecked = true;
            DigitalChecked = true;
            StatesChecked = true;
            AlarmChecked = true;
        }

        public override string Render()
        {
            // HideLabels defaults to false, so a new instance renders the labelled table.
            if (HideLabels == false)
                return RenderWithLabels();

            return RenderInLine();
        }

        private string RenderInLine()
        {
            _htmlStringBuilder.Remove(0, _htmlStringBuilder.Length);

            string resToken = Translate(1176);//resources

            _htmlStringBuilder.Append(
                "<h6><span id=\"\">" + SanitizationHelper.Sanitize(resToken) + "</span></h6>");

            if (ShowDescriptionFilter)
            {
                _htmlStringBuilder.Append(
                "<table id=\"sgnFilterShow_ResourcesDescription\">" +
                    "<tr class=\"sgnFilterShow_ResourcesDescription_labelRow\"><td><label>" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.DESCRIPTION)) + "</label></td></tr>" +
                    "<tr><td><input id=\"sgnFilterShow_inpResDescription\" name=\"sgnFilterShow_inpResDescription\" type=\"text\" value=\"\" style=\"width:150px;\" /></td></tr>" +
                "</table>");
            }

            RenderInLineCheckbox("hdwResAnalog", "sgnFilterShow_chkResAnalog", AnalogChecked, Translate(DictionaryConstants.ANALOG_INPUTS));
            RenderInLineCheckbox("hdwResDigital", "sgnFilterShow_chkResDigital", DigitalChecked, Translate(DictionaryConstants.DIGITAL_INPUTS));
            RenderInLineCheckbox("hdwResState", "sgnFilterShow_chkResState", StatesChecked, Translate(DictionaryConstants.STATES));
            RenderInLineCheckbox("hdwResAlarm", "sgnFilterShow_chkResAlarm", AlarmChecked, Translate(DictionaryConstants.ALARMS));

            return _htmlStringBuilder.ToString();
        }

        /// <summary>
        /// Appends one self-contained table per call, each with the table id
        /// sgnFilterShow_Resources and a row class naming the resource type. The description is
        /// sanitized into the Title attribute, because this layout has no label element.
        /// </summary>
        private void RenderInLineCheckbox(string className, string inputId, bool startsChecked, string description)
        {
            var checkedVal = startsChecked ? CheckedAttribute : "";
            _htmlStringBuilder.Append(
            "<table id=\"sgnFilterShow_Resources\" style=\"display: inline-block;margin-right:0\">\r\n" +
                "                <tr class=\"" + className + "\" Title=\"" + SanitizationHelper.Sanitize(description) + "\">\r\n" +
                    "                    <td>\r\n" +
                        "                       <input id=\"" + inputId + "\" type=\"checkbox\" name=\"" + inputId + "\" " + checkedVal + "/>\r\n" +
                    "                   </td>\r\n" +
                    "                   <th></th>\r\n" +
                "                </tr>\r\n" +
            "            </table>");
        }


        private string RenderWithLabels()
        {
            _htmlStringBuilder.Remove(0, _htmlStringBuilder.Length);

            string resToken = Translate(1176);//resources

            string sAnalogTypes = Translate(DictionaryConstants.ANALOG_INPUTS);
            string sDigitalTypes = Translate(DictionaryConstants.DIGITAL_INPUTS);
            
            _htmlStringBuilder.Append("<h6><span id=\"\">" + SanitizationHelper.Sanitize(resToken) + "</span></h6>");
            // Opened here and closed after the four rows, because RenderWithLabelsCheckbox emits
            // only tr elements.
            _htmlStringBuilder.Append("<table id=\"sgnFilterShow_Resources\">");

            RenderWithLabelsCheckbox("hdwResAnalog", "sgnFilterShow_chkResAnalog", AnalogChecked, sAnalogTypes);
            RenderWithLabelsCheckbox("hdwResDigital", "sgnFilterShow_chkResDigital", DigitalChecked, sDigitalTypes);
            RenderWithLabelsCheckbox("hdwResState", "sgnFilterShow_chkResState", StatesChecked, Translate(DictionaryConstants.STATES));
            RenderWithLabelsCheckbox("hdwResAlarm", "sgnFilterShow_chkResAlarm", AlarmChecked, Translate(DictionaryConstants.ALARMS));

            _htmlStringBuilder.Append("</table>");

            return _htmlStringBuilder.ToString();
        }

        /// <summary>
        /// Emits one row whose label points at the checkbox through for=inputId. The caller must
        /// already have opened the table, because this method writes no table tags.
        /// </summary>
        private void RenderWithLabelsCheckbox(string className, string inputId, bool startsChecked, string descriptionUnsanitized)
        {
            var checkedVal = startsChecked ? CheckedAttribute : "";
            _htmlStringBuilder.Append(
                "<tr class=\"" + className + "\">" +
                    "<th></th>" +
                    "<td>" +
                        "<input id=\"" + inputId + "\" type=\"checkbox\" name=\"" + inputId + "\" " + checkedVal + "/>" +
                        "<label for=\"" + inputId + "\">" + SanitizationHelper.Sanitize(descriptionUnsanitized) + "</label>" +
                    "</td>" +
                "</tr>");
        }
    }
}
