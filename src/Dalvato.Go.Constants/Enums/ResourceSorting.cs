using System;

namespace Dalvato.Go.Constants.Enums
{
    /// <summary>
    /// Resource sorting enumeration
    /// </summary>
    public enum ResourceSorting
    {
        /// <summary>
        /// Value 1 is kept for the obsolete member, so the values of the others stay stable.
        /// </summary>
        ByDeviceThenType = 0,

        /// <summary>
        /// Analogs first . . .
        /// </summary>
        [Obsolete]
        AnalogsFirst = 1,

        ByDeviceThenTypeThenIndex = 2,

        /// <summary>
        /// Alarms before the other resources (the historical data export's order).
        /// </summary>
        AlarmsFirst = 3,
        CoordinatesAscending
    }
}
