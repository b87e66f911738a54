using System;
using System.Collections.Generic;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Business.Data.Historical
{
    /// <summary>
    /// Represents the value of a historical resource
    /// </summary>
    public class HistoricalResourceValue : IDeepCloneable<HistoricalResourceValue>, ICloneable, IEquatable<HistoricalResourceValue>
    {
        /// <summary>
        /// Flag indicating a "fatal" error.
        /// </summary>
        public bool FatalError;

        /// <summary>
        /// Historical status.
        /// </summary>
        public HistoricalStatus Historical;

        /// <summary>
        /// Internal state.
        /// </summary>
        public ValueStatus Internal;

        /// <summary>
        /// Actual value.
        /// </summary>
        public object Value;

        private ResourceValueMetadata _metadata;

        /// <summary>
        /// Special "non-present" value: not in configuration.
        /// </summary>
        public static HistoricalResourceValue NotInConfiguration
        {
            get
            {
                return new HistoricalResourceValue
                       {
                           Historical = HistoricalStatus.NotInConfiguration
                       };
            }
        }

        /// <summary>
        /// Special "non-present" value: not to be saved.
        /// </summary>
        public static HistoricalResourceValue NotToBeSaved
        {
            get
            {
                return new HistoricalResourceValue
                       {
                           Historical = HistoricalStatus.NotToBeSaved
                       };
            }
        }

        /// <summary>
        /// Special "non-present" value: void, i.e. the resource has no value stored.
        /// </summary>
        public static HistoricalResourceValue Void
        {
            get
            {
                return new HistoricalResourceValue
                       {
                           Historical = HistoricalStatus.Void
                       };
            }
        }

        /// <summary>
        /// Gets or sets the metadata of the value.
        /// </summary>
        public ResourceValueMetadata Metadata
        {
            // Created lazily, so reading Metadata never returns null. DeepClone, however, forces
            // an instance to be created on the source.
            get { return _metadata ?? (_metadata = new ResourceValueMetadata()); }
            private set { _metadata = value; }
        }

        /// <summary>
        /// Gets the value converted to a <see cref="decimal"/> value, <see cref="decimal.Zero"/> if the conversion fails.
        /// </summary>
        public decimal NumericValue
        {
            get
            {
                try
                {
                    // Any conversion failure, including a null Value, gives zero, so zero cannot
                    // be told apart from a failure.
                    return Convert.ToDecimal(Value);
                }
                catch
                {
                    return decimal.Zero;
                }
            }
        }

        /// <summary>
        /// Applies an aggregation function to the present and valid values of type <typeparamref name="F"/>.
        /// </summary>
        /// <param name="values">Timestamped values to aggregate.</param>
        /// <param name="aggregation">Aggregation function.</param>
        /// <typeparam name="F">Type of the resource value.</typeparam>
        /// <returns>The aggregated value.</returns>
        public static decimal? AggregationOperator<F>(List<Pair<DateTime, HistoricalResourceValue>> values, Func<List<Pair<DateTime, F>>, decimal> aggregation)
        {
            var o = new List<Pair<DateTime, F>>(values.Count);
            foreach (var p in values)
            {
                var v = p.SecondItem;
                // Only Present, ValueOk values of exactly type F are kept. Boxed values of another
                // numeric type, for example int when F is decimal, are dropped rather than
                // converted.
                if (v.Historical == HistoricalStatus.Present && v.Internal == ValueStatus.ValueOk && v.Value.GetType() == typeof(F))
                {
                    o.Add(new Pair<DateTime, F>(p.FirstItem, (F) v.Value));
                }
            }

            return aggregation(o);
        }

        /// <summary>
        /// Defines the inequality operator for <see cref="HistoricalResourceValue"/> objects.
        /// </summary>
        public static bool operator !=(HistoricalResourceValue a, HistoricalResourceValue b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Defines the equality operator for <see cref="HistoricalResourceValue"/> objects.
        /// </summary>
        public static bool operator ==(HistoricalResourceValue a, HistoricalResourceValue b)
        {
            if (Equals(a, null) || Equals(b, null))
                return Equals(a, null) && Equals(b, null);
            // Ends with the IEquatable comparison on Historical, Internal and Value. FatalError
            // takes part only here, not in Equals or GetHashCode.
            return Equals(a.FatalError, b.FatalError) && Equals(a.Historical, b.Historical) && Equals(a.Internal, b.Internal) && Equals(a, b);
        }

        /// <summary>
        /// This method creates a deep copy of the instance.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// This method creates a deep copy of the target object instance.
        /// </summary>
        /// <returns></returns>
        public HistoricalResourceValue DeepClone()
        {
            return new HistoricalResourceValue
                   {
                       FatalError = FatalError,
                       Historical = Historical,
                       Internal = Internal,
                       Value = Value,
                       Metadata = Metadata?.DeepClone()
                   };
        }

        public override bool Equals(object obj)
        {
            if (null == obj)
                return false;

            return obj.GetType() == typeof (HistoricalResourceValue) && Equals((HistoricalResourceValue) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Historical.GetHashCode();
                hashCode = (hashCode*397) ^ Internal.GetHashCode();
                hashCode = (hashCode*397) ^ (Value != null ? Value.GetHashCode() : 0);
                return hashCode;
            }
        }

        public override string ToString()
        {
            return $"{Value ?? "<null>"} ({Internal}/{Historical}){(FatalError ? " FATAL ERROR" : "")}";
        }

        /// <summary>
        /// Defines the default differential algorithm as numeric delta.
        /// </summary>
        public static readonly HistoricalResourceDifferential DecimalDifference = (resource, a, b) => BinaryOperator<decimal>(a, b, (x, y) => y - x);

        /// <summary>
        /// Defines the signature for a general operation on two <see cref="HistoricalResourceValue" />.
        /// </summary>
        /// <typeparam name="T">Type of the <see cref="Value" /> contained in <see cref="HistoricalResourceValue" />.</typeparam>
        /// <param name="a">Left operand.</param>
        /// <param name="b">Right operand</param>
        /// <param name="binary">An operator delegate</param>
        /// <returns>An historical representation of the operation.</returns>
        private static HistoricalResourceValue BinaryOperator<T>(HistoricalResourceValue a, HistoricalResourceValue b, Func<T, T, T> binary)
        {
            // A non-present operand is passed on as a bare status, with the left operand checked
            // first. For example, a Void left value gives Void even if the right one is not
            // configured.
            if (a.Historical != HistoricalStatus.Present)
            {
                return new HistoricalResourceValue
                       {
                           Historical = a.Historical
                       };
            }

            if (b.Historical != HistoricalStatus.Present)
            {
                return new HistoricalResourceValue
                       {
                           Historical = b.Historical
                       };
            }

            var result = new HistoricalResourceValue
                         {
                             Historical = HistoricalStatus.Present,
                             Internal = a.Internal == ValueStatus.ValueOk ? b.Internal == ValueStatus.ValueOk ? ValueStatus.ValueOk : b.Internal : a.Internal
                         };

            if (result.Internal != ValueStatus.ValueOk)
                return result;

            var ta = a.Value.GetType();
            var tb = b.Value.GetType();
            var tr = typeof(T);

            // Exact type match is required, so an int value fails a decimal operation with
            // CalcError instead of being converted.
            if (ta != tr || tb != tr)
            {
                Tracer.Trace(TraceLevel.Critical, $"{nameof(HistoricalResourceValue)}.{nameof(BinaryOperator)} Can't convert {tr} to {ta} or {tb}");
                result.Internal = ValueStatus.CalcError;
                return result;
            }

            result.Value = binary((T) a.Value, (T) b.Value);

            return result;
        }

        #region IEquatable

        public bool Equals(HistoricalResourceValue other)
        {
            return ReferenceEquals(this, other) || !ReferenceEquals(other, null) && Equals(other.Historical, Historical) && Equals(other.Internal, Internal) && Equals(other.Value, Value);
        }

        #endregion IEquatable
    }
}
