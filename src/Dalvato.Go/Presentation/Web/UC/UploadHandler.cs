/*
 * Receives a posted file, checks the form fields, the login and the session, saves the file in a
 * per-session temporary folder and records it in session. UploadHelpers.GetFileDirectory supplies
 * the path. SetUploadedFileInfo stores the record under the correlation id the client posted, and
 * that id is sent back so the page can find the record later. Every failure is thrown inside one
 * try block and becomes a reply with IsSuccessful false and the exception message, so errors also
 * reach the client as JSON.
 */
using System;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using Newtonsoft.Json;
using Dalvato.Go.Backend.Shared.Dto.BusinessObjects;
using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Presentation.Web.UC
{
    /// <summary>
    /// Receives an uploaded file and stores it in a temporary folder of the current session
    /// </summary>
    public class UploadHandler : IHttpHandler, IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            ActionResultDto result;

            try
            {
                Tracer.Trace(TraceLevel.Info.Scope(TraceScopes.Web),
                    "Upload request received");

                var fileTypeArgument = context.Request.Form[UploadHelpers.ARGUMENT_NAME_FILE_TYPE];
                var controlIdArgument = context.Request.Form[UploadHelpers.ARGUMENT_NAME_CONTROL_ID];
                var sessionIdArgument = context.Request.Form[UploadHelpers.ARGUMENT_NAME_SESSION_ID];
                var correlationId = context.Request.Form[UploadHelpers.ARGUMENT_NAME_CORRELATION_ID];

                // If any required field is missing or empty, the request stops here, and the
                // parameter name ends up in the reply message.
                if (string.IsNullOrEmpty(fileTypeArgument))
                {
                    throw new ArgumentNullException(UploadHelpers.ARGUMENT_NAME_FILE_TYPE);
                }

                if (string.IsNullOrEmpty(controlIdArgument))
                {
                    throw new ArgumentNullException(UploadHelpers.ARGUMENT_NAME_CONTROL_ID);
                }

                if (string.IsNullOrEmpty(sessionIdArgument))
                {
                    throw new ArgumentNullException(UploadHelpers.ARGUMENT_NAME_SESSION_ID);
                }

                var sessionHelper = new SessionHelper(context);
                // Only a session with a logged-in user may store files.
                if (sessionHelper.User == null)
                {
                    throw new ArgumentException("unauthenticated user");
                }

                // 1) it checks the session state 
                // 2) it checks session id consistency (the sessionid raised on the upload request
                // should be the same valued on context.session.sessionId
                if (sessionIdArgument != context.Session.SessionID)
                {
                    throw new ArgumentException("wrong session ID ");
                }

                // The posted id must match the current session and must also pass the session id
                // manager's validation.
                var sessionIdManager = new SessionIDManager();
                // it checks if the session is truly valid
                if (!sessionIdManager.Validate(sessionIdArgument))
                {
                    throw new ArgumentException("wrong session ID ");
                }

                var fileType = UploadFileType.Undefined;
                int fileTypeEnumValue;
                // The file type arrives as the enum's integer value, e.g. "3" becomes
                // (UploadFileType)3; non-numeric text is rejected.
                var isValueConvertible = int.TryParse(fileTypeArgument, out fileTypeEnumValue);
                if (!isValueConvertible)
                {
                    throw new FormatException("FileType not valid " + fileTypeArgument);
                }

                fileType = (UploadFileType)fileTypeEnumValue;

                context.Response.ContentType = "text/plain";

                // Only the first posted file is used; a request with no file, an empty file name
                // or zero bytes is rejected.
                if (context.Request.Files == null || context.Request.Files.Count <= 0 || string.IsNullOrEmpty(context.Request.Files[0].FileName) || context.Request.Files[0].ContentLength <= 0)
                {
                    throw new Exception("missing file in http request");
                }

                var currentUploadedFile = context.Request.Files[0];

                var fileLength = currentUploadedFile.ContentLength;
                var fileName = currentUploadedFile.FileName;
                var fileContentType = currentUploadedFile.ContentType;

                // GetFileDirectory returns null for a name that contains a path separator or
                // resolves outside the upload folder, and the upload then stops.
                var destPath = UploadHelpers.GetFileDirectory(sessionIdArgument, fileName);
                if (destPath == null)
                {
                    throw new Exception("wrong file name");
                }

                Tracer.Trace(TraceLevel.Info.Scope(TraceScopes.Web),
                    String.Format("Receiving file {0} {1} bytes {2}", fileName, fileLength, fileContentType));

                Tracer.Trace(TraceLevel.Info.Scope(TraceScopes.Web),
                    "Saving file " + fileName + " to " + destPath);

                // if the file already exists, oevrwrite it
                if (File.Exists(destPath))
                {
                    File.Delete(destPath);
                }

                currentUploadedFile.SaveAs(destPath);
                // The record links the saved path to the control and correlation id, so
                // UploadFileControl can later look it up in session by that id.
                var resultInfo = new FrontendTempFileStoreResult
                {
                    FullTempStoredFilePath = destPath,
                    Type = fileType,
                    UploadControlId = controlIdArgument,
                    UniqueCorrelationId = correlationId,
                };

                // all the info goes in the current session, the client gets back only the correlation id
                UploadHelpers.SetUploadedFileInfo(context.Session, resultInfo);
                result = new ActionResultDto()
                {
                    IsSuccessful = true,
                    Message = resultInfo.UniqueCorrelationId
                };
            }
            catch (Exception e)
            {
                Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Web),
                    "Error during upload: " + e.Message);

                result = new ActionResultDto()
                {
                    IsSuccessful = false,
                    Message = e.Message
                };
            }

            // Writing and ending the response sit outside the try, so success and failure reply
            // with the same serialized ActionResultDto shape.
            context.Response.Write(JsonConvert.SerializeObject(result));
            context.Response.End();
        }

        public bool IsReusable
        {
            // A new handler instance serves each request; the class has no fields to share anyway.
            get { return false; }
        }
    }
}
