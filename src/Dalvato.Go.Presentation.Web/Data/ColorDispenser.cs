using System.Collections.Generic;
using Dalvato.Go.Business.Network;
using Dalvato.Go.BusinessObjects.Ids;

namespace Dalvato.Go.Presentation.Web.Data
{
    /// <summary>
    /// Hands out the chart traces' colours (written from its caller, HistoricalChartInvocation): a palette of as many colours
    /// as the request's visible resources, one per resource, the same one each time a resource asks again (its analog or
    /// digital graph).
    /// </summary>
    public class ColorDispenser
    {
        private readonly List<string> _colors;
        private readonly Dictionary<ResourceCoordinates, string> _given = new Dictionary<ResourceCoordinates, string>();

        public ColorDispenser(int count)
        {
            _colors = HtmlPalette.GetRandomColors(count);
        }

        public string GetColor(IGeneralResource resource)
        {
            string color;
            if (!_given.TryGetValue(resource.Coordinates, out color))
            {
                // The resources asking are among the visible ones the palette is sized by.
                color = _colors[_given.Count];
                _given.Add(resource.Coordinates, color);
            }
            return color;
        }
    }
}
