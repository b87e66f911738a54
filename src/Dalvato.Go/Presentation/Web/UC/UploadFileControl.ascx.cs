using System;
using System.IO;
using System.Web;
using System.Web.UI;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Presentation.Web.UC
{
    /// <summary>
    /// This User Control reproduces the following pattern:
    ///
    /// 1. user selects a file with the relative button and the associated Event is raised
    /// 2. User clicks "Update" button to start the checking and insertion process. this is a normal button click which starts
    /// the Page LifeCycle.
    /// 3. the UC evaluates the button click event. at this point we can have two scenarios:
    /// 
    /// 3-1: no file has been proposed for upload, i.e. user never selected a file with the other button, so we have button click NO visible file selected
    /// and error notification. this is the case when we don't have the file upload information in Session state
    /// 
    /// 3-2: a file has been selected and wants to be proceeded. so we pass to the Uploader method that process it and proceed to the persistence.
    /// </summary>
    public partial class UploadFileControl : WebUserControl
    {
        /// <summary>
        /// A fresh value on every request, so the client wait-mode function name,
        /// SetWaitMode_&lt;key&gt;, is unique per render.
        /// </summary>
        protected string uniqueKey;

        private bool _enabledServerSide = true;

        private FrontendTempFileStoreResult _uploadedFileInfo;

        public System.Web.UI.WebControls.Button BtnUpdate
        {
            get { return btnUpdate; }
        }

        public string BtnUpdateClientID
        {
            get { return btnUpdate.ClientID; }
        }

        public string Accept { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="UploadFileControl"/> is enabled.
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        public bool Enabled
        {
            get { return _enabledServerSide; }
            set {
                _enabledServerSide = value;
                enableControlsFromServerSide(value);
            }
        }

        /// <summary>
        /// Must be set by the host before Update is clicked; an exception it throws becomes an
        /// error result.
        /// </summary>
        public Func<FrontendTempFileStoreResult, BaseDto> FileCheckerUploader { get; set; }

        public bool HasFile { get { return this._uploadedFileInfo != null; } }

        public string ImageUrl
        {
            get { return this.uploadLogoImage.ImageUrl; }
            set { this.uploadLogoImage.ImageUrl = value; }
        }

        public bool ShowNoPostbackTwinButtonUpdate { get; set; }

        public string SupportedExtension { get; set; }

        public string Title
        {
            get { return this.litTitle.Text; }
            set { this.litTitle.Text = value; }
        }

        public UploadFileType Type { get; set; }

        public string UploadingFileNameForClientScripts
        {
            get { return labelUploadedFileName.Text; }
        }

        /// <summary>
        /// Returns the event argument with the key removed, so "correlationId:abc" gives "abc", or
        /// null when the key is not present.
        /// </summary>
        public static string ParseStringFromSingleParameterEventArgument(HttpRequest PageRequest, string keyToDetectAndRemove)
        {
            var eventArgument = PageRequest["__EVENTARGUMENT"];
            if (eventArgument == null || !eventArgument.Contains(keyToDetectAndRemove))
            {
                return null;
            }

            // The key is removed and the remaining value is returned to the caller
            var result = eventArgument.Replace(keyToDetectAndRemove, "");
            return result;
        }

        /// <summary>
        /// Occurs when the update is requested while a file deletion is pending.
        /// </summary>
        public event EventHandler<System.EventArgs> OnDeleting;

        /// <summary>
        /// Occurs when checking and uploading a file has failed.
        /// </summary>
        public event EventHandler<BaseDto> OnFileCheckAndUploadFailed;

        /// <summary>
        /// Occurs when a file has been checked and uploaded.
        /// </summary>
        public event EventHandler<BaseDto> OnFileCheckedAndUploaded;

        /// <summary>
        /// Occurs when a file has been selected, but not yet checked and uploaded.
        /// </summary>
        public event EventHandler<System.EventArgs> OnFileSelected;

        /// <summary>
        /// Occurs when the update is requested but no file has been selected.
        /// </summary>
        public event EventHandler<System.EventArgs> OnNoFileSelected;

        /// <summary>
        /// Occurs when the update is requested, but the file extension is unsupported.
        /// </summary>
        public event EventHandler<EventArgs> OnUnsupportedExtension;

        #region OnDeleting event raiser

        protected void btnDeleteFile_Click(object sender, EventArgs e)
        {
            // This assumes a file is selected; the delete button is visible only in that state.
            Log("btnDeleteFile_Click " + _uploadedFileInfo.FullTempStoredFilePath, TraceLevel.Info);
            UploadHelpers.RemoveUploadedFileInfo(Session, _uploadedFileInfo);
            _uploadedFileInfo = null;

            SetLabels();
        }
        #endregion

        #region OnFileSelected event raiser
        protected void btnUploadFile_Click(object sender, EventArgs e)
        {
            var correlationId = ParseStringFromSingleParameterEventArgument(Request, "correlationId:");
            // The client posts the correlation id it received from the upload handler, and the
            // stored info is then found in session.
            _uploadedFileInfo = UploadHelpers.GetUploadedFileInfo(Session, correlationId);

            SetLabels();
            OnFileSelected?.Invoke(this, e);
        }
        #endregion

        #region base.PageLoad
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // The key is regenerated on every load, so the onclick script must be rendered again
            // on every request.
            uniqueKey = Guid.NewGuid().ToString("N");
            btnUpdate.Attributes["onclick"] = "return SetWaitMode_" + uniqueKey + "();";

            var correlationId = hfCorrelationId.Value;
            // An empty hidden field means this is the first request; later postbacks keep the
            // correlation id and use it to find the uploaded file in session.
            if (string.IsNullOrEmpty(correlationId))
            {
                // FirstPage request this UploadFileControl: we have no states

                this.hfCorrelationId.Value = UploadHelpers.CreateCorrelationId(Session.SessionID, this.ID, this.Type, DateTime.Now);
            }
            else
            {
                var info = UploadHelpers.GetUploadedFileInfo(Session, correlationId);
                if (info != null)
                {
                    _uploadedFileInfo = info;
                }
            }

            SetLabels();
        }
        #endregion

        #region SetLabels

        protected override void SetImages()
        {
            // DO NOTHING
        }

        /// <summary>
        /// Toggles between two states, "no file selected" and "file selected", and the twin button
        /// logic then overrides btnUpdate visibility.
        /// </summary>
        protected override void SetLabels()
        {
            if (_uploadedFileInfo == null)
            {
                labelUploadedFileName.Visible = false;
                labelUploadedFileName.Text = "";

                // button upload
                btnUploadFile.Text = Translate(DictionaryConstants.SELECT_A_FILE);
                btnUploadFile.Visible = true;

                btnDeleteFile.Text = "";
                btnDeleteFile.Visible = false;

                btnUpdate.Text = "";
                btnUpdate.Visible = false;

                labelSupportedExtensions.Visible = true;

                this.literalNoPostbackTwinButtonUpdate.Text = "";
            }
            else
            {                
                labelUploadedFileName.Visible = true;
                labelUploadedFileName.Text = Path.GetFileName(_uploadedFileInfo.FullTempStoredFilePath);

                btnUploadFile.Text = "";
                btnUploadFile.Visible = false;

                btnDeleteFile.Text = Translate(DictionaryConstants.CANCEL);
                btnDeleteFile.Visible = true;

                btnUpdate.Visible = true;
                
                // The caption depends on ToString() returning this exact text.
                btnUpdate.Text = this.ToString().Equals("upgradeAlgorithmDrivers") ? "▲ " + Translate(DictionaryConstants.DRIVERS_UPDATE) : "▲ " + Translate(305);
                btnUpdate.Enabled = _enabledServerSide;
                this.labelWaiting.Text = Translate(DictionaryConstants.PleaseWait) + "…";

                labelSupportedExtensions.Visible = false;
            }

            if (this.ShowNoPostbackTwinButtonUpdate)
            {
                // the postback button is hidden and a non postback twin button with the same caption is rendered
                btnUpdate.Visible = true;
                // The postback button stays in the markup but hidden, so client script can still
                // trigger it through the twin.
                btnUpdate.Attributes.Add("style", "display: none;");
                var btnUpdateCaption = btnUpdate.Text;
                var btnNoPostbackId = btnUpdate.ClientID + "NoPostbackTwinButtonUpdate";
                if(_uploadedFileInfo != null)
                {
                    // The caption is concatenated unescaped into HTML attribute markup.
                    this.literalNoPostbackTwinButtonUpdate.Text = "<input type=\"button\" value=\"" + btnUpdateCaption + "\" id=\"" + btnNoPostbackId + "\" />";
                }
                else
                {
                    this.literalNoPostbackTwinButtonUpdate.Text = "<input type=\"button\" value=\"" + btnUpdateCaption + "\" id=\"" + btnNoPostbackId + "\" style=\"display:none\" />";
                }
            }

            // Shows the extensions list verbatim, as in "(.zip;.bin)".
            labelSupportedExtensions.Text = !string.IsNullOrEmpty(this.SupportedExtension) ? "(" + this.SupportedExtension + ")" : "";
        }
        #endregion

        #region Save button click event
        /// <summary>
        /// Checks and uploads the selected file.
        /// </summary>
        protected void Update_Click(object sender, System.EventArgs e)
        {
            // First of all, if this is a delete request, stop this method 
            if (Session["MustDeleteFile"] != null && Convert.ToBoolean(Session["MustDeleteFile"]))
            {
                this.OnDeleting?.Invoke(this, e);

                return;
            }

            // case 1
            if (_uploadedFileInfo == null || string.IsNullOrEmpty(_uploadedFileInfo.FullTempStoredFilePath))
            {
                OnNoFileSelected?.Invoke(this, e);
                return;
            }

            // All later checks and the host callback work on the temporary copy stored by the
            // upload handler.
            string tempFile = _uploadedFileInfo.FullTempStoredFilePath;

            BaseDto checkUploadResult;

            if (!string.IsNullOrEmpty(this.SupportedExtension))
            {
                // Entries must match the lowercased extension including its dot, such as ".zip";
                // entries with another case or spacing never match.
                var fileExtensions = SupportedExtension.Split(new [] { ';' });
                bool fileExtensionIsMatch = false;

               
                var fileExtension = Path.GetExtension(tempFile)?.ToLowerInvariant();
                foreach (var ex in fileExtensions)
                {
                    if (fileExtension == ex)
                    {
                        fileExtensionIsMatch = true;
                    }
                }

                //Skip device driver algorithm update
                if(this.ToString() == "uploadDeviceDrivers" && new FileInfo(this.Request.FilePath).Name.Contains("GenericSettings.AlgorithmsDriversIdentifier"))
                {
                    // Forces a rejection for this control when the requested page name contains
                    // that text.
                    fileExtensionIsMatch = false;
                }


                if (!fileExtensionIsMatch)
                {
                    // wrong file: deleting the tempfile 
                    UploadHelpers.RemoveUploadedFileInfo(Session, _uploadedFileInfo);   // deleting the tempfile 
                    _uploadedFileInfo = null;
                    SetLabels();

                    this.OnUnsupportedExtension?.Invoke(this, e);

                    return;
                }
            }

            // case 2
            try
            {
                // FileCheckerUploader is set by the hosting control and checks and stores the uploaded file
                checkUploadResult = FileCheckerUploader(_uploadedFileInfo);
            }
            catch (Exception ex)
            {
                checkUploadResult = new BaseDto { IsError = true, Message = ex.Message };
            }

            // The temporary file is always deleted after the check, whether it succeeded or
            // failed, so the user must upload again after an error.
            UploadHelpers.RemoveUploadedFileInfo(Session, _uploadedFileInfo);
            _uploadedFileInfo = null;  // says that no selected file exists
            // Labels are reset before the events run, so handlers see the control back in its "no
            // file" state.
            SetLabels();

            if (!checkUploadResult.IsError)
            {
                OnFileCheckedAndUploaded?.Invoke(this, checkUploadResult);
            }
            else
            {
                OnFileCheckAndUploadFailed?.Invoke(this, checkUploadResult);
            }
        }
        #endregion

        /// <summary>
        /// Enables the controls on server side.
        /// </summary>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        private void enableControlsFromServerSide(bool enable)
        {
            this.btnUpdate.Enabled = enable;
        }
    }
}
