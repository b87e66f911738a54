using System.Net;
using System.Text;

namespace System.Web
{
    /// <summary>
    /// HTML, URL and JavaScript string encoding for the pages and the server. The URL-path
    /// encodings are those of System.Web.Legacy.HttpUtility.
    /// </summary>
    public sealed class HttpUtility
    {
        public static string HtmlEncode(string s)
        {
            return WebUtility.HtmlEncode(s);
        }

        public static string HtmlDecode(string s)
        {
            return WebUtility.HtmlDecode(s);
        }

        public static string HtmlAttributeEncode(string s)
        {
            if (s == null) return null;
            return s.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("'", "&#39;").Replace("<", "&lt;");
        }

        public static string UrlEncode(string s)
        {
            return WebUtility.UrlEncode(s);
        }

        public static string UrlDecode(string s)
        {
            return WebUtility.UrlDecode(s);
        }

        /// <summary>
        /// Decodes the %XX bytes (and '+' as space) as text in the given encoding.
        /// </summary>
        public static string UrlDecode(string s, Encoding encoding)
        {
            if (s == null) return null;
            byte[] raw = Encoding.UTF8.GetBytes(s);
            return encoding.GetString(WebUtility.UrlDecodeToBytes(raw, 0, raw.Length));
        }

        /// <summary>
        /// Encodes every non-ASCII character as %uXXXX, as ASP.NET's UrlEncodeUnicode does.
        /// </summary>
        public static string UrlEncodeUnicode(string s)
        {
            if (s == null) return null;
            var result = new StringBuilder();
            foreach (char c in s)
            {
                if (c > 127) result.AppendFormat("%u{0:x4}", (int)c);
                else result.Append(WebUtility.UrlEncode(c.ToString()));
            }
            return result.ToString();
        }

        public static string ToUrlEncoded(string s)
        {
            return Legacy.HttpUtility.ToUrlEncoded(s);
        }

        public static string ToUrlEncodedPath(string path)
        {
            return Legacy.HttpUtility.ToUrlEncodedPath(path);
        }

        /// <summary>
        /// Turns a URL path back into the plain path: "%20" gives a space, while "+" stays a "+".
        /// </summary>
        public static string FromUrlEncodedPath(string path)
        {
            return Uri.UnescapeDataString(path);
        }

        public static string JavaScriptStringEncode(string value)
        {
            if (string.IsNullOrEmpty(value)) return string.Empty;
            var result = new StringBuilder();
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\'': result.Append("\\'"); break;
                    case '"': result.Append("\\\""); break;
                    case '\\': result.Append("\\\\"); break;
                    case '\n': result.Append("\\n"); break;
                    case '\r': result.Append("\\r"); break;
                    case '\t': result.Append("\\t"); break;
                    case '\b': result.Append("\\b"); break;
                    case '\f': result.Append("\\f"); break;
                    case '<':
                    case '>':
                    case '&':
                        result.AppendFormat("\\u{0:x4}", (int)c);
                        break;
                    default:
                        if (c < ' ') result.AppendFormat("\\u{0:x4}", (int)c);
                        else result.Append(c);
                        break;
                }
            }
            return result.ToString();
        }
    }
}
