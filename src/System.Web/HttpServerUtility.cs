/*
 * Runs a small multi-threaded TCP web server and the applications it hosts. Start launches a
 * listener thread that binds with retries, starts every registered application, and then polls for
 * pending connections, giving each one to a new foreground thread that runs Client.Run against
 * this server. CreateApplication builds each application from a directory: an HttpApplication
 * subclass found in its DLLs, an optional Web.config, content types and page handlers. MapPath
 * resolves virtual paths against the first application's root. The listener passes each connection
 * to its client thread through two shared fields, one connection at a time, and Stop aborts the
 * listener and then ends the applications.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Globalization;
using System.Threading;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Trace;
using Dalvato.Go.Constants;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Watchdog;

namespace System.Web
{
    public sealed class HttpServerUtility : IDisposable
    {
        #region Fields

        /// <summary>
        /// Used both to find the Application_ and Session_ handler methods and to invoke them, so
        /// private instance handlers are found as well as public ones; static methods are not.
        /// </summary>
        private const BindingFlags BINDING_FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private const string CONFIG_XML_FILE = "Web.config";
        private const string WATCHDOG_IDENTIFIER = "Listener Thread Proc in HttpServerUtility";
        /// <summary>
        /// The value 600 is passed to SmartWatchdogToken together with WATCHDOG_IDENTIFIER, and the
        /// listener refreshes the token on every pass of its polling loop.
        /// </summary>
        private const int WATCHDOG_TIME = 10 * 60;

        private static readonly List<string> _webServerTag = Utilities.Singleton<string>("WebServer");
        private static string _fileUploadTemporaryFolder;

        /// <summary>
        /// Non-null from Start until Stop; both IsStarted and Start's guard against a second
        /// listener read this field.
        /// </summary>
        private Thread _listener;
        /// <summary>
        /// Hand-off slots between the listener and a new client thread: the listener fills
        /// _tcpClient and waits on this event, and the client thread copies the client out before
        /// setting it. Only after that can the next accept overwrite _tcpClient.
        /// </summary>
        private ManualResetEvent _clientStartEvent;
        private TcpClient _tcpClient;

        /// <summary>
        /// ClientThreadProc raises EnterThreads before serving a connection and ExitThreads after
        /// Client.Run returns; if Run throws, ExitThreads is not raised.
        /// </summary>
        public static int EnterThreads;
        public static int ExitThreads;
        #endregion

        public static List<string> WebServerTag
        {
            get { return _webServerTag; }
        }

        public event EventHandler ClientRequest;

        public event EventHandler ServerStart;

        public event EventHandler ServerEnd;

        /// <summary>
        /// The server events are raised with a null sender and EventArgs.Empty, so handlers cannot
        /// tell which server raised them.
        /// </summary>
        private void OnServerStart()
        {
            if (ServerStart != null)
            {
                ServerStart(null, EventArgs.Empty);
            }
        }

        private void OnServerEnd()
        {
            if (ServerEnd != null)
            {
                ServerEnd(null, EventArgs.Empty);
            }
        }

        private void OnClientRequest(EventArgs e)
        {
            if (ClientRequest != null) ClientRequest(null, e);
        }

        #region Proc

        /// <summary>
        /// Runs on the thread created by Start. It tries to bind up to four times, then either
        /// serves connections until the thread is aborted or, when every attempt failed, calls
        /// ActionWebServer and ends.
        /// </summary>
        private void ListenerThreadProc()
        {
            TcpListener tcpListener = null;
            bool exceptionThrownAndRestartAttempted;
            SmartWatchdogToken watchdogToken = null;

            do
            {
                exceptionThrownAndRestartAttempted = false;
                // One delay per bind attempt, in milliseconds, so there are four attempts in all.
                int[] sleepAttemptsMsec = new[] { 5000, 5000, 10000, 2 * 60 * 60 * 1000 };
                try
                {
                    // Here we try to bind the TCP listener several times, even if it fails the first time.
                    for (int attemptCounter = 0; attemptCounter < sleepAttemptsMsec.Length; attemptCounter++)
                    {
                        Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Information, TraceScopes.Web), string.Format("___Trying to start Web Application: tentative {0}/{1}.",
                            attemptCounter + 1, sleepAttemptsMsec.Length));
                        // A new listener is built on each attempt from the current IPAddress and
                        // Port, so changes to them between attempts are picked up.
                        tcpListener = new TcpListener(IPAddress, Port);

                        try
                        {
                            tcpListener.Start();
                            // Needed because an earlier failed attempt set the flag to true; a
                            // later success must clear it, or the server would take the failure
                            // path.
                            exceptionThrownAndRestartAttempted = false;
                            // Here we exit the loop because the bind succeeded
                            break;
                        }
                        catch (SocketException sex)
                        {
                            Tracer.Trace(TraceLevel.Warning, this, "ListenerThreadProc()", null,
                                string.Format("Could not start the TcpListener (Error Code: {0}).", sex.ErrorCode), sex);
                            DebugHelper.Break(sex);
                            Tracer.Trace(TraceLevel.Verbose, this, "ListenerThreadProc()", null, 
                                string.Format("___sleeping of: {0} msec and try tentative {1}/{2}",
                                    sleepAttemptsMsec[attemptCounter], attemptCounter + 1, sleepAttemptsMsec.Length));
                            // The delay runs even after the last attempt, so when all four fail
                            // ActionWebServer is reached after 5000 + 5000 + 10000 + 7200000 =
                            // 7220000 ms, about two hours and twenty seconds.
                            Thread.Sleep(sleepAttemptsMsec[attemptCounter]);
                            exceptionThrownAndRestartAttempted = true;
                        }
                    }
                    Tracer.Trace(TraceLevel.Information, this, "ListenerThreadProc()", null,
                        string.Format("exceptionThrownAndRestartAttempted : {0}", exceptionThrownAndRestartAttempted));
                    // False only when the last attempt bound successfully.
                    if (!exceptionThrownAndRestartAttempted)
                    {
                        // Applications are started only after a successful bind, and before
                        // StartDate is set and ServerStart is raised.
                        foreach (HttpApplication application in Applications)
                        {
                            application.OnApplicationStart();
                        }

                        StartDate = DateTime.Now;
                        OnServerStart();

                        watchdogToken = new SmartWatchdogToken(WATCHDOG_TIME, WATCHDOG_IDENTIFIER, true);

                        // The only way out of this loop is an exception, such as the
                        // ThreadAbortException raised when Stop aborts this thread.
                        while (true)
                        {
                            // Listen for client requests
                            while (tcpListener.Pending())
                            {
                                // Pending is checked first so that AcceptTcpClient never blocks,
                                // which keeps the loop free to refresh the watchdog while idle.
                                TcpClient tcp = tcpListener.AcceptTcpClient();
                                // A fresh unsignalled event is made for each connection, because
                                // the previous one was closed after its hand-off.
                                _clientStartEvent = new ManualResetEvent(false);
                                _tcpClient = tcp;
                                // A foreground thread, so a request that is still running keeps
                                // the process alive.
                                var thread = new Thread(ClientThreadCallback) { IsBackground = false };
                                thread.Start();
                                // Each timed-out wait traces a warning and waits again, so the
                                // event is closed only after the client thread has called Set.
                                var eventEmitted = _clientStartEvent.WaitOne(Utilities.WaitOneTimeout);
                                while (!eventEmitted)
                                {
                                    Tracer.Trace(TraceLevel.Warning, "Event timeout at HttpServerUtility.ListenerThreadProc(...)");
                                    eventEmitted = _clientStartEvent.WaitOne(Utilities.WaitOneTimeout);
                                }
                                // Safe to close here because the wait loop above only ends once
                                // the client thread has called Set.
                                _clientStartEvent.Close();
                                OnClientRequest(EventArgs.Empty);

                                // Counts accepted TCP connections; several HTTP requests over one
                                // connection count once.
                                RequestNumber++;
                                LastRequest = DateTime.Now;
                            }
                            try
                            {
                                try
                                {
                                    // A failing refresh is traced and does not end the loop. The
                                    // finally block refreshes again after a short sleep, and an
                                    // exception from that second refresh is traced as well.
                                    watchdogToken.Refresh();
                                } catch (Exception ex)
                                {
                                    Tracer.Trace(TraceLevel.Error, String.Format("\t ========> AA19/5 [WatchDog] HttpUtility error refreshing {0} . state: {1}", ex.StackTrace, ex.Message));
                                }
                            }
                            finally
                            {
                                Thread.Sleep(10);
                                try
                                {
                                    watchdogToken.Refresh();
                                }
                                catch (Exception ex)
                                {
                                    Tracer.Trace(TraceLevel.Error, String.Format("\t ========> AA19/5 [WatchDog] HttpUtility error refreshing {0} . state: {1}", ex.StackTrace, ex.Message));
                                }
                            }
                            // An idle pass therefore takes about 10 + SleepTimeout ms, which is 60
                            // ms with the constructor default of 50.
                            Thread.Sleep(SleepTimeout);
                        }
                    }
                    else
                    {
                        Tracer.Trace(TraceLevel.Warning, this, "ListenerThreadProc()", null,
                              "invoke delegate Action");
                        // Reached when all four bind attempts failed; the flag is still true, so
                        // the do-while ends after this.
                        ActionWebServer();
                    }
                    if (watchdogToken != null) watchdogToken.Discard();
                }
                catch (System.Threading.ThreadAbortException)
                {
                    // Stop's Abort lands here. The runtime raises the abort again after this
                    // block, so the finally still runs and then the thread ends.
                    if (watchdogToken != null) watchdogToken.Discard();
                }
                catch
                {
                    throw;
                }
                finally
                {
                    // Stops the listener from the last attempt on both the abort path and the
                    // failure path.
                    if (tcpListener != null)
                        try
                        {
                            tcpListener.Stop();
                        }
                        catch (SocketException)
                        {
                            // ignore exceptions when socket is closed
                        }
                }
            } while (!exceptionThrownAndRestartAttempted); // Ends the outer loop
        }

        /// <summary>
        /// Copies the shared _tcpClient into a local before setting the event, because the listener
        /// may overwrite the field as soon as it is released.
        /// </summary>
        private void ClientThreadCallback()
        {
            TcpClient tcp = _tcpClient;
            _clientStartEvent.Set();
            ClientThreadProc(tcp);
        }

        /// <summary>
        /// Serves the connection on the calling thread; a null argument only bumps the two
        /// counters.
        /// </summary>
        private void ClientThreadProc(object tcp)
        {
            EnterThreads++;

            if (tcp != null)
            {
                var tcpClient = (TcpClient)tcp;
                new Client(tcpClient).Run(this);
            }

            ExitThreads++;
        }


        #endregion

        #region Properties

        public static bool UseDebugTools { get; set; }

        public Action ActionWebServer { get; set; }

        public bool IsWebServerStarted { get; set; }

        /// <summary>
        /// A null or empty value falls back to the system temp path on the next read, so setting ""
        /// restores the default.
        /// </summary>
        public static string FileUploadTemporaryFolder
        {
            get
            {
                if (string.IsNullOrEmpty(_fileUploadTemporaryFolder))
                    _fileUploadTemporaryFolder = System.IO.Path.GetTempPath();
                return _fileUploadTemporaryFolder;
            }
            set
            {
                _fileUploadTemporaryFolder = value;
            }
        }


        /// <summary>
        /// Reads and sets the process-wide ThreadPool maximum, not a per-server limit. The setter
        /// keeps the current completion-port maximum. Client threads here are created with new
        /// Thread and are not counted by these limits.
        /// </summary>
        public int WorkerThreads
        {
            get
            {
                int workerThreads;
                int completionPortThreads;
                ThreadPool.GetMaxThreads(out workerThreads, out completionPortThreads);
                return workerThreads;
            }
            set
            {
                ThreadPool.SetMaxThreads(value, CompletionPortThreads);
            }
        }


        /// <summary>
        /// Mirror of WorkerThreads: setting it keeps the current worker-thread maximum.
        /// </summary>
        public int CompletionPortThreads
        {
            get
            {
                int workerThreads;
                int completionPortThreads;
                ThreadPool.GetMaxThreads(out workerThreads, out completionPortThreads);
                return completionPortThreads;
            }
            set
            {
                ThreadPool.SetMaxThreads(WorkerThreads, value);
            }
        }


        /// <summary>
        /// Defaults to 1200, set by the constructor.
        /// </summary>
        public int SessionTimeout { get; set; }


        /// <summary>
        /// Milliseconds the listener sleeps at the end of each polling pass; defaults to 50.
        /// </summary>
        public int SleepTimeout { get; set; }


        public int Port { get; set; }


        public IPAddress IPAddress { get; set; }


        public DateTime LastRequest { get; set; }

        /// <summary>
        /// Incremented once per accepted connection by the listener thread.
        /// </summary>
        public long RequestNumber { get; set; }

        /// <summary>
        /// Set only when a bind succeeds, just before ServerStart is raised.
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Returns true if the server is started.
        /// </summary>
        public bool IsStarted
        {
            get { return _listener != null; }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// With no arguments the server listens on IPAddress.Any at port 80.
        /// </summary>
        public HttpServerUtility() : this(IPAddress.Any) { }

        public HttpServerUtility(IPAddress ipAddress) : this(ipAddress, 80) { }

        /// <summary>
        /// Order matters: MapPath resolves against the first entry's root, and the listener and
        /// Stop start and end the entries in this order.
        /// </summary>
        public Collection<HttpApplication> Applications = new Collection<HttpApplication>();
        public HttpServerUtility(IPAddress ipAddress, int port)
        {
            this.SleepTimeout = 50;
            this.SessionTimeout = 20 * 60;
            this.Port = port;
            this.IPAddress = ipAddress;
        }

        #endregion Constructors

        #region IDisposable Members

        #region Dispose

        /// <summary>
        /// Stops the server through Close, which calls Stop.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        private void Dispose(bool p)
        {
            Close();
        }

        #endregion Dispose

        #endregion IDisposable Members

        #region Methods

        /// <summary>
        /// Builds an application for rootDirectory, adds it to Applications and returns it; the
        /// caller must do this before Start for the application to receive its start call.
        /// </summary>
        public HttpApplication CreateApplication(string virtualDirectory, DirectoryInfo rootDirectory)
        {
            // Looks first in the root, then in its first "bin" subfolder; a missing bin folder is
            // skipped, and the plain HttpApplication is the fallback.
            DirectoryInfo[] binDirectories = rootDirectory.GetDirectories("bin");
            // For example, a root whose own DLLs hold no HttpApplication subclass but whose bin
            // folder does gets that subclass; if neither does, a plain HttpApplication is used.
            HttpApplication app = GetApplication(rootDirectory) ??
                                (binDirectories.Length != 0 ? GetApplication(binDirectories[0]) : null) ??
                                new HttpApplication();
            app.Server = this;
            app.RootDirectory = rootDirectory;
            // A Web.config in the root directory itself is loaded; one inside bin is not looked
            // for.
            if (rootDirectory.GetFiles(HttpServerUtility.CONFIG_XML_FILE).Length > 0)
            {
                app.Load(rootDirectory.GetFiles(HttpServerUtility.CONFIG_XML_FILE)[0]);
            }

            app.ContentTypes.Add(".html", "text/html");
            app.ContentTypes.Add(".htm", "text/html");
            app.ContentTypes.Add(".css", "text/css");
            app.ContentTypes.Add(".png", "image/png");
            app.ContentTypes.Add(".gif", "image/gif");
            app.ContentTypes.Add(".jpg", "image/jpeg");
            app.ContentTypes.Add(".js", "text/javascript");
            app.ContentTypes.Add(".zip", "application/zip");
            app.ContentTypes.Add(".pdf", "application/pdf");
            app.ContentTypes.Add(".mp3", "audio/mpeg");
            app.ContentTypes.Add(".aspc", "text/html");
            app.ContentTypes.Add(".aspx", "text/html");

            // A single AspCompactHandler instance serves all three extensions, while .rix gets its
            // own HttpRemoteInvocationHandler.
            IHttpHandler handler = new AspCompactHandler();
            app.Pagecontentproviders.Add(".aspx", handler);
            app.Pagecontentproviders.Add(".ascx", handler);
            app.Pagecontentproviders.Add(".ashx", handler);
            app.Pagecontentproviders.Add(".rix", new HttpRemoteInvocationHandler());
            Applications.Add(app);
            return app;
        }


        /// <summary>
        /// Loads every DLL in the folder and instantiates the first HttpApplication subclass found
        /// in each. A later DLL with a match replaces an earlier result, so the last matching file
        /// in GetFiles order wins.
        /// </summary>
        private HttpApplication GetApplication(DirectoryInfo binDirectory)
        {
            HttpApplication result = null;

            foreach (FileInfo fileInfo in binDirectory.GetFiles("*.dll"))
            {
                // An exact, case-sensitive name check, so this assembly is never scanned for
                // application types.
                if (fileInfo.Name == "System.Web.dll")
                    continue;
                Type[] types;
                try
                {
                    // Known non-.NET DLLs are skipped by lower-cased name before they are loaded.
                    if (AssemblyHelper.KnownNonDotNetDlls.Contains(fileInfo.Name.ToLowerInvariant()))
                        continue;
                    types = AssemblyHelper.SafeGetTypes(Assembly.LoadFrom(fileInfo.FullName));
                }
                catch (Exception)
                {
                    // A DLL that fails to load, or whose types cannot be read, is skipped and does
                    // not stop the scan.
                    continue;
                }
                foreach (Type type in types)
                {
                    if (type.IsSubclassOf(typeof(HttpApplication)))
                    {
                        result = ReflectionHelper.CreateInstance(type) as HttpApplication;
                        WireupApplicationEvents(result);
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Subscribes each optional handler method the application defines by name; any that are
        /// absent are left unsubscribed. Session_End receives HttpSession event data, while the
        /// other three receive object.
        /// </summary>
        private void WireupApplicationEvents(HttpApplication application)
        {
            EventHandler<EventArgs<object>> handler =
                AssocEvent<object>(application, "Application_Start");
            if (handler != null)
            {
                application.ApplicationStart += handler;
            }

            handler = AssocEvent<object>(application, "Application_End");
            if (handler != null)
            {
                application.ApplicationEnd += handler;
            }

            handler = AssocEvent<object>(application, "Session_Start");
            if (handler != null)
            {
                application.SessionStart += handler;
            }

            var sessionEndHandler = AssocEvent<HttpSession>(application, "Session_End");
            if (sessionEndHandler != null)
            {
                application.SessionEnd += sessionEndHandler;
            }
        }

        #region Start
        /// <summary>
        /// Does nothing if a listener thread already exists, so a second call before Stop neither
        /// rebinds nor restarts the applications.
        /// </summary>
        public void Start()
        {
            if (_listener == null)
            {
                _listener = new Thread(ListenerThreadProc);
                _listener.Start();
            }
        }

        /// <summary>
        /// A null action keeps the ActionWebServer already set.
        /// </summary>
        public void Start(Action action)
        {
            if (action != null)
                ActionWebServer = action;
            Start();
        }


        #endregion 

        /// <summary>
        /// Applications are ended and ServerEnd raised only when a listener thread exists; because
        /// _listener is cleared first, a second Stop does nothing.
        /// </summary>
        public void Stop()
        {
            if (_listener != null)
            {
                
                _listener.Abort();
                _listener = null;
                foreach (HttpApplication application in Applications)
                    application.OnApplicationEnd();
                OnServerEnd();
            }
        }
        /// <summary>
        /// Each request runs on its own client thread, so the error kept is that thread's.
        /// </summary>
        [ThreadStatic]
        private static Exception _lastError;

        /// <summary>
        /// The exception the current request's page raised, until ClearError.
        /// </summary>
        public Exception GetLastError()
        {
            return _lastError;
        }

        public void ClearError()
        {
            _lastError = null;
        }

        /// <summary>
        /// Stores the error on the calling thread only, so a request thread must call this itself
        /// for its own GetLastError to see the error.
        /// </summary>
        internal void SetLastError(Exception ex)
        {
            _lastError = ex;
        }

        public string HtmlEncode(string s)
        {
            return HttpUtility.HtmlEncode(s);
        }


        public string HtmlDecode(string s)
        {
            return HttpUtility.HtmlDecode(s);
        }


        public void Close()
        {
            Stop();
        }


        /// <summary>
        /// Returns null when the object has no instance method with that name; otherwise returns a
        /// delegate that invokes the method with (sender, e). A method whose parameters do not
        /// accept those two values fails when the event fires, not here.
        /// </summary>
        public EventHandler<EventArgs<T>> AssocEvent<T>(object eventObject, string methodName)
        {
            EventHandler<EventArgs<T>> episyncEvent = null;
            MethodInfo methodInfo = eventObject.GetType().GetMethod(methodName, BINDING_FLAGS);

            if (methodInfo != null)
            {
                if(episyncEvent == null)
                    episyncEvent = delegate(object sender, EventArgs<T> e)
                    {
                        try
                        {
                            methodInfo.Invoke(eventObject, 
                                              BINDING_FLAGS, 
                                              null, 
                                              new object[] { sender, e }, 
                                              CultureInfo.CurrentCulture);
                        }
                        catch (Exception ex)
                        {
                            // Reflection wraps the handler's exception in another exception, so
                            // the inner one is rethrown to make the handler's own exception reach
                            // the caller; an error with no inner exception is rethrown as it is.
                            throw ex.InnerException ?? ex;
                        }
                    };

                return episyncEvent;
            }
            else
                return null;
        }

        /// <summary>
        /// Maps a virtual path under the first application's root, rejecting any path that resolves
        /// outside that root. An empty Applications collection makes the indexer throw.
        /// </summary>
        public string MapPath(string virtualPath)
        {
            string path = virtualPath.Replace('\\', '/');
            // Leading slashes are stripped so that Path.Combine does not treat the path as rooted;
            // for example "\img\a.png" becomes "img/a.png".
            while (path.StartsWith("/"))
            {
                path = path.Substring(1, path.Length - 1);
            }
            string rootPath = Applications[0].RootDirectory.FullName;
            string combinedPath = Path.Combine(rootPath, path);
            // Trailing separators are trimmed so that the root compares equal with or without one.
            string fullRoot = Path.GetFullPath(rootPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string fullPath = Path.GetFullPath(combinedPath);
            // The separator required after the root stops a sibling such as "site2\x" from passing
            // as lying inside "site"; a path like "../x" resolves above the root and throws.
            if (!fullPath.Equals(fullRoot, StringComparison.OrdinalIgnoreCase) &&
                !fullPath.StartsWith(fullRoot + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("The virtual path maps outside the application root directory.", "virtualPath");
            }
            // The combined path is returned as built, not the normalized full path used for the
            // check.
            return combinedPath;
        }
        #endregion
    }
}
