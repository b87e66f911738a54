/*
 * An HtmlControl is a control backed by one XML element: the default constructor builds a "div",
 * and a tag name builds a fresh element in a new XmlDocument. Its InnerText is written after the
 * opening tag by Control.RenderElement.
 */
using System.Xml;

namespace System.Web.UI.HtmlControls
{
    public class HtmlControl : Control
    {
        protected ControlCollection _controls = null;
        private string _innerText;

        public HtmlControl()
            : this("div")
        {
        }

        public HtmlControl(string tagName)
            : this(new XmlDocument().CreateElement(tagName))
        {

        }
        public HtmlControl(XmlElement xmlElement)
        {
            XmlNode = xmlElement;
        }

        public override ControlCollection Controls
        {
            // Bound to the element, so controls added through Add are imported as XML children.
            get { return _controls ?? (_controls = new ControlCollection(XmlNode)); }
        }

        protected virtual string tagName
        {
            get { return XmlNode.Name; }
        }

        public string InnerText
        {
            get { return _innerText; }
            set { _innerText = value; }
        }
    }
}
