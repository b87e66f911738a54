/*
 * Renders a file input and handles the uploaded file. OnInit marks the page's form as multipart so
 * that browsers send file contents. HasFile asks SpecificHandler when one is set, and the handler
 * may swap PostedFile through its ref argument; otherwise HasFile checks that a file exists at
 * Request.FilePath. SaveAs moves that file to the target, falling back to a copy. Only after that
 * does it record LastSavedFilePath and LastSavedFileWarningMessage.
 */
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Trace;
using System.Xml;

using System.IO;

using System;

namespace System.Web.UI.WebControls
{
    public sealed class FileUpload : WebControl
    {
        private static readonly String pattern = "^\\S*\\.pdf$";
        /// <summary>
        /// Returns whether the request holds a file for clientId, and may replace the stream passed
        /// by reference.
        /// </summary>
        public delegate Boolean FileUploadHandler(HttpRequest request, String clientId, ref Stream postedFile);

        public String Accept
        {
            // An unset value reads as an empty string, which AddAttributesToRender then omits.
            get => GetViewState("Accept") == null ? String.Empty : Convert.ToString(GetViewState("Accept"));
            set => SetViewState("Accept", value);
        }

        public override String TagKey => "input";

        /// <summary>
        /// The same stream as PostedFile, which HasFile may have replaced.
        /// </summary>
        public Stream FileContent => PostedFile;

        public Boolean HasFile
        {
            get
            {
                // Request.FilePath is the file checked below; in the handler branch it serves only
                // as a label for tracing.
                String fileName = Request.FilePath;
                if (SpecificHandler != null)
                {
                    try
                    {
                        Stream stream = PostedFile;
                        Boolean res = SpecificHandler(Request, ClientId, ref stream);
                        // The stream is written back whether the handler returns true or false.
                        PostedFile = stream;
                        return res;
                    }
                    catch (Exception exception)
                    {
                        // A handler that throws is traced and counts as no file.
                        ManageException(fileName, exception);
                        return false;
                    }
                }
                try
                {
                    FileInfo fileInfo = new FileInfo(fileName);
                    // An invalid path makes the FileInfo constructor throw, which also counts as
                    // no file.
                    return fileInfo.Exists;
                }
                catch
                {
                    return false;
                }
            }
        }

        public String LastSavedFilePath { get; private set; }
        public String LastSavedFileWarningMessage { get; private set; }

        public Stream PostedFile { get; set; }
        public FileUploadHandler SpecificHandler { get; set; }

        /// <summary>
        /// Executes a Multipart-Form upload to create a local file.
        /// </summary>
        /// <param name="filePath">
        /// Path to where the file should be saved.
        /// </param>
        /// <param name="fileName">
        /// If left null or empty, the method assumes filePath contains a file name.
        /// </param>
        public void SaveAs(String filePath, String fileName, String fileCheckWarningMessage)
        {
            // The folder is created up front, before the file name is checked.
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }

            if (String.IsNullOrEmpty(fileName))
            {
                // With no file name, filePath itself is the destination file.
                SaveAs(filePath, fileCheckWarningMessage);
                return;
            }
            else
            {
                String newFilePath = Path.Combine(filePath, fileName);
                MoveFile(Request.FilePath, newFilePath);
                // These are recorded only after MoveFile returns, so a failed copy leaves the
                // previous values in place.
                LastSavedFileWarningMessage = fileCheckWarningMessage;
                LastSavedFilePath = newFilePath;
            }
        }

        /// <summary>
        /// The target is deleted first so Move cannot fail on an existing file. If the move fails,
        /// the file is copied with overwrite. A copy failure is traced and rethrown.
        /// </summary>
        private void MoveFile(String filePath, String newFilePath)
        {
            // The flag keeps the copy from running after a successful move.
            Boolean error = false;
            try
            {
                FileSystemHelper.SafeDelete(newFilePath, false);

                File.Move(filePath, newFilePath);
            }
            catch (Exception exception)
            {
                error = true;
                String warningMessage = "Uploading: error moving " + filePath + " to " + newFilePath + " - " + exception.Message + ". Trying copying it instead.";
                Tracer.Trace(TraceLevel.Warning, this, "MoveFile", new object[] {filePath, newFilePath}, warningMessage);
                DebugHelper.WriteLine(warningMessage);
            }

            if (!error)
                return;

            try
            {
                // After a fallback copy, the source file stays in place.
                File.Copy(filePath, newFilePath, true);
            }
            catch (Exception exception)
            {
                String warningMessage = "Uploading: error copying " + filePath + " to " + newFilePath + " - " + exception.Message + ".";
                Tracer.Trace(TraceLevel.Warning, this, "MoveFile", new object[] {filePath, newFilePath}, warningMessage);
                DebugHelper.WriteLine(warningMessage);
                throw;
            }
        }

        /// <summary>
        /// Executes a Multipart-Form upload to create a local file.
        /// </summary>
        /// <param name="filePath">
        /// Path to where the file should be saved.
        /// </param>
        public void SaveAs(String filePath, String fileCheckWarningMessage)
        {
            // Only the parent directory is created here. The path and warning are recorded once
            // the file is moved or copied.
            String directory = Path.GetDirectoryName(filePath);
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            MoveFile(Request.FilePath, filePath);
            LastSavedFileWarningMessage = fileCheckWarningMessage;
            LastSavedFilePath = filePath;
        }
        protected internal override void OnInit(EventArgs e)
        {

            // Without a form element in the page markup, the form encoding is left unchanged.
            XmlElement element= Page.ExtractElement(Page, "form");
            if (element != null)
            {
                // Browsers send file contents only for forms posted as multipart/form-data.
                element.SetAttribute("enctype", "multipart/form-data");
            }
            base.OnInit(e);
        }

        protected override void AddAttributesToRender(HtmlTextWriter stream)
        {
            stream.AddAttribute("type", "file");
            // The name comes from ID only when the markup has no lowercase "name" attribute, which
            // the base class copies itself.
            if (Attributes["name"] == null)
            {
                stream.AddAttribute("name", ID);
            }

            if (!String.IsNullOrEmpty(Accept))
            {
                stream.AddAttribute("accept", Accept);
            }
            base.AddAttributesToRender(stream);
        }

        private void ManageException(String sourceName, Exception exception)
        {
            String message = String.Format("HasFile: error checking {0}", sourceName);
            // The trace label joins "HasFile" with the exception message.
            Tracer.Trace(TraceLevel.Warning, this, ("HasFile" + exception.Message), new object[] {sourceName}, message);
            DebugHelper.WriteLine(message);
        }
    }
}
