/*
 * A user control that takes an uploaded file, validates it, saves it under FilePath and reports
 * each outcome through events. Update_Click runs its checks in a fixed order: the session delete
 * flag, no file selected, the extension list, the parameter-map slot limit and then FileChecker.
 * At the first failure it raises one event and returns. On success it may move the file to the
 * path the checker returned, optionally clears the target folder, saves the file, logs the user
 * action, stores the saved path in the session and raises OnUploaded. Title, Enabled and ImageUrl
 * write straight through to child controls, and GetScript and GetDisableScript return client
 * script bound to the control's client ids.
 */
using System;
using Dalvato.Go.Business;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using GenericSettigns=Dalvato.Go.BusinessObjects.Settings.GenericSettings.GenericSettings;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Constants;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalvato.Go.Business.UserActivityLogging;

namespace Dalvato.Go.Presentation.Web.UC
{
    using User = Dalvato.Go.Business.Users.User;
    public partial class UpdateFileUpload : WebUserControl
    {
        /// <summary>
        /// Copied into the file input's accept attribute in both OnInit and Page_Load.
        /// </summary>
        public string Accept { get; set; }

        private string _title;
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                // The sanitized text goes to litTitle, while the raw value is kept for the upload
                // log entry.
                litTitle.Text = SanitizationHelper.Sanitize(value);
            }
        }

        public FileType Type { get; set; }
        public string FilePath { get; set; }
        public string ForcedFileName { get; set; }
        public string ImageUrl
        {
            get => uploadLogoImage.ImageUrl;
            set => uploadLogoImage.ImageUrl = value;
        }

        public bool NeedsRestart { get; set; }
        public bool ShowNoPostbackTwinButtonUpdate { get; set; }
        public bool EraseFolderBeforeUpload { get; set; }
        /// <summary>
        /// A semicolon-separated list such as ".dat;.zip" that is also shown in parentheses beside
        /// the button. When it is empty, the extension check and the slot check are both skipped.
        /// </summary>
        public string SupportedExtension { get; set; }

        /// <summary>
        /// Disables the matched inputs when a page-level variable named phase equals 'post', and
        /// enables them otherwise.
        /// </summary>
        public string GetDisableScript()
        {
            return "document.getElements('" + fileUploadContent.ClientId + "')."
                   + "each(function(ifs) { if (phase == 'post') ifs.disabled = 1; else ifs.disabled = 0; });";
        }

        public string GetScript()
        {
            return GetScript(null);
        }

        /// <summary>
        /// With a timeout, the click handler also schedules a page reload; 30 seconds gives
        /// setTimeout(..., 30000). Without one, that part is empty. The handler relies on hideMenu,
        /// displayButtons and an element with id fileLoader existing on the page.
        /// </summary>
        public string GetScript(TimeSpan? timeout)
        {
            var timeoutScript = timeout.HasValue ? $"setTimeout(\"location.reload(true);\", {timeout.Value.TotalMilliseconds});" : "";

            var script = "var aa=$('" + btnUpdate.ClientId + "'); "
                         + "\r\naa.addEvent('click', function() { "
                         + "\r\n    hideMenu(); "
                         + "\r\n    $('fileLoader').setStyle('display', ''); "
                         + "\r\n    document.getElement('div.generalmessage').setStyle('display', 'none'); "
                         + "\r\n    this.disabled = 1; "
                         + "\r\n    " + timeoutScript + " "
                         + "\r\n    displayButtons('post'); "
                         + "\r\n});";
            return script;
        }

        /// <summary>
        /// Defaults to true. The setter pushes the value to both the button and the file input.
        /// </summary>
        private bool _enabledServerSide = true;

        public bool Enabled
        {
            get => _enabledServerSide;
            set
            {
                _enabledServerSide = value;
                enableControlsFromServerSide(value);
            }
        }

        private Func<string, FileCheckResult> _fileChecker;

        /// <summary>
        /// When no checker has been assigned, a default is created once and cached. It returns the
        /// same path with no message, so the file is valid and is never moved.
        /// </summary>
        public Func<string, FileCheckResult> FileChecker
        {
            get => _fileChecker ?? (_fileChecker = (path) => new FileCheckResult { FilePath = path });
            set => _fileChecker = value;
        }

        /// <summary>
        /// A result is valid exactly when InvalidFileMessage is null or empty. A FilePath that
        /// differs from the input causes a move, and ValidFileWarningMessage is passed to SaveAs.
        /// </summary>
        public struct FileCheckResult
        {
            public bool IsValid => string.IsNullOrEmpty(InvalidFileMessage);
            public string FilePath { get; set; }
            public string InvalidFileMessage { get; set; }
            public string ValidFileWarningMessage { get; set; }
        }

        public enum FileType
        {
            Undefined = 0,
            NetworkNamingSnapshot = 1,
            NetworkNamingRules = 2,
            AlarmCategories = 3,
            ParameterPartialMap = 4,
            ScheduledActionsFileMap = 5,
            ApplicationFile = 6,
            OperatingSystem = 7,
            Language = 8,
            Upgrader = 9,
            NetworkNamingSnapshotOrRules = 10,
            LayoutFile = 11,
            Tools = 12,
            AlgorithmPackage = 13,
            AlgorithmPackageUpgrade = 14,
            ResourceSetTemplate = 15,
            OfflineSite = 16
        }


        #region Events

        public event EventHandler<EventArgs> OnFullParameterMapFileSlots;

        public event EventHandler<EventArgs> OnDeleting;

        public event EventHandler<EventArgs> OnNoFileSelected;

        public event EventHandler<EventArgs> OnUnsupportedExtension;

        public event EventHandler<EventArgs<FileCheckResult>> OnFileCheckFailed;

        public event EventHandler<EventArgs<FileUpload>> OnUploaded;
        #endregion

        private void enableControlsFromServerSide(bool enable)
        {
            btnUpdate.Enabled = enable;
            fileUploadContent.Enabled = enable;
        }

        #region Event handlers

        /// <summary>
        ///     On init method.
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected internal override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            fileUploadContent.Attributes["accept"] = Accept;
        }

        /// <summary>
        ///     Event call when page is loading.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">EventArgs</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            SetLabels();
            fileUploadContent.Attributes["accept"] = Accept;
        }

        #endregion

        #region Control state

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            // Uses the drivers-update text when ToString() returns "upgradeAlgorithmDrivers";
            // otherwise it uses dictionary entry 305.
            btnUpdate.Text = ToString().Equals("upgradeAlgorithmDrivers")
                ? Translate(DictionaryConstants.DRIVERS_UPDATE)
                : Translate((short)305);
            labelSupportedExtensions.Text = !string.IsNullOrEmpty(SupportedExtension)
                ? "(" + SupportedExtension + ")"
                : "";
            // When the twin button is requested, the real button is hidden with an inline style. A
            // plain input button with the same text and the id suffix "NoPostbackTwinButtonUpdate"
            // is emitted in its place.
            if (!ShowNoPostbackTwinButtonUpdate)
            {
                return;
            }
            btnUpdate.Attributes.Add("style", "display: none;");
            var btnText = btnUpdate.Text;
            var btnId = btnUpdate.ClientId + "NoPostbackTwinButtonUpdate";
            literalNoPostbackTwinButtonUpdate.Text =
                "<input type=\"button\" "
              + "value=\"" + btnText + "\" id=\"" + btnId + "\" />";
        }

        #endregion

        protected void Update_Click(object sender, EventArgs e)
        {
            // A true "MustDeleteFile" session flag raises OnDeleting and skips all upload
            // handling.
            if (Session["MustDeleteFile"] != null && Convert.ToBoolean(Session["MustDeleteFile"]))
            {
                OnDeleting?.Invoke(this, e);
                return;
            }

            if (!fileUploadContent.HasFile)
            {
                // Unlike the other events, the sender here is the file input rather than this
                // control.
                OnNoFileSelected?.Invoke(fileUploadContent, e);
                return;
            }

            if (!string.IsNullOrEmpty(SupportedExtension)) {

                var exts = SupportedExtension.Split(';');
                bool ext_ok = false;
                // The extension is lowercased, so "Map.DAT" becomes ".dat", and list entries are
                // compared exactly. Entries therefore need to be lowercase and include the leading
                // dot.
                var ext = System.IO.Path.GetExtension(Request.FilePath)?.ToLowerInvariant();
                foreach (var x in exts) if (ext == x) ext_ok = true;

                // For the "uploadDeviceDrivers" instance, a file whose name contains
                // AlgorithmsDriversIdentifier is rejected even when its extension is listed.
                if ((ToString()=="uploadDeviceDrivers") && (new System.IO.FileInfo(Request.FilePath).Name.Contains(GenericSettigns.AlgorithmsDriversIdentifier))) ext_ok = false;

                if (!ext_ok) {
                    System.IO.File.Delete(Request.FilePath);
                    OnUnsupportedExtension?.Invoke(this, e);
                    return;
                }

                // A ".dat" upload stops when ParameterMapsFolder already holds five or more
                // top-level files of any kind. The uploaded file is not deleted on this path.
                if (ext == ".dat") {
                    System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(Paths.ParameterMapsFolder);
                    System.IO.FileInfo[] files = dir.GetFiles();
                    int x = files.Length;
                    if (x >= 5) {
                        OnFullParameterMapFileSlots?.Invoke(this, e);
                        return;
                    }
                }
            }

            // The checker runs only after every earlier check has passed.
            var checkResult = FileChecker(Request.FilePath);
            if (!checkResult.IsValid)
            {
                System.IO.File.Delete(Request.FilePath);
                OnFileCheckFailed?.Invoke(this, new EventArgs<FileCheckResult>(checkResult));
                return;
            }
            // Overwrites any file already at the checker's path, then updates Request.FilePath so
            // that the saved name and the log entry use the new path.
            if (checkResult.FilePath != Request.FilePath)
            {
                if (System.IO.File.Exists(checkResult.FilePath))
                    System.IO.File.Delete(checkResult.FilePath);
                System.IO.File.Move(Request.FilePath, checkResult.FilePath);
                Request.FilePath = checkResult.FilePath;
            }

            // The folder is cleaned before the save, so the new file is never removed by the
            // cleaning.
            if (EraseFolderBeforeUpload)
                FileSystemHelper.CleanFolder(FilePath);

            // The saved name is ForcedFileName when it is set, and otherwise the name of the
            // current, possibly moved, file.
            var serverFilePath = string.IsNullOrEmpty(ForcedFileName)
                                     ? System.IO.Path.Combine(FilePath, System.IO.Path.GetFileName(Request.FilePath) ?? throw new System.InvalidOperationException())
                                     : System.IO.Path.Combine(FilePath, ForcedFileName);
            fileUploadContent.SaveAs(serverFilePath, checkResult.ValidFileWarningMessage);

            var user = Session["WebUser"] as User;
            // The log records the title, the Type name and the possibly moved upload path, not
            // serverFilePath.
            UserAction.Instance.Trace(user, UserActivityLoggingType.Upgrade, UserActivityLoggingMessages.UploadFile, new UploadFileInfo(Title, Type.ToString(), Request.FilePath));
            Session["LastSentFile"] = serverFilePath;

            OnUploaded?.Invoke(this, new EventArgs<FileUpload>(fileUploadContent));
        }
    }
}
