using System;
using System.Globalization;
using System.Text.RegularExpressions;

using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.BusinessObjects.Settings.GenericSettings
{
    /// <summary>
    /// Specific serializer for data sizes.
    /// </summary>
    public static class ByteAmountSerializer
    {
        /// <summary>
        /// Deserialize a string-serialized data size into an ulong value.
        /// </summary>
        /// <param name="serialized">The string-serialized value in bytes.</param>
        public static ulong Deserialize(string serialized)
        {
            // Unit checks are not exclusive: a string containing both "GB" and "MB" multiplies by
            // both, so only one unit suffix is expected per value.
            ulong multipleSelector = 1;
            if (serialized.ContainsInvariant("GB") || serialized.ContainsInvariant("GiB"))
            {
                multipleSelector = multipleSelector * 1024 * 1024 * 1024;
            }
            if (serialized.ContainsInvariant("MB") || serialized.ContainsInvariant("MiB"))
            {
                multipleSelector = multipleSelector * 1024 * 1024;
            }
            if (serialized.ContainsInvariant("KB") || serialized.ContainsInvariant("KiB"))
            {
                multipleSelector = multipleSelector * 1024;
            }

            // Stays 0 when no number is found or parsing fails, so malformed input yields 0 bytes
            // rather than an exception.
            decimal amount = 0;
            try
            {
                // Only the first number is used and a leading sign is not captured, e.g. "1.5 GB"
                // gives 1.5 * 1073741824 = 1610612736 bytes.
                amount = decimal.Parse(System.Text.RegularExpressions.Regex.Match(serialized, @"([0-9]*[.])?[0-9]+").Value, CultureInfo.InvariantCulture) * multipleSelector;
            }
            catch { /* Catch parsing exceptions */ }

            try
            {
                // Convert.ToUInt64 rounds half to even, so "1.5 Byte" gives 2 and "2.5 Byte" gives
                // 2.
                return Convert.ToUInt64(amount);
            }
            catch (OverflowException)
            {
                // Values beyond the ulong range saturate instead of failing.
                return ulong.MaxValue;
            }
        }

        /// <summary>
        /// Serialize an ulong value into a string-serialized data size.
        /// </summary>
        /// <param name="value">The value to serialize in bytes.</param>
        public static string Serialize(ulong value)
        {
            return Serialize(value, 2, '.', false);
        }

        /// <summary>
        /// Serialize an ulong value into a string-serialized data size.
        /// </summary>
        /// <param name="value">The value to serialize in bytes.</param>
        public static string Serialize(ulong value, int decimalPositions, char decimalCharacter, bool fixedDecimalPositions)
        {
            // building format
            string posFormat = fixedDecimalPositions ? $"F{decimalPositions}" : $"#.{"#".Multiply(decimalPositions)}";
            NumberFormatInfo numberFormat = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
            numberFormat.NumberDecimalSeparator = decimalCharacter.ToString();

            // Thresholds pick the largest unit whose value is at least 1, e.g. 1536 bytes becomes
            // "1.5 KB" with the default format.
            if (value >= (1024UL * 1024UL * 1024UL))
            {
                return ((decimal.One * value) / (1024 * 1024 * 1024)).ToString(posFormat, numberFormat) + " GB";
            }
            else if (value >= (1024UL * 1024UL))
            {
                return ((decimal.One * value) / (1024 * 1024)).ToString(posFormat, numberFormat) + " MB";
            }
            else if (value >= (1024UL))
            {
                return ((decimal.One * value) / (1024)).ToString(posFormat, numberFormat) + " KB";
            }
            else
            {
                // Below 1 KB no decimal format applies; 1 reads "1 Byte", 0 and others read "N
                // Bytes".
                return $"{value} Byte" + ((value == 1) ? "" : "s");
            }
        }
    }
}
