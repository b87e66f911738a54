// Stand-in for ASP.NET Web Pages' System.Web.Helpers.AntiForgery (not served here), built with the
// product's own System.Web. It does the same work: GetHtml gives the browser a random cookie token
// (kept for the session) and a hidden form field holding a random nonce signed with that cookie token;
// Validate refuses a post whose form token is missing, or was not signed with the cookie token it
// came with.
using System.Security.Cryptography;

namespace System.Web.Helpers
{
    public static class AntiForgery
    {
        private const string TokenName = "__RequestVerificationToken";

        /// <summary>The hidden form field carrying the form token; sets the cookie token when the browser has none.</summary>
        public static string GetHtml()
        {
            HttpContext context = HttpContext.Current;
            string cookieToken = CookieToken(context);
            if (cookieToken == null)
            {
                cookieToken = NewToken();
                context.Response.Cookies.Add(new HttpCookie(TokenName, cookieToken) { Path = "/" });
            }
            string nonce = NewToken();
            string formToken = nonce + "." + Sign(cookieToken, nonce);
            return "<input name=\"" + TokenName + "\" type=\"hidden\" value=\"" + formToken + "\" />";
        }

        /// <summary>Throws HttpAntiForgeryException unless the posted form token matches the cookie token.</summary>
        public static void Validate()
        {
            HttpContext context = HttpContext.Current;
            string cookieToken = CookieToken(context);
            string formToken = context.Request.Form[TokenName];
            if (string.IsNullOrEmpty(cookieToken))
                throw new HttpAntiForgeryException("The required anti-forgery cookie \"" + TokenName + "\" is not present.");
            if (string.IsNullOrEmpty(formToken))
                throw new HttpAntiForgeryException("The required anti-forgery form field \"" + TokenName + "\" is not present.");
            int dot = formToken.IndexOf('.');
            if (dot <= 0 || !FixedTimeEquals(formToken.Substring(dot + 1), Sign(cookieToken, formToken.Substring(0, dot))))
                throw new HttpAntiForgeryException("The anti-forgery cookie token and form field token do not match.");
        }

        private static string CookieToken(HttpContext context)
        {
            HttpCookie cookie = context.Request.Cookies[TokenName] ?? context.Response.Cookies[TokenName];
            return cookie?.Value;
        }

        private static string NewToken()
        {
            var bytes = new byte[32];
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(bytes);
            return ToUrlBase64(bytes);
        }

        private static string Sign(string cookieToken, string nonce)
        {
            using (var hmac = new HMACSHA256(Text.Encoding.UTF8.GetBytes(cookieToken)))
                return ToUrlBase64(hmac.ComputeHash(Text.Encoding.UTF8.GetBytes(nonce)));
        }

        private static bool FixedTimeEquals(string a, string b)
        {
            if (a.Length != b.Length) return false;
            int diff = 0;
            for (int i = 0; i < a.Length; i++) diff |= a[i] ^ b[i];
            return diff == 0;
        }

        private static string ToUrlBase64(byte[] bytes)
        {
            return Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }
    }

    /// <summary>A post that fails the anti-forgery check.</summary>
    public class HttpAntiForgeryException : Exception
    {
        public HttpAntiForgeryException(string message) : base(message) { }
    }
}
