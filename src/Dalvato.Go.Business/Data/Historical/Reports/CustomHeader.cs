/*
 * Holds the XML-serialized settings for a report's page header: two logos, three title lines and
 * the older per-page header file names with their heights. The constructor gives every string a
 * non-null default, and both height getters read through to their file name.
 */
namespace Dalvato.Go.Business.Data.Historical.Reports
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Anonymous XML type: each setting is read from and written to an XML attribute of the element
    /// that contains it.
    /// </summary>
    [XmlType(AnonymousType = true)]
    public class CustomHeader
    {
        private int _firstPageHeight;

        private int _otherPagesHeight;

        public CustomHeader()
        {
            // Defaults keep the strings non-null, and the two file names are preset so that a
            // height set later is reported rather than forced to 0.
            FirstPage = "head-first-page.html";
            FirstPageHeight = 0;
            OtherPages = "head-page.html";
            OtherPagesHeight = 0;
            LogoLeft = "";
            LogoRight = "";
            TitleLine1 = "";
            TitleLine2 = "";
            TitleLine3 = "";
        }

        [Obsolete]
        [XmlAttribute("firstPage")]
        public string FirstPage
        {
            get;
            set;
        }

        [Obsolete]
        [XmlAttribute("firstPageHeight")]
        public int FirstPageHeight
        {
            get
            {
                // A height only counts while its file name is set: with FirstPage null or empty
                // this returns 0 whatever value was stored.
                if (string.IsNullOrEmpty(FirstPage))
                {
                    return 0;
                }

                return _firstPageHeight;
            }
            set
            {
                _firstPageHeight = value;
            }
        }

        [XmlAttribute("logoLeft")]
        public string LogoLeft
        {
            get;
            set;
        }

        [XmlAttribute("logoRight")]
        public string LogoRight
        {
            get;
            set;
        }

        [Obsolete]
        [XmlAttribute("otherPages")]
        public string OtherPages
        {
            get;
            set;
        }

        [Obsolete]
        [XmlAttribute("otherPagesHeight")]
        public int OtherPagesHeight
        {
            get
            {
                // Same rule as FirstPageHeight: with no OtherPages file name the height reads as
                // 0.
                if (string.IsNullOrEmpty(OtherPages))
                {
                    return 0;
                }

                return _otherPagesHeight;
            }
            set
            {
                _otherPagesHeight = value;
            }
        }

        /// <summary>
        /// Kept out of the XML, so after loading it stays null until the owning template assigns
        /// it.
        /// </summary>
        [XmlIgnore]
        public ReportTemplate Parent
        {
            get;
            set;
        }

        [XmlAttribute("titleLine1")]
        public string TitleLine1
        {
            get;
            set;
        }

        [XmlAttribute("titleLine2")]
        public string TitleLine2
        {
            get;
            set;
        }

        [XmlAttribute("titleLine3")]
        public string TitleLine3
        {
            get;
            set;
        }
    }
}
