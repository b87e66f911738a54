/*
 * Renders a named React component to an HTML string by calling the React.NET MVC helper with no
 * HtmlHelper instance, so code outside a view can use it.
 */
using React.Web.Mvc;
using System.Web;

namespace Dalvato.Go.Frontend.Web.React.AspNet
{
    public static class ReactHtmlHelpers
    {
        public static string React(string componentName, string htmlTag, string containerId, object props)
        {
            var ret = HtmlHelperExtensions.React<object>(null, componentName, props, htmlTag, containerId, true);
            return ret.ToString();
        }
    }
}
