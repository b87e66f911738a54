namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions
{
    using System;
    using Dalvato.Go.DataAcquisition.Engine.Binarization;
    using Dalvato.Go.DataAcquisition.Engine.DataModels;

    /// <summary>
    /// The comparison operators of a condition: they pop the right operand, then the left one, and
    /// push the boolean result of comparing them (values of different types compare false). A
    /// missing operand fails the solution.
    /// </summary>
    [Serializable]
    [ArchiveType(15203)]
    public class RpnOperatorEquals : RpnOperator
    {
        public override bool Solve(RpnItemStack stack, EWorkspace workspace)
        {
            return SolveComparison(stack, (left, right) => left.IsEqualTo(right));
        }

        public override bool ConfigureFromString(string test)
        {
            throw new Exception("_INVALID_CALL");
        }

        internal static bool SolveComparison(RpnItemStack stack, Func<DataValue, DataValue, bool?> compare)
        {
            DataValue right = stack.PopValue();
            DataValue left = stack.PopValue();
            if (right == null || left == null)
            {
                return false;
            }

            bool? result = compare(left, right);
            if (result == null)
            {
                return false;
            }

            BooleanDataValue value = new BooleanDataValue();
            value.SetValue(result.Value);
            stack.Push(new RpnValue(value));
            return true;
        }
    }

    [Serializable]
    [ArchiveType(15204)]
    public class RpnOperatorGreaterThan : RpnOperator
    {
        public override bool Solve(RpnItemStack stack, EWorkspace workspace)
        {
            return RpnOperatorEquals.SolveComparison(stack, (left, right) => left.IsGreaterThan(right));
        }

        public override bool ConfigureFromString(string test)
        {
            throw new Exception("_INVALID_CALL");
        }
    }

    [Serializable]
    [ArchiveType(15205)]
    public class RpnOperatorLessThan : RpnOperator
    {
        public override bool Solve(RpnItemStack stack, EWorkspace workspace)
        {
            return RpnOperatorEquals.SolveComparison(stack, (left, right) => left.IsLessThan(right));
        }

        public override bool ConfigureFromString(string test)
        {
            throw new Exception("_INVALID_CALL");
        }
    }
}
