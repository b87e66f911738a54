using System;
using System.Drawing.Text;
using System.Linq;
using System.Xml.Serialization;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;

namespace Dalvato.Go.Business.Data.Historical.Reports
{
    [XmlType(AnonymousType = true)]
    public class ReportFont : IEquatable<ReportFont>
    {
        /// <summary>
        /// Find a default existing font family installed on the system, in order to give the best fit to
        /// the target one, required by user. <br/>
        ///
        /// The logic behind is: <br/>
        /// 1) iterate over installed font family's <b>names</b> <br/>
        /// 2) compute distance between target and tokens <br/>
        /// 3) retain the one with lower distance. <br/>
        /// </summary>
        private static string FindDefaultInstalledFont()
        {
            // Picks the installed family whose name is the fewest edits away from the configured
            // name; on ties the first one found is kept.
            var target = GenericSettings.ReportDefaultFontFamily.Value;
            string selectedFamily = null;
            var minDistance = int.MaxValue;

            try
            {
                var installedFamilies = new InstalledFontCollection();
                foreach (var family in installedFamilies.Families)
                {
                    var distance = StringHelper.LevenshteinDistance(family.Name, target);
                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        selectedFamily = family.Name;
                    }
                }
            }
            catch (Exception)
            {
            }

            return selectedFamily ?? target;
        }

        /// <summary>
        /// Default font family name resolved in current system if not specified inside report templates.
        /// </summary>
        public static string DefaultFontFamilyName { get; } = FindDefaultInstalledFont();

        private bool _useFallBack = true;

        private string _color;

        [XmlAttribute("color")]
        public string Color
        {
            // An empty value resolves up the chain: element font, then template font, then the
            // built-in default.
            get => _useFallBack && string.IsNullOrEmpty(_color) ? FallBack.Font.Color : _color;
            set => _color = value;
        }

        private IFontProvider _fallBack;

        /// <summary>
        /// Fall back which provide consistency across template elements
        /// </summary>
        [XmlIgnore]
        public IFontProvider FallBack
        {
            get => _fallBack ?? (_fallBack = new DefaultFontProvider());
            set => _fallBack = value;
        }

        private string _family;

        [XmlAttribute("family")]
        public string Family
        {
            get
            {
                var family = _useFallBack && string.IsNullOrEmpty(_family)
                    ? FallBack.Font.Family
                    : _family.ToLower();

                if (string.IsNullOrEmpty(family))
                    family = DefaultFontFamilyName;

                return family;
            }
            set => _family = value;
        }

        private string _languageType;

        [XmlAttribute("languageType")]
        public string LanguageTypeAsString
        {
            get => _useFallBack && string.IsNullOrEmpty(_languageType)
                ? FallBack.Font.LanguageTypeAsString
                : _languageType;
            set => _languageType = value;
        }

        private int _size;

        [XmlAttribute("size")]
        public int Size
        {
            // Zero or negative means unset. For example, a size of 0 under a template with no size
            // gives 8.
            get => _useFallBack && _size < 1 ? FallBack.Font.Size : _size;
            set => _size = value;
        }

        private string _style;

        [XmlAttribute("style")]
        public string Style
        {
            get
            {
                if (_useFallBack && string.IsNullOrEmpty(_style))
                    return FallBack.Font.Style;
                // Normalises to lower case, with duplicate words removed and the rest sorted, so
                // "Italic bold Bold" and "bold italic" compare equal.
                return StringHelper.Listing(StringHelper.SplitWords(_style.ToLower()).Distinct().OrderBy(s => s), " ", " ");
            }
            set => _style = value;
        }

        /// <summary>
        /// To avoid cyclic loop to be entered
        /// </summary>
        private class DefaultFontProvider : IFontProvider
        {
            public ReportFont Font =>
                new ReportFont
                {
                    Color = "0 0 0",
                    Family = DefaultFontFamilyName,
                    Size = 8,
                    Style = "normal",
                    _useFallBack = false
                };
        }

        /// <summary>
        /// Compares resolved values, including inherited ones, so two fonts with different own
        /// settings can be equal. Language type is not compared.
        /// </summary>
        public bool Equals(ReportFont other)
        {
            return other != null &&
                   Color.Equals(other.Color) &&
                   Family.Equals(other.Family) &&
                   Size.Equals(other.Size) &&
                   Style.Equals(other.Style);
        }
    }

    public interface IFontProvider
    {
        ReportFont Font { get; }
    }
}
