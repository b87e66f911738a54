/*
 * A control for a new "meta" element whose HttpEquiv and Content read and write the "http-equiv"
 * and "content" entries of Attributes.
 */
namespace System.Web.UI.HtmlControls {

    public class HtmlMeta : HtmlControl {

        public HtmlMeta()
            : base("meta") {
        }

        /// <summary>
        /// Fills both entries through the properties below.
        /// </summary>
        public HtmlMeta(string httpEquiv, string content)
            : base("meta") {
            HttpEquiv = httpEquiv;
            Content = content;
        }

        public string HttpEquiv {
            get {
                return Attributes["http-equiv"];
            }

            set {
                Attributes["http-equiv"] = value;
            }
        }

        public string Content {
            get {
                return Attributes["content"];
            }

            set {
                Attributes["content"] = value;
            }
        }
    }
}
