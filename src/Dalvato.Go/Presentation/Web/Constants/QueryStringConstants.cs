/*
 * Names the query-string key action and its value logout, which together form action=logout.
 */
namespace Dalvato.Go.Presentation.Web.Constants
{
    public static class QueryStringConstants
    {
        #region Query String Constants

        public const string QUERY_ACTION = "action";

        #endregion

        #region Query String: Action Values

        public const string QUERYVALUE_ACTION_LOGOUT = "logout";

        #endregion
    }
}
