/*
 * Holds the options for exporting historical data as text, with a preset for Excel that is built
 * from a culture. The culture supplies the fallbacks: FieldSeparator uses the culture's list
 * separator, and DateTimeFormat uses its full date-time pattern, whenever the specific override is
 * null or empty. ValuePresentationOptions copies the culture, glyph, numeric and pattern choices
 * into the object used to render single values, and always turns on fallback and measurement
 * units. CultureInfo must be set before DateTimeFormat, FieldSeparator or ValuePresentationOptions
 * are used.
 */
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.Constants.Enums;
using System.Globalization;

namespace Dalvato.Go.Business.Data.Historical
{
    public sealed class HistoricalDataExportSettings
    {
        #region Factory Methods

        /// <summary>
        /// Replaces the default value pattern "{0} {1}" with "{0}", so the second placeholder is
        /// dropped. The date format joins the culture's short date and long time patterns with a
        /// space; for en-US that gives "M/d/yyyy h:mm:ss tt".
        /// </summary>
        public static HistoricalDataExportSettings Excel(CultureInfo cultureInfo)
        {
            return new HistoricalDataExportSettings
            {
                CultureInfo = cultureInfo,
                AddBlankLineBetweenConfigurations = true,
                ShowCoalescenceType = true,
                ValueFormat = "{0}",
                ShowContextChangeRecords = true,
                UseGlyphForWeirdValues = true,
                UseMetadataGlyphs = true,
                UseNumericValuesIfPossible = false,
                SkipHeaders = false,
                RenderFatalErrors = true,
                ResourceSorting = ResourceSorting.AlarmsFirst,
                SpecificFieldSeparator = (string)GenericSettings.HistoricalCsvExportFieldSeparator,
                SpecificDateTimeFormat = cultureInfo.DateTimeFormat.ShortDatePattern + " " +
                                         cultureInfo.DateTimeFormat.LongTimePattern
            };
        }
        #endregion

        /// <summary>
        /// These defaults apply to plain construction; the Excel preset replaces ValueFormat but
        /// keeps both header formats.
        /// </summary>
        public HistoricalDataExportSettings()
        {
            DeviceHeaderFormat = @"{0}";
            ResourceHeaderFormat = @"{0} ({1})";
            ValueFormat = @"{0} {1}";
        }
        public ValuePresentationOptions ValuePresentationOptions()
        {
            return new ValuePresentationOptions
            {
                Culture = CultureInfo,
                Fallback = true,
                UseGlyphs = UseGlyphForWeirdValues,
                IncludeMeasurementUnit = true,
                UseMetadataGlyphs = UseMetadataGlyphs,
                AsNumber = UseNumericValuesIfPossible,
                Pattern = ValueFormat
            };
        }

        public bool AddBlankLineBetweenConfigurations { get; set; }

        public CultureInfo CultureInfo { get; set; }

        public string DateTimeFormat =>
            string.IsNullOrEmpty(SpecificDateTimeFormat) ? CultureInfo.DateTimeFormat.FullDateTimePattern : SpecificDateTimeFormat;

        public string DeviceHeaderFormat { get; set; }

        public string FieldSeparator
            =>
                string.IsNullOrEmpty(SpecificFieldSeparator)
                    ? CultureInfo.TextInfo.ListSeparator
                    : SpecificFieldSeparator;

        public bool RenderFatalErrors { get; set; }

        public string ResourceHeaderFormat { get; set; }

        public ResourceSorting ResourceSorting { get; set; }

        public bool ShowCoalescenceType { get; set; }

        public bool ShowContextChangeRecords { get; set; }
        public bool SkipHeaders { get; set; }

        public string SpecificDateTimeFormat { get; set; }

        public string SpecificFieldSeparator { get; set; }

        public bool UseGlyphForWeirdValues { get; set; }

        public bool UseMetadataGlyphs { get; set; }

        public bool UseNumericValuesIfPossible { get; set; }

        public string ValueFormat { get; set; }
    }
}
