using Dalvato.Go.Common.Users;
using System.Collections.Generic;

namespace System.Web {
    /// <summary>
    /// Gestisce la sessione utente corrente
    /// </summary>
    public class HttpSession : SessionCore {
        
        /// <summary>
        /// Prefisso del nome della sessione utente
        /// </summary>
        internal const string SESSION_NAME_PREFIX = "SessionId";
        
        /// <summary>
        /// Applicazione nella quale ubicare la sessione stessa
        /// </summary>
        private HttpApplication _application;
        
        /// <summary>
        /// Dizionario per valori utente
        /// </summary>
        private readonly CompactDictionary<object> _values = new CompactDictionary<object>(new Dictionary<string, object>());

        /// <summary>
        /// Indica una nuova sessione utente
        /// </summary>
        private bool _isNew;
        
        /// <summary>
        /// Inizializzazione della sessione con un valore forzato
        /// </summary>
        /// <param name="forceSessionId"></param>
        /// <param name="application"></param>
        public HttpSession(string forceSessionId, HttpApplication application, int timeout) : base(forceSessionId) {
            // The timeout argument is read as seconds, so 1200 gives an expiration of 20 minutes.
            this.Application = application;
            this.UserActivityDetected();
            this.SetExpirationTime(new TimeSpan(0, 0, timeout));
            // Every session built through this constructor starts out flagged as new.
            this.IsNew = true;
        }

        /// <summary>
        /// Applicazione che gestisce la sessione
        /// </summary>
        internal HttpApplication Application {
            get {
                return _application;
            }
            set {
                _application = value;
            }
        }

        /// <summary>
        /// Indica una nuova sessione soltanto se true
        /// </summary>
        public bool IsNew {
            get {
                return _isNew;
            }
            set  {
                _isNew = value;
            }
        }

        protected override void SpecializedLinkToUser(UserCore user) {
            // The linked user is kept under the "WebUser" key in the same dictionary as the
            // caller's values, so writing that key through the indexer replaces it.
            this.Add("WebUser", user);
        }

        protected override void SpecializedReleaseUser() {
            // This key must match the one used in SpecializedLinkToUser.
            Remove("WebUser");
        }

        public object this[string key] {
            get {
                return _values[key];
            }
            set {
                // Assignment goes through Add, so it behaves the same way Add does for an existing
                // key.
                this.Add(key, value);
            }
        }

        public void Add(string key, object value) {
            _values.Add(key, value);
        }

        public void Remove(string key) {
            _values.Remove(key);
        }

        public System.Collections.IEnumerator GetEnumerator() {
            // Only the values are enumerated, never the keys.
            foreach (var item in _values.Values) {
                yield return item;
            }
        }
    }
}
