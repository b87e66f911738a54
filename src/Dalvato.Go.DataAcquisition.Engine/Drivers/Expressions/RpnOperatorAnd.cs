namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions
{
    using System;
    using Dalvato.Go.DataAcquisition.Engine.Binarization;
    using Dalvato.Go.DataAcquisition.Engine.DataModels;

    /// <summary>
    /// The logical operators of a condition, as RpnOperatorOr: the binary ones pop two values and
    /// push their bitwise combination, Not pops one and pushes its complement. A missing operand
    /// fails the solution.
    /// </summary>
    [Serializable]
    [ArchiveType(15202)]
    public class RpnOperatorAnd : RpnOperator
    {
        public override bool Solve(RpnItemStack stack, EWorkspace workspace)
        {
            DataValue operand = stack.PopValue();
            DataValue operand0 = stack.PopValue();
            if (operand == null || operand0 == null)
            {
                return false;
            }

            DataValue result = operand.BitwiseAnd(operand0);
            if (result == null)
            {
                return false;
            }

            stack.Push(new RpnValue(result));
            return true;
        }

        public override bool ConfigureFromString(string test)
        {
            throw new Exception("_INVALID_CALL");
        }
    }

    [Serializable]
    [ArchiveType(15211)]
    public class RpnOperatorXor : RpnOperator
    {
        public override bool Solve(RpnItemStack stack, EWorkspace workspace)
        {
            DataValue operand = stack.PopValue();
            DataValue operand0 = stack.PopValue();
            if (operand == null || operand0 == null)
            {
                return false;
            }

            DataValue result = operand.BitwiseXor(operand0);
            if (result == null)
            {
                return false;
            }

            stack.Push(new RpnValue(result));
            return true;
        }

        public override bool ConfigureFromString(string test)
        {
            throw new Exception("_INVALID_CALL");
        }
    }

    [Serializable]
    [ArchiveType(15208)]
    public class RpnOperatorNot : RpnOperator
    {
        public override bool Solve(RpnItemStack stack, EWorkspace workspace)
        {
            DataValue operand = stack.PopValue();
            if (operand == null)
            {
                return false;
            }

            DataValue result = operand.Not();
            if (result == null)
            {
                return false;
            }

            stack.Push(new RpnValue(result));
            return true;
        }

        public override bool ConfigureFromString(string test)
        {
            throw new Exception("_INVALID_CALL");
        }
    }
}
