using System.Text.RegularExpressions;

namespace Dalvato.Go.Common
{
    /// <summary>
    /// Wildcard patterns as the filters write them: '*' stands for any run of characters, '?' for
    /// one character; the case of letters does not count. A missing text reads as empty.
    /// </summary>
    public static class Wildcards
    {
        public static string ToRegexPattern(string wildcardPattern)
            => "^" + Regex.Escape(wildcardPattern ?? string.Empty).Replace("\\*", ".*").Replace("\\?", ".") + "$";

        public static bool IsMatch(string text, string wildcardPattern)
            => Regex.IsMatch(text ?? string.Empty, ToRegexPattern(wildcardPattern), RegexOptions.IgnoreCase | RegexOptions.Singleline);
    }
}
