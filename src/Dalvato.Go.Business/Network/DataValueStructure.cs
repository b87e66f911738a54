/*
 * Holds three optional attributes of a data value (length, decimal position and sign), where null
 * means the attribute is not set, and supports copying, value comparison and a readable dump.
 */
using System;

namespace Dalvato.Go.Business.Network {
    /// <summary>
    /// Context: The information associated with each data value.
    /// </summary>
    public sealed class DataValueStructure : Common.Interfaces.IDeepCloneable<DataValueStructure>, IEquatable<DataValueStructure> {

        public DataValueStructure(int? valueTypeLength, int? decimalPosition, bool? isSigned) {
            ValueTypeLength = valueTypeLength;
            DecimalPosition = decimalPosition;
            IsSigned = isSigned;
        }

        /// <summary>
        /// Leaves all three attributes null; DeepClone uses it with an object initializer, which
        /// works only because the setters are internal.
        /// </summary>
        internal DataValueStructure() {
        }

        public DataValueStructure DeepClone() {
            return new DataValueStructure {
                ValueTypeLength = ValueTypeLength,
                DecimalPosition = DecimalPosition,
                IsSigned = IsSigned
            };
        }

        public bool Equals(DataValueStructure other) {
            bool areEquals = true;

            if (other == null) {
                return false;
            }

            // Nullable.Equals treats two nulls as equal and a null against a value as unequal, so
            // (null, 2, true) equals (null, 2, true) but not (4, 2, true).
            areEquals &= Nullable.Equals(ValueTypeLength, other.ValueTypeLength);
            areEquals &= Nullable.Equals(DecimalPosition, other.DecimalPosition);
            areEquals &= Nullable.Equals(IsSigned, other.IsSigned);
            return areEquals;
        }

        public override string ToString() {
            // Unset attributes print as "-", giving for example "Length:4 Decimal position:-
            // Signed:True".
            string length = ValueTypeLength.HasValue ? ValueTypeLength.Value.ToString() : "-";
            string decimalPosition = DecimalPosition.HasValue ? DecimalPosition.Value.ToString() : "-";
            string sign = IsSigned.HasValue ? IsSigned.Value.ToString() : "-";
            return ("Length:" + length + " Decimal position:" + decimalPosition + " Signed:" + sign);
        }

        /// <summary>
        ///Read decimal position of DataValue
        /// </summary>
        public int? DecimalPosition { get; internal set; }
        /// <summary>
        ///Read IsSigned of DataValue
        /// </summary>
        public bool? IsSigned { get; internal set; }
        /// <summary>
        ///Read Length, in bytes, of DataValue
        /// </summary>
        public int? ValueTypeLength { get; internal set; }
    }
}
