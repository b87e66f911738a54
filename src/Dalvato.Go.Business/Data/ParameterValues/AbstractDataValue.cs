using System;
using System.Globalization;

namespace Dalvato.Go.Business.Data.ParameterValues
{
    /// <summary>
    /// A value of a device parameter (read or to write) that may be missing.
    /// </summary>
    public abstract class AbstractDataValue
    {
        public abstract bool HasValue { get; }

        /// <summary>The value as an object; null when missing. Setting null clears it.</summary>
        public abstract object AsObject { get; set; }

        /// <summary>
        /// The value as a number: numbers as they are, booleans as 1 or 0; null when missing or
        /// not numeric.
        /// </summary>
        public decimal? AsNumber
        {
            get
            {
                var value = HasValue ? AsObject : null;
                switch (value)
                {
                    case null:
                        return null;
                    case bool b:
                        return b ? 1 : 0;
                    case string _:
                    case DateTime _:
                        return null;
                    case IConvertible convertible:
                        return convertible.ToDecimal(CultureInfo.InvariantCulture);
                    default:
                        return null;
                }
            }
        }

        public abstract void Clear();

        public override string ToString() => HasValue ? Convert.ToString(AsObject, CultureInfo.InvariantCulture) : string.Empty;
    }
}
