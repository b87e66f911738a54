using System.Web;

namespace Dalvato.Go.Constants
{
    public static class TranslationHelper
    {
#if DEBUG
        private static readonly bool injectScript = true;
#else
        private static readonly bool injectScript = false;
#endif
        /// <summary>
        /// Appends a minimal tag to the string in input when injection is enabled
        /// </summary>
        /// <param name="s">string which will be served to the client</param>
        /// <returns>string with the tag appended, or the input unchanged</returns>
        public static string Inject(this string s)
        {
            if (!injectScript)
                return s;
            const string MINIMUM_SCRIPT_TAG = "<a/>";

            return s + MINIMUM_SCRIPT_TAG;
        }
    }


}
