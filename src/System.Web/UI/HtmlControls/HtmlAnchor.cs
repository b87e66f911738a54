/*
 * Wraps a given element as an anchor control, or builds a new "a" element.
 */
using System.Xml;

namespace System.Web.UI.HtmlControls {
    public class HtmlAnchor : HtmlControl {
        public HtmlAnchor(XmlElement element)
            : base(element) {
        }

        public HtmlAnchor()
            : base("a") {
        }
    }
}
