using System;

namespace Dalvato.Go.Constants.Enums
{
    /// <summary>
    /// A bit set. Where every bit defines a particular day of the week
    /// </summary>
    [Flags]
    public enum DaysOfWeek
    {
        /// <summary>
        /// Sunday is bit 0 and Saturday bit 6. All equals 127.
        /// </summary>
        None = 0,
        Sunday = 1,
        Monday = 2,
        Tuesday = 4,
        Wednesday = 8,
        Thursday = 16,
        Friday = 32,
        Saturday = 64,
        All = Sunday | Monday | Tuesday | Wednesday | Thursday | Friday | Saturday
    }
}
