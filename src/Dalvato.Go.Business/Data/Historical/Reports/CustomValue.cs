/*
 * Describes a substitution used in reports: an Original text, the Substitute text that replaces
 * it, and the font used to render it. The font is created lazily and falls back to the owning
 * ReportTemplate, which the Parent setter keeps in step.
 */
namespace Dalvato.Go.Business.Data.Historical.Reports
{
    using System.Xml.Serialization;

    using Dalvato.Go.Common.Interfaces;

    [XmlType(AnonymousType = true)]
    public class CustomValue : IConcurring<CustomValue>, IFontProvider
    {
        private ReportFont _font;

        private ReportTemplate _parent;

        [XmlElement("font")]
        public ReportFont Font
        {
            get
            {
                // Created on first read, so Font is never null; the new font takes Parent as its
                // fallback, which may still be null at that point.
                return _font ?? (_font = new ReportFont {FallBack = Parent});
            }
            set
            {
                _font = value;
            }
        }

        [XmlAttribute("original")]
        public string Original
        {
            get;
            set;
        }

        [XmlIgnore]
        public ReportTemplate Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
                // Reading Font here creates it if needed, so setting Parent always leaves a font
                // whose fallback is this template, including one that was assigned before Parent.
                Font.FallBack = _parent;
            }
        }

        [XmlAttribute("substitute")]
        public string Substitute
        {
            get;
            set;
        }

        public bool ConcordsWith(CustomValue other)
        {
            // Original is not compared: two values concord when they produce the same Substitute
            // in an equal Font. A null other never concords.
            return other != null && Equals(Substitute, other.Substitute) && Font.Equals(other.Font);
        }
    }
}
