/*
 * Wraps a given element as a form control, or builds a new "form" element.
 */
using System.Xml;

namespace System.Web.UI.HtmlControls {
    public class HtmlForm : HtmlControl {
        public HtmlForm()
            : base("form") {
        }

        public HtmlForm(XmlElement xmlElement)
            : base(xmlElement) {
        }
    }
}
