using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Dalvato.Go.Backend.Shared
{
    /// <summary>
    /// The pages a user may elect as home (landing) page, as regular expressions over the page's path:
    /// the pages that give navigation info (data overview, real-time table, real-time alarms, layouts,
    /// the app's equipment view). The web frontends get the patterns; the accounts check each stored
    /// landing page against them. A landing page is kept as the page's navigation info (the XML the
    /// status bar stores, root "navigationInfo" with its "path") or as the plain path.
    /// </summary>
    public static class HomeElectableRoutePatterns
    {
        private static readonly string[] Patterns =
        {
            @"^/Data/Overview\.aspx$",
            @"^/Data/RealTimeTable\.aspx$",
            @"^/Alarms/RealTimeAlarms_View\.aspx$",
            @"^/Tools/Layout01\.aspx$",
            @"^/Tools/Layout02\.aspx$",
            @"^/app/equipment$",
        };

        /// <summary>
        /// No landing page of the user's own: the frontends then open the data overview.
        /// </summary>
        public const string FallbackLandingPage = null;

        public static IEnumerable<string> GetRegex()
        {
            return Patterns;
        }

        /// <summary>
        /// Whether the landing page is none (the fallback) or a page that may be elected as home.
        /// </summary>
        public static bool Check(string landingPage)
        {
            if (string.IsNullOrEmpty(landingPage))
            {
                return true;
            }

            string path = landingPage;
            if (landingPage.TrimStart().StartsWith("<", StringComparison.Ordinal))
            {
                try
                {
                    path = (string)XDocument.Parse(landingPage).Root?.Attribute("path");
                }
                catch (System.Xml.XmlException)
                {
                    return false;
                }
            }
            else if (path.IndexOf('?') >= 0)
            {
                path = path.Substring(0, path.IndexOf('?'));
            }

            return path != null && Patterns.Any(p => Regex.IsMatch(path, p, RegexOptions.IgnoreCase));
        }
    }
}
