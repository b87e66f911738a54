/*
 * Percent-encodes strings for URLs. Listed unsafe ASCII characters and every character above code
 * 127 are escaped, and all others are copied unchanged. ToUrlEncodedPath leaves '/' intact so path
 * segments stay separate.
 */
using System.Collections.Generic;
using System.Text;

namespace System.Web.Legacy
{
    public sealed class HttpUtility
    {
        private static readonly List<char> UnsafeCharsAvoidSlash = new List<char>()
                   { '$', '&', '+', ',', ':', ';', '=', '?', '@', ' ', '"', '<', '>', '#', '%', '{', '}', '|', '\\', '^', '~', '[', ']', '`' };

        public static string ToUrlEncoded(string s)
        {
            return ToUrlEncoded(s, true);
        }

        public static string ToUrlEncodedPath(string path)
        {
            return ToUrlEncoded(path, false);
        }

        private static string ToUrlEncoded(string s, bool slashToo)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                var t = s[i];
                var code = Convert.ToInt32(t);
                // Because && binds tighter than ||, this tests for a listed char, or '/' when
                // slashToo is set, or a code above 127. For example, "a/b c" gives "a%2Fb%20c" in
                // full mode and "a/b%20c" in path mode.
                if (UnsafeCharsAvoidSlash.Contains(t) || (slashToo && (t == '/') || code > 127))
                {
                    // A valid surrogate pair is escaped as one UTF-8 sequence, and both of its
                    // chars are consumed.
                    if (char.IsHighSurrogate(t) && i + 1 < s.Length && char.IsLowSurrogate(s[i + 1]))
                    {
                        result.Append(Uri.EscapeDataString(s.Substring(i, 2)));
                        i++;
                    }
                    else
                    {
                        result.AppendFormat(Uri.EscapeDataString(t.ToString()));
                    }
                }
                else
                {
                    result.Append(t);
                }
            }
            return result.ToString();
        }
    }
}
