/*
 * Holds a control's children in one of two modes. Without an XmlElement, controls live in a
 * dictionary keyed by ID. With one, Add imports each control's XML node into that element, and
 * Count and enumeration follow its child nodes. Members declared new hide the Collection<Control>
 * ones, so calls through a base-typed reference reach the base list instead.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;

namespace System.Web.UI
{
    /// <summary>
    /// Classe ereditata dalla classe "ControlCollection" di ASP.Net
    /// </summary>
    public partial class ControlCollection : Collection<Control>
    {
        public ControlCollection()
        {
            this._dictionary = new CompactDictionary<Control>();
        }

        public ControlCollection(XmlElement element)
        {
            this._element = element;
            this._dictionary = new CompactDictionary<Control>();
        }

        private XmlElement _element;
        private CompactDictionary<Control> _dictionary;

        #region PROPETIES

        public Control this[string key]
        {
            get
            {
                // In element mode, lookups by key return null; only dictionary mode finds children
                // by ID.
                return _element == null ? _dictionary[key] : null;
            }
            set
            {
                if (_element == null)
                {
                    _dictionary[key] = value;
                }
            }
        }

        #endregion PROPETIES

        internal Control AddThis(Control value)
        {
            // Writes to the dictionary in both modes and ignores null.
            if (value != null)
                _dictionary.Add(value.ID, value);

            return value;
        }

        internal ICollection<Control> Values
        {
            get
            {
                return this._dictionary.Values;
            }
        }

        #region METODI

        public new void Add(Control value)
        {
            if (value == null) return;
            if (_element == null)
            {
                _dictionary.Add(value.ID, value);
            }
            else
            {
                // Deep-imports a copy of the control's node into the element's document, so later
                // changes to the control's own XML do not reach this copy.
                XmlNode n = this._element.OwnerDocument.ImportNode(value.GetNode(), true);
                this._element.AppendChild(n);
            }
        }

        public new int Count
        {
            get { return this._element == null ? this._dictionary.Values.Count : this._element.ChildNodes.Count; }
        }

        #endregion METODI

        #region INTERFACE IMPLEMENTATIONS

        public IEnumerator GetEnumerator()
        {
            // Yields controls in dictionary mode but XmlNode objects in element mode. A foreach
            // over this type uses this method and receives plain objects.
            return _element == null ? (IEnumerator)_dictionary.Values.GetEnumerator() : this._element.ChildNodes.GetEnumerator();
        }

        #endregion INTERFACE IMPLEMENTATIONS
    }
}
