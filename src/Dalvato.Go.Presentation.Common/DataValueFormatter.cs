using System;
using System.Collections.Generic;
using System.Globalization;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Presentation.Common
{
    /// <summary>
    /// Formatting of data values of the product.
    /// </summary>
    public static class DataValueFormatter
    {
        #region private static properties

        /// <summary>
        /// Gets the boolean representations.
        /// </summary>
        private static Dictionary<string, bool> BooleanRepresentations
        {
            get
            {
                // Built lazily on first use and never reset; two threads arriving together could
                // both build it, and the last assignment wins.
                if (_booleanRepresentations == null)
                {
                    _booleanRepresentations = new Dictionary<string, bool>();
                    _booleanRepresentations.Add("0", false);
                    _booleanRepresentations.Add("1", true);
                    // Keys are lowercased and trimmed so they match the normalised text in
                    // TryParse, e.g. "True" is stored as "true".
                    _booleanRepresentations.Add(bool.FalseString.ToLower().Trim(), false);
                    _booleanRepresentations.Add(bool.TrueString.ToLower().Trim(), true);
                }

                return _booleanRepresentations;
            }
        }

        #endregion

        #region Private fields

        /// <summary>
        /// The boolean representations.
        /// </summary>
        private static Dictionary<string, bool> _booleanRepresentations;

        #endregion

        #region Public methods

        #region TryParse

        /// <summary>
        /// Tries to guess the value, it is a representation.
        /// The value can be either a DalvatoIP past, a provided translation or a asm tag  : 0 represents false, 1 true.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="type">The type.</param>
        /// <param name="culture">The culture to use.</param>
        /// <param name="value">The value.</param>
        /// <returns>
        /// True if the value type could be guessed, false otherwise.
        /// </returns>
        public static bool TryParse(string text, DataValueType type, CultureInfo culture, out object value)
        {
            // A null text is rejected for every type, so the Alphanumeric case never yields a null
            // value.
            if (text == null)
            {
                value = null;
                return false;
            }

            bool tryParsed;
            switch (type)
            {
                case DataValueType.Alphanumeric:
                    value = text;
                    tryParsed = true;
                    break;
                case DataValueType.Numeric:
                    decimal decimalValue;
                    // On failure the out value still holds the default (0, false or
                    // DateTime.MinValue), which is boxed into value; callers must check the return
                    // before using it.
                    tryParsed = TryParse(text, culture, out decimalValue);
                    value = decimalValue;
                    break;
                case DataValueType.Boolean:
                    bool boolValue;
                    tryParsed = TryParse(text, culture, out boolValue);
                    value = boolValue;
                    break;
                case DataValueType.Datetime:
                    DateTime dateTimeValue;
                    tryParsed = TryParse(text, culture, out dateTimeValue);
                    value = dateTimeValue;
                    break;
                // Any type not listed is reported as unparsable rather than passed through as
                // text.
                default:
                    value = null;
                    tryParsed = false;
                    break;
            }

            return tryParsed;
        }

        #endregion
        #endregion

        #region Private methods

        /// <summary>
        /// Tries the parse.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="culture">The culture.</param>
        /// <param name="value">The value.</param>
        /// <returns>
        /// True if the value type could be guessed, false otherwise.
        /// </returns>
        private static bool TryParse(string text, CultureInfo culture, out bool value)
        {
            // Normalising first makes every match below case-insensitive and blind to surrounding
            // spaces, e.g. " TRUE " matches "true".
            text = text.ToLower().Trim();
            // Check if text is equal to the TRUE translation
            if ((text.Equals(DictionaryConstants.TRUE[culture].ToLower().Trim())) == true)
            {
                value = true;
                return true;
            }
            // Check if text is equal to the FALSE translation
            if ((text.Equals(DictionaryConstants.FALSE[culture].ToLower().Trim())) == true)
            {
                value = false;
                return true;
            }

            // Falls back to 0/1 and the invariant "true"/"false", so these are accepted whatever
            // the culture.
            if (BooleanRepresentations.ContainsKey(text))
            {
                value = BooleanRepresentations[text];
                return true;
            }

            value = false;
            return false;
        }

        /// <summary>
        /// Tries the parse.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="formatProvider">The format provider.</param>
        /// <param name="value">The value.</param>
        /// <returns>
        /// True if the value type could be guessed, false otherwise.
        /// </returns>
        private static bool TryParse(string text, IFormatProvider formatProvider, out decimal value)
        {
            try
            {
                // Parsing follows the provider's separators, so "1,5" is 1.5 with a comma-decimal
                // culture but may fail or read differently elsewhere.
                value = decimal.Parse(text, formatProvider);
                return true;
            }
            catch (ArgumentNullException)
            {
            }
            catch (FormatException)
            {
            }
            catch (OverflowException)
            {
            }

            // Reached only after one of the three caught exceptions; any other exception type
            // still propagates.
            value = default(decimal);
            return false;
        }
        private static bool TryParse(string text, IFormatProvider formatProvider, out DateTime value)
        {
            try
            {
                // OverflowException is not caught here, unlike the decimal overload, so it would
                // reach the caller.
                value = DateTime.Parse(text, formatProvider);
                return true;
            }
            catch (ArgumentNullException)
            {
            }
            catch (FormatException)
            {
            }

            value = default(DateTime);
            return false;
        }
        #endregion
    }
}
