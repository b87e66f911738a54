using System.Text;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.NetworkFilter
{
    /// <summary>
    /// Renders the driver model filter; Render returns an empty string, RenderInline builds the
    /// panel.
    /// </summary>
    public class NetworkFilterDriversSection : NetworkFilterSection
    {
        readonly StringBuilder _html = new StringBuilder();

        /// <summary>
        /// Posizione colonna descrizione (1 base)
        /// </summary>
        public int ColumnDescriptionPosition1Based { get; set; }

        /// <summary>
        /// Tipo del childNode DESC
        /// </summary>
        public NetworksFilterChildNodeType ChildNodeType { get; set; }

        public NetworkFilterDriversSection()
        {
            // Il costruttore funge da funzione di inizializzazione
            ColumnDescriptionPosition1Based = 0;
            ChildNodeType = NetworksFilterChildNodeType.Text;
        }

        public override string Render()
        {
            _html.Remove(0, _html.Length);
            return _html.ToString();
        }

        /// <summary>
        /// Usata al posto della render (che va in conflitto con gli input hidden richiesti dallo script js)
        /// </summary>
        public string RenderInline()
        {
            _html.Remove(0, _html.Length);
            // The label joins two translations and is sanitized once, so both branches can append
            // it directly.
            string sDriverDescription = SanitizationHelper.Sanitize(Translate(DictionaryConstants.FILTER) + " " + Translate(DictionaryConstants.MODEL));

            if (ColumnDescriptionPosition1Based == 0)
            {
                _html.Append("<h6><span>" + sDriverDescription + "</span></h6><span class=\"fbackerrors\">You must specify the position of description column!</span>");
            }
            else
            {
                // The ids and the input names are both driver-specific, so posted values arrive
                // under the driver field names.
                _html.Append("<table id=\"sgnFilterShow_Drivers\"><tr><td style=\"padding:0;vertical-align:middle;font-weight:bold\">"
                    + sDriverDescription
                    + "</td>"
                    + "<td><input id=\"sgnFilterShow_inpDriverDescription\" name=\"sgnFilterShow_inpDriverDescription\" type=\"text\" value=\"\" style=\"width:90px;padding:0\" />"
                    + string.Format("<input id=\"sgnFilterShow_refDriverDescription\" name=\"sgnFilterShow_refDriverDescription\" type=\"hidden\" value=\"{0}\" />", ColumnDescriptionPosition1Based)
                    + string.Format("<input id=\"sgnFilterShow_kndDriverDescription\" name=\"sgnFilterShow_kndDriverDescription\" type=\"hidden\" value=\"{0}\" />", ChildNodeType)
                    + "</td></tr></table>");
            }

            return _html.ToString();
        }
    }
}
