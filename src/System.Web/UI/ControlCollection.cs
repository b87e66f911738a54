using System.Collections.Generic;
using System.Xml;
using Dalvato.Go.Common.Helpers;
using System.Collections.ObjectModel;

namespace System.Web.UI {
    /// <summary>
    /// When bound to an element, added controls live as XML children rather than in the dictionary,
    /// and string lookup returns null; Values holds, in either mode, the controls AddThis keyed.
    /// </summary>
    public class ControlCollection : Collection<Control> {
        private XmlElement _element;
        private CompactDictionary<Control> _dictionary;
        public ControlCollection() {
            _dictionary = new CompactDictionary<Control>();
        }

        public ControlCollection(XmlElement element) {
            _element = element;
            _dictionary = new CompactDictionary<Control>();
        }

        internal Control AddThis(Control value) {
            // Keys by ID; a control without an ID and a duplicate ID depend on the dictionary's
            // rules.
            if (value != null) _dictionary.Add(value.ID, value);
            return value;
        }

        internal ICollection<Control> Values {
            get {
                return _dictionary.Values;
            }
        }

        public Control this[string key] {
            get {
                return _element == null ? _dictionary[key] : null;
            }
            set {
                if (_element == null) {
                    _dictionary[key] = value;
                }
            }
        }

        public void Add(Control value) {
            if (value == null)
                return;
            if (_element == null) {
                _dictionary.Add(value.ID, value);
            } else {
                // Imports a deep copy, so later changes to the control's node are not seen.
                XmlNode node = _element.OwnerDocument.ImportNode(value.GetNode(), true);
                _element.AppendChild(node);
            }
        }

        public bool ContainsKey(string key) {
            return _element == null && _dictionary.ContainsKey(key);
        }

        public int Count {
            get {
                // In dictionary mode this counts the dictionary's values, which Add and AddThis fill.
                return _element == null ? _dictionary.Values.Count : _element.ChildNodes.Count;
            }
        }

        public Collections.IEnumerator GetEnumerator() {
            return _element == null ? (Collections.IEnumerator)_dictionary.Values.GetEnumerator() : _element.ChildNodes.GetEnumerator();
        }
    }
}
