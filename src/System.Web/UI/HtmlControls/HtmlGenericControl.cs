/*
 * Wraps a given element, or builds one with the given tag name, as a plain HtmlControl.
 */
using System.Xml;

namespace System.Web.UI.HtmlControls {
    public class HtmlGenericControl : HtmlControl {
        public HtmlGenericControl(string tagName) : base(tagName) {
        }

        public HtmlGenericControl(XmlElement xmlElement) : base(xmlElement) {
        }
    }
}
