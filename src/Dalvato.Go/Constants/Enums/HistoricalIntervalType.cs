/*
 * Preset time windows; values are ordinals 1 to 8, not hours, so LastWeek is 8.
 */
namespace Dalvato.Go.Constants.Enums
{
    public enum HistoricalIntervalType
    {
        None = 0,
        LastHour = 1,
        Last2Hours = 2,
        Last3Hours = 3,
        Last6Hours = 4,
        Last12Hours = 5,
        LastDay = 6,
        Last2Days = 7,
        LastWeek = 8
    }
}
