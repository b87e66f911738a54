using System;
using System.Globalization;

namespace Dalvato.Go.Business.Data.ParameterValues
{
    /// <summary>
    /// A parameter value of a given type that may be missing.
    /// </summary>
    public sealed class DataValue<T> : AbstractDataValue
    {
        private T _value;
        private bool _hasValue;

        public DataValue()
        {
        }

        public DataValue(T value)
        {
            Value = value;
        }

        public override bool HasValue => _hasValue;

        /// <summary>The value; setting it makes the value present.</summary>
        public T Value
        {
            get => _value;
            set
            {
                _value = value;
                _hasValue = true;
            }
        }

        /// <summary>The value as an object; an object of another type is converted to <typeparamref name="T"/>.</summary>
        public override object AsObject
        {
            get => _hasValue ? (object)_value : null;
            set
            {
                if (value == null)
                {
                    Clear();
                }
                else
                {
                    Value = value is T typed ? typed : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
                }
            }
        }

        public override void Clear()
        {
            _value = default(T);
            _hasValue = false;
        }
    }
}
