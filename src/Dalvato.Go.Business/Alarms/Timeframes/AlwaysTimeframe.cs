/*
 * Timeframe that accepts every moment and spans MinTime to MaxTime.
 */
using Dalvato.Go.Common.DataTypes;
using System;

namespace Dalvato.Go.Business.Alarms.Timeframes
{
    public sealed class AlwaysTimeframe : AbstractTimeframe
    {
        internal AlwaysTimeframe(string name) : base(name, MinTime, MaxTime, true)
        {
        }

        internal override bool Check(DateTime dateTime)
        {
            return true;
        }
        public override string ToString()
        {
            return @"Always";
        }

        public override TimeframeType Type => TimeframeType.Always;
    }
}
