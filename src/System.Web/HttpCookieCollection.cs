using System.Collections;
using System.Collections.Generic;

namespace System.Web
{
    /// <summary>
    /// The cookies a response sends back to the client, looked up by name.
    /// </summary>
    public sealed class HttpCookieCollection : IEnumerable<HttpCookie>
    {
        private readonly List<HttpCookie> _cookies = new List<HttpCookie>();

        public int Count
        {
            get { return _cookies.Count; }
        }

        public HttpCookie this[string name]
        {
            get { return _cookies.Find(c => c.Name == name); }
        }

        public void Add(HttpCookie cookie)
        {
            AddCookie(cookie, true);
        }

        /// <summary>
        /// With append the cookie is added even if one of that name is already there; otherwise it
        /// replaces it.
        /// </summary>
        public void AddCookie(HttpCookie cookie, bool append)
        {
            if (!append) Remove(cookie.Name);
            _cookies.Add(cookie);
        }

        public void Remove(string name)
        {
            _cookies.RemoveAll(c => c.Name == name);
        }

        public void Clear()
        {
            _cookies.Clear();
        }

        public void CopyTo(HttpCookie[] array, int index)
        {
            _cookies.CopyTo(array, index);
        }

        public IEnumerator<HttpCookie> GetEnumerator()
        {
            return _cookies.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
