// Stand-in for ReactJS.NET's React.Web.Mvc.HtmlHelperExtensions (React.Web.Mvc4), which renders React
// components on the server through a JavaScript engine. Here nothing runs JavaScript: a component is
// rendered as its container element, carrying the component's name and its props as JSON, for the
// browser's scripts to mount. The script and style paths are those registered in ScriptPaths and
// StylePaths (ReactJS.NET's site configuration); the program registers none, so none are rendered.
// The helper argument (MVC's HtmlHelper) is unused: the pages pass null.
using System.Collections.Generic;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace React.Web.Mvc
{
    public static class HtmlHelperExtensions
    {
        /// <summary>Script files of the site's React configuration, rendered by ReactGetScriptPaths.</summary>
        public static readonly List<string> ScriptPaths = new List<string>();

        /// <summary>Style sheets of the site's React configuration, rendered by ReactGetStylePaths.</summary>
        public static readonly List<string> StylePaths = new List<string>();

        public static string ReactGetScriptPaths(object htmlHelper)
        {
            var html = new StringBuilder();
            foreach (string path in ScriptPaths)
                html.Append("<script src=\"").Append(WebUtility.HtmlEncode(path)).Append("\"></script>");
            return html.ToString();
        }

        public static string ReactGetStylePaths(object htmlHelper)
        {
            var html = new StringBuilder();
            foreach (string path in StylePaths)
                html.Append("<link rel=\"stylesheet\" href=\"").Append(WebUtility.HtmlEncode(path)).Append("\" />");
            return html.ToString();
        }

        /// <summary>The component's container (htmlTag, default div, with containerId) and its props as JSON.</summary>
        public static string ReactWithInit<T>(object htmlHelper, string componentName, T props, string htmlTag = null,
            string containerId = null, bool clientOnly = false)
        {
            string tag = string.IsNullOrEmpty(htmlTag) ? "div" : htmlTag;
            return "<" + tag + " id=\"" + WebUtility.HtmlEncode(containerId ?? componentName) + "\" data-react-component=\"" +
                   WebUtility.HtmlEncode(componentName) + "\" data-react-props=\"" +
                   WebUtility.HtmlEncode(JsonConvert.SerializeObject(props)) + "\"></" + tag + ">";
        }
    }
}
