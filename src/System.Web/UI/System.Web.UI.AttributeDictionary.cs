/*
 * Presents an XML element's attributes as a string dictionary. The element is either passed in or
 * parsed as the root of an XML string, with external resolution turned off. Every change writes
 * straight into that element. Lookups, adds, removes, the indexer, Count and generic enumeration
 * work on the element's attributes; the other members throw.
 */
using System.Collections.Generic;
using System.Web.UI;
using System.Xml;
using Dalvato.Go.Constants;

namespace System.Web.UI {
    public class AttributeDictionary: IDictionary<string, string> {
        private readonly XmlElement _element;
        private readonly XmlAttributeCollection _attributes;

        public AttributeDictionary(XmlElement element) {
            _element = element;
            _attributes = element.Attributes;
        }

        /// <summary>
        /// The dictionary wraps the document's root element, and the parsed document stays
        /// reachable through it.
        /// </summary>
        public AttributeDictionary(string xml) {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.LoadXml(xml);
            _element = document.DocumentElement;
            _attributes = _element.Attributes;
        }

        public string ElementName { get { return _element.Name; } }

        #region IDictionary<string,string> Members

        /// <summary>
        /// Setting a fresh attribute node replaces any attribute of the same name, so a repeated
        /// key overwrites its value instead of throwing.
        /// </summary>
        public void Add(string key, string value) {
            _element.SetAttributeNode(_element.OwnerDocument.CreateAttribute(key));
            _element.SetAttribute(key, value);
        }

        public bool ContainsKey(string key) {
            return (_attributes[key] != null);
        }

        public bool Remove(string key) {
            // Returns true only when an attribute with that name was actually removed.
            return (_attributes.RemoveNamedItem(key) != null);
        }

        public string this[string key] {
            // A missing key has no node, so reading it throws NullReferenceException; check
            // ContainsKey first.
            get { return _attributes[key].Value; }
            // A missing attribute is created and appended before its value is set.
            set { (_attributes[key] ?? _attributes.Append(_element.OwnerDocument.CreateAttribute(key))).Value = value; }
        }

        public bool TryGetValue(string key, out string value) {
            throw new Exception("The method or operation is not implemented.");
        }

        public ICollection<string> Values {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public ICollection<string> Keys {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        #endregion

        #region ICollection<KeyValuePair<string,string>> Members

        public int Count { get { return _attributes.Count; } }

        public void Add(KeyValuePair<string, string> item) {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Clear() {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool Contains(KeyValuePair<string, string> item) {
            throw new Exception("The method or operation is not implemented.");
        }

        public void CopyTo(KeyValuePair<string, string>[] array, int arrayIndex) {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool IsReadOnly {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public bool Remove(KeyValuePair<string, string> item) {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        #region IEnumerable<KeyValuePair<string,string>> Members

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() {
            // Pairs are yielded in the element's attribute order, read from the live collection.
            foreach(XmlAttribute attribute in _attributes)
                yield return new KeyValuePair<string, string>(attribute.Name, attribute.Value);
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
