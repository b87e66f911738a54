/*
 * Hosts the HttpApplication instances on one TCP port and runs the listener that feeds them
 * connections. CreateApplication builds each application from a directory: a subclass loaded from
 * a DLL, or a plain HttpApplication, plus Web.config, built-in content types and page handlers. It
 * then adds the application to Applications. Start launches a listener thread that retries binding
 * with growing pauses. Once bound, the thread raises the start events and polls for connections,
 * handing each socket to its own thread through the shared _tcpClient field and _clientStartEvent
 * handshake. Stop aborts that thread and raises the end events. Applications added after the
 * listener has bound are not sent ApplicationStart.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;
using System.Threading;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Watchdog;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;
using System.Net;
using System.Net.Sockets;
using System.IO;

namespace System.Web
{
    public sealed class HttpServerUtility : IDisposable
    {
        #region Class data

        /// <summary>
        /// Each client thread increments EnterThreads when it begins and ExitThreads when it ends,
        /// so their difference counts the client threads still running.
        /// </summary>
        public static int EnterThreads;
        public static int ExitThreads;
        /// <summary>
        /// Lets AssocEvent find handler methods such as Application_Start whether they are public
        /// or non-public, as long as they are instance methods.
        /// </summary>
        private const BindingFlags BindingFlags = BindingFlags.Instance |
                                                  BindingFlags.NonPublic |
                                                  BindingFlags.Public;
        /// <summary>
        /// Looked up directly in each application's root directory by CreateApplication.
        /// </summary>
        private const string ConfigXmlFile = "Web.config";
        /// <summary>
        /// Passed with WatchdogTime to the SmartWatchdogToken that is created once the listener is
        /// serving; the polling loop refreshes that token on every pass.
        /// </summary>
        private const string WatchdogIdentifier = "Listener Thread Proc in HttpServerUtility";
        private const int WatchdogTime = 600;
        private static string _fileUploadTemporaryFolder;

        #endregion

        #region Instance data

        /// <summary>
        /// The event that will be signalled from the ClientThreadCallback.
        /// </summary>
        private ManualResetEvent _clientStartEvent;

        /// <summary>
        /// Holds the listener thread object.
        /// </summary>
        private Thread _listener;

        /// <summary>
        /// Holds the TcpClient object.
        /// </summary>
        private TcpClient _tcpClient;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the file upload temporary folder.
        /// </summary>
        /// <value>The file upload temporary folder.</value>
        public static string FileUploadTemporaryFolder
        {
            get
            {
                // A null or empty value falls back to the system temp path, and that path is
                // stored, so later reads return it; assigning null or "" brings the fallback back
                // on the next read.
                if(string.IsNullOrEmpty(_fileUploadTemporaryFolder))
                    _fileUploadTemporaryFolder = Path.GetTempPath();

                return _fileUploadTemporaryFolder;
            }
            set { _fileUploadTemporaryFolder = value; }
        }

        public static bool UseDebugTools {
            get;
            set;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HttpServerUtility"/> class.
        /// </summary>
        public HttpServerUtility() : this(IPAddress.Any)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="HttpServerUtility"/> class.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        public HttpServerUtility(IPAddress ipAddress) : this(ipAddress, 80)
        { }

        #endregion

        #region Fields

        /// <summary>
        /// Order matters: MapPath always resolves against the first application in this collection.
        /// </summary>
        public Collection<HttpApplication> Applications = new Collection<HttpApplication>();

        #endregion

        #region Construction not standard

        /// <summary>
        /// Initializes a new instance of the <see cref="HttpServerUtility"/> class.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="port">The port.</param>
        public HttpServerUtility(IPAddress ipAddress, int port)
        {
            // SleepTimeout is the pause in milliseconds between listener polls. SessionTimeout, in
            // seconds, is the default that HttpApplication.SessionTimeout returns when the
            // application has no positive value of its own.
            SleepTimeout = 50;
            SessionTimeout = 1200;
            Port = port;
            IPAddress = ipAddress;
        }

        #endregion

        /// <summary>
        /// Raised with a null sender after each accepted connection has been handed to its client
        /// thread.
        /// </summary>
        public event EventHandler ClientRequest;

        public event EventHandler ServerEnd;

        public event EventHandler ServerStart;

        #region Methodes

        /// <summary>
        /// Creates an event handler that invokes the specified method of the event object.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="eventObject">The event object.</param>
        /// <param name="methodName">Name of the method.</param>
        /// <returns>The handler, or null if the method does not exist.</returns>
        public EventHandler<Dalvato.Go.Common.DataTypes.EventArgs<T>> AssocEvent<T>(object eventObject, string methodName)
        {
            // Finds the method by name only, so the target must accept the sender and the event
            // args; Type.GetMethod throws AmbiguousMatchException if the name is overloaded.
            MethodInfo info = eventObject.GetType().GetMethod(methodName, BindingFlags);
            if (info == null)
                return null;

            // The lambda captures info and eventObject, so the returned handler always calls that
            // one method on that one instance.
            EventHandler<Dalvato.Go.Common.DataTypes.EventArgs<T>> retVal = 
                (sender, e) =>
                {
                    try
                    {
                        info.Invoke(eventObject, BindingFlags, null, new object[] { sender, e }, CultureInfo.CurrentCulture);
                    }
                    catch (Exception ex)
                    {
                        // MethodInfo.Invoke wraps exceptions from the target in a
                        // TargetInvocationException, so the inner exception is rethrown to give
                        // the event's caller the handler's own exception type.
                        throw ex.InnerException ?? ex;
                    }
                };

            return retVal;
        }

        public void Close() {
            Stop();
        }

        public HttpApplication CreateApplication(string virtualDirectory, DirectoryInfo rootDirectory)
        {
            // Looks for an HttpApplication subclass in the root first, then in "bin". If neither
            // has one, a plain HttpApplication is used. A missing bin folder is skipped.
            var binDirectories = rootDirectory.GetDirectories("bin");
            // GetApplication also wires the subclass's Application_* and Session_* methods to its
            // events; a plain HttpApplication fallback gets no such wiring.
            var application = GetApplication(rootDirectory) ?? (binDirectories.Length != 0 ? GetApplication(binDirectories[0]) : null) ?? new HttpApplication();
            // Server and RootDirectory must be set before Load. ParseSettings resolves error pages
            // and restricted paths against RootDirectory, and SessionTimeout falls back to Server.
            application.Server = this;
            application.RootDirectory = rootDirectory;

            // Web.config is optional; without it the application keeps only the built-in types and
            // handlers added below.
            if (rootDirectory.GetFiles(ConfigXmlFile).Length != 0)
            {
                application.Load(rootDirectory.GetFiles(ConfigXmlFile)[0]);
            }

            // These mappings are added after the Web.config entries. GetContentType lowercases the
            // extension before lookup, so these keys are lowercase with a leading dot.
            application.ContentTypes.Add(".html", "text/html");
            application.ContentTypes.Add(".htm", "text/html");
            application.ContentTypes.Add(".css", "text/css");
            application.ContentTypes.Add(".png", "image/png");
            application.ContentTypes.Add(".gif", "image/gif");
            application.ContentTypes.Add(".jpg", "image/jpeg");
            application.ContentTypes.Add(".js", "text/javascript");
            application.ContentTypes.Add(".zip", "application/zip");
            application.ContentTypes.Add(".pdf", "application/pdf");
            application.ContentTypes.Add(".mp3", "audio/mpeg");
            application.ContentTypes.Add(".aspc", "text/html");
            application.ContentTypes.Add(".aspx", "text/html");
            application.ContentTypes.Add(".svg", "image/svg+xml");

            // One AspCompactHandler instance serves .aspx, .ascx and .ashx, while .rix goes to the
            // remote invocation handler; GetPageContentProvider picks the handler by extension.
            var handler = new AspCompactHandler();
            application.Pagecontentproviders.Add(".aspx", handler);
            application.Pagecontentproviders.Add(".ascx", handler);
            application.Pagecontentproviders.Add(".ashx", handler);
            application.Pagecontentproviders.Add(".rix", new HttpRemoteInvocationHandler());
           
            Applications.Add(application);

            return application;
        }

        /// <summary>
        /// The chain runs Dispose(true), then Close, then Stop, so disposing a running server stops
        /// it and raises the end events.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Example: "\\img\\a.png" becomes "/img/a.png" and then "img/a.png", which is combined
        /// with the first application's root. Leading slashes are stripped because Path.Combine
        /// returns a rooted second argument unchanged.
        /// </summary>
        public string MapPath(string virtualPath)
        {
            var path = virtualPath.Replace('\\', '/');

            while (path.StartsWith("/"))
                path = path.Substring(1, path.Length - 1);

            return Path.Combine(Applications[0].RootDirectory.FullName,path);
        }

        public void Start()
        {
            // Calling Start again while a listener thread exists does nothing.
            if (_listener != null)
                return;

            _listener = new Thread(ListenerThreadProc);
            _listener.Start();
        }

        /// <summary>
        /// A non-null action replaces ActionWebServer. The listener thread runs it only after every
        /// binding attempt has failed.
        /// </summary>
        public void Start(Action action)
        {
            if (action != null)
                ActionWebServer = action;
            Start();
        }

        /// <summary>
        /// Aborting raises ThreadAbortException in ListenerThreadProc, whose handlers discard the
        /// watchdog token and stop the TcpListener. After that, each application gets
        /// ApplicationEnd and then ServerEnd is raised. Stop does nothing if the server was never
        /// started.
        /// </summary>
        public void Stop()
        {
            if (_listener == null)
                return;
            _listener.Abort();
            _listener = null;

            foreach (var application in Applications)
            {
                application.OnApplicationEnd();
            }

            OnServerEnd();
        }

        #endregion

        #region Properties

        public Action ActionWebServer { get; set; }

        /// <summary>
        /// Get/Set the number of simultaneous completion port requests
        /// </summary>
        public int CompletionPortThreads
        {
            // Reads the process-wide ThreadPool limit, so this value and its setter affect all
            // pool users in the process, not only this server.
            get
            {
                int b;
                int i;
                ThreadPool.GetMaxThreads(out i, out b);
                return  b;
            }
            set { ThreadPool.SetMaxThreads(WorkerThreads,value); }
        }

        /// <summary>
        /// Get/Set the ip address of the web server
        /// </summary>
        public IPAddress IPAddress { get; set; }

        /// <summary>
        /// Get if the web server is started
        /// </summary>
        public bool IsStarted
        {
            // Only Stop clears _listener, so this stays true while binding is being retried and
            // also after the listener thread has given up.
            get { return _listener != null; }
        }

        public bool IsWebServerStarted { get; set; }

        /// <summary>
        /// Get/Set the date of the last request received by the web server
        /// </summary>
        public DateTime LastRequest { get; set; }

        /// <summary>
        /// Get/Set the listening port address of the web server
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// Get/Set the total number of requests received by the web server
        /// </summary>
        public long RequestNumber { get; set; }

        /// <summary>
        /// Get/Set the default session time out
        /// </summary>
        public int SessionTimeout { get; set; }

        /// <summary>
        /// Get/Set the sleep time-out of the listener thread proc in milliseconds
        /// </summary>
        public int SleepTimeout { get; set; }

        /// <summary>
        /// Gets the start date/tim of the web server
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Get/Set the number of simultaneous worker threads
        /// </summary>
        public int WorkerThreads
        {
            get
            {
                int i;
                int b;
                ThreadPool.GetMaxThreads(out i, out b);
                return i;
            }
            set { ThreadPool.SetMaxThreads(value, CompletionPortThreads); }
        }

        #endregion

        /// <summary>
        /// The shared _tcpClient is copied before Set, because once the event is signaled the
        /// listener may overwrite _tcpClient with the next connection.
        /// </summary>
        private void ClientThreadCallback()
        {
            var client = _tcpClient;
            _clientStartEvent.Set();
            ClientThreadProc(client);
        }

        private void ClientThreadProc(object tcp)
        {
            EnterThreads++;

            if (tcp != null)
            {
                var client = (TcpClient) tcp;
                // The Client object handles the connection's request against this server.
                var httpClient = new Client(client);
                httpClient.Run(this);
            }

            ExitThreads++;
        }

        private void Dispose(bool p)
        {
            Close();
        }

        /// <summary>
        /// Scans the directory's DLLs, skipping System.Web.dll, names listed in
        /// KnownNonDotNetDllFiles (compared in lowercase) and any file whose load throws. The break
        /// only leaves the type loop of one DLL, so later DLLs are still scanned and the last
        /// matching subclass found is returned.
        /// </summary>
        private HttpApplication GetApplication(DirectoryInfo binDirectory)
        {
            HttpApplication application = null;
            foreach (var fileInfo in binDirectory.GetFiles("*.dll"))
            {
                if (fileInfo.Name == "System.Web.dll")
                {
                    continue;
                }

                Type[] types;
                try
                {
                    if (AssemblyHelper.KnownNonDotNetDllFiles.Contains(fileInfo.Name.ToLowerInvariant()))
                    {
                        continue;
                    }
                    types = AssemblyHelper.SafeGetTypes(Assembly.LoadFrom(fileInfo.FullName));
                }
                catch (Exception)
                {
                    continue;
                }

                foreach (var type in types)
                {
                    if(type.IsSubclassOf(typeof(HttpApplication)))
                    {
                        application = ReflectionHelper.CreateInstance(type) as HttpApplication;

                        WireupApplicationEvents(application);

                        break;
                    }
                }
            }
            return application;
        }

        /// <summary>
        /// Binding is tried up to four times, with a new TcpListener each time. A failed attempt
        /// sleeps 5 s, 5 s, 10 s and then 7,200,000 ms (120 minutes). After the fourth failure the
        /// flag stays true, so ActionWebServer runs and the do-while ends. A successful bind never
        /// leaves the serving loop except through Stop's abort.
        /// </summary>
        private void ListenerThreadProc()
        {
            TcpListener tcpListener = null;
            var exceptionThrownAndRestartAttempted = false;
            SmartWatchdogToken watchdogToken = null;
            do
            {
                exceptionThrownAndRestartAttempted = false;
                var timeouts = new[] { 5000, 5000, 10000, 1000*60*120 };
                try
                {
                    for (var index = 0; index < timeouts.Length; index++)
                    {
                        Tracer.Trace(
                            TraceLevel.Level3.Scope(TraceScopes.Web),
                            string.Format("Trying to start Web Application {{Port: {0}}}: tentative {1}/{2}.", Port,
                                          (index + 1), timeouts.Length));
                        tcpListener = new TcpListener(IPAddress, Port);
                        try
                        {
                            tcpListener.Start();
                            exceptionThrownAndRestartAttempted = false;
                            break;
                        }
                        catch (SocketException ex)
                        {
                            Tracer.Trace(
                                TraceLevel.Level1.Scope(TraceScopes.Web),
                                this, "ListenerThreadProc()", null,
                                string.Format("Could not start the TcpListener (Error Code: {0}).", ex.ErrorCode), ex);
                            DebugHelper.Break(ex);
                            Tracer.Trace(TraceLevel.Level2.Scope(TraceScopes.Web),
                                         this, "ListenerThreadProc()", null,
                                         string.Format("Sleeping of: {0} ms and try tentative {1}/{2}", timeouts[index],
                                                       (index + 1), timeouts.Length));
                            Thread.Sleep(timeouts[index]);
                            exceptionThrownAndRestartAttempted = true;
                        }
                    }
                    Tracer.Trace(TraceLevel.Level3, this, "ListenerThreadProc()", null,
                                 string.Format("exceptionThrownAndRestartAttempted : {0}", exceptionThrownAndRestartAttempted));
                    // Serving starts only when the last attempt cleared the flag by binding
                    // successfully.
                    if (tcpListener != null && !exceptionThrownAndRestartAttempted)
                    {
                        foreach (var application in Applications)
                            application.OnApplicationStart();

                        StartDate = DateTime.Now;
                        OnServerStart();
                        // Created only after binding, so a server that never binds has no token to
                        // discard.
                        watchdogToken = new SmartWatchdogToken(WatchdogTime, WatchdogIdentifier, true);
                        while (true)
                        {
                            // All pending connections are drained before the next sleep. Each gets
                            // its own foreground thread, so open client threads keep the process
                            // alive.
                            while (tcpListener.Pending())
                            {
                                var tcpClient = tcpListener.AcceptTcpClient();
                                // A fresh unsignaled event is made for each connection, so the
                                // wait below can only be released by that connection's thread.
                                _clientStartEvent = new ManualResetEvent(false);
                                _tcpClient = tcpClient;
                                var listenerSocket = new Thread(ClientThreadCallback)
                                {
                                    IsBackground = false
                                };
                                listenerSocket.Start();

                                // On timeout the listener traces and waits again, so the event
                                // is closed and _tcpClient reused only after the client thread
                                // has read it.
                                var signaled = _clientStartEvent.WaitOne(Utilities.WaitOneTimeout);
                                while (!signaled)
                                {
                                    Tracer.Trace(TraceLevel.Level1.Scope(TraceScopes.Web),
                                                 "Event timeout at HttpServerUtility.ListenerThreadProc(...)");
                                    signaled = _clientStartEvent.WaitOne(Utilities.WaitOneTimeout);
                                }
                                _clientStartEvent.Close();

                                // Counters and LastRequest are updated on the listener thread
                                // after the handoff, not when the client's request finishes.
                                OnClientRequest(System.EventArgs.Empty);
                                ++RequestNumber;
                                LastRequest = DateTime.Now;
                            }

                            try
                            {
                                watchdogToken.Refresh();
                            }
                            catch (Exception ex)
                            {
                                Tracer.Trace(TraceLevel.Level4.Scope(TraceScopes.Web), "[WatchDog] HttpUtility error refreshing token. state: " + ex.StackTrace);
                            }
                            finally
                            {
                                // The token is refreshed again after a short pause, even if the
                                // first refresh threw. An exception here is traced as well.
                                Thread.Sleep(10);
                                try
                                {
                                    watchdogToken.Refresh();
                                }
                                catch (Exception ex)
                                {
                                    Tracer.Trace(TraceLevel.Level4.Scope(TraceScopes.Web), "[WatchDog] HttpUtility error refreshing token. state: " + ex.StackTrace);
                                }
                            }
                            // With the defaults, a new connection can wait about 60 ms (50 ms plus
                            // the 10 ms between refreshes) before it is accepted.
                            Thread.Sleep(SleepTimeout);
                        }
                    }
                    // Reached only when binding failed on every attempt.
                    Tracer.Trace(TraceLevel.Level1.Scope(TraceScopes.Web), this, "ListenerThreadProc()", null,
                                 "invoke delegate Action");
                    if (ActionWebServer != null)
                        ActionWebServer.Invoke();
                    if(watchdogToken!=null)
                        watchdogToken.Discard();
                }
                catch (ThreadAbortException)
                {
                    if (watchdogToken != null)
                        watchdogToken.Discard();
                }
                finally
                {
                    // Stopping the listener here releases the port on every exit path, including
                    // Stop's abort.
                    if (tcpListener != null)
                    {
                        try
                        {
                            tcpListener.Stop();
                        }
                        catch (SocketException)
                        {
                        }
                    }
                }
            } while (!exceptionThrownAndRestartAttempted);
        }

        /// <summary>
        /// The ClientRequest, ServerEnd and ServerStart events are all raised with a null sender.
        /// </summary>
        private void OnClientRequest(System.EventArgs e)
        {
            if (ClientRequest != null)
            {
                ClientRequest(null, e);
            }
        }
        private void OnServerEnd()
        {
            if (ServerEnd != null)
                ServerEnd(null, System.EventArgs.Empty);
        }

        private void OnServerStart()
        {
            if (ServerStart != null)
                ServerStart(null, System.EventArgs.Empty);
        }

        /// <summary>
        /// Each of the four methods is looked up by name and skipped if absent. Session_End
        /// receives the HttpSession as its payload, while the other three receive a null object
        /// payload.
        /// </summary>
        private void WireupApplicationEvents(HttpApplication application)
        {
            var handlerStart = AssocEvent<object>(application, "Application_Start");
            if (handlerStart != null)
            {
                application.ApplicationStart += handlerStart;
            }

            var handlerEnd = AssocEvent<object>(application, "Application_End");
            if (handlerEnd != null)
            {
                application.ApplicationEnd += handlerEnd;
            }

            var handlerSessionStart = AssocEvent<object>(application, "Session_Start");
            if (handlerSessionStart != null)
            {
                application.SessionStart += handlerSessionStart;
            }

            var handlerSessionEnd = AssocEvent<HttpSession>(application, "Session_End");
            if (handlerSessionEnd != null)
            {
                application.SessionEnd += handlerSessionEnd;
            }
        }
    }
}
