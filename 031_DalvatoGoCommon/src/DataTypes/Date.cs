using System;

namespace Dalvato.Go.Common.DataTypes
{
    /// <summary>
    /// A calendar day, with no time of day.
    /// </summary>
    [Serializable]
    public class Date
    {
        public Date(DateTime dateTime)
        {
            Midnight = dateTime.Date;
        }

        /// <summary>The start of the day.</summary>
        public DateTime Midnight { get; }
    }
}
