/*
 * Renders the device-description filter either as a headed block (Render) or as a compact
 * single-row table (RenderInline). Both emit the same three inputs: a text box for the search
 * text, a hidden ref input holding the column positions to search, and a hidden knd input holding
 * the child-node kind. The ref value comes from GetColumnPositionToSearchParameterValue, which
 * prefers ColumnPosition1BasedList and falls back to ColumnDescriptionPosition1Based. When neither
 * source gives a position, both methods output an error message in place of the inputs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;

namespace Dalvato.Go.Presentation.Web.NetworkFilter
{
    /// <summary>
    /// Renders the device description filter; Render and RenderInline support a list of search
    /// columns.
    /// </summary>
    public class NetworkFilterDevicesSection : NetworkFilterSection
    {
        /// <summary>
        /// Shared by both render methods; each empties it before building, so a call returns only
        /// its own markup.
        /// </summary>
        readonly StringBuilder _htmlStringBuilder = new StringBuilder();

        /// <summary>
        /// Posizione colonna descrizione (1 base)
        /// </summary>
        public int ColumnDescriptionPosition1Based { get; set; }

        /// <summary>
        /// Non più utilizzato dopo l'introduzione dell'autodetect
        /// <see cref="NetworksFilterChildNodeType"/>
        /// </summary>
        public NetworksFilterChildNodeType ChildNodeType_NotUsedSinceAutodetect { get; set; }

        /// <summary>
        /// Posizioni (1 base) delle colonne su cui effettuare la ricerca
        /// </summary>
        public List<int> ColumnPosition1BasedList { get; set; }

        public NetworkFilterDevicesSection()
        {
            ColumnDescriptionPosition1Based = 0;
            ChildNodeType_NotUsedSinceAutodetect = NetworksFilterChildNodeType.Text;
            ColumnPosition1BasedList = new List<int>();
        }

        /// <summary>
        /// Builds the ref value. A null or empty list gives the single position, so 4 becomes "4"
        /// (or "0" if unset). A list such as [2, 5] gives "2,5", and the single position is then
        /// ignored.
        /// </summary>
        private string GetColumnPositionToSearchParameterValue()
        {
            if (ColumnPosition1BasedList == null || ColumnPosition1BasedList.Count <= 0)
            {
                return ColumnDescriptionPosition1Based.ToString();
            }
            return string.Join(",", ColumnPosition1BasedList.Select(x => x.ToString()).ToArray());
        }

        public override string Render()
        {
            _htmlStringBuilder.Remove(0, _htmlStringBuilder.Length);
            string sLabel = Translate(1175);
            string sDescriptionLabel = Translate(DictionaryConstants.DESCRIPTION);

            // A non-empty list is enough to render the inputs, even when the single position is
            // still 0.
            if (ColumnDescriptionPosition1Based == 0
                && (ColumnPosition1BasedList == null || ColumnPosition1BasedList.Any() == false))
            {
                _htmlStringBuilder.Append("<h6><span>" + SanitizationHelper.Sanitize(sLabel) + "</span></h6><span class=\"fbackerrors\">You must specify the position of description column!</span>");
            }
            else
            {
                // Unlike RenderInline, this layout places a heading above the table, puts the
                // translated description caption in its own row and uses a 150px text box. The knd
                // input carries the enum name, Text by default.
                _htmlStringBuilder.Append("<h6><span>" + SanitizationHelper.Sanitize(sLabel) + "</span></h6>"
                    + "<table id=\"sgnFilterShow_Devices\"><tr><td><label>" + SanitizationHelper.Sanitize(sDescriptionLabel) + "</label></td></tr>"
                    + "<tr><td><input id=\"sgnFilterShow_inpDevDescription\" name=\"sgnFilterShow_inpDevDescription\" type=\"text\" value=\"\" style=\"width:150px;\" />"
                    + "<input id=\"sgnFilterShow_refDevDescription\" name=\"sgnFilterShow_refDevDescription\" type=\"hidden\" value=\"" + GetColumnPositionToSearchParameterValue() + "\" />"
                    + string.Format("<input id=\"sgnFilterShow_kndDevDescription\" name=\"sgnFilterShow_kndDevDescription\" type=\"hidden\" value=\"{0}\" />", ChildNodeType_NotUsedSinceAutodetect)
                    + "</td></tr></table>");
            }

            return _htmlStringBuilder.ToString();
        }

        /// <summary>
        /// Usata al posto della render (che va in conflitto con gli input hidden richiesti dallo script js)
        /// </summary>
        public string RenderInline()
        {
            // The inline form keeps the same input ids and names as Render, so the posted fields
            // do not depend on which method produced them.
            _htmlStringBuilder.Remove(0, _htmlStringBuilder.Length);
            string sLabel = Translate(1175);

            // As in Render, the error is shown only when neither the single position nor any list
            // position is set.
            if (ColumnDescriptionPosition1Based == 0
                && (ColumnPosition1BasedList == null || ColumnPosition1BasedList.Any() == false))
            {
                _htmlStringBuilder.Append("<h6><span>" + SanitizationHelper.Sanitize(sLabel) + "</span></h6><span class=\"fbackerrors\">You must specify the position of description column!</span>");
            }
            else
            {
                // The caption sits in a padding-free cell beside a 90px text box, without the h6
                // heading that Render adds.
                _htmlStringBuilder.Append("<table id=\"sgnFilterShow_Devices\"><tr><td style=\"padding:0\">"
                    + SanitizationHelper.Sanitize(sLabel)
                    + "</td>"
                    + "<td><input id=\"sgnFilterShow_inpDevDescription\" name=\"sgnFilterShow_inpDevDescription\" type=\"text\" value=\"\" style=\"width:90px;padding:0\" />"
                    + string.Format("<input id=\"sgnFilterShow_refDevDescription\" name=\"sgnFilterShow_refDevDescription\" type=\"hidden\" value=\"{0}\" />", GetColumnPositionToSearchParameterValue())
                    + string.Format("<input id=\"sgnFilterShow_kndDevDescription\" name=\"sgnFilterShow_kndDevDescription\" type=\"hidden\" value=\"{0}\" />", ChildNodeType_NotUsedSinceAutodetect)
                    + "</td></tr></table>");
            }
            return _htmlStringBuilder.ToString();
        }
    }
}
