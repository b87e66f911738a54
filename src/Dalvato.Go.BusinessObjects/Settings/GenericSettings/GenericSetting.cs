using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Dalvato.Go.Common.Attributes;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;

namespace Dalvato.Go.BusinessObjects.Settings.GenericSettings
{
    /// <summary>
    /// A typed setting with its default, parser, optional limits, allowed values and validators.
    /// Setting the value saves it through the GenericSettings persister.
    /// </summary>
    public class GenericSetting<T> : AbstractGenericSetting
    {
        private readonly Converter<string, T> _deserializer;
        private T _value;
        private T _minimum;
        private T _maximum;
        private bool _hasMinimum;
        private bool _hasMaximum;

        public GenericSetting(string key, T defaultValue, Converter<string, T> deserializer) : base(key)
        {
            DefaultValue = defaultValue;
            _value = defaultValue;
            _deserializer = deserializer;
            AllowedValues = new List<T>();
        }

        public T DefaultValue { get; private set; }

        public virtual T Value
        {
            get { return _value; }
            set
            {
                _value = value;
                GenericSettings.Persister.SaveGenericSetting(Key, SerializedValue);
            }
        }

        public T Minimum
        {
            get { return _minimum; }
            set
            {
                _minimum = value;
                _hasMinimum = true;
            }
        }

        public T Maximum
        {
            get { return _maximum; }
            set
            {
                _maximum = value;
                _hasMaximum = true;
            }
        }

        public bool MinDefined => _hasMinimum;

        public bool MaxDefined => _hasMaximum;

        /// <summary>
        /// When not empty, the only values accepted.
        /// </summary>
        public List<T> AllowedValues { get; private set; }

        internal List<GenericSettingValidator<T>> Validators { get; set; }

        /// <summary>
        /// Writes the value as text; without one the value's invariant text is used.
        /// </summary>
        public Converter<T, string> Serializer { get; set; }

        public override object ValueAsObject
        {
            get { return Value; }
            set { Value = (T)value; }
        }

        public override string SerializedValue
        {
            get { return Serialize(Value); }
        }

        public static implicit operator T(GenericSetting<T> setting)
        {
            return setting.Value;
        }

        /// <summary>
        /// Parses the stored text and takes it as the value. A value outside the limits or the
        /// allowed values throws, so the setting keeps its previous value.
        /// </summary>
        [MemberLabel(GenericSettings.FromStringMethodLabel)]
        internal void ReadStoredText(string text)
        {
            var value = _deserializer(text);
            if (!IsWithinLimits(value))
            {
                throw new ArgumentOutOfRangeException(nameof(text), text, $"{Key} accepts no such value.");
            }
            Value = value;
        }

        public override List<string> Validate(object value, string cultureCode)
        {
            var messages = new List<string>();
            var typed = (T)value;
            var comparer = Comparer<T>.Default;
            if (_hasMinimum && comparer.Compare(typed, Minimum) < 0)
            {
                messages.Add(string.Format(DictionaryFacade.WithEntry(cultureCode, DictionaryConstants.VALUE_MUST_BE_GREATER_THAN_OR_EQUAL_TO), Minimum));
            }
            if (_hasMaximum && comparer.Compare(typed, Maximum) > 0)
            {
                messages.Add(string.Format(DictionaryFacade.WithEntry(cultureCode, DictionaryConstants.VALUE_MUST_BE_LESS_THAN_OR_EQUAL_TO), Maximum));
            }
            if (AllowedValues.Count > 0 && !AllowedValues.Contains(typed))
            {
                messages.Add(DictionaryFacade.WithEntry(cultureCode, DictionaryConstants.AN_ERROR_HAS_OCCURRED));
            }
            if (Validators != null)
            {
                messages.AddRange(Validators.Select(validator => validator(typed, cultureCode)).Where(message => message != null));
            }
            return messages;
        }

        /// <summary>
        /// The allowed values, or every member when none are listed and the value is an enum.
        /// </summary>
        public override List<Pair<string, object>> GetTranslationsForAllowedValues(IEnumTranslator translator, CultureInfo culture)
        {
            IEnumerable<T> values = AllowedValues;
            if (AllowedValues.Count == 0 && typeof(T).IsEnum)
            {
                values = Enum.GetValues(typeof(T)).Cast<T>();
            }
            return values.Select(v => new Pair<string, object>(translator.TranslateEnum(culture, v), v)).ToList();
        }

        public override string ToString()
        {
            return Convert.ToString(Value, CultureInfo.CurrentCulture);
        }

        protected string Serialize(T value)
        {
            return Serializer != null ? Serializer(value) : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private bool IsWithinLimits(T value)
        {
            var comparer = Comparer<T>.Default;
            return !(_hasMinimum && comparer.Compare(value, Minimum) < 0)
                && !(_hasMaximum && comparer.Compare(value, Maximum) > 0)
                && (AllowedValues.Count == 0 || AllowedValues.Contains(value));
        }
    }
}
