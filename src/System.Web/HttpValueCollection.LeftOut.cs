/*
 * Holds name and value pairs parsed from query or form strings, with names compared ignoring case.
 * FillFromString splits the text on '&' and on the first '=' of each pair, optionally URL-decoding
 * both parts with the given encoding. ToString joins the pairs back with '&', optionally
 * URL-encoding them and leaving out excluded keys. The constructor fills the collection before it
 * sets IsReadOnly, so the parsing itself still succeeds.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Text;

namespace System.Web
{
    /// <summary>
    /// HTTP value collection.
    /// </summary>
    #region -SERIALIZABLE-

    [Serializable]
    internal class HttpValueCollection : NameValueCollection
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="System.Web.HttpValueCollection"/> class.
        /// </summary>
        internal HttpValueCollection()
            : base(StringComparer.OrdinalIgnoreCase)
        {

        }
        #endregion

        internal HttpValueCollection(string str, bool readOnly, bool urlencoded, Encoding encoding)
            : base(StringComparer.OrdinalIgnoreCase)
        {
            // A null or empty string leaves the collection empty.
            if (!string.IsNullOrEmpty(str))
            {
                FillFromString(str, urlencoded, encoding);
            }
            // Set last, because once the collection is read-only, adding or removing entries
            // throws.
            IsReadOnly = readOnly;
        }

        /// <summary>
        /// Fills from string.
        /// </summary>
        /// <param name="s">String.</param>
        internal void FillFromString(string s)
        {
            // Raw text: names and values are stored without URL-decoding.
            FillFromString(s, false, null);
        }
        /// <summary>
        /// Fills from string.
        /// </summary>
        /// <param name="stringToParse">String to parse.</param>
        /// <param name="urlencoded">If true is urlencoded.</param>
        /// <param name="encoding">Encoding.</param>
        internal void FillFromString(string stringToParse, bool urlencoded, Encoding encoding)
        {
            var length = stringToParse == null ? 0 : stringToParse.Length;
            var chArray = string.IsNullOrEmpty(stringToParse) ? new char[0] : stringToParse.ToCharArray();
            // Each outer pass reads one '&'-separated segment; the inner loop leaves i on the '&'
            // or at the end, and the for step then skips past the '&'.
            for (var i = 0; i < length; i++)
            {
                var startIndex = i;
                var index = -1;
                while (i < length)
                {
                    var ch = chArray[i];
                    if (ch == '=')
                    {
                        // Only the first '=' splits a pair and later ones stay in the value:
                        // a=1=2&b&c= gives a → 1=2, a null name → b, and c → an empty value.
                        if (index < 0)
                        {
                            index = i;
                        }
                    }
                    else if (ch == '&')
                    {
                        break;
                    }
                    i++;
                }
                string sUpper = null;
                string sLower = null;
                if (index >= 0)
                {
                    sUpper = stringToParse.Substring(startIndex, index - startIndex);
                    sLower = stringToParse.Substring(index + 1, i - index - 1);
                }
                else
                {
                    // A segment without '=' becomes a value stored under a null name.
                    sLower = stringToParse.Substring(startIndex, i - startIndex);
                }
                if (urlencoded)
                {
                    // Remove before Add keeps only the last value of a repeated name, so a=1&a=2
                    // leaves a → 2. TrimStart with an empty array trims leading white space from
                    // the name.
                    Remove(HttpUtility.UrlDecode(sUpper, encoding)?.TrimStart(new char[0]));
                    Add(HttpUtility.UrlDecode(sUpper, encoding)?.TrimStart(new char[0]), HttpUtility.UrlDecode(sLower, encoding));
                }
                else
                {
                    Remove(sUpper?.TrimStart(new char[0]));
                    Add(sUpper?.TrimStart(new char[0]), sLower);
                }
                // A '&' as the very last character adds one more entry, a null name with an empty
                // value: a=1& gives a → 1 plus null → an empty value.
                if ((i == (length - 1)) && (chArray[i] == '&'))
                {
                    Add(null, string.Empty);
                }
            }
        }

        /// <summary>
        /// Converts to a string.
        /// </summary>
        /// <returns>The string.</returns>
        public override string ToString()
        {
            // The parameterless form always URL-encodes.
            return ToString(true);
        }
        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>The string.</returns>
        /// <param name="urlencoded">If set to <c>true</c> urlencoded.</param>
        internal virtual string ToString(bool urlencoded)
        {
            return ToString(urlencoded, null);
        }
        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>The string.</returns>
        /// <param name="urlencoded">If set to <c>true</c> urlencoded.</param>
        /// <param name="excludeKeys">Exclude keys.</param>
        internal virtual string ToString(bool urlencoded, IDictionary excludeKeys)
        {
            var count = Count;
            if (count == 0)
            {
                // An empty collection gives an empty string.
                return string.Empty;
            }
            var stringBuilder = new StringBuilder();
            // Excluding __VIEWSTATE also drops every name that starts with it, such as
            // __VIEWSTATE1; any other name is dropped only when excludeKeys has an entry for that
            // exact name.
            var viewStatesAreExcluded = excludeKeys != null && excludeKeys["__VIEWSTATE"] != null;
            for (var i = 0; i < count; i++)
            {
                var key = GetKey(i);
                if (!(viewStatesAreExcluded && (key != null && key.StartsWith("__VIEWSTATE", StringComparison.Ordinal)))
                    && !(excludeKeys != null && key != null && excludeKeys[key] != null))
                {
                    if (urlencoded)
                    {
                        key = HttpUtility.UrlEncodeUnicode(key);
                    }
                    string value;
                    // A null or empty name gets no "name=" prefix, so its value is written alone.
                    var prefix = !string.IsNullOrEmpty(key) ? (key + "=") : string.Empty;
                    var list = (ArrayList)BaseGet(i);
                    // BaseGet returns the stored list of values: a name with no values writes only
                    // its prefix, and a name with several values repeats the prefix before each
                    // one.
                    var capacity = list != null ? list.Count : 0;
                    if (stringBuilder.Length > 0)
                    {
                        // Pairs are joined with '&'. For example a:[1,2] with b:[3] gives
                        // "a=1&a=2&b=3".
                        stringBuilder.Append('&');
                    }
                    if (capacity == 1)
                    {
                        stringBuilder.Append(prefix);
                        value = (string)list[0];
                        if (urlencoded)
                        {
                            value = HttpUtility.UrlEncodeUnicode(value);
                        }
                        stringBuilder.Append(value);
                    }
                    else if (capacity == 0)
                    {
                        stringBuilder.Append(prefix);
                    }
                    else
                    {
                        for (var j = 0; j < capacity; j++)
                        {
                            if (j > 0)
                            {
                                stringBuilder.Append('&');
                            }
                            stringBuilder.Append(prefix);
                            value = (string)list[j];
                            if (urlencoded)
                            {
                                value = HttpUtility.UrlEncodeUnicode(value);
                            }
                            stringBuilder.Append(value);
                        }
                    }
                }
            }
            return stringBuilder.ToString();
        }
    }
}
