using System.Security.Principal;
using System.Collections.Generic;
using System.Web.Security;

namespace System.Web {
    /// <summary>
    /// Gestisce lo stato del contesto di esecuzione corrente per questa applicazione web (AspNet)
    /// </summary>
    public partial class HttpContext : IServiceProvider {
        private HttpApplication _application = null;
        private HttpRequest _request;
        private HttpResponse _response;
        private HttpServerUtility _server;
        private HttpSession _session;
        private object _page;
        public IPrincipal User;
        private FormsAuthentication _formsAuthentication = new FormsAuthentication();

        private IHttpHandler _handler = null;

        private CompactDictionary<object> _viewState;

        /// <summary>
        /// Inizializzazione implicita
        /// </summary>
        [ThreadStatic]
        private static HttpContext _current;

        /// <summary>
        /// The context of the request the calling thread serves (each request runs on its own client thread).
        /// </summary>
        public static HttpContext Current {
            get { return _current; }
            internal set { _current = value; }
        }

        internal HttpContext() {
            _viewState = new CompactDictionary<object>(new Dictionary<string, object>());
        }

        /// <summary>
        /// Applicazione in corso
        /// </summary>
        public HttpApplication Application 
        {
            get {
                return _application;
            }
            set {
                _application = value;
            }
        }

        /// <summary>
        /// Ottiene l'oggetto che gestisce la richiesta ricevuta dal server.
        /// </summary>
        public HttpRequest Request {
            get {
                return _request;
            }
            set {
                _request = value;
            }
        }

        /// <summary>
        /// Ottiene l'oggetto che gestisce la risposta ricevuta dal server.
        /// </summary>
        public HttpResponse Response {
            get {
                return _response;
            }
            set {
                _response = value;
            }
        }

        /// <summary>
        /// Ottiene l'oggetto che conserva gli utils del server.
        /// </summary>
        public HttpServerUtility Server {
            get {
                return _server;
            }
            set {
                _server = value;
            }
        }

        /// <summary>
        /// Ottiene un oggetto che conserva gli oggetti specifici per la sessione corrente.
        /// </summary>
        public HttpSession Session {
            get {
                return _session;
            }
            set {
                _session = value;
            }
        }

        /// <summary>
        /// Gestore dell'autenticazione tramite form
        /// </summary>
        public FormsAuthentication FormsAuthentication {
            get {
                return _formsAuthentication;
            }
        }
 
        public object Page {
            get {
                return _page;
            }
            set {
                _page = value;
            }
        }
    
        public IHttpHandler Handler {
            get {
                return _handler;
            }
            set {
                _handler = value;
            }
        }

        /// <summary>
        /// Dizionario di tipo stringa-oggetto contenente i dati dei controlli
        /// </summary>
        public CompactDictionary<object> ViewState 
        {
            get {
                return _viewState;
            }
            set {
                _viewState = value;
            }
        }
    }
}
