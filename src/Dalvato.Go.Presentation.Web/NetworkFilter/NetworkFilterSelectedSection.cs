/*
 * Builds the HTML for a filter section with three radio choices: all, selected and not selected,
 * with values 0, 1 and 2. Render reuses one builder held by the instance, so it clears the builder
 * first and returns a new string on each call. Each translated label is sanitized before it is put
 * into the markup.
 */
using System;
using System.Text;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.NetworkFilter
{
    /// <summary>
    /// This class allows to display the selected setups section.
    /// </summary>
    public class NetworkFilterSelectedSection : NetworkFilterSection
    {
        #region Fields

        /// <summary>
        /// The Html string builder.
        /// </summary>
        readonly StringBuilder _htmlStringBuilder = new StringBuilder();

        #endregion Fields

        #region Methods

        /// <summary>
        /// Method that renders the HTML for list sections.
        /// </summary>
        /// <returns></returns>
        public override string Render()
        {
            // The builder is a field, so without this clear a second Render call would return the
            // earlier markup followed by the new markup.
            _htmlStringBuilder.Remove(0, _htmlStringBuilder.Length);
            var filterSectionString = Translate(1176); // Selected setups 
            var selectedString = Translate(30017); // Selected
            var notSelectedString = Translate(30042); // Not selected
            var allString = Translate(DictionaryConstants.ALL);

            _htmlStringBuilder.Append("<h6><span id=\"\">" + SanitizationHelper.Sanitize(filterSectionString) + "</span></h6><table id=\"sgnFilterShow_Selected\">");
            _htmlStringBuilder.Append("<tr class=\"hdwResAnalog\"><th></th><td>");

            // The three radio buttons share one name, so the browser lets only one of them be
            // chosen at a time. None of them has a checked attribute, so the section renders with
            // no option chosen.
            _htmlStringBuilder.Append("<fieldset name=\"sgnFilterShow_radSelectedFieldset\" " +
                                        "id=\"sgnFilterShow_radSelectedFieldset\" >" +
                                         "<input type=\"radio\" name=\"sgnFilterShow_radSelected\" id=\"sgnFilterShow_radSelected0\" value=\"0\"/>" + SanitizationHelper.Sanitize(allString) + "<br />" +
                                         "<input type=\"radio\" name=\"sgnFilterShow_radSelected\" id=\"sgnFilterShow_radSelected1\" value=\"1\"/>" + SanitizationHelper.Sanitize(selectedString) + "<br />" +
                                         "<input type=\"radio\" name=\"sgnFilterShow_radSelected\" id=\"sgnFilterShow_radSelected2\" value=\"2\"/>" + SanitizationHelper.Sanitize(notSelectedString) + "<br />" +
                                     "</fieldset>");

            _htmlStringBuilder.Append("</td></tr></table>");

            return _htmlStringBuilder.ToString();
        }

        #endregion Methods
    }
}
