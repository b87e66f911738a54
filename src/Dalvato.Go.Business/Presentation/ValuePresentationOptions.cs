using System.Globalization;

namespace Dalvato.Go.Business.Presentation
{
    /// <summary>
    /// How a value is turned into text: culture, glyphs for odd values and metadata, fallback
    /// values, measurement unit (through <see cref="Pattern"/>, "{0}" the value and "{1}" the
    /// unit) and numbers instead of words.
    /// </summary>
    public sealed class ValuePresentationOptions
    {
        public CultureInfo Culture { get; set; }

        public bool Fallback { get; set; }

        public bool UseGlyphs { get; set; }

        public bool UseMetadataGlyphs { get; set; }

        public bool IncludeMeasurementUnit { get; set; }

        public bool AsNumber { get; set; }

        public string Pattern { get; set; } = "{0}";

        /// <summary>Lets the verbose value representation (generic setting) append its state marks.</summary>
        public bool AllowVerbose { get; set; } = true;

        /// <summary>Text as shown on the pages: glyphs and fallback values, no unit.</summary>
        public static ValuePresentationOptions Usual(CultureInfo culture) => new ValuePresentationOptions
        {
            Culture = culture,
            Fallback = true,
            UseGlyphs = true,
            UseMetadataGlyphs = true,
            IncludeMeasurementUnit = false,
            AsNumber = false,
            Pattern = "{0}"
        };

        /// <summary>As <see cref="Usual"/>, followed by the measurement unit.</summary>
        public static ValuePresentationOptions WithMeasurementUnit(CultureInfo culture)
        {
            var options = Usual(culture);
            options.IncludeMeasurementUnit = true;
            options.Pattern = "{0} {1}";
            return options;
        }

        /// <summary>Plain numbers, without glyphs, fallback or unit.</summary>
        public static ValuePresentationOptions Numeric(CultureInfo culture) => new ValuePresentationOptions
        {
            Culture = culture,
            Fallback = false,
            UseGlyphs = false,
            UseMetadataGlyphs = false,
            IncludeMeasurementUnit = false,
            AsNumber = true,
            Pattern = "{0}"
        };
    }
}
