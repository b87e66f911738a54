/*
 * Wraps a given element as a table row, or builds a new "tr" element.
 */
using System.Xml;

namespace System.Web.UI.HtmlControls {
    public class HtmlTableRow : HtmlControl {
        public HtmlTableRow(XmlElement element)
            : base(element) {
        }

        public HtmlTableRow()
            : base("tr") {
        }
    }
}
