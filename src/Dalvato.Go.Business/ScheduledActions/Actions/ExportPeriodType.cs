using System;
using System.Xml.Serialization;

namespace Dalvato.Go.Business.ScheduledActions.Actions
{
    /// <summary>
    /// Export executionpolicy ExportPeriod
    /// </summary>
    [Serializable]
    public enum ExportPeriodType
    {
        /// <summary>
        /// Activate export process
        /// </summary>
        [XmlEnum("flash")]
        Flash,
        /// <summary>
        /// Activate export process daily
        /// </summary>
        [XmlEnum("daily")]
        Daily,
        /// <summary>
        /// Activate export process weekly
        /// </summary>
        [XmlEnum("weekly")]
        Weekly
    }
}
