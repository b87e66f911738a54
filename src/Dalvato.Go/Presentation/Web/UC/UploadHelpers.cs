/*
 * Keeps a session list of temporarily stored uploads, plus helpers that name and place their
 * files. The handler adds entries with SetUploadedFileInfo. The upload control reads them by
 * correlation id with GetUploadedFileInfo and drops them, file included, with
 * RemoveUploadedFileInfo. GetFileDirectory builds each file's path under App_Data/Upload and, on
 * each call, clears day folders older than yesterday.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.SessionState;

namespace Dalvato.Go.Presentation.Web.UC
{
    /// <summary>
    /// Keeps the uploaded files information in session and builds their temporary paths.
    /// </summary>
    public class UploadHelpers
    {

        /// <summary>
        /// Session key for the List of FrontendTempFileStoreResult shared by every upload control
        /// of the session.
        /// </summary>
        public const string SESSION_KEY_UPLOADED_FILE = "UPLOADED_FILE";
        public const string ARGUMENT_NAME_FILE_TYPE = "fileType";
        public const string ARGUMENT_NAME_CONTROL_ID = "controlId";
        public const string ARGUMENT_NAME_SESSION_ID = "sessionId";
        public const string ARGUMENT_NAME_CORRELATION_ID = "correlationId";

        /// <summary>
        /// Gets the session information about which file has been uploaded.
        /// </summary>
        /// <returns></returns>
        public static FrontendTempFileStoreResult GetUploadedFileInfo(HttpSessionState session, string correlationId)
        {

            // With no list yet, or no entry with a matching correlation id, the result is null.
            if (session[SESSION_KEY_UPLOADED_FILE] != null)
            {
                return ((List<FrontendTempFileStoreResult>)session[SESSION_KEY_UPLOADED_FILE]).FirstOrDefault(x => x.UniqueCorrelationId == correlationId);
            }

            return null;
        }

        /// <summary>
        /// Sets the uploaded file information in session.
        /// </summary>
        /// <param name="uploadedFileResult">The uploaded file information.</param>
        public static void SetUploadedFileInfo(HttpSessionState session, FrontendTempFileStoreResult uploadedFileResult)
        {
            if (session[SESSION_KEY_UPLOADED_FILE] != null)
            {
                var fromSession = (List<FrontendTempFileStoreResult>)session[SESSION_KEY_UPLOADED_FILE];
                // An earlier entry with the same correlation id is replaced, so a second upload
                // from the same control supersedes the first; if none matches, Remove has nothing
                // to drop and the entry is simply appended.
                var result = fromSession.FirstOrDefault(x => x.UniqueCorrelationId == uploadedFileResult.UniqueCorrelationId);

                fromSession.Remove(result);
                fromSession.Add(uploadedFileResult);

            }
            else
            {
                session[SESSION_KEY_UPLOADED_FILE] = new List<FrontendTempFileStoreResult> {
                    uploadedFileResult
                };
            }
        }

        /// <summary>
        /// Removes the uploaded file from the session and delete it from the filesystem
        /// </summary>
        /// <param name="uploadedFileResult">The uploaded file information.</param>
        public static void RemoveUploadedFileInfo(HttpSessionState session, FrontendTempFileStoreResult uploadedFileResult)
        {
            if (session[SESSION_KEY_UPLOADED_FILE] == null || uploadedFileResult == null)
            {
                return;
            }

            var fromSession = (List<FrontendTempFileStoreResult>)session[SESSION_KEY_UPLOADED_FILE];
            // The entry is matched by correlation id, and the file deleted is the one recorded in
            // session, not the path on the passed object.
            var result = fromSession.FirstOrDefault(x => x.UniqueCorrelationId == uploadedFileResult.UniqueCorrelationId);

            if (result != null && !string.IsNullOrEmpty(result.FullTempStoredFilePath) && File.Exists(result.FullTempStoredFilePath))
            {
                File.Delete(result.FullTempStoredFilePath);
            }

            // The session entry is dropped even when its file is already gone from disk.
            fromSession.Remove(result);
        }

        #region string manipulation utility methods

        public static string CreateCorrelationId(string sessionId, string controlId, UploadFileType fileType, DateTime dateTime)
        {
            // Joins the timestamp, session id, control id, enum name of the file type and a new
            // GUID with hyphens; the GUID keeps ids distinct even within the same second.
            return string.Format("{0:yyyyMMddHHmmss}-{1}-{2}-{3}-{4}", dateTime, sessionId, controlId, fileType, Guid.NewGuid());
        }

        public static string GetFileDirectory(string sessionId, string fileName)
        {
            // A name that carries a directory part, with either kind of separator, is refused with
            // null.
            if (fileName.Contains(Path.DirectorySeparatorChar))
            {
                return null;
            }

            if (fileName.Contains('/'))
            {
                return null;
            }

            var currentDatetime = DateTime.Now;
            var uploadsDir = HttpContext.Current.Server.MapPath("~/App_Data/Upload");
            var todayDirName = currentDatetime.ToString("yyyy_MM_dd");
            var yesterdayDirName = currentDatetime.AddDays(-1).ToString("yyyy_MM_dd");

            var dateUploadFolder = Path.Combine(uploadsDir, todayDirName);
            var hourUploadFolder = currentDatetime.ToString("HHmmss");
            // Files go in Upload/day/sessionId/HHmmss, e.g. a file saved at 14:05:09 lands in
            // folder 140509 of today's day folder, so different sessions and seconds get separate
            // folders.
            var actualUploadFolder = Path.Combine(dateUploadFolder, sessionId, hourUploadFolder);
            if (!Directory.Exists(actualUploadFolder))
            {
                Directory.CreateDirectory(actualUploadFolder);
            }

            // Pulizia dei file caricati prevedendo che durino al massimo 48 ore.
            try
            {
                // Day folders whose paths contain neither today's nor yesterday's name are deleted
                // with their contents, e.g. a folder from two days ago goes on the next upload;
                // any error is ignored so the upload still proceeds.
                var expiredUploadFolders = Directory.GetDirectories(uploadsDir).Where(d => !d.Contains(todayDirName) && !d.Contains(yesterdayDirName)).ToArray();
                foreach (var expiredUploadFolder in expiredUploadFolders)
                {
                    Directory.Delete(expiredUploadFolder, true);
                }
            }
            catch (Exception) { }

            // GetFullPath resolves relative parts, e.g. a name of ".." resolves to the session
            // folder, which does not start with the upload folder, so null is returned.
            var finalPath = Path.GetFullPath(Path.Combine(actualUploadFolder, fileName));

            if (!finalPath.StartsWith(actualUploadFolder))
            {
                return null;
            }

            return finalPath;
        }
        #endregion

    }
}
