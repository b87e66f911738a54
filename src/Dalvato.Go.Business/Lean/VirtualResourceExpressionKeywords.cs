/*
 * Expression keywords recognised for virtual resources, plus the patterns that parse alarm and
 * oscillating expressions.
 */
using System;
using System.Text.RegularExpressions;

namespace Dalvato.Go.Business.Lean
{
    public static class VirtualResourceExpressionKeywords
    {
        #region Public Fields

        public const string ByResourceId = "byId";

        public const string Constant = "constant";

        public const string DeviceChanged = "device changed";

        /// <summary>
        /// Same text that LeanVirtualResourceProvider passes when building high alarm expressions.
        /// </summary>
        public const string HighAlarm = "high alarm";

        public const string LowAlarm = "low alarm";

        public const string NetworkPerformance = "network performance";

        public const string NoLink = "no-link";

        public const string Random = "random";

        public const string Seconds = "seconds";

        /// <summary>
        /// Accepts "high alarm", one or more spaces, and then either the literal placeholder {0} or
        /// a resource id. The id is three capitals and five digits with optional ":n" and "-suffix"
        /// parts, and it lands in the resourceId group, so "high alarm {0}" gives resourceId "{0}".
        /// </summary>
        public static readonly Regex HighAlarmRegex = new Regex("^high alarm +(?<resourceId>(\\{0\\})|([A-Z]{3}\\d{5}(:\\d+)?(-.+)?))$");
        public static readonly Regex LowAlarmRegex = new Regex("^low alarm +(?<resourceId>(\\{0\\})|([A-Z]{3}\\d{5}(:\\d+)?(-.+)?))$");
        /// <summary>
        /// The period is matched lazily, and an optional trailing 0 or 1 after spaces goes to
        /// start. For example "oscillating 5s 1" gives period "5s" and start "1", while
        /// "oscillating 5s" leaves start empty.
        /// </summary>
        public static readonly Regex Oscillating01 = new Regex("^oscillating +(?<period>.+?)(?: +(?<start>[01])?)?$");

        #endregion Public Fields
    }
}
