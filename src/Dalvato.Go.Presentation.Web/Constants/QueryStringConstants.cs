/*
 * The query string key action and its logout value, compiled into each caller as constants.
 */
namespace Dalvato.Go.Presentation.Web.Constants
{
    public static class QueryStringConstants
    {
        public const string QUERY_ACTION = "action";

        public const string QUERYVALUE_ACTION_LOGOUT = "logout";
    }
}
