/*
 * A control for a new "link" element whose Rel and Href read and write the "rel" and "href"
 * entries of Attributes.
 */
namespace System.Web.UI.HtmlControls {

    public class HtmlLink : HtmlControl {

        public HtmlLink()
            : base("link") {
        }

        /// <summary>
        /// Fills both entries through the properties below.
        /// </summary>
        public HtmlLink(string rel, string href)
            : base("link") {
            Rel = rel;
            Href = href;
        }

        public string Rel {
            get {
                return Attributes["rel"];
            }

            set {
                Attributes["rel"] = value;
            }
        }

        public string Href {
            get {
                return Attributes["href"];
            }

            set {
                Attributes["href"] = value;
            }
        }
    }
}
