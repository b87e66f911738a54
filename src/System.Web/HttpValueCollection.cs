/*
 * Parses text shaped like key=value&key=value into a name/value collection with case-insensitive
 * keys, and writes that collection back out as the same kind of text. Parsing reads the characters
 * once. It splits segments on '&' and splits each segment on its first '='. Both parts can be
 * URL-decoded. ToString rebuilds the text from the stored entries, can URL-encode them, and skips
 * any excluded keys.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Text;

namespace System.Web
{
    [Serializable]
    class HttpValueCollection : NameValueCollection
    {
        internal HttpValueCollection()
            : base(StringComparer.OrdinalIgnoreCase)
        { }

        /// <summary>
        /// The collection is filled while it is still writable, and the read-only flag is applied
        /// only afterwards, because NameValueCollection refuses additions once IsReadOnly is set.
        /// </summary>
        internal HttpValueCollection(String str, bool readOnly, bool urlencoded, Encoding encoding)
            : base(StringComparer.OrdinalIgnoreCase)
        {
            if (!String.IsNullOrEmpty(str))
                FillFromString(str, urlencoded, encoding);
            IsReadOnly = readOnly;
        }

        internal void FillFromString(String s)
        {
            FillFromString(s, false, null);
        }

        /// <summary>
        /// A segment ends at '&amp;' or at the end of the string, and only its first '=' splits the
        /// key from the value, so "c=x=y" gives key "c" and value "x=y". A segment with no '=' is
        /// stored under a null key, so "a=1&amp;b" yields a="1" and null="b". Only leading
        /// whitespace is trimmed from keys.
        /// </summary>
        internal void FillFromString(string stringToParse, bool urlencoded, Encoding encoding)
        {
            var length = stringToParse != null ? stringToParse.Length : 0;
            var chars = String.IsNullOrEmpty(stringToParse) ? new char[0] : stringToParse.ToCharArray();

            for (var i = 0; i < length; i++)
            {
                var startPos = i;
                var equalsPos = -1;
                char c;

                while (i < length)
                {
                    c = chars[i];
                    if (c == '=')
                    {
                        if (equalsPos < 0)
                            equalsPos = i;
                    }
                    else if (c == '&')
                        break;
                    i++;
                }

                String key = null, value;

                if (equalsPos >= 0)
                {
                    key = stringToParse.Substring(startPos, equalsPos - startPos);
                    value = stringToParse.Substring(equalsPos + 1, i - equalsPos - 1);
                }
                else
                    value = stringToParse.Substring(startPos, i - startPos);

                if (urlencoded)
                {
                    var decodedKey = key != null ? HttpUtility.UrlDecode(key, encoding).TrimStart() : null;
                    // In both branches the key is removed before it is added, so a repeated key
                    // keeps only its last value: "a=1&a=2" leaves a="2".
                    base.Remove(decodedKey);
                    base.Add(decodedKey, HttpUtility.UrlDecode(value, encoding));
                }
                else
                {
                    var trimmedKey = key != null ? key.TrimStart() : null;
                    base.Remove(trimmedKey);
                    base.Add(trimmedKey, value);
                }

                // in case the last char is '&' then it means that there is an empty value
                if (i == length - 1 && chars[i] == '&')
                    Add(null, String.Empty);
            }
        }

        public override string ToString()
        {
            return ToString(true);
        }

        internal virtual string ToString(bool urlencoded)
        {
            return ToString(urlencoded, null);
        }

        /// <summary>
        /// Entries are joined with '&amp;'. A key with several values repeats its prefix:
        /// a=["1","2"] and b="x" give "a=1&amp;a=2&amp;b=x".
        /// </summary>
        internal virtual string ToString(bool urlencoded, IDictionary excludeKeys)
        {
            // An empty collection returns an empty string before any builder is allocated.
            var size = Count;
            if (size == 0)
                return String.Empty;

            var builder = new StringBuilder();

            // When "__VIEWSTATE" is excluded, every key that starts with it, compared ordinally,
            // is dropped as well.
            var viewStateExcluded = excludeKeys != null && excludeKeys["__VIEWSTATE"] != null;
            for (var i = 0; i < size; i++)
            {
                var key = GetKey(i);
                if (viewStateExcluded && key != null && key.StartsWith("__VIEWSTATE", StringComparison.Ordinal))
                    continue;
                if (excludeKeys != null && key != null && excludeKeys[key] != null)
                    continue;

                if (urlencoded)
                    key = HttpUtility.UrlEncodeUnicode(key);

                // A null or empty key writes its values without a "key=" prefix, which matches how
                // FillFromString stores segments that had no '='.
                var prefix = !String.IsNullOrEmpty(key) ? key + "=" : String.Empty;
                var arr = (ArrayList)BaseGet(i);
                // An entry with no values still writes its bare prefix, for example "a=".
                var arrSize = arr != null ? arr.Count : 0;

                // The '&' separator is written only when the builder already holds text, so
                // excluded entries leave no leading '&'.
                if (builder.Length > 0)
                    builder.Append('&');

                if (arrSize == 1)
                {
                    builder.Append(prefix);
                    var sv = (string)arr[0];
                    if (urlencoded)
                        sv = HttpUtility.UrlEncodeUnicode(sv);
                    builder.Append(sv);
                }
                else if (arrSize == 0)
                    builder.Append(prefix);
                else
                {
                    for (var j = 0; j < arrSize; j++)
                    {
                        if (j > 0)
                            builder.Append('&');
                        builder.Append(prefix);
                        var sv = (string)arr[j];
                        if (urlencoded)
                            sv = HttpUtility.UrlEncodeUnicode(sv);
                        builder.Append(sv);
                    }
                }
            }

            return builder.ToString();
        }
    }
}
