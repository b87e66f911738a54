/*
 * Caches in a static list the media found by the last detection run. Detect closes every open
 * connection, runs a fresh detection on the default ports and then waits, up to the shared
 * timeout, for the detection event. GetMediumByType runs detection on first use and returns the
 * first cached medium whose flags include every requested bit.
 */
using Dalvato.Go.BusinessObjects.Connections;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Trace;
using System.Collections.Generic;
using System.Threading;

namespace Dalvato.Go.Business.Connections
{
    /// <summary>
    /// Contains the results of the last media detection.
    /// </summary>
    public static class LastMediaDetectionResult
    {
        private static List<Medium> Media { get; set; }

        public static void Detect()
        {
            ConnectionFactory.CloseAllConnections(true);

            var mediaFactory = new MediaFactory(MediaFactory.DefaultPorts);
            var semaphore = new AutoResetEvent(false);
            // The handler is attached before Detect runs, so an event raised during detection
            // still releases the wait. A timeout is only traced, and the returned list is kept
            // anyway.
            mediaFactory.MediaDetected += (a, b) => semaphore.Set();
            Media = mediaFactory.Detect();
            if (!semaphore.WaitOne(Utilities.WaitOneTimeout))
            {
                Tracer.Trace(TraceScope.Error, "Event timeout at LastMediaDetectionResult.Detect()");
            }
        }

        public static Medium GetMediumByType(MediumCompatibility compatibility)
        {
            if (Media == null)
            {
                Detect();
            }
            foreach (var medium in Media)
            {
                // A medium flagged GPRS|SMS matches a GPRS request, but a request for GPRS|SMS
                // needs both bits to be set.
                if ((medium.Compatibility & compatibility) == compatibility)
                {
                    return medium;
                }
            }
            return null;
        }
    }
}
