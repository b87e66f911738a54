/*
 * Extension that HTML-encodes a string so its markup characters show as text.
 */
using System.Web;

namespace System
{
    public static class SanitizationHelper
    {
        public static string Sanitize(this String s)
        {
            return HttpUtility.HtmlEncode(s);
        }
    }
}
