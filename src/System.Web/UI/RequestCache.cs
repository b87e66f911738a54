/*
 * Process-wide cache from a page file's full path to its parsed markup, together with a lock
 * object that Parser holds while reading and filling the cache.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace System.Web.UI
{
    public static class RequestCache
    {
        private static readonly IDictionary<String, XmlDocument> _loadedPages = new Dictionary<String, XmlDocument>();
        private static readonly Object _synchRoot = new Object();

        public static IDictionary<String, XmlDocument> LoadedPages
        {
            get { return _loadedPages; }
        }

        /// <summary>
        /// Empties the map, so later loads parse their files again.
        /// </summary>
        public static void Clear()
        {
            _loadedPages.Clear();
        }

        public static Object SynchRoot
        {
            get { return _synchRoot; }
        }
    }
}
