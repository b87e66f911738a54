/*
 * Configures and starts the process-wide embedded web server, then lets callers shut it down.
 * Initialize applies generic settings to the server's static options, picks the bind address and
 * port, builds one instance serving the web application folder, and stores it in a private static
 * property. Both Close overloads act on that stored instance, and start-up errors are routed to
 * the supervisor.
 */
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Trace;
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;

namespace Dalvato.Go.Main.InitializationProxies
{
    internal sealed class HttpServerInitializationProxy
    {
        #region Methods

        #region Public

        /// <summary>
        /// Does nothing when Initialize has not yet run, since Instance is still null.
        /// </summary>
        public static void Close()
        {
            if (Instance != null)
            {
                Instance.Close();
            }
        }

        /// <summary>
        /// A failure while waiting on the mutex is traced, and the server is closed regardless.
        /// </summary>
        public static void Close(Object mutex)
        {
            try
            {
                ((Mutex)mutex).WaitOne();
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceLevel.Error,
                             typeof(HttpServerInitializationProxy),
                             "Close(Object mutex)",
                             new object[] { mutex },
                             "An error occurred during web server finalization.",
                             ex);
            }

            Close();
        }

        public static HttpServerUtility Initialize()
        {
            Tracer.Trace(TraceLevel.Activity, typeof(HttpServerInitializationProxy), "Initialize()", null, "Initialization...");

            HttpServerUtility.UseDebugTools = GenericSettings.UseDebugToolsAndSettings;

            HttpServerUtility.FileUploadTemporaryFolder = Paths.UploadTemporaryFolder;

            HttpResponse.SynchronousResponse = GenericSettings.WebServerSynchronousResponse;
            HttpResponse.ChunkSize = GenericSettings.WebServerResponseChunkSize;

            CompactStream.EndOfStreamSleepTimeout = GenericSettings.WebServerFileUploadSleepTimeout;

            // Only the first matching file's name is used; without the folder or any match the
            // date text stays empty.
            string[] tgoFileNames = Directory.Exists("C:\\Windows") ? Directory.GetFiles("C:\\Windows", "TGO_*", SearchOption.TopDirectoryOnly) : new string[0];
            string tgoDate = "";
            if (tgoFileNames.Length > 0)
            {
                // Takes the last eight characters of the full path, which must be yyyyMMdd for the
                // parse below to succeed.
                tgoDate = tgoFileNames[0].Substring(tgoFileNames[0].Length - 8);
            }
            DateTime parsedTgoInstallDate;
            bool isTgoInstallDateValid = DateTime.TryParseExact(tgoDate, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedTgoInstallDate);

            // Only when non-secure connections are disallowed and the parsed date is after the
            // fixed cutoff is the server bound to loopback on port 80; otherwise it listens on all
            // addresses at the configured port.
            bool isNonSecureConnectionNecessary = !GenericSettings.WebServerAllowNonsecureConnections && isTgoInstallDateValid && new DateTime(2018, 4, 1) < parsedTgoInstallDate;
            IPAddress httpServerAddress = isNonSecureConnectionNecessary ? IPAddress.Loopback : IPAddress.Any;
            int httpServerPort = isNonSecureConnectionNecessary ? 80 : GenericSettings.WebServerPort;

            Instance = new HttpServerUtility(httpServerAddress, httpServerPort);
            Instance.CreateApplication("/", new DirectoryInfo(Paths.WebApplicationFolder));
            Instance.WorkerThreads = 100;
            Instance.CompletionPortThreads = 100;
            Instance.SleepTimeout = GenericSettings.WebServerSleepTimeout;
            // The timeout is converted to whole seconds, so a 20-minute setting gives 1200.
            Instance.SessionTimeout = Convert.ToInt32(GenericSettings.UserSessionTimeout.Value.TotalSeconds);

            Instance.Start(ActionOnError);

            return Instance;
        }
        #endregion

        #region Private
        /// <summary>
        /// Passed to Start so a start-up failure triggers a soft reset of the service.
        /// </summary>
        private static void ActionOnError()
        {
            Tracer.Trace(TraceLevel.Warning, typeof(HttpServerInitializationProxy), "ActionOnError starting WebServer");
            TheSupervisor.Instance.SoftResetService("error when starting the web server", false);
        }
        #endregion

        #endregion

        #region Properties

        #region Private

        private static HttpServerUtility Instance { get; set; }
        #endregion

        #endregion
    }
}
