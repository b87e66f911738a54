/*
 * Serializable holder for one time-frame record: an integer record id plus string fields whose
 * values the class neither parses nor validates.
 */
using System;

namespace Dalvato.Go.Presentation.Web.Settings
{
    [Serializable]
    public sealed class TimeFrameDto
    {
        public Int32 wdeRecordId { get; set; }

        public String decName { get; set; }

        public String decValue { get; set; }

        public String decType { get; set; }

        /// <summary>
        /// Year, month and day-of-month are kept as separate strings, not as a DateTime.
        /// </summary>
        public String decYearTo { get; set; }

        public String decMonthTo { get; set; }

        public String decDayOfMonthTo { get; set; }

        public String decQuickSel { get; set; }
    }
}
