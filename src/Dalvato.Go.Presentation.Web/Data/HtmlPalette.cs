using System;
using System.Collections.Generic;
using System.Globalization;

namespace Dalvato.Go.Presentation.Web.Data
{
    /// <summary>
    /// The chart traces' colours (written from its callers, HistoricalChartSettingsInvocation and ColorDispenser): a given number
    /// of HTML colours ("#RRGGBB"), their hues spread evenly round the colour wheel from a random start, so no two traces share one.
    /// </summary>
    public static class HtmlPalette
    {
        private static readonly Random Random = new Random();

        public static List<string> GetRandomColors(int count)
        {
            var colors = new List<string>();
            double start;
            lock (Random)
                start = Random.NextDouble() * 360;
            for (int i = 0; i < count; i++)
                colors.Add(FromHue((start + i * 360.0 / count) % 360));
            return colors;
        }

        // A full-saturation colour at 75% value: h in degrees.
        private static string FromHue(double h)
        {
            const double v = 0.75;
            double x = v * (1 - Math.Abs(h / 60 % 2 - 1));
            double r = 0, g = 0, b = 0;
            switch ((int)(h / 60))
            {
                case 0: r = v; g = x; break;
                case 1: r = x; g = v; break;
                case 2: g = v; b = x; break;
                case 3: g = x; b = v; break;
                case 4: r = x; b = v; break;
                default: r = v; b = x; break;
            }
            return string.Format(CultureInfo.InvariantCulture, "#{0:X2}{1:X2}{2:X2}", (int)(r * 255), (int)(g * 255), (int)(b * 255));
        }
    }
}
