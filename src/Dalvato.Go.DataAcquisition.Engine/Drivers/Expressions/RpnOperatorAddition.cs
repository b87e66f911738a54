/*
 * Addition operator for the RPN arithmetic base class. It adds two decimal operands and reports
 * overflow as a null result instead of throwing.
 */
namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions
{
    using System;

    using Dalvato.Go.BusinessObjects;
    using Dalvato.Go.Common.Helpers;

    using Dalvato.Go.Constants;
    using Dalvato.Go.Constants.Enums;

    using Dalvato.Go.DataAcquisition.Common;
    using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;
    using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
    using Dalvato.Go.DataAcquisition.Engine.Binarization;

    [Serializable]
    [ArchiveType(15230)]
    public class RpnOperatorAddition : RpnOperatorArithmetic
    {
        public RpnOperatorAddition() : base()
        {

        }

        protected override decimal? ArithmeticOperation(decimal firstOperand, decimal secondOperand)
        {
            try
            {
                // decimal.Add throws OverflowException when the sum exceeds decimal.MaxValue
                // (about 7.9e28) in magnitude. Returning null hands that case to the base class.
                return decimal.Add(firstOperand, secondOperand);
            }
            catch (OverflowException)
            {
                return null;
            }
        }
    }
}
