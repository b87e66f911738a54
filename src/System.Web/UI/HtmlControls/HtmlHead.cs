/*
 * A generic control for a head element, either wrapped or newly built.
 */
using System.Xml;

namespace System.Web.UI.HtmlControls {
    public class HtmlHead : HtmlGenericControl {
        public HtmlHead()
            : base("head") {
        }

        public HtmlHead(XmlElement xmlElement) : base(xmlElement) {
        }
    }
}
