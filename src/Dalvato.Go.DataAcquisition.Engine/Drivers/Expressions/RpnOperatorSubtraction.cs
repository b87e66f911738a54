/*
 * Subtraction operator for the RPN arithmetic base class. It subtracts two decimal operands and
 * reports overflow as a null result instead of throwing.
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
    [ArchiveType(15231)]
    public class RpnOperatorSubtraction : RpnOperatorArithmetic
    {
        public RpnOperatorSubtraction() : base()
        {

        }

        protected override decimal? ArithmeticOperation(decimal firstOperand, decimal secondOperand)
        {
            try
            {
                // The operand order matters: first 10 and second 3 give 7, while the swapped order
                // gives -3. Overflow beyond the decimal range returns null.
                return decimal.Subtract(firstOperand, secondOperand);
            }
            catch (OverflowException)
            {
                return null;
            }
        }
    }
}
