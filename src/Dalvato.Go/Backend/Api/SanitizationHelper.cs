/*
 * An extension method that HTML-encodes a string, turning markup characters into entities.
 */
using System.Net;

namespace Dalvato.Go.Backend.Api
{
    public static class SanitizationHelper
    {
        public static string Sanitize(this string s) => WebUtility.HtmlEncode(s);
    }
}
