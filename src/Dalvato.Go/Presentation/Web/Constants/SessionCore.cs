/*
 * Holds a single string key, WebUser, naming the web user entry.
 */
namespace Dalvato.Go.Presentation.Web.Constants
{
    internal class SessionCore
    {
        public const string WEB_USER = "WebUser";
    }
}
