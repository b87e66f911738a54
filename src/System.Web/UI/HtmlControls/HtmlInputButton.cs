/*
 * Wraps a given element as an input button, or builds a new "input" element.
 */
using System.Xml;

namespace System.Web.UI.HtmlControls {
    public class HtmlInputButton : HtmlControl {
        public HtmlInputButton(XmlElement element)
            : base(element) {
        }

        public HtmlInputButton()
            : base("input") {
        }
    }
}
