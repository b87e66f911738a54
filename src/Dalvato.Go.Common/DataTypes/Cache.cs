using System;
using System.Collections.Generic;

namespace Dalvato.Go.Common.DataTypes
{
    /// <summary>
    /// Values kept by key for a lifetime: a value older than the lifetime, or missing, is made
    /// again by the loader given to <see cref="Get"/>.
    /// </summary>
    public class Cache<TKey, TValue>
    {
        private readonly Dictionary<TKey, (TValue Value, DateTime Loaded)> _entries = new Dictionary<TKey, (TValue, DateTime)>();
        private readonly TimeSpan _lifetime;

        public Cache(TimeSpan lifetime)
        {
            _lifetime = lifetime;
        }

        public TValue Get(TKey key, Func<TKey, TValue> loader)
        {
            lock (_entries)
            {
                if (_entries.TryGetValue(key, out var entry) && DateTime.UtcNow - entry.Loaded < _lifetime)
                    return entry.Value;
                var value = loader(key);
                _entries[key] = (value, DateTime.UtcNow);
                return value;
            }
        }
    }
}
