using System.Net;
using System.Net.Sockets;
using System.Web.Responses;
using System.IO;
using System.Web.Security;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;

namespace System.Web {
    /// <summary>
    /// Gestisce la richiesta di un singolo Client al server HTTP.
    /// </summary>
    internal sealed class Client : IDisposable {
        /// <summary>
        /// Lifetime in secondi di una sessione nei cookie (604800 sec = 7 giorni)
        /// </summary>
        private const int COOKIE_LIFETIME = 604800;

        /// <summary>
        /// Stream contenente i dati del client
        /// </summary>
        private TcpClient _tcpClient;
        /// <summary>
        /// Indirizzo address del TcpClient remoto connesso.
        /// </summary>
        private IPAddress _remoteEndPointAddress;
        /// <summary>
        /// Oggetto che gestisce la parte di richiesta del client HTTP.
        /// </summary>
        private readonly HttpRequest _request = new HttpRequest();
        /// <summary>
        /// Applicazione in esecuzione sul server
        /// </summary>
        private HttpApplication _application;
        /// <summary>
        /// Oggetto che gestisce la parte di risposta del client HTTP.
        /// </summary>
        private System.Web.Responses.HttpResponseFile _response;

        /// <summary>
        /// Estensioni vietate all'accesso
        /// </summary>
        private static readonly string[] ForbiddenExtentions = new string[] { ".dll", ".exe" };

        /// <summary>
        /// Unico costruttore per inizializzare l'instanza di client
        /// </summary>
        /// <param name="tcpClient">Stream-oggetto restituito dal server di attesa</param>
        public Client(TcpClient tcpClient) {
            _tcpClient = tcpClient;
            _tcpClient.SendBufferSize = 131072;
            _tcpClient.ReceiveBufferSize = 131072;
            _remoteEndPointAddress = ((IPEndPoint)tcpClient.Client.RemoteEndPoint).Address;
        }

        /// <summary>
        /// Avvia l'acquisizione e l'analisi dei dati di input del client remoto e la creazione dei dati da restituire al client remoto
        /// </summary>
        /// <param name="server">Oggetto di gestione server ove contenute le applicazioni e le sessioni web</param>
        public void Run(HttpServerUtility server) {
            if (_tcpClient == null || server == null) {
                return;
            }

            NetworkStream stream;
            try {
                stream = _tcpClient.GetStream();
            } catch (IOException) {
                return;
            } catch (Exception ex) {
                Tracer.TraceException(this, "Run(HttpServerUtility server)", new object[] { server }, ex);
                return;
            }

            if (server.Applications == null || server.Applications.Count == 0) {
                return;
            }

            _application = server.Applications[0];

            NetworkStream networkStream = stream;
            using (networkStream) {
                try {
                    if (_application != null) {
                        _request.CreateContext(server);
                        CompactNetworkStream responseStream = new CompactNetworkStream(_tcpClient.Client);
                        _request.Parse(stream, _remoteEndPointAddress, responseStream);
                        if (_request.Url == null)
                            return;
                        string[] urlSegments = _request.Url.Segments;
                        string filename = urlSegments[urlSegments.Length - 1];

                        string[] filenameParts = filename.Split('.');
                        string extension = '.' + filenameParts[filenameParts.Length - 1];

                        if (filename.EndsWith("/")) {
                            filename = _application.DefaultDocuments[0];
                            extension = ".aspx";
                        }

                        _request.SourceName = filename;

                        IHttpHandler dynamicHandler = _request.Context.Application.GetPageContentProvider(extension);
                        _request.Context.Handler = dynamicHandler;

                        if (dynamicHandler is HttpRemoteInvocationHandler) {
                            // E' un handler non associato ad alcun file.
                            // Non effettua quindi alcun controllo
                            // sull'esistenza di una pagina (file) e sui
                            // diritti di accesso.
                        } else {
                            FileInfo file = _application.GetFileOrDefaultDocument(_request.Url);

                            // controlla se il file richiesto non è in forbidden extension list
                            // se il file non esiste viene ritornato null
                            if (IsItAnAllowedFile(file)) {
                                _request.Filename = file;
                            } else {
                                throw new FileNotFoundException();
                            }

                            CheckUserRights(_application.GetRestrictedPath(_request.Filename));
                        }

                        _response = new HttpResponse200(stream, _application, _request);
                        _response.ContentType = _application.GetContentType(extension);
                        
                        _request.Context.Response = _response;

                        if (_request.Context.Handler != null) {
                            ProcessDynamicContent();
                            _request.Context.Response.Close();
                        } else {
                          _response.File = _request.Filename;
                        }
                    }
                } catch (ResponseRedirectException ex) {
                    _response = new HttpResponse302(stream, _application, ex.Url);
                } catch (BadRequestException) {
                    _response = new HttpResponse400(stream, _application);
                } catch (UnauthorizedAccessException) {
                    _response = new HttpResponse401(stream, _application);
                } catch (ForbiddenException) {
                    _response = new HttpResponse403(stream, _application);
                } catch (DirectoryNotFoundException ex) {
                    _response = new HttpResponse404(stream, _application, ex);
                } catch (FileNotFoundException ex) {
                    _response = new HttpResponse404(stream, _application, ex);
                } catch (NotImplementedRequestException) {
                    _response = new HttpResponse501(stream, _application);
                } catch (NotSupportedException ex) {
                    Tracer.TraceException(this, "Run(HttpServerUtility server)", new object[] { server }, ex);
                } catch (Exception ex) {
                    Tracer.TraceException(this, "Run(HttpServerUtility server)", new object[] { server }, ex);
                    Tracer.TraceException(this, "Run(HttpServerUtility server)", new object[] { server }, ex);
                    if (HttpServerUtility.UseDebugTools) {
                        string message = string.Empty;
                        string stackTrace = string.Empty;

                        do {
                            message += ex.Message + "<br />";
                            stackTrace += ex.StackTrace.Replace("\r\n", "<br />");
                            ex = ex.InnerException;
                        } while (ex != null);

                        if (_response != null) {
                            _response.Clear();
                            _response.Write($"An ASPX exception has been raised! <hr />{message}<hr />{stackTrace}<hr />");
                        }
                    } else {
                        if (_response!=null) {
                            _response.WriteLine("&gt;&gt;&gt; A non blocking error has occurred...");
                        }
                    }
                } finally {
                    if (_response != null && !_response.IsClosed) {
                        _response.SendContentAndDispose();
                    }

                    if (_request != null) {
                        if (_request.Context != null) {
                            if (_request.Context.Response != null) {
                                _request.Context.Response.Flush();
                                _request.Context.Response.Close();
                            }
                        }
                    }
                }
            }
        }

        public void Dispose() {
            if (_tcpClient != null) {
                _tcpClient.Client.Close();
                _tcpClient.Close();
                _tcpClient = null;
            }
            _remoteEndPointAddress = null;
        }

        /// <summary>
        /// Controlla se il file rientra nei tipi non consentiti
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        static bool IsItAnAllowedFile(FileSystemInfo file) {
            if (file == null) {
                return true;
            }
            string currentExtension = file.Extension;

            foreach (string forbiddenExtension in ForbiddenExtentions) {
                if (string.Equals(forbiddenExtension, currentExtension, StringComparison.OrdinalIgnoreCase)) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Controlla qual'è il livello di restrizione per l'accesso di un file
        /// </summary>
        /// <param name="path"></param>
        void CheckUserRights(RestrictedPath path) {
            try {

                if (path == null)
                    return;

                var user = _request.UserName;

                // Without a user only the log-on page is served; any other file is redirected to it
                // in Forms mode, or refused with 401.
                if (user == null) {
                    if (_request.Filename.Name != path.LogOnUrl) {
                        if (path.Mode != RestrictedPath.AuthenticationMode.Forms) {
                            throw new UnauthorizedAccessException();
                        }
                        throw new ResponseRedirectException(path.LogOnUrl);
                    }
                    return;
                }

                if (path.Mode== RestrictedPath.AuthenticationMode.Forms) {
                    if (!path.Users.ContainsKey(user) || path.Users[user]!=_request.Password) {
                        throw new ResponseRedirectException(path.LogOnUrl);
                    }
                }else {
                    if (!path.Users.ContainsKey(user) || path.Users[user]!=_request.Password) {
                        throw new ForbiddenException();
                    }
                }

                if (!_request.IsFileInWebDirectory()) {
                    throw new ForbiddenException();
                }
            } catch (Exception ex) {
                Tracer.TraceException(this, "CheckUserRights(RestrictedPath)", new object[] { path }, ex);
                if (ex is UnauthorizedAccessException || ex is ResponseRedirectException || ex is ForbiddenException)
                    throw;
                throw new ForbiddenException();
            }
        }

        /// <summary>
        /// Se è richiesto un sotto contenuto dinamico (per esempio un modulo .aspx) allora viene effettuato qui
        /// </summary>
        void ProcessDynamicContent() {

            lock (_request.Context.Application) {
                _request.Context.Session = _request.Context.Application.GetSession(_request.SessionId);
                if (_request.Context.Session.IsNew) {
                    _response.AddHeader(string.Format("Set-Cookie: {2}={0}; Max-Age={1}; Discard=true;", _request.Context.Session.SessionId, COOKIE_LIFETIME, HttpSession.SESSION_NAME_PREFIX));

                    _request.Context.Application.Request = _request;
                    _request.Context.Application.Context = _request.Context;
                    _request.Context.Application.Session = _request.Context.Session;
                    _request.Context.Application.OnSessionStart();
                }
            }

            _request.Context.Handler.ProcessRequest(_request.Context);
        }
    }
}
