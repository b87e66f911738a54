using System;
using System.Globalization;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Common
{
    /// <summary>
    /// Provides methods and services about the culture / translation. 
    /// </summary>
    public static class CultureFormatter
    {
        #region Public methods

        #region Format

        /// <summary>
        /// Format the given value according to culture. Only booleans are treated a little differently.
        /// </summary>
        /// <param name="value">The value to format.</param>
        /// <param name="culture">The culture.</param>
        /// <param name="booleanAs01">If the value is bool, this allows to have true or false values displayed as 1 or 0.</param>
        /// <returns>
        /// The formatted value.
        /// </returns>
        public static string Format(object value, CultureInfo culture, bool booleanAs01 = false)
        {
            // Booleans are handled apart so they show as a translated word, or as 0/1 when a code
            // is wanted; every other type goes through the culture's composite formatting.
            if (value is bool)
            {
                var boolValue = (bool)value;
                if (!boolValue)
                {
                    return booleanAs01 ? "0" : DictionaryConstants.FALSE[culture];
                }
                else
                {
                    return booleanAs01 ? "1" : DictionaryConstants.TRUE[culture];
                }
            }

            // A null value gives an empty string here rather than an exception, since composite
            // formatting writes nothing for a null argument.
            return String.Format(culture, "{0}", value);
        }

        #endregion

        #region TryParseDate

        /// <summary>
        /// Tries the parse date 'text' with 'provider'. If 'text' can't be parsed, 'defaultDate' is returned.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <param name="text">The text.</param>
        /// <param name="defaultDate">The default date.</param>
        /// <returns>
        /// <paramref name="defaultDate" /> or parsed date from text.
        /// </returns>
        public static DateTime TryParseDate(IFormatProvider provider, string text, DateTime defaultDate)
        {
            // Any failure, including a null text or a text the provider can't read, falls back to
            // defaultDate instead of throwing.
            try
            {
                return DateTime.Parse(text, provider);
            }
            catch
            {
                return defaultDate;
            }
        }

        #endregion
        #endregion
    }
}
