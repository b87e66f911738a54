using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Dalvato.Go.Business.Data.ParameterValues;
using Dalvato.Go.Business.Parameters;
using Dalvato.Go.Dictionary;

namespace Dalvato.Go.Presentation.Common
{
    /// <summary>
    /// Provides methods and services about the transcoding of Dalvato Devices.
    /// </summary>
    public static class ParameterFormatter
    {
        /// <summary>
        /// Proper sorted Key/Translation structure usefull to display tables. This structure help to quickly compare translation.
        /// </summary>
        private readonly struct IdTranslationPair : IComparable<IdTranslationPair>
        {
            /// <summary>
            /// The Id
            /// </summary>
            public readonly string Id;
            /// <summary>
            /// The translation
            /// </summary>
            public readonly string Translation;

            /// <summary>
            /// Initializes a new instance of the <see cref="IdTranslationPair"/> struct.
            /// </summary>
            /// <param name="id">The id.</param>
            /// <param name="cultureCode">The culture code.</param>
            public IdTranslationPair(string id, string cultureCode)
            {
                // The translation is looked up once per pair so sorting compares stored strings
                // instead of repeating the lookup.
                Id = id;
                Translation = DictionaryFacade.WithStringCode(cultureCode, id);
            }

            /// <summary>
            /// Returns an integer that indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
            /// </summary>
            /// <param name="other">An object to compare with this instance.</param>
            /// <returns>A 32-bit signed integer that indicates the relative order of the comparands.</returns>
            public int CompareTo(IdTranslationPair other)
            {
                // Equal ids compare as equal before the special case, keeping the ordering
                // consistent when "PGR00000" meets itself.
                if (Id == other.Id)
                {
                    return 0;
                }

                // "PGR00000" always sorts first; everything else is ordered by translation.
                if (Id == "PGR00000")
                {
                    return -1;
                }

                if (other.Id == "PGR00000")
                {
                    return 1;
                }

                // Ordinal comparison ranks by character code, so case and accented letters don't
                // follow the culture's alphabetical order.
                return string.CompareOrdinal(Translation, other.Translation);
            }
        }

        /// <summary>
        /// Translation format.
        /// </summary>
        public enum TranscodeFormat
        {
            /// <summary>
            /// Code only.
            /// </summary>
            CodeOnly,

            /// <summary>
            /// Translation only.
            /// </summary>
            TranscodeOnly,

            /// <summary>
            /// Desired format is code and translation.
            /// </summary>
            CodeAndTranscode
        }

        #region public methods

        /// <summary>
        /// Groups the translations.
        /// A sorting is made on the groups to have 00 group (STATIC) on top, then to sort the groups by the translations for the given culture one.
        /// </summary>
        /// <param name="cultureCode">The culture code.</param>
        /// <param name="groups">The groups.</param>
        /// <returns>
        /// The sorted translations associated to their codes.
        /// </returns>
        public static Dictionary<string, string> GroupTranslation(string cultureCode, List<string> groups)
        {
            // First convert it to list of IdTranslationPair (this gets the translation)
            // (translation gets stored, because we only need it once per element, as this operatation is not trivial)
            var translations = groups.ConvertAll(i => new IdTranslationPair(i, cultureCode));
            // Then sort them, if < 0 then no swap, if 0 no swap, if > 0 swap. We also keep a translation because
            // string comparing is faster than getting the translation code...
            translations.Sort();
            // Dictionary enumeration order is not guaranteed, so the sorted order holds only while
            // no entry is removed; duplicate group ids throw on Add.
            var comboBoxItemSource = new Dictionary<string, string>(translations.Count);

            // Create the ComboBoxItenSource, for the ComboBox control.
            foreach (var idTranslationPair in translations)
            {
                comboBoxItemSource.Add(idTranslationPair.Id, idTranslationPair.Translation);
            }

            return comboBoxItemSource;
        }

        /// <summary>
        /// Tries to parse the specified text representing a coded description (old DalvatoIP NNN - translation), a translation,
        /// a data value (number, alphanumeric) (DalvatoIP or TW format) or a boolean (0, 1, Vero, true...).
        /// </summary>
        /// <param name="culture">The culture.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="valueAsText">The value, represented as a string.</param>
        /// <param name="value">The value represented by text.</param>
        /// <returns>
        /// true if the information represented by text was valid, false otherwise.
        /// </returns>
        public static bool TryParse(CultureInfo culture, DeviceParameterAbstractInstance parameter, string valueAsText, out object value)
        {
            switch (parameter)
            {
                case AlgorithmParameter algorithmParameter:
                    // For algorithm parameters the text is stored on the parameter as XML and the
                    // returned value is always zero; no parsing happens.
                    algorithmParameter.XmlToWrite = valueAsText;
                    value = decimal.Zero;
                    return true;
            }

            // Get the number in the format "translation - number"
            var matches = Regex.Match(valueAsText, @"(?<translation>.*)\s+?-\s+?(?<value>.*)");
            if (matches.Success)
            {
                valueAsText = matches.Groups["value"].Value.Trim();
            }

            // Try to parse it to find the same value as text
            if (DataValueFormatter.TryParse(valueAsText, parameter.ValueType, culture, out value))
            {
                return true;
            }

            // Try to use the transcoding, get the key of a transcoded value
            if (parameter.Transcoding != null)
            {
                // Only the first entry whose translation equals the text is used; if several share
                // a translation the rest are ignored.
                foreach (var keyValuePair in parameter.Transcoding.Where(t => string.Equals(DictionaryFacade.WithStringCode(culture.Name, t.Value.TranslationCode).Trim(), valueAsText.Trim())))
                {
                    value = keyValuePair.Key;
                    return true;
                }
            }

            value = null;
            return false;
        }

        /// <summary>
        /// Returns the general representation of the parameter of the network given in parameters.
        /// This method should not be used for pure display, it only takes transcoding into account.
        /// </summary>
        /// <param name="culture">Culture.</param>
        /// <param name="parameter">Instance of the parameter.</param>
        /// <param name="value">Parameter's value.</param>
        /// <param name="format">Free the given value according to the given type.</param>
        /// <returns>
        /// The "raw representation" of the value.
        /// </returns>
        public static string Value(CultureInfo culture, DeviceParameterAbstractInstance parameter, AbstractDataValue value, TranscodeFormat format = TranscodeFormat.CodeAndTranscode)
        {
            // A null data value yields an empty string, like a null object in the overload below.
            return value == null ? string.Empty : Value(culture, parameter, value.AsObject, format);
        }

        /// <summary>
        /// Returns the general representation of the parameter of the network given in parameters.
        /// This method should not be used for pure display, it only takes transcoding into account.
        /// </summary>
        /// <param name="culture">Culture.</param>
        /// <param name="parameter">Instance of the parameter.</param>
        /// <param name="value">Parameter's value.</param>
        /// <param name="format">Free the given value according to the given type.</param>
        /// <returns>
        /// The "raw representation" of the value.
        /// </returns>
        public static string Value(CultureInfo culture, DeviceParameterAbstractInstance parameter, object value, TranscodeFormat format = TranscodeFormat.CodeAndTranscode)
        {
            if (value == null)
            {
                return string.Empty;
            }

            // if there's no transcoding for this parameter, simply return its value
            if (parameter.Transcoding == null || !parameter.Transcoding.ContainsKey(value))
            {
                return CultureFormatter.Format(value, culture);
            }

            var transcoding = DictionaryFacade.WithStringCode(culture.ToString(), parameter.Transcoding[value].TranslationCode);
            switch (format)
            {
                case TranscodeFormat.CodeOnly:
                    // Codes are forced to 0/1 for booleans so a code never shows as a translated
                    // word.
                    return CultureFormatter.Format(value, culture, true);

                case TranscodeFormat.TranscodeOnly:
                    return transcoding;

                case TranscodeFormat.CodeAndTranscode:
                    // Gives "code - translation", e.g. "1 - Open", the shape TryParse splits back
                    // into the code.
                    return CultureFormatter.Format(value, culture, true) + " - " + transcoding;

                default:
                    throw new ArgumentOutOfRangeException("format");
            }
        }

        #endregion
    }
}
