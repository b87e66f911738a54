/*
 * Operator that cannot be evaluated or built from text: both overrides throw an exception carrying
 * the same embedded-string message, so any expression that reaches it stops with an exception.
 */
namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions
{
    using System;

    using Conversion;

    using Dalvato.Go.BusinessObjects;
    using Dalvato.Go.Common.Helpers;

    using Dalvato.Go.Constants;
    using Dalvato.Go.Constants.Enums;

    using Dalvato.Go.DataAcquisition.Common;
    using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;

    /// <summary>
    /// Placeholder operator: solving and configuring both throw.
    /// </summary>
    public class RpnOperatorWriteAccessCoordinates : RpnOperator
    {
        private AccessCoordinates accessCoordinates;
        private ECondition condition;

        public RpnOperatorWriteAccessCoordinates()
        {
        }

        /// <summary>
        /// Throws instead of returning false, so a caller that checks the result never receives a
        /// failure value from this operator.
        /// </summary>
        public override bool Solve(RpnItemStack stack, EWorkspace workspace)
        {
            throw new Exception(EmbeddedStringTable.ReadString(6303));
        }

        public override bool ConfigureFromString(string test)
        {
            throw new Exception(EmbeddedStringTable.ReadString(6303));
        }
    }
}
