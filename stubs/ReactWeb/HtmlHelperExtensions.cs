// Stand-in for ReactJS.NET's React.Web.Mvc.HtmlHelperExtensions (React.Web.Mvc4), which renders React
// components on the server through a JavaScript engine. Here nothing runs JavaScript: a component is
// rendered as its container element, carrying the component's name and its props as JSON, for the
// browser's scripts to mount (ReactInitJavaScript writes the one that mounts them). The script and style paths are those registered in ScriptPaths and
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
            return React(htmlHelper, componentName, props, htmlTag, containerId, clientOnly);
        }

        /// <summary>As ReactWithInit: the component's container; ReactInitJavaScript mounts it in the browser.</summary>
        public static string React<T>(object htmlHelper, string componentName, T props, string htmlTag = null,
            string containerId = null, bool clientOnly = false)
        {
            string tag = string.IsNullOrEmpty(htmlTag) ? "div" : htmlTag;
            return "<" + tag + " id=\"" + WebUtility.HtmlEncode(containerId ?? componentName) + "\" data-react-component=\"" +
                   WebUtility.HtmlEncode(componentName) + "\" data-react-props=\"" +
                   WebUtility.HtmlEncode(JsonConvert.SerializeObject(props)) + "\"></" + tag + ">";
        }

        /// <summary>
        /// The script that mounts the page's components in the browser: each container rendered above, by the
        /// component's name (a path under window) and its props; clientOnly renders them anew, else hydrates.
        /// </summary>
        public static string ReactInitJavaScript(object htmlHelper, bool clientOnly = false)
        {
            return "<script>document.querySelectorAll('[data-react-component]').forEach(function (e) {" +
                   "var c = e.getAttribute('data-react-component').split('.').reduce(function (o, k) { return o && o[k]; }, window);" +
                   "if (c) ReactDOM." + (clientOnly ? "render" : "hydrate") +
                   "(React.createElement(c, JSON.parse(e.getAttribute('data-react-props'))), e);});</script>";
        }
    }
}
