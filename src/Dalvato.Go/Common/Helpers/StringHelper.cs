namespace Dalvato.Go.Common.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    using Dalvato.Go.Common.DataTypes;

    /// <summary>
    /// handling string helper function (pad right, chop right, extract numbers from string, etc...)
    /// Collection of String extension methods
    /// What can you do with string extensions?
    /// C# and VB.NET language provides a way to create a static method in one class and it is accessible using instance methods of another class without inheritance or containment.We can extend a .net framework core class, user defined class and system defined classes. Extension methods are simple way to extend functionality of class without using any containment like inherits or interface.
    /// We can convert any method as an extension method whether it is static or instance method into a target class. In instance method, you need create object of particular class and through object you can access that method but in extension method you don't required any type of object or nothing.
    /// 
    /// </summary>
    public static class StringHelper
    {
        // ------------------------------------------------------------------------

        #region Fields
        private const string BackslashReplacement = "\\";

        /// <summary>
        /// Splitting on this char makes an empty fragment between two consecutive backslashes,
        /// which FromCodeToMemory turns back into one backslash.
        /// </summary>
        private const char EscapeStart = '\\';

        private const string StringBoundaries = "\"";

        private const string UnicodeEscape = "u";
        private const int UnicodeEscapeLength = 4;

        /// <summary>
        /// Characters without an entry here pass through ToSuperscript unchanged.
        /// </summary>
        private static readonly Dictionary<char, char> Superscripts = new Dictionary<char, char>
                                                                          {
                                                                              { '0', '⁰' },
                                                                              { '1', '¹' },
                                                                              { '2', '²' },
                                                                              { '3', '³' },
                                                                              { '4', '⁴' },
                                                                              { '5', '⁵' },
                                                                              { '6', '⁶' },
                                                                              { '7', '⁷' },
                                                                              { '8', '⁸' },
                                                                              { '9', '⁹' },
                                                                              { '+', '⁺' },
                                                                              { '-', '⁻' },
                                                                              { '=', '⁼' },
                                                                              { '(', '⁽' },
                                                                              { ')', '⁾' },
                                                                              { 'i', 'ⁱ' },
                                                                              { 'n', 'ⁿ' }
                                                                          };

        /// <summary>
        ///  Array of valid line separators.
        /// These are used in some special methods who handle multi line strings.
        /// </summary>
        public static readonly char[] LineSeparators = { '\n' };

        /// <summary>
        /// Array of valid word separators.
        /// A word is a sequence of characters separated from other words by tabs, spaces or line breaks.
        /// These are used in some special methods who handle multi line strings.
        /// </summary>
        public static readonly char[] WordSeparators = { ' ', '\n', '\t' };
        /// <summary>
        /// Pairs are read as key, value: the letter after a backslash maps to the control character
        /// it stands for, so "n" becomes a line feed.
        /// </summary>
        private static readonly Map<string, string> EscapeSequencesMap = new Map<string, string>(
                                                                            new[]
                                                                                       {
                                                                                           "'", "'",
                                                                                           "\"", "\"",
                                                                                           "0", "\0",
                                                                                           "a", "\a",
                                                                                           "b", "\b",
                                                                                           "f", "\f",
                                                                                           "n", "\n",
                                                                                           "r", "\r",
                                                                                           "t", "\t",
                                                                                           "v", "\v"
                                                                                       });

        /// <summary>
        /// Two-way table between upper-case hex digits and nibble values 0 to 15; lookups go both
        /// ways, so HexStringToByteHexSequence upper-cases its input first.
        /// </summary>
        private static readonly Map<char, byte> HexDigits = new Map<char, byte>('-',
                                                                               new object[]
                                                                                   {
                                                                        '0', (byte)0,
                                                                        '1', (byte)1,
                                                                        '2', (byte)2,
                                                                        '3', (byte)3,
                                                                        '4', (byte)4,
                                                                        '5', (byte)5,
                                                                        '6', (byte)6,
                                                                        '7', (byte)7,
                                                                        '8', (byte)8,
                                                                        '9', (byte)9,
                                                                        'A', (byte)10,
                                                                        'B', (byte)11,
                                                                        'C', (byte)12,
                                                                        'D', (byte)13,
                                                                        'E', (byte)14,
                                                                        'F', (byte)15
                                                                    });
        #endregion

        // ------------------------------------------------------------------------

        #region Public extension methods

        public static string ToSuperscript(this string text)
        {
            // check if there is at least one char
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            // Strings are concatenated one char at a time, so the cost grows with the square of
            // the length.
            string result = string.Empty;
            string s = text;
            foreach (char c in s)
            {
                char superScript;
                // Example: "x2+1" becomes "x²⁺¹", since 'x' has no entry and is kept.
                result += (Superscripts.TryGetValue(c, out superScript) ? superScript : c).ToString();
            }
            return result;
        }

        /// <summary>
        /// Formats a string as a CSV field: quotation marks are doubled and the text is surrounded
        /// by quotation marks when it holds quotes, separators, new lines or bounding whitespace.
        /// </summary>
        /// <param name="text"> </param>
        /// <param name="fieldSeparator"> </param>
        /// <param name="newLine"> </param>
        public static string AsCsvField(this string text, string fieldSeparator = ",", string newLine = "\r\n")
        {
            // Check for no work
            if (text.Length == 0)
            {
                return text;
            }

            // What special handling is needed?
            bool hasQuotationMarks = text.IndexOf(StringBoundaries, StringComparison.InvariantCulture) >= 0;
            // The separator and the new line are matched as whole strings, so with the default
            // "\r\n" a lone '\n' does not force quoting.
            bool hasSeparator = text.IndexOf(fieldSeparator, StringComparison.InvariantCulture) >= 0;
            bool hasNewLine = text.IndexOf(newLine, StringComparison.InvariantCulture) >= 0;
            // A leading or trailing space, tab or line break forces quoting so a CSV reader keeps
            // it.
            bool hasBoundingWhitespace = text.Trim().Length != text.Length;

            // Escape any special characters
            if (hasQuotationMarks)
            {
                // Quotes are doubled before the surrounding quotes are added; example: a"b becomes
                // "a""b".
                text = text.Replace(StringBoundaries, StringBoundaries + StringBoundaries);
            }

            // Only surround in quotes if needed
            return hasQuotationMarks | hasSeparator | hasNewLine | hasBoundingWhitespace ? StringBoundaries + text + StringBoundaries : text;
        }

        /// <summary>
        /// Ordinal, case-sensitive prefix test; an empty or null text only begins with an empty or
        /// null test.
        /// </summary>
        public static bool BeginsWith(this string text, string test)
        {
            // Take care of null strings
            if (string.IsNullOrEmpty(text))
            {
                return string.IsNullOrEmpty(test);
            }

            // Take care of impossible tests
            if (test.Length > text.Length)
            {
                return false;
            }

            // When text is not empty, a null test throws on test.Length above.
            return string.Equals(text.Left(test.Length), test);
        }

        #region → (Hexadecimale)

        /// <summary>
        /// Transforms an <see cref="IEnumerable{byte}"/> into a hex-string representation.
        /// </summary>
        /// <param name="sequence"></param>
        /// <param name="spaced"></param>
        /// <returns></returns>
        /// <example>
        /// The following code shows the usage:
        /// <code>
        /// new byte[]{0x00, 0x42 ... }.ByteHexSequenceToHexString();
        /// </code>
        /// The resulting string will be:
        /// <code>
        /// 0042 ...
        /// </code>
        /// </example>
        public static string ByteHexSequenceToHexString(this IEnumerable<byte> sequence, bool spaced = false)
        {
            string result = string.Empty;

            // ok, we must traverse the sequence one by one
            foreach (byte b in sequence)
            {
                // take two nibbles from any byte
                char lNibble = HexDigits[(byte)(b >> 4)];
                // Example: 0x4F gives the nibbles 4 and 15, so the output is "4F".
                char rNibble = HexDigits[(byte)(b & 0x0F)];

                // put back together...
                result += new string(new[] { lNibble, rNibble });

                // if we're evaluating spaced, insert a space after
                if (spaced)
                {
                    // The trailing space after the last byte is dropped by the Trim below.
                    result += " ";
                }
            }

            // An empty sequence gives an empty string.
            return result.Trim();
        }
        #endregion → (Hexadecimale)

        public static string Capitalize(this string text)
        {
            // take care of void string...
            if (text == null || text.Length == 0)
            {
                return text;
            }

            // Only the first char is upper-cased, using the current culture; the rest is kept as
            // is.
            return text[0].ToString().ToUpper() + text.ChopLeft(1);
        }

        public static string ChopLeft(
            this string text,
            int n)
        {
            // Any n past the end gives an empty string; a negative n makes Substring throw.
            if (n >= text.Length)
            {
                return string.Empty;
            }

            return text.Substring(n, text.Length - n);
        }

        public static string ChopRight(
            this string text,
            int n)
        {
            // Same bounds as ChopLeft, but removes n chars from the end.
            if (n >= text.Length)
            {
                return string.Empty;
            }

            return text.Substring(0, text.Length - n);
        }

        /// <summary>
        /// Splits a string into *exactly* the specified number of pieces.
        /// If splits are not possible, performs an approximation. If this
        /// does not be achieve the the set target number of pieces, empty
        /// strings fill the remaining slots in the array returned.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="separator"></param>
        /// <param name="n"></param>
        public static string[] Cleave(this string text, char separator, int n)
        {
            return text.Cleave(separator.ToString(CultureInfo.InvariantCulture), n);
        }

        /// <summary>
        /// Splits a string into *exactly* the specified number of pieces.
        /// If splits are not possible, performs an approximation. If this
        /// does not be achieve the the set target number of pieces, empty
        /// strings fill the remaining slots in the array returned.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="separator"></param>
        /// <param name="n"></param>
        public static string[] Cleave(this string text, string separator, int n)
        {
            // Handle null cases explicitly
            if (n == 0)
            {
                // Also taken for the n == 0 case only; a negative n makes the array allocation
                // below throw.
                return new string[0];
            }
            if (n == 1)
            {
                return new[] { text };
            }

            string[] result = new string[n];
            Pair<string, string> pair;

            // Each pass splits off the part before the first separator; when no separator is left
            // the pieces become empty strings. Example: "a,b" cut into 3 gives "a", "b", "".
            for (int k = 0; k < n - 1; ++k)
            {
                pair = text.Cleave(separator);
                result[k] = pair.FirstItem;
                text = pair.SecondItem;
            }
            // The last slot holds the unsplit remainder, so it may still contain separators.
            result[n - 1] = text;

            return result;
        }

        public static Pair<string, string> Cleave(this string text, string separator)
        {
            // Ordinal search, so the split is case- and culture-exact.
            int separatorIndex = text.IndexOf(separator, StringComparison.Ordinal);

            if (separatorIndex < 0)
            {
                // No separator: the whole text is the first item and the second is empty.
                return new Pair<string, string>(text, string.Empty);
            }

            // Example: "key=value" with "=" gives index 3 and second length 9 - 4 = 5, so the pair
            // is "key" and "value".
            int secondLength = Math.Max(text.Length - (separatorIndex + separator.Length), 0);

            return new Pair<string, string>(text.Left(separatorIndex), text.Right(secondLength));
        }

        public static Pair<string, string> Cleave(this string text, char separator)
        {
            return text.Cleave(separator.ToString());
        }

        public static void Cleave(this string text, string separator, out string first, out string second)
        {
            Pair<string, string> pair = text.Cleave(separator);
            first = pair.FirstItem;
            second = pair.SecondItem;
        }

        /// <summary>
        /// Returns the chopped left and right string if it starts with prologue and ends with epilogue.
        /// It returns null if it doesn't start and end like that.
        /// </summary>
        /// <param name="text"> </param>
        /// <param name="prologue"></param>
        /// <param name="epilogue"></param>
        /// <returns></returns>
        public static string ConditionalChop(this string text, string prologue, string epilogue)
        {
            // Both ends are tested separately, so the prologue and epilogue may overlap; for "\""
            // and "\"" a single quote char passes and then chops to an empty string.
            if (text.StartsWith(prologue) && text.EndsWith(epilogue))
            {
                return text.ChopLeft(prologue.Length).ChopRight(epilogue.Length);
            }
            return null;
        }

        public static bool ContainsInvariant(this string text, string substring)
        {
            // A null substring gives false instead of throwing; a null text still throws.
            return substring != null && (text.IndexOf(substring, StringComparison.InvariantCultureIgnoreCase) >= 0);
        }

        public static bool ContainsInvariant(this IEnumerable<string> list, string text)
        {
            // Matching ignores case and culture; a null item never matches, and a null text
            // matches nothing.
            return list.Any(s => s.EqualsInvariant(text));
        }

        /// <summary>
        /// Converts a string to a byte array encoded in ascii
        /// Please represent that this method is based on an old coding that considered
        /// bytes instead of chars
        /// In this conversion we only take the less significant byte of the char
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>

        public static byte[] CutStringToASCII(this string text)
        {
            // Each char keeps only its low byte, so chars above 0xFF lose their high byte;
            // example: 'Ā' (0x100) becomes 0x00.
            char[] chars = text.ToCharArray();
            byte[] result = new byte[chars.Length];
            for (int k = 0; k < chars.Length; ++k)
            {
                result[k] = (byte)(0xFFu & chars[k]);
            }
            return result;
        }

        public static string DefaultsTo(this string text, string @default)
        {
            // Both null and empty fall back to the default; whitespace is kept.
            return string.IsNullOrEmpty(text) ? @default : text;
        }

        public static string DigitsOnly(this string text, CultureInfo cultureInfo)
        {
            if (cultureInfo == null)
            {
                // A null culture falls back to the invariant culture's decimal separator and
                // negative sign.
                cultureInfo = CultureInfo.InvariantCulture;
            }

            // Null text gives an empty result.
            text = (text ?? "").ToUpperInvariant();
            Set<char> set = new Set<char> { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
            {
                foreach (char c in cultureInfo.NumberFormat.NumberDecimalSeparator)
                {
                    set.Add(c);
                }
                foreach (char c in cultureInfo.NumberFormat.NegativeSign)
                {
                    set.Add(c);
                }
            }

            // Only the digits and the chars of the culture's decimal separator and negative sign
            // survive; example with invariant culture: "EUR -1,234.5" gives "-1234.5".
            string result = string.Empty;

            for (int k = 0; k < text.Length; ++k)
            {
                if (set.Contains(text[k]))
                {
                    result += text[k];
                }
            }

            return result;
        }

        public static string EmptyDefaultsTo(this string text, string @default)
        {
            // Whitespace-only text also falls back, unlike DefaultsTo.
            return text != null && !string.IsNullOrEmpty(text.Trim()) ? text : @default;
        }

        /// <summary>
        /// Ordinal, case-sensitive suffix test with the same null and empty rules as BeginsWith.
        /// </summary>
        public static bool EndsWith(this string text, string test)
        {
            // Take care of null strings
            if (string.IsNullOrEmpty(text))
            {
                return string.IsNullOrEmpty(test);
            }

            // Take care of impossible tests
            if (test.Length > text.Length)
            {
                return false;
            }

            return string.Equals(text.Right(test.Length), test);
        }

        public static bool EqualsInvariant(this string text, string other)
        {
            // Null is never equal to anything here, not even null.
            return other != null 
                   && string.Equals(text, other, StringComparison.InvariantCultureIgnoreCase);
        }

        public static string FillStringFromASCII(this byte[] asciiText, int n)
        {
            // Only the first n bytes are read, each taken as the char with that code; n larger
            // than the array throws.
            char[] chars = new char[n];

            for (int k = 0; k < n; ++k)
            {
                chars[k] = (char)asciiText[k];
            }

            return new string(chars);
        }

        /// <summary>
        /// Turns a quoted C# style literal into its runtime text; returns null when the quotes are
        /// missing or an escape is not known.
        /// </summary>
        public static string FromCodeToMemory(this string stringInCode)
        {
            if (stringInCode == null)
            {
                return null;
            }

            // remove string boundaries
            string text = stringInCode.ConditionalChop(StringBoundaries, StringBoundaries);

            // Handle errors
            if (text == null)
            {
                return null;
            }

            FastStringBuilder builder = new FastStringBuilder();

            // Every backslash starts a new fragment; each fragment after the first begins with the
            // escape letter.
            string[] escapeFragments = text.Split(EscapeStart);

            // True while the next non-empty fragment is plain text rather than an escape body; the
            // first fragment is always plain.
            bool segmentIsNotReplacement = true;

            foreach (string fragment in escapeFragments)
            {
                if (string.IsNullOrEmpty(fragment))
                {
                    // An empty fragment right after a backslash means two backslashes in a row,
                    // which stand for one backslash.
                    if (!segmentIsNotReplacement)
                    {
                        builder.Append(BackslashReplacement);
                        segmentIsNotReplacement = true;
                    }
                    else
                    {
                        segmentIsNotReplacement = false;
                    }

                    continue;
                }

                // The leading text before the first backslash is copied as is; every later
                // fragment is treated as an escape.
                if (segmentIsNotReplacement)
                {
                    builder.Append(fragment);
                    segmentIsNotReplacement = false;
                    continue;
                }

                string beginMarker = fragment.Substring(0, 1);

                string replacement = beginMarker == UnicodeEscape
                                         ? GetUnicodeReplacement(fragment)
                                         : GetEscapeReplacement(fragment, beginMarker);
                // One unknown or short escape makes the whole conversion fail with null.
                if (replacement == null)
                {
                    return null;
                }

                builder.Append(replacement);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Only an 8-char key is accepted; the first 3 chars are dropped and the last 5 must parse
        /// as an unsigned decimal.
        /// </summary>
        public static uint? GetDictionaryKeyNumericPart(this string text)
        {
            // Take care of wrong inputs
            if (string.IsNullOrEmpty(text) || text.Length != 8)
            {
                return null;
            }

            // Chop the preamble
            text = text.Remove(0, 3);

            return text.FromUnsignedDecimalToUInt32();
        }

        public static bool HasDictionaryKeySyntax(this string test)
        {
            return test.GetDictionaryKeyNumericPart().HasValue;
        }

        public static byte[] HexStringToByteHexSequence(this string text)
        {
            // Odd lengths give null, so each byte needs exactly two digits and no separators are
            // allowed.
            if (text.Length % 2 != 0)
            {
                return null;
            }

            text = text.ToUpperInvariant();

            byte[] sequence = new byte[text.Length / 2];

            // Separation of chars

            for (int k = 0; k < text.Length; k += 2)
            {
                if (!StringHelper.HexDigits.ContainsA(text[k]) || !StringHelper.HexDigits.ContainsA(text[k + 1]))
                {
                    return null;
                }

                // The first char of each pair is the high nibble; example: "4f" gives 0x4F.
                sequence[k / 2] = (byte)((StringHelper.HexDigits[text[k]] << 4) + StringHelper.HexDigits[text[k + 1]]);
            }

            return sequence;
        }

        public static string Left(this string text, int n)
        {
            // n past the end gives the whole text; a negative n makes Substring throw.
            if (n >= text.Length)
            {
                return text;
            }

            return text.Substring(0, n);
        }

        public static int LevenshteinDistance(string a, string b)
        {
            // http://stackoverflow.com/questions/6944056/c-sharp-compare-string-similarity
            int n = a.Length;
            int m = b.Length;
            // d[i, j] holds the edit distance between the first i chars of a and the first j chars
            // of b.
            int[,] d = new int[n + 1, m + 1];

            // Step 1
            if (n == 0)
            {
                return m;
            }

            if (m == 0)
            {
                return n;
            }

            // Step 2
            for (int i = 0; i <= n; d[i, 0] = i++)
            {
            }

            // Row and column zero hold the cost of inserting or deleting every char.
            for (int j = 0; j <= m; d[0, j] = j++)
            {
            }

            // Step 3
            for (int i = 1; i <= n; i++)
            {
                // Step 4
                for (int j = 1; j <= m; j++)
                {
                    // Step 5
                    int cost = (b[j - 1] == a[i - 1]) ? 0 : 1;

                    // Step 6
                    d[i, j] = Math.Min(
                     Math.Min(d[i - 1, j] + 1, d[i, j - 1] + 1),
                     d[i - 1, j - 1] + cost);
                }
            }

            // Step 7
            return d[n, m];
        }

        /// <summary>
        /// Serializes a DateTime value into a string sorted by date and natural precedence.
        /// </summary>
        /// <param name="moment"></param>
        /// <returns></returns>
        public static string LexicographicTimestampFormat(this DateTime moment)
        {
            // Zero-padded fields make string order match time order; example: 2 Mar 2001 04:05:06
            // gives "20010302_040506".
            return string.Format("{0:0000}{1:00}{2:00}_{3:00}{4:00}{5:00}", moment.Year, moment.Month, moment.Day, moment.Hour, moment.Minute, moment.Second);
        }

        /// <summary>
        /// Concatenates any set of objects. If it is a string it concatenates the string. If not it performs a call on the object's ToString method.
        /// If the item is null, the string "&lt;NULL&gt;" is dumped into the resulting string.
        /// The separator between concatenated items is ", ". Each enumerable can only be enumerated once. If you intend to enumerate it more than once
        /// then you should convert it to, say, an array first.
        /// </summary>
        /// <typeparam name="T">A concrete type for the enumerable</typeparam>
        /// <param name="enumerable">A set of objects</param>
        /// <returns>A string resulting from concatenating the output of all the ToString methods</returns>
        public static string Listing<T>(this IEnumerable<T> enumerable)
        {
            return enumerable.Listing(", ");
        }

        /// <summary>
        /// Concatenates any set of objects. If it is a string it concatenates the string. If not it performs a call on the object's ToString method.
        /// If the item is null, the string &lt;NULL&gt; is dumped into the resulting string. Each enumerable can only be enumerated once. If you intend to enumerate it more than once
        /// then you should convert it to, say, an array first.
        /// </summary>
        /// <typeparam name="T">A concrete type for the enumerable</typeparam>
        /// <param name="enumerable">A set of objects</param>
        /// <param name="transformation"></param>
        /// <returns>A string resulting from concatenating the output of all the ToString methods</returns>
        public static string Listing<T>(this IEnumerable<T> enumerable, Func<T, string> transformation)
        {
            return enumerable.Listing(transformation, ", ", ", ");
        }

        /// <summary>
        /// Concatenates any set of objects. If it is a string it concatenates the string. If not it performs a call on the object's ToString method.
        /// If the item is null, the string &lt;NULL&gt; is dumped into the resulting string. Each enumerable can only be enumerated once. If you intend to enumerate it more than once
        /// then you should convert it to, say, an array first.
        /// </summary>
        /// <typeparam name="T">A concrete type for the enumerable</typeparam>
        /// <param name="enumerable">A set of objects</param>
        /// <param name="separator">The separator to be used when concatenating</param>
        /// <returns>A string resulting from concatenating the output of all the ToString methods</returns>
        public static string Listing<T>(this IEnumerable<T> enumerable, string separator)
        {
            return enumerable.Listing(separator, separator);
        }

        /// <summary>
        /// Concatenates any set of objects. If it is a string it concatenates the string. If not it performs a call on the object's ToString method.
        /// If the item is null, the string &lt;NULL&gt; is dumped into the resulting string. Each enumerable can only be enumerated once. If you intend to enumerate it more than once
        /// then you should convert it to, say, an array first.
        /// </summary>
        /// <typeparam name="T">A concrete type for the enumerable</typeparam>
        /// <param name="enumerable">A set of objects</param>
        /// <param name="separator">The separator to be used when concatenating</param>
        /// <param name="lastSeparator">The separator to be used before the last element</param>
        /// <returns>A string resulting from concatenating the output of all the ToString methods</returns>
        public static string Listing<T>(this IEnumerable<T> enumerable, string separator, string lastSeparator)
        {
            return enumerable.Listing(null, separator, lastSeparator);
        }

        /// <summary>
        /// Concatenates any set of objects. If it is a string it concatenates the string. If not it performs a call on the object's ToString method.
        /// If the item is null, the string &lt;NULL&gt; is dumped into the resulting string. Each enumerable can only be enumerated once. If you intend to enumerate it more than once
        /// then you should convert it to, say, an array first.
        /// </summary>
        /// <typeparam name="T">A concrete type for the enumerable</typeparam>
        /// <param name="enumerable">A set of objects</param>
        /// <param name="transformation"></param>
        /// <param name="separator">The separator to be used when concatenating</param>
        /// <param name="lastSeparator">The separator to be used before the last element</param>
        /// <returns>A string resulting from concatenating the output of all the ToString methods</returns>
        public static string Listing<T>(this IEnumerable<T> enumerable, Func<T, string> transformation, string separator, string lastSeparator)
        {
            if (enumerable == null)
            {
                return string.Empty;
            }

            // The input is copied once to a list, so a single-pass enumerable is read only once
            // here.
            IList<T> enumerableAsList = (enumerable as IList<T>) ?? new List<T>(enumerable);

            if (transformation == null)
            {
                transformation = item => item == null ? "<NULL>" : item.ToString();
            }

            int count = enumerableAsList.Count;
            StringBuilder builder = new StringBuilder();

            for (int k = 0; k < count; ++k)
            {
                if (k > 0)
                {
                    // The last separator goes only before the final item; with two items it is the
                    // only separator used.
                    builder.Append(k != count - 1 ? separator : lastSeparator);
                }

                string fraction = transformation(enumerableAsList[k]);

                // A transformation that returns null also gives "<NULL>".
                builder.Append((fraction == null) ? "<NULL>" : fraction);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Multiplies a string
        /// The result is n consecutive appends of text
        /// </summary>
        /// <param name="text"></param>
        /// <param name="n"></param>
        /// <returns></returns>
        public static string Multiply(this string text, int n)
        {
            if (n < 0)
            {
                // A null text returns null for n == 1 but throws for n above 10.
                throw new ArgumentOutOfRangeException("n");
            }

            if (n == 0)
            {
                return string.Empty;
            }

            if (n == 1)
            {
                return text;
            }

            // Up to 10 copies are built by recursion, more are built with a StringBuilder sized in
            // advance.
            if (n <= 10)
            {
                return text + text.Multiply(n - 1);
            }

            StringBuilder result = new StringBuilder(text.Length * n);

            for (int k = 0; k < n; ++k)
            {
                result.Append(text);
            }

            return result.ToString();
        }

        /// <summary>
        /// Fixes anormalies in the spacing of words by converting all tabs, linefeeds and carriage returns into spaces and even removing consecutive spaces.
        /// </summary>
        /// <param name="text"> </param>
        /// <param name="keepStartingAndTrailingSpaces"> </param>
        /// <returns></returns>
        public static string NormalizeWhiteSpace(this string text, bool keepStartingAndTrailingSpaces = false)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            int size = 0;
            char[] chars = new char[text.Length];
            bool cut = false;

            // Eliminate all the duplicate whitespace
            foreach (char ch in text)
            {
                if (char.IsWhiteSpace(ch))
                {
                    if (!cut)
                    {
                        // Whitespace before the first non-space char is dropped, so leading spaces
                        // are lost even when keepStartingAndTrailingSpaces is set.
                        if (size > 0)
                        {
                            // Only one space is kept for each run of whitespace, whatever chars
                            // the run holds.
                            chars[size++] = ' ';
                        }
                        cut = true;
                    }
                }
                else
                {
                    cut = false;
                    chars[size++] = ch;
                }
            }
            if (!keepStartingAndTrailingSpaces)
            {
                return new string(chars, 0, size).Trim();
            }
            // A trailing run still leaves one space here.
            return new string(chars, 0, size);
        }

        public static string PurgeZeros(this string text)
        {
            // Removes every NUL char, such as padding from fixed-width buffers.
            return text.Replace(new string('\0', 1), "");
        }

        public static string RemoveBlanks(this string text)
        {
            StringBuilder result = new StringBuilder(text.Length);

            foreach (char c in text)
            {
                if (!char.IsWhiteSpace(c))
                {
                    result.Append(c);
                }
            }

            return result.ToString();
        }

        public static string RemoveNewLines(this string text)
        {
            StringBuilder result = new StringBuilder(text.Length);

            foreach (char c in text)
            {
                switch (c)
                {
                    case '\n':
                        // Only '\n' and '\r' are removed; other whitespace is kept.
                        continue; // Unix
                    case '\r':
                        continue; // Mac
                }

                result.Append(c);
            }

            return result.ToString();
        }

        public static string ReplaceInvariant(this string text, string substring, string replacement)
        {
            string toBeReplaced = text;
            StringBuilder result = new StringBuilder(text.Length);
            bool found;

            // An empty substring would be found at index 0 every time, so the text is returned as is.
            if (substring == string.Empty)
            {
                return text;
            }

            do
            {
                // The search ignores case and culture, so any casing of the substring is replaced.
                int index = toBeReplaced.IndexOf(substring, StringComparison.InvariantCultureIgnoreCase);

                if (index >= 0)
                {
                    result.Append(toBeReplaced.Left(index) + replacement);
                    // The search goes on after the replaced part, so replacement text is never
                    // searched again.
                    toBeReplaced = toBeReplaced.ChopLeft(index + substring.Length);
                    found = true;
                }
                else
                {
                    result.Append(toBeReplaced);
                    found = false;
                }
            }
            while (found);

            return result.ToString();
        }

        public static string Reverse(this string text)
        {
            if (text == null)
            {
                return null;
            }
            char[] charArray = text.ToCharArray();
            // Reverses UTF-16 units, so surrogate pairs end up in the wrong order.
            Array.Reverse(charArray);
            return new string(charArray);
        }

        public static string Right(this string text, int n)
        {
            // Takes the last n chars, or the whole text if n reaches its length.
            return n >= text.Length ? text : text.Substring(text.Length - n, n);
        }

        public static List<string> SplitAt(this string text, char separator)
        {
            Pair<string, string> pair = text.Cleave(separator);

            // Null when the separator is absent, since then the first item equals the whole text;
            // otherwise the two sides of the first separator.
            return pair == null
                       ? null
                       : pair.FirstItem.Equals(text)
                             ? null
                             : new List<string> { pair.FirstItem, pair.SecondItem };
        }

        public static List<string> SplitWords(this string text)
        {
            return text.SplitWords(WordSeparators);
        }

        public static List<string> SplitWords(this string text, params char[] wordSeparators)
        {
            List<string> pieces = new List<string>(text.Split(wordSeparators));

            for (int k = 0; k < pieces.Count; ++k)
            {
                // Pieces are trimmed and empty ones removed, so runs of separators give no empty
                // words.
                pieces[k] = pieces[k].Trim();
            }

            pieces.RemoveAll(string.IsNullOrEmpty);
            pieces.TrimExcess();

            return pieces;
        }

        /// <summary>
        /// Reads a zero-terminated UTF-8 string starting at index and moves index past the
        /// terminator; returns null at the end of the array or on a bad sequence.
        /// </summary>
        public static string Utf8ToString(byte[] array, ref int index)
        {
            if (index >= array.Length)
            {
                return null;
            }

            List<char> characters = new List<char>();

            while (true)
            {
                // Check for input consumed or zero terminator
                if (index >= array.Length || array[index] == 0)
                {
                    // Move on
                    if (index < array.Length)
                    {
                        // The zero terminator is consumed but not added to the result.
                        ++index;
                    }

                    break;
                }

                char? c = StringHelper.Utf8ToChar(array, ref index);

                // Handle the end of stuff we can understand and get out
                if (c == null)
                {
                    // On failure index stays at the byte that could not be decoded.
                    return null;
                }

                // Save it
                characters.Add((char)c);
            }

            // Compose the resulting character array
            return new string(characters.ToArray());
        }
        #endregion

        // ------------------------------------------------------------------------

        #region Private methods

        private static string GetEscapeReplacement(
            string original,
            string begin)
        {
            if (!StringHelper.EscapeSequencesMap.ContainsA(begin))
            {
                return null;
            }

            FastStringBuilder result = new FastStringBuilder();
            // The escape letter is replaced by its character and the rest of the fragment is kept;
            // example: "nabc" gives a line feed followed by "abc".
            result.Append(StringHelper.EscapeSequencesMap.GetB(begin));
            result.Append(original.Substring(1));
            return result.ToString();
        }

        private static string GetUnicodeReplacement(string original)
        {
            // The \uXXXX thing is too short
            if (original.Length < 1 + UnicodeEscapeLength)
            {
                return null;
            }

            // Exactly four hex digits are read; any text after them is kept as plain text.
            uint? unicode = original.Substring(1, UnicodeEscapeLength).FromHexToUInt32NoPreambleAllowed();

            if (unicode == null)
            {
                return null;
            }

            FastStringBuilder result = new FastStringBuilder();
            result.Append(new string(new[] { (char)unicode.Value }));
            result.Append(original.Substring(1 + UnicodeEscapeLength));

            return result.ToString();
        }

        private static char? Utf8ToChar(byte[] array, ref int index)
        {
            int n;
            byte b = array[index];
            // The lead byte gives the sequence length: 0xxxxxxx is 1 byte, 110xxxxx is 2, 1110xxxx
            // is 3, 11110xxx is 4.
            if ((b & 0x80) == 0)
            {
                ++index;
                return (char)b;
            }
            if ((b & 0xE0) == 0xC0)
            {
                n = 2;
            }
            else if ((b & 0xF0) == 0xE0)
            {
                n = 3;
            }
            else if ((b & 0xF8) == 0xF0)
            {
                n = 4;
            }
            else
            {
                return null;
            }

            int poundCharsUsed;
            int poundBytesUsed;
            bool completed;
            // Room for one char only, so a 4-byte sequence needing a surrogate pair fails with
            // null.
            char[] destination = new char[1];

            try
            {
                // A new decoder is used each time so no state is kept between chars; a short array
                // makes Convert throw, which is caught below.
                Encoding.UTF8.GetDecoder().Convert(array, index, n, destination, 0, 1, false, out poundBytesUsed, out poundCharsUsed, out completed);
            }
            catch
            {
                completed = false;
                poundBytesUsed = 0;
                poundCharsUsed = 0;
            }

            // The sequence must fit in exactly n bytes and give exactly one char, else the decode
            // fails.
            if (!completed || poundBytesUsed != n || poundCharsUsed != 1)
            {
                return null;
            }

            index += n;
            return destination[0];
        }
        #endregion

    }
}
