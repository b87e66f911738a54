/*
 * Wraps a given element as a hidden input, or builds a new "input" element.
 */
using System.Xml;

namespace System.Web.UI.HtmlControls {
    public class HtmlInputHidden : HtmlControl {
        public HtmlInputHidden(XmlElement element)
            : base(element) {
        }

        public HtmlInputHidden()
            : base("input") {
        }
    }
}
