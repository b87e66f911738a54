/*
 * Serves one accepted TCP connection: Run parses a single HTTP request from the socket, picks a
 * handler by the extension of the last URL segment, resolves and access-checks the file, and
 * answers through one response object. Dynamic requests go through ProcessDynamicContent, which
 * attaches a session under a lock on the application before it calls the handler; static files are
 * handed to the response to send. Exceptions thrown along that path become 302, 400, 401, 403, 404
 * or 501 responses, and the finally block sends the pending response and then flushes the
 * context's response. Dispose closes the socket, after which Run returns at once.
 */
using System.IO;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.Web.Responses;
using Dalvato.Go.Trace;
using Dalvato.Go.Constants;

namespace System.Web
{
    /// <summary>
    /// Web client service.
    /// </summary>
    internal sealed class Client : IDisposable
    {
        #region -CONSTANTS-

        /// <summary>
        /// The lifetime of all cookies (One week here). 
        /// </summary>
        private const int CookieLifetime = 3600 * 24 * 7;

        /// <summary>
        /// Forbidden file extensions
        /// </summary>
        private static readonly string[] ForbiddenExtensions = { ".dll", ".exe" };
        #endregion


        #region -Mce MZ Specific Attributes-

        /// <summary>
        /// Set by Run to the first application of the server; files, handlers, sessions, content
        /// types and status pages all come from it afterwards.
        /// </summary>
        private HttpApplication _application;

        /// <summary>
        /// The remote peer address.
        /// </summary>
        private IPAddress _remoteEndPointAddress;

        /// <summary>
        /// The host response.
        /// </summary>
        private HttpResponseFile _response;

        /// <summary>
        /// Client.
        /// </summary>
        private TcpClient _tcpClient;
        #endregion

        /// <summary>
        /// The object representing the HTTP request received.
        /// </summary>
        private readonly HttpRequest _request = new HttpRequest();

        /// <summary>
        /// Takes over an accepted connection, which Dispose later closes.
        /// </summary>
        public Client(TcpClient tcpClient)
        {
            _tcpClient = tcpClient;
            // Both socket buffers are set to 131072 bytes (128 KB) before any data is read or
            // written.
            _tcpClient.SendBufferSize = 131072; // 128 K
            _tcpClient.ReceiveBufferSize = 131072; // 128 K
            // The cast needs a connected IP socket; the address kept here is passed to Parse
            // together with the stream.
            _remoteEndPointAddress = (tcpClient.Client.RemoteEndPoint as IPEndPoint).Address;
        }

        #region -Dispose-

        public void Dispose()
        {
            // Setting the client to null after closing makes a repeated Dispose do nothing and
            // makes Run return immediately.
            if (_tcpClient != null)
            {
                // The underlying socket is closed before its TcpClient wrapper.
                _tcpClient.Client.Close();
                _tcpClient.Close();
                _tcpClient = null;
            }
            _remoteEndPointAddress = null;
        }
        #endregion

        #region -Run-

        /// <summary>
        /// Run the web process for the client.
        /// </summary>
        /// <param name="server">the server utils</param>
        public void Run(HttpServerUtility server)
        {
            // Without a connection or a server nothing is read and nothing is written back.
            if (_tcpClient == null || server == null) return;

            NetworkStream networkStream;
            try
            {
                networkStream = _tcpClient.GetStream();
            }
            catch (IOException)
            {
                // An IOException while opening the stream ends the request silently; any other
                // failure is traced first and then ends it the same way.
                return;
            }
            catch (Exception ex)
            {
                Tracer.TraceException(this, "Run(HttpServerUtility server)", new object[] { server }, ex);
                return;
            }

            // With no registered application the request is dropped without a reply.
            if (server.Applications == null || server.Applications.Count == 0) return;

            _application = server.Applications[0]; // taking the first app.

            // The stream is disposed on every exit from this block, including the early returns,
            // and only after finally has sent the response.
            using (networkStream)
            {
                try
                {
                    if (_application == null) return;
                    // The context is set up from the server before the request is parsed; the
                    // handler, response and session are attached to it later in this method.
                    _request.CreateContext(server);
                    CompactNetworkStream cs = new CompactNetworkStream(_tcpClient.Client);
                    _request.Parse(networkStream, _remoteEndPointAddress, cs);

                    // With no URL nothing has been assigned to _response yet, so finally sends no
                    // status response.
                    if (_request.Url == null) return;
                    string[] urlSegments = _request.Url.Segments;
                    // The last segment names the requested page: for /docs/page.aspx it is
                    // page.aspx, and for the root / it is "/" itself.
                    string pageExists = urlSegments[urlSegments.Length - 1];

                    string[] splittedRequest = pageExists.Split('.');
                    // The extension is the text after the last dot: page.aspx gives .aspx,
                    // archive.tar.gz gives .gz, and readme with no dot gives .readme.
                    string extension = "." + splittedRequest[splittedRequest.Length - 1];

                    // A URL ending in "/", the root or a folder such as "docs/", is served as the
                    // first default document with the .aspx provider.
                    if (pageExists.EndsWith("/"))
                    {
                        pageExists = _application.DefaultDocuments[0];
                        extension = ".aspx";
                    }

                    _request.SourceName = pageExists;

                    // assign the correct handler for the request being handled.
                    IHttpHandler ipcp = _request.Context.Application.GetPageContentProvider(extension);
                    // The handler is stored on the context; when it is null the request is treated
                    // as static content further down.
                    _request.Context.Handler = ipcp;
                    switch (ipcp)
                    {
                        case HttpRemoteInvocationHandler remoteInvocationHandler:
                            // remote invocation requests do not resolve against an actual file
                            // on the file system and thus the lines below are not needed.
                            break;
                        default:
                            // A forbidden extension is raised as FileNotFoundException, so a .dll
                            // or .exe request gets the same 404 as a missing file.
                            FileInfo fileInfos = _application.GetFileOrDefaultDocument(_request.Url);
                            _request.Filename = IsItAnAllowedFile(fileInfos) ? fileInfos : throw new FileNotFoundException();
                            // CheckUserRights may throw redirect, 401 or 403 exceptions, which the
                            // catch blocks below turn into responses.
                            CheckUserRights(_application.GetRestrictedPath(_request.Filename));
                            break;
                    }

                    // The 200 response is built only after the file has passed the checks; its
                    // content type comes from the same extension that chose the handler.
                    _response = new HttpResponse200(networkStream, _application, _request)
                    {
                        ContentType = _application.GetContentType(extension)
                    };

                    // Stored on the context so that the handler writes into this response.
                    _request.Context.Response = _response;

                    if (_request.Context.Handler != null)
                    {
                        // The response is closed once the handler returns; finally calls
                        // SendContentAndDispose only on a response whose IsClosed is false.
                        ProcessDynamicContent();
                        _request.Context.Response.Close();
                    }
                    else
                    {
                        // A static file is only attached here; it goes out when finally calls
                        // SendContentAndDispose.
                        _response.File = _request.Filename;
                    }
                }
                catch (ResponseRedirectException redirect)
                {
                    // Each handled exception replaces _response with a status response on the same
                    // stream, which finally then sends; the 302 points at the URL carried by the
                    // redirect exception.
                    _response = new HttpResponse302(networkStream, _application, redirect.Url);
                }
                catch (BadRequestException)
                {
                    _response = new HttpResponse400(networkStream, _application);
                }
                catch (UnauthorizedAccessException)
                {
                    _response = new HttpResponse401(networkStream, _application);
                }
                catch (ForbiddenException)
                {
                    _response = new HttpResponse403(networkStream, _application);
                }
                catch (DirectoryNotFoundException)
                {
                    // A missing folder and a missing file both answer 404.
                    _response = new HttpResponse404(networkStream, _application);
                }
                catch (FileNotFoundException)
                {
                    _response = new HttpResponse404(networkStream, _application);
                }
                catch (NotImplementedRequestException)
                {
                    _response = new HttpResponse501(networkStream, _application);
                }
                catch (NotSupportedException ex)
                {
                    // A NotSupportedException is only traced; finally sends whatever _response
                    // held before it was thrown, possibly nothing.
                    Tracer.TraceException(this, "Run(HttpServerUtility server)", new object[] { server }, ex);
                }
                catch (Exception ex)
                {
                    // The exception and its direct inner exception are traced; the loop below
                    // walks the whole inner chain instead.
                    Tracer.TraceException(this, "Run(HttpServerUtility server)", new object[] { server }, ex);
                    if (ex.InnerException != null)
                        Tracer.TraceException(this, "Run(HttpServerUtility server) (inner exception)", new object[] { server }, ex.InnerException);
                    if (HttpServerUtility.UseDebugTools)
                    {
                        string message = string.Empty;
                        string stackTrace = string.Empty;
                        // With debug tools on, the messages and stack traces of every exception in
                        // the chain are gathered, outer first, as HTML separated by <br />.
                        do
                        {
                            message += ex.Message + "<br />";
                            stackTrace += ex.StackTrace.Replace("\r\n", "<br />");
                            ex = ex.InnerException;
                        } while (ex != null);

                        // Without a response there is nowhere to write the report; finally still
                        // runs after this return.
                        if (_response == null) return;
                        // Clear drops the content already written for this request, so the report
                        // replaces it.
                        _response.Clear();
                        _response.Write("An ASPX exception has been raised! <hr />" + message + "<hr />" + stackTrace + "<hr />");
                    }
                    else
                        _response?.WriteLine("&gt;&gt;&gt; A non blocking error has occurred...");
                }

                finally
                {
                    // Sends the pending response unless the handler path has already closed it.
                    if (_response != null && !_response.IsClosed)
                    {
                        _response.SendContentAndDispose();
                    }
                    // !IMPORTANT. Necessary for the MCE MZ Runtime to serve dynamic contents.
                    if (_request?.Context?.Response != null)
                    {
                        // The context response is flushed and closed afterwards whenever it was
                        // attached; on the error paths this is the earlier 200 response, not the
                        // status response that was just sent.
                        _request.Context.Response.Flush();
                        _request.Context.Response.Close();
                    }
                }
            }
        }
        #endregion

        #region -Helpers-

        /// <summary>
        /// Check if the FileInfo object is an allowed file.
        /// </summary>
        /// <param name="file">the FileInfo</param>
        /// <returns>bool</returns>

        private static bool IsItAnAllowedFile(FileSystemInfo file)
        {
            // A null FileInfo passes; only a listed forbidden extension rejects a file.
            if (file == null) return true;

            string extension = file.Extension;
            foreach (string forbiddenextension in ForbiddenExtensions)
            {
                // The comparison ignores case, so APP.DLL is rejected just like app.dll.
                if (string.Equals(forbiddenextension, extension, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Check if the user is able to ask for this file.
        /// (ie : is the Filename in a restricted area ?)
        /// </summary>
        private void CheckUserRights(RestrictedPath path)
        {
            try
            {
                // A null restricted path means the file lies in no protected area, so no check
                // applies.
                if (path == null) return;

                string sUserName = _request.UserName;
                if (sUserName == null)
                {
                    // A request without a user name is let through only for the log-on page.
                    // Any other file ends in a redirect to LogOnUrl in Forms mode, or in 401.
                    if (_request.Filename.Name != path.LogOnUrl)
                    {
                        if (path.Mode != RestrictedPath.AuthenticationMode.Forms)
                        {
                            throw new UnauthorizedAccessException();
                        }
                        throw new ResponseRedirectException(path.LogOnUrl);
                    }
                }
                else
                {
                    // With a user name, both branches run the same user and password check: in
                    // Forms mode a failure redirects to LogOnUrl, in other modes it raises 403.
                    // For example, user alice with a wrong password gets a 302 in Forms mode and a
                    // 403 in None mode.
                    if (path.Mode == RestrictedPath.AuthenticationMode.Forms
                        && (!path.Users.ContainsKey(sUserName) || path.Users[sUserName] != _request.Password))
                    {
                        throw new ResponseRedirectException(path.LogOnUrl);
                    }
                    else
                    {
                        if (!path.Users.ContainsKey(sUserName) || path.Users[sUserName] != _request.Password)
                        {
                            throw new ForbiddenException();
                        }
                        else
                        {
                            // Valid credentials in any mode still need the file to lie inside the
                            // web directory, otherwise 403.
                            if (!_request.IsFileInWebDirectory())
                            {
                                throw new ForbiddenException();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Tracer.TraceException(this, "CheckUserRights(RestrictedPath)", new object[] { path }, ex);
                // The three expected outcomes are traced and rethrown unchanged; any other failure
                // in the check ends as 403 rather than letting the request through.
                if (ex is UnauthorizedAccessException || ex is ResponseRedirectException || ex is ForbiddenException) throw;
                throw new ForbiddenException();
            }

        }

        /// <summary>
        /// Processes the dynamic content.
        /// </summary>
        private void ProcessDynamicContent()
        {
            HttpApplication app = _request.Context.Application;
            // Locking the application instance serializes the session lookup and the
            // application-wide Request, Context and Session assignments made before OnSessionStart
            // across concurrent clients of the same application.
            Monitor.Enter(app);
            try
            {
                _request.Context.Session = _request.Context.Application.GetSession(_request.SessionId);
                // Only a new session gets the cookie; its Max-Age is CookieLifetime, 3600 × 24 × 7
                // = 604800 seconds, so the header reads Set-Cookie: SessionId=<id>;
                // Max-Age=604800; Discard=true;.
                if (_request.Context.Session.IsNew)
                {
                    // the cookie lifetime is equal to the session lifetime so we send the client its SessionId only when it should be created
                    _response.AddHeader(string.Format("Set-Cookie: {0}={1}; Max-Age={2}; Discard=true;", "SessionId", _request.Context.Session.SessionId, CookieLifetime));
                    _request.Context.Application.Request = _request;
                    _request.Context.Application.Context = _request.Context;
                    _request.Context.Application.Session = _request.Context.Session;
                    _request.Context.Application.OnSessionStart();
                }
            }
            finally
            {
                Monitor.Exit(app);
            }
            // The handler runs after the lock is released, so the processing of the request itself
            // is not serialized here.
            _request.Context.Handler.ProcessRequest(_request.Context);
        }
        #endregion
    }
}
