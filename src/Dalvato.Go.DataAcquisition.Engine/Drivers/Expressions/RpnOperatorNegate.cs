/*
 * Unary RPN operator that pops one value, negates it and pushes the result as a new RpnValue.
 * Configuring it from text always throws, so it can only be created in code.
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
    using Dalvato.Go.DataAcquisition.Engine.DataModels;
    using Dalvato.Go.DataAcquisition.Engine.Binarization;

    [Serializable]
    [ArchiveType(15235)]
    public class RpnOperatorNegate : RpnOperator
    {
        public RpnOperatorNegate()
        {
        }

        public override bool Solve(RpnItemStack stack, EWorkspace workspace)
        {
            // A null from PopValue fails the operator without pushing anything.
            DataValue lastValue = stack.PopValue();
            
            if (lastValue == null)
            {
                return false;
            }

            // Inversion
            lastValue = lastValue.Negate();
            // When Negate returns null, the popped value is not pushed back, so the stack is one
            // item shorter after the failure.
            if (lastValue == null)
            {
                // Impossible d'inverser la valeur
                return false;
            }

            // Résultat
            RpnValue rpnValue = new RpnValue(lastValue);
            stack.Push(rpnValue);

            return true;
        }

        public override bool ConfigureFromString(string test)
        {
            // Always throws, so this operator can never be produced by text configuration.
            throw new Exception(EmbeddedStringTable.ReadString(6303));
        }
    }
}
