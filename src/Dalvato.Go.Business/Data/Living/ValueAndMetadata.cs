using System;

using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Business.Data.Living
{
    /// <summary>
    /// Rappresenta un valore insieme al suo stato.
    /// </summary>
    public struct ValueAndMetadata : IEquatable<ValueAndMetadata>
    {
        public ValueAndMetadata(object value, ValueStatus status)
            : this()
        {
            Value = value;
            Status = status;
        }

        /// <summary>
        /// Ottiene un valore non inizializzato.
        /// </summary>
        public static ValueAndMetadata Uninitialized => new ValueAndMetadata(null, default(ValueStatus));

        /// <summary>
        /// Rappresenta il valore in forma booleana. In caso di impossibilità; null.
        /// </summary>
        public bool? AsBoolean
        {
            get
            {
                // Numbers count as true only when strictly positive. For example, 0.5m gives true,
                // while 0 and -1 give false. Other types, null included, give null.
                switch (Value)
                {
                    case bool booleanValue:
                        return booleanValue;

                    case decimal decimalValue:
                        return decimalValue > decimal.Zero;

                    case int intValue:
                        return intValue > 0;

                    default:
                        return null;
                }
            }
        }

        public ValueStatus Status { get; set; }

        public object Value { get; set; }

        /// <summary>
        /// Crea un valore inizializzato e valido.
        /// </summary>
        public static ValueAndMetadata Initialized(object value)
        {
            // Only this factory sets Valid; a value built with the constructor keeps whatever
            // status it is given.
            return new ValueAndMetadata(value, ValueStatus.Valid);
        }

        public bool Equals(ValueAndMetadata other)
        {
            return Status == other.Status && object.Equals(this, other);
        }

        public override string ToString()
        {
            // A null value is printed as <NULL> so that it is not confused with an empty string.
            return string.Format("{0}/{1}", Value ?? "<NULL>", Status);
        }
    }
}
