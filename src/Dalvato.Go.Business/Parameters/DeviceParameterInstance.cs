using System;
using System.Globalization;
using Dalvato.Go.Business.Data.ParameterValues;
using Dalvato.Go.DataAcquisition.Common.Interfaces;

namespace Dalvato.Go.Business.Parameters
{
    /// <summary>
    /// A device parameter whose values are of type <typeparamref name="T"/> and whose limits are of
    /// type <typeparamref name="L"/> (a text's limits are on its length). A limit is the
    /// definition's, or the last value read of the parameter the definition names for it.
    /// </summary>
    public class DeviceParameterInstance<T, L> : DeviceParameterAbstractInstance
    {
        private readonly LimitChecker<T, L> _limitChecker;

        public DeviceParameterInstance(IDaParameter @base, LimitChecker<T, L> limitChecker) : base(@base)
        {
            _limitChecker = limitChecker;
        }

        public DataValue<T> LastReadValue { get; } = new DataValue<T>();

        public DataValue<T> ValueToWrite { get; } = new DataValue<T>();

        public DataValue<T> DefaultValue => ToDataValue<T>(DataAcquisition.DefaultValue);

        public DataValue<L> LowerLimitValue => Limit(DataAcquisition.LowerLimit, LowerLimitLabel);

        public DataValue<L> HigherLimitValue => Limit(DataAcquisition.HigherLimit, HigherLimitLabel);

        public override AbstractDataValue AbstractLastReadValue => LastReadValue;

        public override AbstractDataValue AbstractValueToWrite => ValueToWrite;

        public override AbstractDataValue AbstractDefaultValue => DefaultValue;

        public override AbstractDataValue AbstractLowerLimitValue => LowerLimitValue;

        public override AbstractDataValue AbstractHigherLimitValue => HigherLimitValue;

        internal override object GetValueFromString(string parameterValue, IFormatProvider provider, out bool error)
        {
            error = false;
            try
            {
                object value;
                if (typeof(T) == typeof(string))
                    value = parameterValue;
                else if (typeof(T) == typeof(decimal))
                    value = decimal.Parse(parameterValue, NumberStyles.Number, provider);
                else if (typeof(T) == typeof(bool))
                    value = parameterValue == "1" || (parameterValue != "0" && bool.Parse(parameterValue));
                else if (typeof(T) == typeof(DateTime))
                    value = DateTime.Parse(parameterValue, provider);
                else
                    value = Convert.ChangeType(parameterValue, typeof(T), provider);
                return value;
            }
            catch (Exception e) when (e is FormatException || e is OverflowException || e is ArgumentNullException || e is InvalidCastException)
            {
                error = true;
                return null;
            }
        }

        public override bool IsOutOfLimits(object value)
        {
            if (_limitChecker == null)
                return false;
            var checkedValue = new DataValue<T>();
            checkedValue.AsObject = value;
            return !_limitChecker(checkedValue, LowerLimitValue, HigherLimitValue);
        }

        private DataValue<L> Limit(IReadableDataValue fixedLimit, string referenceLabel)
        {
            if (referenceLabel == null)
                return ToDataValue<L>(fixedLimit);
            var limit = new DataValue<L>();
            var reference = Session?.GetParameterOfLabel(referenceLabel);
            if (reference != null && reference.AbstractLastReadValue.HasValue)
                limit.AsObject = reference.AbstractLastReadValue.AsObject;
            return limit;
        }

        private static DataValue<V> ToDataValue<V>(IReadableDataValue value)
        {
            var result = new DataValue<V>();
            if (value != null)
                result.AsObject = value.GetValue();
            return result;
        }
    }

    /// <summary>
    /// A device parameter whose limits are of the type of its values.
    /// </summary>
    public class DeviceParameterHomogeneousInstance<T> : DeviceParameterInstance<T, T>
    {
        public DeviceParameterHomogeneousInstance(IDaParameter @base, LimitChecker<T, T> limitChecker) : base(@base, limitChecker)
        {
        }
    }
}
