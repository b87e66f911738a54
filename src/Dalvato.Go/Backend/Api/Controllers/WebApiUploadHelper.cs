using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using Dalvato.Go.Business;
using Dalvato.Go.Business.UserActivityLogging;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Backend.Api.Controllers
{
    internal class WebApiUploadHelper
    {
        public string DestinationFolderFullPath { get; set; }
        public bool EraseFolderBeforeUpload { get; set; }
        public string ForcedFileName { get; set; }
        public string LastSavedFilePath { get; private set; }
        public string LastSavedFileWarningMessage { get; private set; }
        public string RequestFilePath { get; set; }
        public string SupportedExtension { get; internal set; }

        /// <summary>
        /// Only the first part with a non-blank file name is used; it is renamed to its client file
        /// name inside the temp folder, replacing any file already there. Returns null when no part
        /// has a name.
        /// </summary>
        public async Task<FileCheckResult> GetUploadedFile(HttpRequestMessage request)
        {
            if (!request.Content.IsMimeMultipartContent())
            {
                throw new HttpResponseException(HttpStatusCode.UnsupportedMediaType);
            }

            var uploadPath = Paths.GetTempPath();
            var provider = new MultipartFormDataStreamProvider(uploadPath);

            try
            {
                await request.Content.ReadAsMultipartAsync(provider);

                foreach (var file in provider.FileData)
                {
                    var directory = Path.GetDirectoryName(file.LocalFileName);
                    var fileName = file.Headers.ContentDisposition.FileName?.Trim('"');
                    
                    if (string.IsNullOrWhiteSpace(fileName))
                    {
                        continue;
                    }
                    
                    // GetFileName strips any directory from the client-supplied name, so the file
                    // stays in the temp folder.
                    var filePath = Path.Combine(directory, Path.GetFileName(fileName));
                    
                    if (File.Exists(filePath))
                    {
                        File.Delete(filePath);
                    }

                    File.Move(file.LocalFileName, filePath);

                    RequestFilePath = filePath;

                    var checkResult = new FileCheckResult
                    {
                        FilePath = filePath
                    };
                    
                    return checkResult;
                }

                return null;
            }
            catch
            {
                // Every failure, including I/O errors from the rename, is reported only as a 500
                // without the original exception.
                throw new HttpResponseException(HttpStatusCode.InternalServerError);
            }
        }

        public string ProcessFile(FileCheckResult checkResult, User user, string fileTypeForLog)
        {
            var fullFilePath = checkResult.FilePath;

            // First: data received from the request is placed to *request* temporary folder.
            // Since our path and file is saved in controller body this steps tray to move file from temporary path to the original path.
            // Before copying file we check the status of this request.
            // If request already exists and provider is now delivering a different path from the original request we will delete the fil
            // and re-place it at our previously stored and controlled path in #Keep_The_File_Path. 
            if (checkResult.FilePath != RequestFilePath) //# Keep_The_File_Path
            {
                if (File.Exists(checkResult.FilePath))
                {
                    File.Delete(checkResult.FilePath); //Delete old file if exits
                }

                File.Move(RequestFilePath, checkResult.FilePath);
                
                // In both exist or not we store our controlled path 
                fullFilePath = checkResult.FilePath;
            }
            
            RequestFilePath = fullFilePath;

            // Cleaning runs before the target name is built and the file moved, so the uploaded
            // file in the temp folder is not affected.
            if (EraseFolderBeforeUpload)
            {
                FileSystemHelper.CleanFolder(DestinationFolderFullPath);
            }

            // A forced name replaces the uploaded file's own name, but the destination folder is
            // kept either way.
            var filename = string.IsNullOrEmpty(ForcedFileName)
                ? Path.Combine(DestinationFolderFullPath, Path.GetFileName(fullFilePath) ?? throw new System.InvalidOperationException())
                : Path.Combine(DestinationFolderFullPath, ForcedFileName);

            SaveAs(fullFilePath, filename, checkResult.ValidFileWarningMessage);
            UserAction.Instance.Trace(
                user: user,
                type: UserActivityLoggingType.SystemMaintenance_UploadFile,
                tracingMessage: "{{{0}}} {1} {{{2}}} {3} {{{4}}} {5}",
                new UploadFileInfo(ForcedFileName, fileTypeForLog, DestinationFolderFullPath));

            return filename;
        }

        public void SaveAs(string sourceTempFileFullPath, string destinationFullFilePath,
            string fileCheckWarningMessage)
        {
            var directory = Path.GetDirectoryName(destinationFullFilePath);

            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            MoveFile(sourceTempFileFullPath, destinationFullFilePath);
            LastSavedFileWarningMessage = fileCheckWarningMessage;
            LastSavedFilePath = destinationFullFilePath;
        }

        /// <summary>
        /// Falls back to an overwriting copy when the move fails. A failed move is only traced; a
        /// failed copy is traced and rethrown. After a copy the source file
        /// remains.
        /// </summary>
        private void MoveFile(string filePath, string newFilePath)
        {
            var isMovingFailed = false;

            try
            {
                // The target is removed first because File.Move throws when the destination
                // already exists.
                FileSystemHelper.SafeDelete(newFilePath);
                File.Move(filePath, newFilePath);
            }
            catch (System.Exception e)
            {
                isMovingFailed = true;
                var msg = "Uploading: error moving " + filePath + " to " + newFilePath + " - " + e.Message +
                          ". Trying copying it instead.";

                Tracer.Trace(TraceLevel.ERROR, this, "MoveFile", new object[] { filePath, newFilePath }, msg);
            }

            if (!isMovingFailed)
            {
                return;
            }

            try
            {
                File.Copy(filePath, newFilePath, true);
            }
            catch (System.Exception e)
            {
                var msg = "Uploading: error copying " + filePath + " to " + newFilePath + " - " + e.Message + ".";

                Tracer.Trace(TraceLevel.ERROR, this, "MoveFile", new object[] { filePath, newFilePath }, msg);
                throw;
            }
        }

        public class FileCheckResult
        {
            public string FilePath { get; set; }
            public string InvalidFileMessage { get; set; }
            /// <summary>
            /// A file counts as valid exactly when no invalid-file message is set; an empty string
            /// counts as no message.
            /// </summary>
            public bool IsValid => string.IsNullOrEmpty(InvalidFileMessage);
            public string ValidFileWarningMessage { get; set; }
        }
    }
}
