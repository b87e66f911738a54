/*
 * Session that stores arbitrary values by string key on top of the shared session core, and adds
 * an application link, a timeout-based expiry and an IsNew flag. Linking a user stores it under
 * "WebUser", and releasing removes that entry.
 */
using System;
using System.Collections;

namespace System.Web
{
    /// <summary>
    ///     Web application session class
    /// </summary>
    public class HttpSession : Dalvato.Go.Common.Users.SessionCore
    {
        // CONST
        internal const string SESSION_NAME_PREFIX = "SessionId";

        // VARIABLES

        #region Fields

        private readonly CompactDictionary<object> _values = new CompactDictionary<object>(new System.Collections.Generic.Dictionary<string, object>());

        #endregion

        // METHODS

        public HttpSession(string forceSessionId, HttpApplication application, int timeout) : base(forceSessionId)
        {
            Application = application;
            UserActivityDetected();
            // The timeout is in seconds: 1200 gives a 20-minute expiry, set after the activity
            // mark.
            SetExpirationTime(new TimeSpan(0, 0, timeout));
            IsNew = true;
        }

        // PROPERTIES

        #region Properties

        internal HttpApplication Application { get; set; }

        public bool IsNew { get; set; }

        #endregion

        protected override void SpecializedLinkToUser(Dalvato.Go.Common.Users.UserCore user)
        {
            Add("WebUser", user);
        }

        protected override void SpecializedReleaseUser()
        {
            Remove("WebUser");
        }

        public object this[string key]
        {
            get => _values[key];

            // Writing through the indexer goes to Add, not to a replace.
            set => Add(key, value);
        }

        #region Methods

        public void Add(string key, object value)
        {
            _values.Add(key, value);
        }

        public void Remove(string key)
        {
            _values.Remove(key);
        }

        #endregion

        /// <summary>
        /// Yields the stored values only, not their keys.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            foreach (var val in _values.Values)
            {
                yield return val;
            }
        }
    }
}
