/*
 * Parses text into nullable integers; null means the text is not a valid number or is out of
 * range. Hex, unsigned decimal, binary and signed decimal text are supported. Each public parser
 * strips an optional or required prefix with CheckAndRemoveStart. It then passes the remaining
 * digits to NumberBuilder with a base and a per-character digit function. ToUInt32 tries hex, then
 * decimal, then binary, and stops at the first success. GetSubExpression is a separate helper that
 * finds the text up to a matching closing bracket.
 */
using System.Collections.Generic;

namespace Dalvato.Go.Common.Helpers
{
    public static class StringConversions
    {
        public static uint? FromASCIIHexDigit(char digit)
        {
            uint? fromUnsignedDecimal = FromASCIIDecimalDigit(digit);
            if (fromUnsignedDecimal.HasValue)
            {
                return fromUnsignedDecimal;
            }
            else 
            {
                //ASCII Hexa Maj
                if (digit >= 'A' && digit <= 'F')
                {
                    // Maps 'A'..'F' to 10..15; for 'C' (67) this gives 67 - 65 + 10 = 12.
                    return (uint)(digit + (-'A' + 10));
                }
                //ASCII Hexa min
                else if (digit >= 'a' && digit <= 'f')
                {
                    return (uint)(digit + (-'a' + 10));
                }
            }
            return null;
        }

        public static uint? FromHexToUInt32(string hex)
        {
            string hexTrimmed;
            // A prefix is required here: without "H", "h" or "0x" the method returns null, so "FF"
            // fails while "0xFF" is stripped to "FF" and gives 255.
            if (!StringConversions.CheckAndRemoveStart(hex, new string[] { "H", "h", "0x" }, out hexTrimmed))
            {
                return null;
            }
            return FromHexToUInt32NoPreambleAllowed(hexTrimmed);
        }

        public static uint? FromHexToUInt32NoPreambleAllowed(string hex)
        {
            return StringConversions.NumberBuilder(hex, 16, StringConversions.FromASCIIHexDigit);
        }

        public static uint? FromUnsignedDecimalToUInt32(string unsignedDecimal)
        {
            string decimalTrimmed;
            // The "+" prefix is optional because the result of the strip is ignored: "+42" and
            // "42" both reach the digit parser as "42".
            StringConversions.CheckAndRemoveStart(unsignedDecimal, new string[] { "+" }, out decimalTrimmed);
            return FromUnsignedDecimalToUInt32NoPreambleAllowed(decimalTrimmed);
        }

        public static uint? FromUnsignedDecimalToUInt32NoPreambleAllowed(string unsignedDecimal)
        {
            return StringConversions.NumberBuilder(unsignedDecimal, 10, StringConversions.FromASCIIDecimalDigit);
        }

        /// <summary>
        /// Scans forward, counting every open and close bracket, and returns the text before the
        /// close bracket that balances the first one. For "(a(b))c" with skipFirstBracket false,
        /// the counts meet at index 5, so the result is "(a(b)": it keeps the leading bracket and
        /// drops the matching close. With skipFirstBracket true, the first character is counted as
        /// an open bracket without being checked. The method returns null if the first character is
        /// not openBracket, or if the brackets never balance.
        /// </summary>
        public static string GetSubExpression(string text, char openBracket, char closeBracket, bool skipFirstBracket)
        {
            int openedBrackets = 0;
            int closedBrackets = 0;
            char[] chars = text.ToCharArray();
            int i = 0;
            if (skipFirstBracket)
            {
                ++i;
            }
            else if (chars[i++] != openBracket)
            {
                return null;
            }
            // The counter starts at one to stand for the first bracket, so equality can only occur
            // at the close that matches it.
            ++openedBrackets;
            while (i < text.Length)
            {
                if (chars[i] == openBracket)
                {
                    ++openedBrackets;
                }
                if (chars[i] == closeBracket)
                {
                    ++closedBrackets;
                }
                if (openedBrackets == closedBrackets)
                {
                    return text.Substring(0, i);
                }
                ++i;
            }
            return null;
        }

        public static int? ToInt32(string signedDecimal)
        {
            return StringConversions.FromSignedDecimalToInt32(signedDecimal);
        }

        /// <summary>
        /// Order decides the result. "h10" is read as hex 16. "10" has no hex prefix, so it is read
        /// as decimal 10. "b101" fails hex and decimal and is read as binary 5.
        /// </summary>
        public static uint? ToUInt32(string hexOrUnsignedDecimalOrBinary)
        {
            uint? result = StringConversions.FromHexToUInt32(hexOrUnsignedDecimalOrBinary);
            if (result.HasValue)
            {
                return result;
            }
            result = StringConversions.FromUnsignedDecimalToUInt32(hexOrUnsignedDecimalOrBinary);
            if (!result.HasValue)
            {
                return StringConversions.FromBinaryToUInt32(hexOrUnsignedDecimalOrBinary);
            }
            return result;
        }

        /// <summary>
        /// Prefixes are tried in array order, and only the first match is removed. When none
        /// matches, the input is returned unchanged together with false.
        /// </summary>
        private static bool CheckAndRemoveStart(string input, string[] possibleStarts, out string output)
        {
            foreach (string start in possibleStarts)
            {
                if (input.StartsWith(start))
                {
                    output = input.Remove(0, start.Length);
                    return true;
                }
            }
            output = input;
            return false;
        }

        private static uint? FromBinaryDigit(char digit)
        {
            if (digit >= '0' && digit <= '1')
            {
                return (uint)(digit - '0');
            }
            return null;
        }

        /// <summary>
        /// A "B" or "b" prefix is required, so plain "101" is never read as binary by this method.
        /// </summary>
        private static uint? FromBinaryToUInt32(string test)
        {
            string testTrimmed;
            if (!StringConversions.CheckAndRemoveStart(test, new string[] { "B", "b" }, out testTrimmed))
            {
                return null;
            }
            return StringConversions.NumberBuilder(testTrimmed, 2, StringConversions.FromBinaryDigit);
        }

        private static uint? FromASCIIDecimalDigit(char digit)
        {
            if(digit >= '0' && digit <= '9')
            {
                return (uint)(digit - '0');
            }
            return null;
        }

        /// <summary>
        /// "-" sets the sign and is then stripped; "+-5" leaves "-5", which fails the digit check
        /// and returns null. A value outside the int range returns null.
        /// </summary>
        private static int? FromSignedDecimalToInt32(string signedDecimal)
        {
            int signChar = 1;
            if(signedDecimal.StartsWith("-"))
            {
                signChar = -1;
            }
            string decimalTrimmed;
            StringConversions.CheckAndRemoveStart(signedDecimal, new[] { "+", "-" }, out decimalTrimmed);
            var module = StringConversions.NumberBuilder(decimalTrimmed, 10, StringConversions.FromASCIIDecimalDigit);
            if (!module.HasValue)
            {
                return null;
            }
            // The value is widened to long before the sign is applied, so "-2147483648" (magnitude
            // 2147483648) fits and is returned, while "2147483648" is rejected by the next check.
            long signedValue = signChar * (long)module.Value;
            if (signedValue < int.MinValue || signedValue > int.MaxValue)
            {
                return null;
            }
            return (int)signedValue;
        }

        /// <summary>
        /// Reads digits right to left with a growing place value; "1A" in base 16 gives 10*1 + 1*16
        /// = 26. An empty string returns 0, and a value beyond the uint range returns null.
        /// </summary>
        private static uint? NumberBuilder(string test, uint numberBase, DigitValueFunction digitValueFunction)
        {
            char[] chars = test.ToCharArray();
            ulong coeff = 1;
            ulong number = 0;
            for (int i = chars.Length - 1; i >= 0; --i)
            {
                uint? charValue = digitValueFunction(chars[i]);
                if (!charValue.HasValue)
                {
                    return null;
                }
                // Zero digits skip both the overflow test and the addition, so leading zeros past
                // 32 bits of place value are accepted: "0x000000000001" still gives 1.
                if (charValue.Value != 0)
                {
                    // Once the place value has passed uint.MaxValue, any non-zero digit in that
                    // place would overflow, so the method returns null at once.
                    if (coeff > uint.MaxValue)
                    {
                        return null;
                    }
                    // At this point coeff is at most uint.MaxValue and the digit is at most 15, so
                    // the product and the sum fit in a ulong before the range check that follows.
                    number += charValue.Value * coeff;
                    if (number > uint.MaxValue)
                    {
                        return null;
                    }
                }
                // coeff stops growing after it passes uint.MaxValue, which keeps it from
                // overflowing the ulong however many leading zeros follow.
                if (coeff <= uint.MaxValue)
                {
                    coeff *= numberBase;
                }
            }
            return (uint)number;
        }
    }
}
