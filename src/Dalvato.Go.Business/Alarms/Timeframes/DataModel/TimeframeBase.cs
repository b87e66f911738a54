/*
 * XML model classes describe configured timeframes, keeping from and to times as raw attribute
 * strings. Computed properties parse those strings into Time values on every read. The monthly and
 * weekly variants add a day range and a continuity flag, while the daily variant adds nothing.
 */
using Dalvato.Go.Business.ScheduledActions;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Trace;
using System;
using System.Linq;
using System.Xml;

namespace Dalvato.Go.Business.Alarms.Timeframes.DataModel
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute("timeFrame", Namespace = "", IsNullable = false)]
    public class TimeFrameBase
    {
        [System.Xml.Serialization.XmlAttributeAttribute("fromTime")]
        public string FromTime { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public Time FromTimeAsTime
        {
            // The value is parsed again on each read, so a malformed attribute is traced every
            // time it is read.
            get { return GetTimeOfDay(this.FromTime); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("id")]
        public string Id { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("isEnabled")]
        public bool IsEnabled { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("name")]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("toTime")]
        public string ToTime { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public Time ToTimeAsTime
        {
            get { return GetTimeOfDay(this.ToTime); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("type")]
        public TimeframeType Type { get; set; }

        private static Time GetTimeOfDay(string asString)
        {
            // In Unspecified mode, XmlConvert writes "yyyy-MM-ddT…". The first 11 characters keep
            // the date and the "T", which serves only as a parseable prefix for the time string.
            string today = XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.Unspecified).Substring(0, 11);
            try
            {
                string timeFrameTime = asString;
                // The input "08:30" becomes "08:30:00", since a time with no seconds would not
                // parse. A null input makes Count throw, and the catch below handles that.
                if (asString.Count(c => c == ':') == 1)
                    timeFrameTime += ":00";
                return new Time(XmlConvert.ToDateTime(today + timeFrameTime, XmlDateTimeSerializationMode.Unspecified));
            }
            catch (Exception e)
            {
                // Failures are traced with the raw input under the ConfigurationSchedule type
                // rather than this class.
                Tracer.Trace(TraceLevel.Level10, typeof(ConfigurationSchedule), "GetTimeOfDay",
                    new object[]
                    {
                        asString
                    }, "Couldn't calculate the list of times due to an unexpected exception.", e);
            }
            // Unparseable or null input yields default(Time) instead of an exception, so callers
            // cannot tell a failure from that value.
            return default(Time);
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute("timeFrame", Namespace = "", IsNullable = false)]
    public class TimeFrameDaily : TimeFrameBase
    {
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute("timeFrame", Namespace = "", IsNullable = false)]
    public class TimeFrameMonthly : TimeFrameBase
    {
        /// <summary>
        /// The day of month is read as a plain integer; no range is enforced at this layer.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("fromDay")]
        public int FromDay { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("isContinuous")]
        public bool IsContinuous { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("toDay")]
        public int ToDay { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute("timeFrame", Namespace = "", IsNullable = false)]
    public class TimeFrameWeekly : TimeFrameBase
    {
        /// <summary>
        /// DayOfWeek is written by member name, for example "Monday".
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("fromDay")]
        public System.DayOfWeek FromDay { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("isContinuous")]
        public bool IsContinuous { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("toDay")]
        public System.DayOfWeek ToDay { get; set; }
    }
}
