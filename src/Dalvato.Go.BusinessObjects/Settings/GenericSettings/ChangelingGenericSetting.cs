using System;

namespace Dalvato.Go.BusinessObjects.Settings.GenericSettings
{
    /// <summary>
    /// A setting whose value is an object that callers change in place (for example
    /// ArchiveControl.RegistrationInterval). Each read compares the value's text with the text last
    /// saved, and saves the value again when it changed.
    /// </summary>
    public sealed class ChangelingGenericSetting<T> : GenericSetting<T>
    {
        private string _savedText;

        public ChangelingGenericSetting(string key, T defaultValue, Converter<string, T> deserializer) : base(key, defaultValue, deserializer)
        {
            _savedText = Serialize(defaultValue);
        }

        public override T Value
        {
            get
            {
                var value = base.Value;
                var text = Serialize(value);
                if (text != _savedText)
                {
                    _savedText = text;
                    GenericSettings.Persister.SaveGenericSetting(Key, text);
                }
                return value;
            }
            set
            {
                _savedText = Serialize(value);
                base.Value = value;
            }
        }
    }
}
