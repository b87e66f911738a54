/*
 * Maps ResourceLabel items to web-query strings (Code without blanks) and back by matching against
 * ResourceLabel.Items.
 */
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Common.Helpers;
using System.Linq;

namespace Dalvato.Go.Backend.Api.Controllers.Data
{
    public static class HistoricalDataSessionHelper
    {
        public static ResourceLabel FromWebQuery(this string label)
        {
            // Yields default when no item matches; the first match wins when codes are duplicates.
            return ResourceLabel.Items.FirstOrDefault(l => l.ToWebQuery() == label);
        }

        public static string ToWebQuery(this ResourceLabel label)
        {
            return StringHelper.RemoveBlanks(label.Code);
        }
    }
}
