using System;
using System.IO;
using Dalvato.Go.Common;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Supervisor
{
    /// <summary>
    /// This helper class handle the "Stop and Go" from the acquisition.
    /// </summary>
    /// <remarks>It checks/creates/deletes a marker file on the supervisor filesystem.</remarks>
    internal static class StopAndGoAcquisitionHelper
    {
        /// <summary>
        /// The marker lives in the back-end folder, so a planned stop-and-go survives a restart of
        /// this process; its presence alone carries the meaning, the content is never read.
        /// </summary>
        private static readonly String Filename = Path.Combine(Paths.BackendFolder, "StopAndGoMarker.sagm");

        /// <summary>
        /// Gets if the acquisition should start or not.
        /// </summary>
        /// <returns>True if the acquisition has to start; False if it should not start or - in case - is already started.</returns>
        /// <remarks>ShouldIGo is true if the marker file is present.</remarks>
        public static Boolean ShouldIGo
        {
            get { return CheckFile(); }
        }

        /// <summary>
        /// Plan a "stop and go" of the acquisition.
        /// </summary>
        /// <returns>True if the planning was successful; False otherwise.</returns>
        public static Boolean PlanStopAndGo()
        {
            // Planning is idempotent: an existing marker counts as success without touching the
            // file.
            if (CheckFile()) return true;
            CreateFile();
            // Success is judged by re-checking the file, because CreateFile swallows and traces
            // its own errors.
            return CheckFile();
        }

        /// <summary>
        /// Revoke an already planned "stop and go".
        /// </summary>
        /// <returns>True if the revoke operation was successful; False otherwise.</returns>
        public static Boolean RevokeStopAndGo()
        {
            // Revoking when nothing is planned is reported as success.
            if (!CheckFile()) return true;
            DestroyFile();
            // DestroyFile traces failures instead of throwing, so the outcome is read back from
            // the filesystem.
            return !CheckFile();
        }

        /// <summary>
        /// Check whether the marker file is present or not.
        /// </summary>
        /// <returns>True if the marker file is present; False otherwise.</returns>
        private static Boolean CheckFile()
        {
            return File.Exists(Filename);
        }

        /// <summary>
        /// Create the marker file
        /// </summary>
        private static void CreateFile()
        {
            FileStream fileStream = null;
            try
            {
                // The empty file is all that is needed; the stream is closed at once so the marker
                // is not held open.
                fileStream = File.Create(Filename);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(typeof(StopAndGoAcquisitionHelper), "CreateFile", null, ex);
            }
            finally
            {
                if (fileStream != null) { fileStream.Close(); }
            }
        }

        /// <summary>
        /// Destroy the marker file
        /// </summary>
        private static void DestroyFile()
        {
            try
            {
                File.Delete(Filename);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(typeof(StopAndGoAcquisitionHelper), "DestroyFile", null, ex);
            }
        } 
    }
}
