using System;
using System.IO;

using System.Xml;
using Dalvato.Go.Trace;
using Dalvato.Go.Common.Helpers;
using System.Web;
namespace System.Web.UI.WebControls
{
    /// <summary>
    /// Renders a file input and saves the uploaded file by moving the file found at
    /// Request.FilePath.
    /// </summary>
    public sealed class FileUpload : WebControl
    {
        private string lastSavedFilePath;
        private Stream postedFile;
        private FileUploadHandler m_specificHandler;
        private static readonly string pattern = "^\\S*\\.pdf$";
        /// <summary>
        /// define the callback to managema specific extensions 
        /// </summary>
        /// <param name="request"></param>
        /// <param name="clientId"></param>
        /// <param name="postedFile"></param>
        /// <returns></returns>
        public delegate bool FileUploadHandler(HttpRequest request, string clientId, ref Stream postedFile);

        #region PROPERTIES
        /// <summary>
        /// Get or sets the accept specifications to filter the HTML selection window
        /// </summary>
        public string Accept
        {
            get
            {
                if (GetViewState("Accept") == null) return string.Empty;
                return Convert.ToString(GetViewState("Accept"));
            }
            set { SetViewState("Accept", value); }
        }

		public override string TagKey
		{
			get { return "input"; }
		}

        /// <summary>
        ///   The Stream that represents the archive to upload.
        /// </summary>
        public Stream FileContent
        {
            get { return PostedFile; }
        }

        public bool HasFile
        {
            get
            {
                // The uploaded file's location is taken from Request.FilePath, not from this
                // control's posted field.
                string sFilename = Request.FilePath;
                if (m_specificHandler != null)
                {
                    try
                    {
                        Stream sPostedFile = PostedFile;
                        // The handler may replace the stream; whatever it returns is stored back
                        // into PostedFile.
                        var result = m_specificHandler(Request, ClientId, ref sPostedFile);
                        PostedFile = sPostedFile;
                        return result;
                    }
                    catch (Exception err)
                    {
                        // Handler failures are logged and reported as no file instead of reaching
                        // the caller.
                        ManageException(sFilename, err);
                        return false;
                    }

                }
                else
                {
                    try
                    {
                        FileInfo fi = new FileInfo(sFilename);
                        return fi.Exists;
                    }
                    catch
                    {
                        // An invalid or inaccessible path counts as no file.
                        return false;
                    }
                }
            }
        }

        /// <summary>The file check's warning for the saved file (033's FileUpload), set by SaveAs(path, warning).</summary>
        public string LastSavedFileWarningMessage { get; private set; }

        public string LastSavedFilePath
        {
            get { return lastSavedFilePath; }
             private  set { lastSavedFilePath = value; }
        }

        
        public Stream PostedFile
        {
            get { return postedFile; }
            set { postedFile = value; }
        }

        public  FileUploadHandler SpecificHandler
        {
            get { return m_specificHandler; }
            set { m_specificHandler = value; }
        }


        #endregion
        #region PUBLIC METHODS


        /// <summary>Saves the uploaded file at filePath and keeps the file check's warning (033's form, which
        /// UpdateFileUpload calls).</summary>
        public void SaveAs(string filePath, string fileCheckWarningMessage)
        {
            SaveAs(filePath);
            LastSavedFileWarningMessage = fileCheckWarningMessage;
        }

        public void SaveAs(string filePath)
        {
            string directoryPath = Path.GetDirectoryName(filePath);
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }
             MoveFile(Request.FilePath, filePath);
            // Set only once MoveFile succeeded, since that method traces and rethrows its errors.
            lastSavedFilePath =filePath;
        
        }

        private void MoveFile(string filePath, string newFilePath)
        {
            try
            {
                // An existing target is deleted first, because File.Move does not overwrite.
                if (File.Exists(newFilePath)) File.Delete(newFilePath);
                File.Move(filePath, newFilePath);
            }
            catch (Exception ex)
            {
                // The inner Format bakes in the message while {{0}} and {{1}} survive for the
                // outer Format, so braces in the message would make it throw.
                string trace = string.Format(string.Format("Uploading: error moving {{0}} to {{1}} - {0}", ex.Message), filePath, newFilePath);
                Tracer.Trace(TraceLevel.Error, this, "MoveFile", new object[] { filePath, newFilePath }, trace);
                DebugHelper.WriteLine(trace);
                throw;
            }
            
        }
        #endregion
		#region OVERRIDED METHODS
		protected internal override void OnInit(EventArgs e)
		{
            // Here the control finds the containing form
            XmlElement formNode = Page.ExtractElement(Page, "form");

            // if the form is found...
            if ( formNode != null )
            {
                // add an attribute to allow file send along to the server
                formNode.SetAttribute("enctype", "multipart/form-data");
            }
			// The form's enctype is changed before base.OnInit so the multipart setting is in
			// place before rendering.
			base.OnInit(e);
		}

        /// <summary>
		///   Gets the HTML attributes and styles that need to be rendered.
		///   The base class populates the Attributes and Style collections with
		///   all styles that are set through class properties. Override this method
		///   to remove attributes and styles that will be added later, or to add
		///   new attributes and styles that are not represented as properties.
		/// </summary>
		protected override void AddAttributesToRender(HtmlTextWriter stream ) 
		{
            stream.AddAttribute("type", "file");

            // Falls back to ID as the field name when no explicit name attribute was given.
            if (Attributes["name"] == null)
            {
                stream.AddAttribute("name", ID );
            }
            
            if (!string.IsNullOrEmpty(Accept))
            {
                stream.AddAttribute("accept", Accept );
            }
			
			base.AddAttributesToRender(stream);
		}
		#endregion
		#region PRIVATE METHODS
		private void ManageException(string sourceName, Exception e)
        {
            string trace = string.Format("HasFile: error checking {0}",sourceName);
            Tracer.Trace(TraceLevel.Error, this, "HasFile" + e.Message, new object[] { sourceName }, trace);
            DebugHelper.WriteLine(trace);
        }
		#endregion
	}
}
