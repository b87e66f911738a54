using System.Collections.Generic;
using System.Web.Security;

namespace System.Web
{
    /// <summary>
    /// HTTP context.
    /// </summary>
    public class HttpContext
    {
        /// <summary>
        /// Gets or sets the user principal.
        /// </summary>
        /// <value>The user.</value>
        public IPrincipal User;

        /// <summary>
        /// Application, Handler, Response and Session stay null until they are assigned. Client
        /// sets Handler, Response and Session while serving a request.
        /// </summary>
        private HttpApplication _application = null;
        private HttpRequest _request;
        private HttpResponse _response;
        private HttpServerUtility _server;
        private HttpSession _session;
        private object _page;
        /// <summary>
        /// Each context owns one FormsAuthentication, and it has no setter, so it cannot be
        /// replaced.
        /// </summary>
        private FormsAuthentication _formsAuthentication = new FormsAuthentication();
        private IHttpHandler _handler = null;
        private CompactDictionary<object> _viewState;

        /// <summary>
        /// Initializes a new instance of the <see cref="System.Web.HttpContext"/> class.
        /// </summary>
        internal HttpContext()
            : base()
        {
            // ViewState starts empty rather than null. The setter does accept null.
            _viewState = new CompactDictionary<object>(new Dictionary<string, object>());
        }

        /// <summary>
        /// Gets or sets the application.
        /// </summary>
        /// <value>The application.</value>
        public HttpApplication Application
        {
            get { return _application; }
            set { _application = value; }
        }

        /// <summary>
        /// Gets or sets the request.
        /// </summary>
        /// <value>The request.</value>
        public HttpRequest Request
        {
            get { return _request; }
            set { _request = value; }
        }

        /// <summary>
        /// Gets or sets the response.
        /// </summary>
        /// <value>The response.</value>
        public HttpResponse Response
        {
            get { return _response; }
            set { _response = value; }
        }

        /// <summary>
        /// Gets or sets the server.
        /// </summary>
        /// <value>The server.</value>
        public HttpServerUtility Server
        {
            get { return _server; }
            set { _server = value; }
        }

        /// <summary>
        /// Gets or sets the session.
        /// </summary>
        /// <value>The session.</value>
        public HttpSession Session
        {
            get { return _session; }
            set { _session = value; }
        }

        /// <summary>
        /// Gets or sets the page.
        /// </summary>
        /// <value>The page.</value>
        public object Page
        {
            get { return _page; }
            set { _page = value; }
        }

        /// <summary>
        /// Gets or sets the handler.
        /// </summary>
        /// <value>The handler.</value>
        public IHttpHandler Handler
        {
            // In Client.Run a null handler means the file is sent as static content.
            get { return _handler; }
            set { _handler = value; }
        }

        /// <summary>
        /// Gets the forms authentication.
        /// </summary>
        /// <value>The forms authentication.</value>
        public FormsAuthentication FormsAuthentication
        {
            get { return _formsAuthentication; }
        }

        /// <summary>
        /// Gets or sets the view state.
        /// </summary>
        /// <value>The view state.</value>
        public CompactDictionary<object> ViewState
        {
            get { return _viewState; }
            set { _viewState = value; }
        }
    }
}
