/*
 * Builds the HTML for the alarm-description filter: a caption, a free text box and two hidden
 * inputs that carry the configured column position and child-node kind for the page script. Render
 * returns an empty string, so callers get markup only from RenderInline. Both methods empty the
 * shared builder first. A position of zero is treated as not set and produces an error message
 * instead of the inputs.
 */
using System.Text;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.NetworkFilter
{
    public class NetworkFilterAlarmDescriptionSection : NetworkFilterSection
    {
        /// <summary>
        /// Reused by every render call on this instance; each method empties it before appending,
        /// so no earlier output survives into the next result.
        /// </summary>
        readonly StringBuilder _htmlStringBuilder = new StringBuilder();

        /// <summary>
        /// Posizione colonna descrizione (1 base)
        /// </summary>
        public int ColumnDescriptionPosition1Based { get; set; }

        /// <summary>
        /// Tipo del childNode DESC
        /// </summary>
        public NetworksFilterChildNodeType ChildNodeType { get; set; }
        
        public NetworkFilterAlarmDescriptionSection()
        {
            ColumnDescriptionPosition1Based = 0;
            ChildNodeType = NetworksFilterChildNodeType.Text;
        }

        public override string Render()
        {
            _htmlStringBuilder.Remove(0, _htmlStringBuilder.Length);
            return _htmlStringBuilder.ToString();
        }

        /// <summary>
        /// Usata al posto della render (che va in conflitto con gli input hidden richiesti dallo script js)
        /// </summary>
        public string RenderInline()
        {
            _htmlStringBuilder.Remove(0, _htmlStringBuilder.Length);
            string sAlarmDescription = Translate(DictionaryConstants.ALARM_FILTER);

            // Zero is the constructor default, so the inputs appear only after a caller assigns a
            // position; for example 3 yields value="3" in the ref input, and the default kind
            // yields value="Text" in the knd input.
            if (ColumnDescriptionPosition1Based == 0)
            {
                _htmlStringBuilder.Append("<h6><span>" + SanitizationHelper.Sanitize(sAlarmDescription) + "</span></h6><span class=\"fbackerrors\">You must specify the position of description column!</span>");
            }
            else
            {
                _htmlStringBuilder.Append("<table id=\"sgnFilterShow_Alarms\"><tr><td style=\"padding:0\">"
                    + SanitizationHelper.Sanitize(sAlarmDescription)
                    + "</td>"
                    + "<td><input id=\"sgnFilterShow_inpAlarmDescription\" name=\"sgnFilterShow_inpAlarmDescription\" type=\"text\" value=\"\" style=\"width:90px;padding:0\" />"
                    + string.Format("<input id=\"sgnFilterShow_refAlarmDescription\" name=\"sgnFilterShow_refAlarmDescription\" type=\"hidden\" value=\"{0}\" />", ColumnDescriptionPosition1Based)
                    + string.Format("<input id=\"sgnFilterShow_kndAlarmDescription\" name=\"sgnFilterShow_kndAlarmDescription\" type=\"hidden\" value=\"{0}\" />", ChildNodeType)
                    + "</td></tr></table>");
            }

            return _htmlStringBuilder.ToString();
        }
    }
}
