/*
 * Holds one settings parameter for rendering, reporting a new value only when it differs from the
 * current one.
 */
namespace Dalvato.Go.Presentation.Web.Settings
{
    using System;

    [Serializable]
    public sealed class ParameterDto
    {
        private string _newValue;
        private string _value;

        public int wdeRecordId { get; set; }

        public string decName { get; set; }

        public string decValue
        {
            get { return _value; }
            set
            {
                // Setting the value clears any new value, so initialisers must set decValue before
                // decNewValue.
                _value = value;
                _newValue = string.Empty;
            }
        }

        public string decNewValue
        {
            get { return string.Compare(_newValue, _value) != 0 ? _newValue : string.Empty; }
            set { _newValue = value; }
        }

        public bool IsEditable { get; set; }

        public bool IsChanged => !string.IsNullOrEmpty(decNewValue);
    }
}
