/*
 * Exposes static SignOut and SetAuthCookie methods with empty bodies; the internal constructor
 * limits instance creation to this assembly.
 */
namespace System.Web.Security
{
    public class FormsAuthentication
    {
        internal FormsAuthentication()
        {
        }
        
        public static void SignOut()
        {
        }

        public static void SetAuthCookie(string text, bool value)
        {
        }
    }
}
