using System;
using System.Linq;
using System.Web.Caching;

namespace React.Web
{
    /// <summary>
    /// Provides access to the ASP.NET cache.
    /// </summary>
    public class AspNetCache : ICache
    {
        /// <summary>
        /// The ASP.NET cache resolved for this wrapper; it is shared by the whole application, not
        /// owned by one request.
        /// </summary>
        private readonly Cache _cache;

        /// <summary>
        /// Initializes a new instance of the <see cref="AspNetCache"/> class.
        /// </summary>
        /// <param name="cache">The ASP.NET cache.</param>
        public AspNetCache(Cache cache)
        {
            _cache = cache;
        }

        /// <summary>
        /// Gets an item from the cache. If the item does not exist in the cache, returns <code>fallback</code>.
        /// </summary>
        /// <typeparam name="T">The type of the cache item.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="fallback">An optional fallback value to return if the key does not exist in the cache.</param>
        /// <returns>The value if present; otherwise, <code>fallback</code>.</returns>
        public T Get<T>(string key, T fallback = default)
        {
            // A missing key returns fallback. An entry stored under another type throws
            // InvalidCastException here rather than returning fallback.
            return (T)(_cache[key] ?? fallback);
        }

        /// <summary>
        /// Either update the given <code>key</code> or insert if it does not already exist.
        /// </summary>
        /// <typeparam name="T">The data type of the entry to store.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="data">The data to store</param>
        /// <param name="slidingExpiration">The sliding expiration to apply to the data.</param>
        /// <param name="cacheDependencyFiles">A list of file paths that will invalidate the cache if modified.</param>
        public void Set<T>(string key, T data, TimeSpan slidingExpiration, System.Collections.Generic.IEnumerable<string> cacheDependencyFiles = null)
        {
            // With no files the dependency watches nothing, so the entry leaves the cache only
            // through sliding expiry or memory pressure.
            var aspDependency = new CacheDependency((cacheDependencyFiles ?? Enumerable.Empty<string>()).ToArray());
            // Insert replaces any entry under the same key. With no absolute expiry, an entry read
            // at least once in every window of, say, 20 minutes stays cached.
            _cache.Insert(key, data, aspDependency, Cache.NoAbsoluteExpiration, slidingExpiration);
        }
    }
}
