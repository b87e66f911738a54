using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Dalvato.Go.Common.DataTypes
{
    /// <summary>
    /// A dictionary that is filled only between <see cref="BeginEditing"/> and <see cref="EndEdit"/>:
    /// an edit starts from an empty set of entries, and its entries replace the readable ones when
    /// it ends. Readers always see the entries of the last ended edit.
    /// </summary>
    public class ClosedDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
    {
        private Dictionary<TKey, TValue> _closed = new Dictionary<TKey, TValue>();
        private Dictionary<TKey, TValue> _editing;

        public bool IsEditing => _editing != null;

        public int Count => _closed.Count;

        // Read-only copies of the ended edit's keys and values, as the hierarchies hand them out.
        public ReadOnlyList<TKey> Keys { get; private set; } = new ReadOnlyList<TKey>();

        public ReadOnlyList<TValue> Values { get; private set; } = new ReadOnlyList<TValue>();

        public TValue this[TKey key] => _closed[key];

        public bool ContainsKey(TKey key) => _closed.ContainsKey(key);

        public bool TryGetValue(TKey key, out TValue value) => _closed.TryGetValue(key, out value);

        public void BeginEditing()
        {
            _editing = new Dictionary<TKey, TValue>();
        }

        /// <summary>
        /// Adds the entry to the edit, unless its key is there already; false then.
        /// </summary>
        public bool TryAdd(TKey key, TValue value)
        {
            if (_editing == null)
                throw new InvalidOperationException("The dictionary is not being edited.");
            if (_editing.ContainsKey(key))
                return false;
            _editing.Add(key, value);
            return true;
        }

        public void EndEdit()
        {
            if (_editing == null)
                return;
            _closed = _editing;
            _editing = null;
            Keys = new ReadOnlyList<TKey>(_closed.Keys);
            Values = new ReadOnlyList<TValue>(_closed.Values);
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => _closed.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
