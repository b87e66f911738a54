/*
 * Keeps parsed page XML documents in one process-wide dictionary keyed by string, plus a shared
 * lock object. Dictionary does not synchronize its own access, so concurrent callers need to lock
 * SynchRoot around it.
 */
using System.Xml;

namespace System.Web.UI
{
    public static class RequestCache
    {
        private static readonly Collections.Generic.IDictionary<string, XmlDocument> _loadedPages = new Collections.Generic.Dictionary<string, XmlDocument>();
        public static Collections.Generic.IDictionary<string, XmlDocument> LoadedPages
        {
            get
            {
                return _loadedPages;
            }
        }

        public static void Clear()
        {
            _loadedPages.Clear();
        }

        private static readonly object _synchRoot = new object();
        public static object SynchRoot
        {
            get
            {
                return _synchRoot;
            }
        }
    }
}
