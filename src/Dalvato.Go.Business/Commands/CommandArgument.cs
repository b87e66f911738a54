/*
 * Holds the typed value of one command argument, where T is chosen by
 * AbstractCommandArgument.Create from the argument's value type. The limits are read from the
 * wrapped argument on each access. The value is set either directly or from text by
 * SetValueToParse.
 */
using System.Globalization;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.DataAcquisition.Common.Interfaces;

namespace Dalvato.Go.Business.Commands
{
    internal sealed class CommandArgument<T> : AbstractCommandArgument
    {
        private T _value;


        public CommandArgument(ISingleCommandArgument dataAcquisition)
            : base(dataAcquisition)
        {
        }


        public T Maximum
        {
            get { return DataAcquisition.HighLimit.GetValue<T>(); }
        }
        public T Minimum
        {
            get { return DataAcquisition.LowLimit.GetValue<T>(); }
        }
        public T Value
        {
            private get { return _value; }
            set
            {
                // Any assignment marks the argument as having a value, even when the assigned
                // value is default(T).
                _value = value;
                HasValue = true;
            }
        }


        public override bool SetValueToParse(string valueAsString, CultureInfo culture)
        {
            var success = false;
            T convertedValue = valueAsString.TryParse<T>(default(T), ref success, culture);

            if (success) return false;

            Value = convertedValue;
            return true;        
        }


        internal override object AsObject
        {
            get { return Value; }
        }
    }
}
