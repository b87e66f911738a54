using System.Collections.Generic;
using System.Xml.Serialization;

namespace System.Web.UI.WebControls
{
    /// <summary>
    /// One option of a DropDownList. Kept in view state, so it is XML-serializable.
    /// </summary>
    public class ListItem
    {
        private Dictionary<string, string> _attributes;

        public ListItem() : this(null, (string)null) { }

        public ListItem(string text) : this(text, text) { }

        public ListItem(string text, string value)
        {
            Text = text;
            Value = value;
            Enabled = true;
        }

        public ListItem(string text, object value) : this(text, value?.ToString()) { }

        public string Text { get; set; }

        public string Value { get; set; }

        public bool Enabled { get; set; }

        /// <summary>
        /// Rendered as a disabled option; also set by a "disabled" attribute.
        /// </summary>
        [XmlIgnore]
        public bool Disabled
        {
            get { return !Enabled || (_attributes != null && _attributes.ContainsKey("disabled")); }
        }

        [XmlIgnore]
        public Dictionary<string, string> Attributes
        {
            get { return _attributes ?? (_attributes = new Dictionary<string, string>()); }
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
