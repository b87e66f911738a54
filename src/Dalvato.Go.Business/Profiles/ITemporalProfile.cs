/*
 * Internal contract for a profile's time span: a settable absolute interval with an IsAbsolute
 * switch, a historical interval type, and a read-only Interval.
 */
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Business.Profiles
{
    internal interface ITemporalProfile
    {
        #region Properties

        TimeInterval Absolute { get; set; }
        HistoricalIntervalType HistoricalIntervalType { get; set; }
        TimeInterval Interval { get; }
        bool IsAbsolute { get; set; }

        #endregion Properties
    }
}
