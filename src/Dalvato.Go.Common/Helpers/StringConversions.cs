using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvato.Go.Common.Helpers {
    /// <summary>
    /// Provides functions to convert string numbers from various formats into actual numbers in various formats.
    /// </summary>
    public static class StringConversions {
        /// <summary>
        /// Converts the specified ASCII digit into its hex value.
        /// </summary>
        /// <param name="digit">Char representing the ASCII encoded Hex digit.</param>
        /// <returns>Null if the specified digit is not a valid ASCII Hex digit.</returns>
        public static uint? FromASCIIHexDigit(char digit) {
            // Decimal digits are tried first, then letters in either case, so 'C' and 'c' both
            // give 12.
            uint? result = FromASCIIDecimalDigit(digit);
            if (result != null)
                return result;
            if ((digit >= 'A') && (digit <= 'F'))
                return (uint) (digit - 'A' + 10);
            if ((digit >= 'a') && (digit <= 'f'))
                return (uint) (digit - 'a' + 10);
            return null;
        }

        /// <summary>
        /// Converts the specified hex string into its 32 bit unsigned number value. The hex string can start with (the tree are supported):
        /// "H", "h" or "0x". 
        /// </summary>
        /// <param name="hex">Number to convert. For example: "0x123456FF".</param>
        /// <returns>Null if the string can not exactly represent a hex format number.</returns>
        public static uint? FromHexToUInt32(string hex) {
            // A prefix is required: "FF" gives null, while "0xFF", "hFF" and "HFF" give 255. The
            // first matching prefix wins.
            if (CheckAndRemoveStart(hex, new[] {"H", "h", "0x"}, out hex) == false)
                return null;
            return FromHexToUInt32NoPreambleAllowed(hex);
        }

        /// <summary>
        /// Converts the specified hex string into its 32 bit unsigned number value. The hex string can NOT start with "H", "h" or "0x". 
        /// </summary>
        /// <param name="hex">Number to convert.</param>
        /// <returns>Null if the string can not exactly represent a hex format number.</returns>
        public static uint? FromHexToUInt32NoPreambleAllowed(this string hex) {
            return NumberBuilder(hex, (uint) 0x10, FromASCIIHexDigit);
        }

        /// <summary>
        /// Converts the specified unsigned decimal string into its 32 bit unsigned number value. The string can start with the "+" char. 
        /// </summary>
        /// <param name="unsignedDecimal">Number to convert. For example: "123456789".</param>
        /// <returns>Null if the string can not exactly represent a unsigned decimal format number.</returns>
        public static uint? FromUnsignedDecimalToUInt32(this string unsignedDecimal) {
            // The plus sign is optional, so the result of the check is ignored.
            CheckAndRemoveStart(unsignedDecimal, new[] {"+"}, out unsignedDecimal);
            return FromUnsignedDecimalToUInt32NoPreambleAllowed(unsignedDecimal);
        }

        /// <summary>
        /// Converts the specified unsigned decimal string into its 32 bit unsigned number value. The string can NOT start with the "+" char. 
        /// </summary>
        /// <param name="unsignedDecimal">Number to convert. For example: "123456789".</param>
        /// <returns>Null if the string can not exactly represent a unsigned decimal format number.</returns>
        public static uint? FromUnsignedDecimalToUInt32NoPreambleAllowed(string unsignedDecimal) {
            return NumberBuilder(unsignedDecimal, 10, FromASCIIDecimalDigit);
        }

        /// <summary>
        /// Returns the substring of the input string text which ranges from position 0 (included) up to the top-level closing
        /// parenthesis (excluded). Nested parentheses are counted. 
        /// </summary>
        /// <param name="text">The source text where to look for open and close parentheses.</param>
        /// <param name="openBracket">The character representing the opening (left) parenthesis.</param>
        /// <param name="closeBracket">The character representing the closing (right) parenthesis.</param>
        /// <param name="skipFirstBracket">If true, the assumption that there's an open parenthesis char at position
        /// 0 in the input text string is waived.</param>
        /// <returns>The substring up from 0 to the top-level closing parenthesis if any, otherwise null.</returns>
        public static string GetSubExpression(string text, char openBracket, char closeBracket, bool skipFirstBracket) {
            // Each closing bracket counts against the one at position 0, real or assumed. So
            // "(a(b))c" returns "(a(b)", ending just before the bracket that balances the first
            // one.
            var openCount = 0;
            var closeCount = 0;
            var chars = text.ToCharArray();
            var cur = 0;
            if (skipFirstBracket)
                cur++;
            else if (chars[cur++] != openBracket)
                return null;
            // With skipFirstBracket, the character at position 0 is skipped unchecked yet still
            // counted as the opening bracket.
            openCount++;
            for (; cur < text.Length; cur++) {
                if (chars[cur] == openBracket)
                    openCount++;
                if (chars[cur] == closeBracket)
                    closeCount++;
                if (openCount == closeCount)
                    return text.Substring(0, cur);
            }
            return null;
        }

        /// <summary>
        /// Converts the given string to an Int32 value. 
        /// </summary>
        /// <param name="signedDecimal">String to convert.</param>
        /// <returns>Null if the string can not exactly represent a signed decimal format number.</returns>
        public static int? ToInt32(string signedDecimal) {
            return FromSignedDecimalToInt32(signedDecimal);
        }

        /// <summary>
        /// Converts the given string to a UInt32 value. 
        /// </summary>
        /// <param name="hexOrUnsignedDecimalOrBinary">String to convert.</param>
        /// <returns>Null if the string can not exactly represent an unsigned decimal, hex or binary format number.</returns>
        public static uint? ToUInt32(string hexOrUnsignedDecimalOrBinary) {
            // Order matters here. Hex and binary need a prefix, so a plain "10" is read as decimal
            // ten, never as 16 or 2.
            uint? result = FromHexToUInt32(hexOrUnsignedDecimalOrBinary);
            if (result != null)
                return result;
            result = FromUnsignedDecimalToUInt32(hexOrUnsignedDecimalOrBinary);
            return result ?? FromBinaryToUInt32(hexOrUnsignedDecimalOrBinary);
        }

        private static bool CheckAndRemoveStart(string input, string[] possibleStarts, out string output) {
            foreach (var possibleStart in possibleStarts) {
                // Only the first matching start is removed, and the input is returned unchanged
                // when none matches.
                if (input.StartsWith(possibleStart)) {
                    output = input.Remove(0, possibleStart.Length);
                    return true;
                }
            }
            output = input;
            return false;
        }

        private static uint? FromBinaryDigit(char digit) {
            if ((digit >= '0') && (digit <= '1'))
                return (uint) (digit - '0');
            return null;
        }

        private static uint? FromBinaryToUInt32(string test) {
            // The B or b prefix is required, so "b101" gives 5 while "101" alone gives null here.
            if (CheckAndRemoveStart(test, new[] {"B", "b"}, out test) == false)
                return null;
            return NumberBuilder(test, 2, FromBinaryDigit);
        }

        private static uint? FromASCIIDecimalDigit(char digit) {
            if ((digit >= '0') && (digit <= '9'))
                return (uint) (digit - '0');
            return null;
        }

        ///<seealso cref="FromASCIIDecimalDigit"/>
        private static int? FromSignedDecimalToInt32(string signedDecimal) {
            var sign = 1;
            // The sign is read before it is stripped, since CheckAndRemoveStart removes either
            // sign alike; "-42" gives -42.
            if (signedDecimal.StartsWith("-"))
                sign = -1;
            CheckAndRemoveStart(signedDecimal, new[] {"+", "-"}, out signedDecimal);
            var v = NumberBuilder(signedDecimal, 10, FromASCIIDecimalDigit);
            if (v == null)
                return null;
            long signedValue = sign*(long) v;
            if (signedValue < int.MinValue || signedValue > int.MaxValue)
                return null;
            return (int) signedValue;
        }

        /// <summary>
        /// Digits are read right to left with a running place value: "1A" in base 16 gives 10×1 +
        /// 1×16 = 26. Any invalid digit, or a value beyond the uint range, makes the whole result
        /// null, and an empty string yields 0.
        /// </summary>
        private static uint? NumberBuilder(string test, uint numberBase, DigitValueFunction digitValueFunction) {
            var chars = test.ToCharArray();
            ulong current = 1;
            ulong result = 0;
            for (var cur = chars.Length - 1; cur >= 0; cur--) {
                uint? value = digitValueFunction(chars[cur]);
                if (value == null)
                    return null;
                if (value != 0) {
                    if (current > uint.MaxValue)
                        return null;
                    result += ((uint) value)*current;
                    if (result > uint.MaxValue)
                        return null;
                }
                if (current <= uint.MaxValue)
                    current *= numberBase;
            }
            return (uint) result;
        }
    }
}
