/*
 * Supplies delegates that test a value against optional lower and upper bounds; a missing value
 * always fails, and an absent bound is simply not checked.
 */
using System;
using Dalvato.Go.Business.Data.ParameterValues;

namespace Dalvato.Go.Business.Parameters
{
    internal static class LimitCheckers
    {
        public static readonly LimitChecker<string, decimal> StringLengthLimitChecker = (DataValue<string> value, DataValue<decimal> minimum, DataValue<decimal> maximum) =>
        {
            // A string is judged by its length with inclusive bounds, so with minimum 2 and
            // maximum 5, "abc" passes and "abcdef" fails.
            if (!value.HasValue) return false;
            if (minimum.HasValue && value.Value.Length < minimum.Value) return false;
            if (maximum.HasValue && value.Value.Length > maximum.Value) return false;
            return true;
        };

        /// <summary>
        /// Creates a new <see cref="LimitChecker{T1,T2}"/> delegate that compares values by their natural ordering.
        /// </summary>
        public static LimitChecker<T,T> NaturalLimitChecker<T>() where T : IComparable<T>
        {
            return (DataValue<T> value, DataValue<T> minimum, DataValue<T> maximum) =>
            {
                // Bounds are compared through CompareTo and are inclusive: for a range of 1 to 10,
                // the value 10 passes and 11 fails.
                if (!value.HasValue) return false;
                if (minimum.HasValue)
                { if (value.Value.CompareTo(minimum.Value) < 0) return false;
                }
                    if (maximum.HasValue)
                {         if (value.Value.CompareTo(maximum.Value) > 0) return false;
                }
                return true;
            };
        }
    }
}
