using System.Collections.Generic;

namespace Dalvato.Go.Common.DataTypes
{
    /// <summary>
    /// A dictionary whose indexer makes the entry of a missing key (a new value) when it is read.
    /// </summary>
    public class CreationalDictionary<TKey, TValue> : Dictionary<TKey, TValue> where TValue : new()
    {
        public new TValue this[TKey key]
        {
            get
            {
                if (!TryGetValue(key, out var value))
                {
                    value = new TValue();
                    Add(key, value);
                }

                return value;
            }
            set => base[key] = value;
        }
    }
}
