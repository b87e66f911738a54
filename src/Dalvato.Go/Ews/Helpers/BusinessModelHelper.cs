using Dalvato.Go.Backend.Shared;
using Dalvato.Go.Backend.Shared.Dto.Business.Ews;

namespace Dalvato.Go.Ews.Helpers
{
    public static class BusinessModelHelper
    {
        /// <summary>
        /// Escapes the provided id value, using "$" as an escape symbol.
        /// </summary>
        /// <param name="id">The id to be escaped.</param>
        /// <returns>Escaped id value.</returns>
        public static string Escape(this string id)
        {
            string escapedValue = id.Replace("$", "$4").Replace("=", "$0").Replace("?", "$'").Replace("/", "$7").Replace("&", "$6");

            return escapedValue;
        }

        public static bool IsAlarm(EwsPointDto point)
        {
            return point.Kind == EwsResourceKind.Alarm;
        }

        public static bool IsHistory(EwsPointDto point)
        {
            return point.LoggedHistorical || point.LoggedQuick;
        }

        public static bool IsValue(EwsPointDto point)
        {
            return !IsAlarm(point) && !IsHistory(point);
        }
    }
}
