/*
 * A string-keyed dictionary that wraps an inner IDictionary and treats a null value as absence.
 * The generic Add and the indexer setter remove the key when given null, and the getter returns
 * null for a missing key. The non-generic IDictionary members check argument types and forward to
 * the generic ones. ToXml and FromXml persist the entries as a viewState element holding one i
 * element per entry. Strings are stored as text, ISerializable values go through their own
 * ToString and FromXml, and all other types go through XmlSerializer instances cached per runtime
 * type behind a static lock.
 */
namespace System.Web {
    using System;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Collections;
    using System.Collections.Generic;
    using Dalvato.Go.Common.Helpers;

    /// <summary>
    /// The class constraint on TValue lets lookups return null for missing keys and lets the code
    /// cast with "as TValue".
    /// </summary>
    public class CompactDictionary<TValue> : IDictionary<string, TValue>, IDictionary, ICollection, ICollection<KeyValuePair<String, TValue>>, IEnumerable<KeyValuePair<string, TValue>>, IEnumerable, ISerializable
        where TValue : class {
        /// <summary>
        /// Every member forwards to this store, so the store's own comparer and key rules apply.
        /// </summary>
        private readonly IDictionary<String, TValue> _base;

        #region IDictionary implementation

        bool IDictionary.IsFixedSize {
            get { return false; }
        }

        bool IDictionary.IsReadOnly {
            get { return false; }
        }

        ICollection IDictionary.Keys {
            // The cast works only when the inner dictionary's Keys also implements non-generic
            // ICollection; Dictionary<,> keys do, and another implementation that does not will
            // throw InvalidCastException here. Values below follows the same rule.
            get { return (ICollection)_base.Keys; }
        }

        ICollection IDictionary.Values {
            get { return (ICollection)_base.Values; }
        }

        #endregion

        #region ICollection implementation

        int ICollection.Count {
            get { return Count; }
        }

        bool ICollection.IsSynchronized {
            get { return false; }
        }

        object ICollection.SyncRoot {
            get { return null; }
        }

        #endregion

        #region public methods

        public CompactDictionary() {
            _base = new Dictionary<string, TValue>();
        }

        /// <summary>
        /// this() first sets a fresh Dictionary, and then the caller's dictionary replaces it. The
        /// caller's object is used directly, so changes made through either reference show in both.
        /// </summary>
        public CompactDictionary(IDictionary<String, TValue> dictionary): this() {
            _base = dictionary;
        }

        #endregion

        #region IEnumerable Membri di

        /// <summary>
        /// Non-generic enumeration yields boxed KeyValuePair items, while IDictionary.GetEnumerator
        /// below yields DictionaryEntry items.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator() {
            return _base.GetEnumerator();
        }

        #endregion

        #region IDictionary Membri di

        /// <summary>
        /// A null value fails the "is TValue" test, so through this interface null throws
        /// ArgumentException instead of removing the key as the generic Add does.
        /// </summary>
        void IDictionary.Add(object key, object value) {
            if (((key is string) == false) || ((value is TValue) == false))
                throw new ArgumentException();
            Add(key as string, value as TValue);
        }

        void IDictionary.Clear() {
            Clear();
        }

        bool IDictionary.Contains(object key) {
            if ((key is string) == false)
                throw new ArgumentException();
            return ContainsKey(key as string);
        }

        IDictionaryEnumerator IDictionary.GetEnumerator() {
            // The enumerator copies the entries when it is created, so later changes to the
            // dictionary are not seen by it.
            return new StringKeyedDictionaryEnumerator(_base);
        }

        void IDictionary.Remove(object key) {
            if ((key is string) == false)
                throw new ArgumentException();
            Remove(key as string);
        }

        object IDictionary.this[object key] {
            get {
                if ((key is string) == false)
                    throw new ArgumentException();
                return this[key as string];
            }
            set {
                // As in Add, a null value here throws ArgumentException instead of removing the
                // entry.
                if (((key is string) == false) || ((value is TValue) == false))
                    throw new ArgumentException();
                this[key as string] = value as TValue;
            }
        }

        #endregion

        #region ICollection Membri di

        /// <summary>
        /// This writes boxed KeyValuePair&lt;string,TValue&gt; items, not DictionaryEntry, starting
        /// at index and advancing one slot per entry. An empty target array returns at once without
        /// writing anything.
        /// </summary>
        void ICollection.CopyTo(Array array, int index) {
            if (array.Length == 0) return;
            foreach (KeyValuePair<string, TValue> pair in _base) {
                array.SetValue(pair, index++);
            }
        }

        #endregion

        #region Metodi di IDictionary<string,TValue> Members

        /// <summary>
        /// Null keys are ignored silently and null values remove the key. An existing key is
        /// overwritten rather than rejected: Add("a", x) followed by Add("a", y) leaves "a" mapped
        /// to y.
        /// </summary>
        public void Add(string key, TValue value) {
            if (key == null) return;
            if (value == null)
                Remove(key);
            else {
                if (ContainsKey(key))
                    this[key] = value;
                else {
                    _base.Add(key, value);
                }
            }
        }

        public virtual bool ContainsKey(string key) {
            return _base.ContainsKey(key);
        }

        public virtual bool Remove(string key) {
            // A null or absent key returns false before the inner Remove is reached.
            if ((key != null) && (_base.ContainsKey(key))) return _base.Remove(key);
            return false;
        }

        public virtual bool TryGetValue(string key, out TValue value) {
            return _base.TryGetValue(key, out value);
        }

        public virtual TValue this[string key] {
            get {
                // A null or missing key returns null instead of throwing.
                if ((key == null) || (_base.ContainsKey(key) == false)) return null; else return _base[key] as TValue;
            }
            set {
                // A null value deletes the key, keeping the rule that null means absent.
                if (value == null) {
                    _base.Remove(key);
                } else {
                    _base[key] = value;
                }
            }
        }

        #endregion

        #region ICollection<KeyValuePair<string,TValue>> Membri di

        public void Add(KeyValuePair<string, TValue> item) {
            // This goes straight to the inner Add and skips the null and overwrite handling of
            // Add(string, TValue), so a duplicate key gets the inner dictionary's behaviour and a
            // null value is stored.
            _base.Add(item.Key, item.Value);
        }

        public void Clear() {
            _base.Clear();
        }

        public bool Contains(KeyValuePair<string, TValue> item) {
            // The inner Contains checks that the key is present and that the value matches.
            return _base.Contains(item);
        }

        public void CopyTo(KeyValuePair<string, TValue>[] array, int arrayIndex) {
            _base.CopyTo(array, arrayIndex);
        }

        public bool Remove(KeyValuePair<string, TValue> item) {
            return ((ICollection<KeyValuePair<string, TValue>>)_base).Remove(item);
        }

        #endregion

        public int Count {
            get { return _base.Count; }
        }

        public bool IsReadOnly {
            get { return false; }
        }

        public virtual ICollection<string> Keys {
            get { return _base.Keys; }
        }

        public virtual ICollection<TValue> Values {
            get { return _base.Values; }
        }

        #region IEnumerable<KeyValuePair<string,TValue>> Membri di

        public IEnumerator<KeyValuePair<string, TValue>> GetEnumerator() {
            return _base.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Static fields in a generic class exist once for each closed type, so each
        /// CompactDictionary&lt;T&gt; has its own lock and its own serializer cache, shared by all
        /// of its instances.
        /// </summary>
        private static readonly object _lockObj = new object();

        /// <summary>
        /// Output shape: the entry ("a", "x") becomes &lt;viewState&gt;&lt;i
        /// k="a"&gt;x&lt;/i&gt;&lt;/viewState&gt;. A non-string value also gets a t attribute that
        /// holds its type's FullName.
        /// </summary>
        public string ToXml() {
            XmlDocument document = new XmlDocument();
            XmlElement viewstateElement = document.CreateElement("viewState");
            document.AppendChild(viewstateElement);

            foreach (KeyValuePair<string, TValue> item in this) {
                XmlElement itemElement = document.CreateElement("i");
                viewstateElement.AppendChild(itemElement);
                itemElement.SetAttribute("k", item.Key);
                string typeName = item.Value.GetType().FullName;
                // A string gets no t attribute. An empty string writes no text node, and FromXml
                // reads the empty InnerText back as "", so it round-trips.
                if (typeName.StartsWith("System.String")) {
                    if (item.Value.ToString() != string.Empty)
                        itemElement.AppendChild(document.CreateTextNode(item.Value.ToString()));
                } else {
                    // t holds FullName rather than an assembly-qualified name, so FromXml can
                    // resolve it only where Type.GetType accepts that form.
                    itemElement.SetAttribute("t", typeName);
                    if (item.Value is ISerializable) {
                        // For these values the stored text is whatever their ToString returns,
                        // wrapped in CDATA.
                        itemElement.AppendChild(document.CreateCDataSection((item.Value as ISerializable).ToString()));
                    } else {
                        using (MemoryStream stream = new MemoryStream()) {
                            // performance enhancemant -> static serializer
                            XmlSerializer serializer = null;
                            // Lookup and creation stay under one lock so that two threads cannot
                            // both Add the same type to the shared cache.
                            lock (_lockObj) {
                                Type type = item.Value.GetType();
                                if (_serializers.ContainsKey(type)) serializer = _serializers[type];
                                else {
                                    serializer = new XmlSerializer(type);
                                    _serializers.Add(type, serializer);
                                }
                            }
                            // Serializing happens outside the lock, using the cached serializer.
                            serializer.Serialize(stream, item.Value);
                            byte[] buffer = stream.ToArray();
                            // The serializer's bytes are decoded as UTF-8 and embedded as a CDATA
                            // section; FromXml re-encodes them as UTF-8 before deserializing.
                            itemElement.AppendChild(document.CreateCDataSection(Encoding.UTF8.GetString(buffer, 0, buffer.Length)));
                        }
                    }
                }
            }
            return document.OuterXml;
        }

        /// <summary>
        /// Keyed by runtime Type and used by both ToXml and FromXml.
        /// </summary>
        private static Dictionary<Type, XmlSerializer> _serializers = new Dictionary<Type, XmlSerializer>();

        /// <summary>
        /// Entries are merged into the current contents through AddIfNull. Keys already present
        /// keep their existing value, and when the XML repeats a key the first occurrence wins.
        /// </summary>
        public void FromXml(string value) {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities in the input are not fetched.
            doc.XmlResolver = null;
            doc.LoadXml(value);
            // "//viewState/i" matches i elements under a viewState element at any depth.
            foreach (XmlNode node in doc.SelectNodes("//viewState/i")) {
                object ret;
                string inner = node.InnerText;
                if (node.Attributes["t"] == null) {
                    ret = inner;
                } else {
                    // throwOnError is true, so an unknown type name throws instead of returning
                    // null. A type that cannot be assigned to TValue is then rejected with
                    // InvalidCastException.
                    Type s = Type.GetType(node.Attributes["t"].Value, true);
                    if (!typeof(TValue).IsAssignableFrom(s))
                        throw new InvalidCastException();
                    // Types implementing ISerializable are built empty and then filled from the
                    // stored text through their own FromXml.
                    if (typeof(ISerializable).IsAssignableFrom(s)) {
                        ret = ReflectionHelper.CreateInstance(s);
                        (ret as ISerializable).FromXml(inner);
                    } else {
                        using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(inner))) {
                            // performance enhancemant -> static serializer
                            XmlSerializer serializer = null;
                            lock (_lockObj)
                                if (_serializers.ContainsKey(s)) serializer = _serializers[s];
                                else {
                                    serializer = new XmlSerializer(s);
                                    _serializers.Add(s, serializer);
                                }
                            ret = serializer.Deserialize(stream);
                        }
                    }
                }
                // An entry without t yields a string, so the cast to TValue throws
                // InvalidCastException unless TValue accepts strings.
                AddIfNull(node.Attributes["k"].Value, (TValue)ret);
            }
        }

        /// <summary>
        /// Returns the value's ToString, or null when the key is absent.
        /// </summary>
        public string Get(string key) {
            if (this[key] == null) 
                return null;
            else
                return this[key].ToString();
        }

        /// <summary>
        /// This adds only when the key is absent and writes to the inner store directly, so a null
        /// value is stored here instead of being treated as a removal.
        /// </summary>
        public void AddIfNull(string nullableKey, TValue value) {
            if (!_base.ContainsKey(nullableKey)) _base.Add(nullableKey, value);
        }

        /// <summary>
        /// Reads and then removes. A missing key returns null, and the Remove call simply returns
        /// false.
        /// </summary>
        public virtual TValue Consume(string nullableKey) {
            TValue elItem = this[nullableKey];
            Remove(nullableKey);
            return elItem;
        }

        /// <summary>
        /// The value's own ToString becomes its key, so a value whose ToString is "x" is stored
        /// under "x". A null value is skipped and returned unchanged.
        /// </summary>
        public virtual TValue Add(TValue value) {
            if (value != null) {
                Add(value.ToString(), value);
            }
            return value;
        }

        /// <summary>
        /// Removes the entry whose key equals value.ToString(), matching the key that Add(TValue)
        /// uses.
        /// </summary>
        public virtual bool Remove(TValue value) {
            return Remove(value.ToString());
        }

        /// <summary>
        /// The argument is used as a key, which is the ToString form that Add(TValue) stores under.
        /// </summary>
        public TValue FindByValue(string value) {
            return this[value];
        }

        public override string ToString() {
            return ToXml();
        }

        #region String key dictionary enumeration

        /// <summary>
        /// Iterates over a DictionaryEntry array captured at construction. index starts at -1,
        /// before the first entry.
        /// </summary>
        private class StringKeyedDictionaryEnumerator: IDictionaryEnumerator {
            private readonly DictionaryEntry[] items;
            private int index = -1;

            public StringKeyedDictionaryEnumerator(ICollection<KeyValuePair<string, TValue>> sd) {
                items = new DictionaryEntry[sd.Count];
                int counter = 0;
                foreach (KeyValuePair<string, TValue> pair in sd) {
                    items[counter++] = new DictionaryEntry(pair.Key, pair.Value);
                }
            }

            #region IEnumerator Membri di

            /// <summary>
            /// Outside 0..Length-1 this throws InvalidOperationException, as Key and Value do.
            /// </summary>
            public object Current {
                get {
                    ValidateIndex();
                    return items[index];
                }
            }

            #endregion

            private void ValidateIndex() {
                if (index < 0 || index >= items.Length)
                    throw new InvalidOperationException("Enumerator is before or after the collection.");
            }

            #region IDictionaryEnumerator Membri di

            public DictionaryEntry Entry {
                get { return (DictionaryEntry)Current; }
            }

            public object Key {
                get {
                    ValidateIndex();
                    return items[index].Key;
                }
            }

            public object Value {
                get {
                    ValidateIndex();
                    return items[index].Value;
                }
            }

            #endregion

            #region IEnumerator Membri di

            /// <summary>
            /// On an empty snapshot -1 &lt; -1 is false, so this returns false at once. Once the
            /// last item is reached, index stays on it.
            /// </summary>
            public bool MoveNext() {
                if (index < items.Length - 1) {
                    index++;
                    return true;
                } else
                    return false;
            }

            public void Reset() {
                index = -1;
            }

            #endregion
        }

        #endregion
    }
}
