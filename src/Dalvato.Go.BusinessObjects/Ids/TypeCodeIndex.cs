using System;
using System.Globalization;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.BusinessObjects.Ids
{
    /// <summary>
    /// The index part of a resource id (the text after '-'), kept as text with its kind: a number or
    /// free text.
    /// </summary>
    public sealed class TypeCodeIndex : IEquatable<TypeCodeIndex>, IDeepCloneable<TypeCodeIndex>
    {
        public string Value { get; set; }

        public TypeCodeIndexType Type { get; set; }

        /// <summary>
        /// A text index; a null text makes an index of no type.
        /// </summary>
        public TypeCodeIndex(string value)
        {
            Value = value;
            Type = value == null ? TypeCodeIndexType.None : TypeCodeIndexType.String;
        }

        public TypeCodeIndex(int value)
        {
            Value = value.ToString(CultureInfo.InvariantCulture);
            Type = TypeCodeIndexType.Number;
        }

        private TypeCodeIndex(string value, TypeCodeIndexType type)
        {
            Value = value;
            Type = type;
        }

        /// <summary>
        /// An integer text becomes a number index, any other non-blank text a text index, and
        /// blank text no index (null).
        /// </summary>
        public static TypeCodeIndex Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            int number;
            return int.TryParse(text.Trim(), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out number) && number.ToString(CultureInfo.InvariantCulture) == text
                ? new TypeCodeIndex(number)
                : new TypeCodeIndex(text);
        }

        public TypeCodeIndex DeepClone()
        {
            return new TypeCodeIndex(Value, Type);
        }

        public bool Equals(TypeCodeIndex other)
        {
            return !ReferenceEquals(other, null) && string.Equals(Value, other.Value, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as TypeCodeIndex);
        }

        public override int GetHashCode()
        {
            return Value == null ? 0 : Value.GetHashCode();
        }

        public override string ToString()
        {
            return Value;
        }
    }
}
