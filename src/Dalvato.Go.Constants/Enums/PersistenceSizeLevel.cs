using System;
using System.Linq;

namespace Dalvato.Go.Constants.Enums
{
    /// <summary>
    /// Database size thresholds levels
    /// </summary>
    public enum PersistenceSizeLevel
    {
        /// <summary>
        /// No thresold crossed, database size is normal and clean up is not needed depending also on cleanup activation flag from configuration
        /// </summary>
        Normal = 0,
        /// <summary>
        /// Shrink is needed (ex. historical retention size). If cleanup feature is activa
        /// </summary>
        Exception = 1,
        /// <summary>
        /// Warning threshold, but shrink is not needed yet
        /// </summary>
        Warning = 2,
        /// <summary>
        /// Shrink is needed. If cleanup feature is activate
        /// </summary>
        Shrink = 3,
        // The names the supervisor and the SQL persistence use for the same levels.
        NormalSize = Normal,
        CheckError = Exception,
        ShrinkNeeded = Shrink,
    }
}
