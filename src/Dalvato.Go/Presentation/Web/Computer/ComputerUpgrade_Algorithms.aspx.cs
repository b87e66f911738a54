/*
 * Shows the algorithm driver packages installed on the computer as an HTML table and lets the user
 * upload a new package, upgrade drivers from a package, or remove one. Each request starts in
 * Page_Load. It fetches the current list from the "computer/upgrade-algorithms" endpoint and sends
 * the user to the upgrade page when the licence does not enable algorithms. It then wires both
 * upload controls, renders the table, and handles the Cancel and DeleteAlgorithm query parameters.
 * The upload controls call back through the FileCheckerUploader delegate and the events wired in
 * InitializeControls. Each successful upload or deletion re-renders the table from the list the
 * server returns.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.UC;

#endregion

namespace Dalvato.Go.Presentation.Web.Computer
{
    public partial class ComputerUpgrade_Algorithms : WebPage
    {
        /// <summary>
        /// Query-string key that each row's Remove button puts in its URL together with that row's
        /// slot id; Page_Load reads it back to start ManageDeletion.
        /// </summary>
        private const string DeleteAlgorithmUrlParamKey = "DeleteAlgorithm";
        private const string PageName = "ComputerUpgrade_Algorithms.aspx";
        /// <summary>
        /// Both upload controls, rebuilt by InitializeControls on every request so the loop there
        /// can treat them alike.
        /// </summary>
        private List<UploadFileControl> _uploadControls;
        public override string RouteId => "computer-upgrade";
        protected override int BusinessFunctionId => 6;

        protected void Page_Load(object sender, EventArgs e)
        {            
            var response = Get<Dto<ComputerUpgradeAlgorithmsDto>>("computer", "upgrade-algorithms");

            var dto = response.Data;
            // A missing AlgorithmStatus counts as not licensed, because the null-conditional
            // result is null and null is not equal to true.
            if (dto.AlgorithmStatus?.IsAlgorithmEnabledByLicence != true)
            {
                Response.Redirect("/Computer/ComputerUpgrade.aspx");
                return;
            }

            // Past the check above this value is true, so the subtab shows the algorithm tab
            // whenever this line is reached.
            var isAlgorithmSupportedByApplicationLicense = dto.AlgorithmStatus?.IsAlgorithmEnabledByLicence == true;
            SubtabComputerUpgrade1.ShowAlgorithmTab(isAlgorithmSupportedByApplicationLicense);
                 
            PopupStartStop.IncludeModalPopupCss(modalPopupCSSLink);

            // Handlers and upload delegates are attached on every request, because subscriptions
            // made on an earlier request do not carry over to this page instance.
            InitializeControls();
            SetLabels();
            SetImages();

            // Cancel=1 discards the last sent file before the table is drawn.
            if (Request.QueryString["Cancel"] == "1") DeleteFile();
            // The table is first drawn from the list fetched above; a deletion below replaces it
            // with the server's updated list.
            ManageAlgorithmDriversSlots(dto.Result.AlgorithmsFiles);

            if (Request.QueryString[DeleteAlgorithmUrlParamKey] != null)
            {
                // A value that is not a whole number from 0 to 65535 makes Convert.ToUInt16 throw
                // before ManageDeletion runs.
                var slot = Convert.ToUInt16(Request.QueryString[DeleteAlgorithmUrlParamKey]);
                ManageDeletion(slot, dto.Result.AlgorithmsFiles);
            }
        }

        protected override void SetImages()
        {
            uploadAlgorithmDrivers.ImageUrl = "/media/img/Others/Upgrade/Device.gif";
        }

        protected override void SetLabels()
        {
            litCancelUpgrade.Text = Translate(DictionaryConstants.CANCEL);
            litLoadingInProgress.Text = DictionaryConstants.SENDING_FILE_TO_SERVER_PLEASE_WAIT[CultureCode];
            literalBoxTitle.Text = Translate(DictionaryConstants.ALGORITHMS_DRIVERS);
            uploadAlgorithmDrivers.Title = Translate(DictionaryConstants.NEW);
            upgradeAlgorithmDrivers.Title = Translate(DictionaryConstants.DRIVERS_UPDATE);
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.COMPUTER));
            PageTitle1.AddLevel(Translate(DictionaryConstants.UPGRADE));
        }

        #region Private

        /// <summary>
        /// Deletes the file at the request's own path and the file whose path
        /// Session["LastSentFile"] holds, ignoring any exception raised while deleting. The finally
        /// block also runs after the early returns, so both session keys are reset and the upload
        /// error message is shown even when no file existed.
        /// </summary>
        private void DeleteFile()
        {
            try
            {
                if (File.Exists(Request.FilePath)) File.Delete(Request.FilePath);

                var filename = Session["LastSentFile"] as string;
                if (string.IsNullOrEmpty(filename)) return;

                if (!File.Exists(filename)) return;
                File.Delete(filename);
            }
            catch
            {
            }

            finally
            {
                Session["MustDeleteFile"] = false;
                Session["LastSentFile"] = string.Empty;
                GeneralMessage1.Text = Translate(DictionaryConstants.ERROR_UPLOADING_FILE_1);
            }
        }

        /// <summary>
        /// Sets up both upload controls in the same way, then gives each its own Type and the
        /// zip-only accept filter and extension.
        /// </summary>
        private void InitializeControls()
        {
            _uploadControls = new List<UploadFileControl> { uploadAlgorithmDrivers, upgradeAlgorithmDrivers };

            foreach (var uploadControl in _uploadControls)
            {
                uploadControl.OnFileCheckedAndUploaded += ucUpdateFileUpload_OnUploaded;
                uploadControl.OnNoFileSelected += uploadControl_OnNoFileSelected;
                uploadControl.OnUnsupportedExtension += uploadControl_OnUnsupportedExtension;
                uploadControl.OnDeleting += uploadControl_OnDeleting;
                uploadControl.OnFileCheckAndUploadFailed += uploadControl_OnFileNameCheckFailed;
                uploadControl.Type = UploadFileType.Undefined;
                uploadControl.Enabled = true;

                // The delegate reads uploadControl.Type when the control invokes it, not when the
                // delegate is created, so the Type values set after this loop decide the action.
                // AlgorithmPackage posts to "upload", AlgorithmPackageUpgrade posts to "upgrade",
                // and Undefined would leave the action empty. Each iteration captures its own
                // uploadControl.
                uploadControl.FileCheckerUploader = frontedTempStoreResult =>
                {
                    var fileUpload = new FileUploadDto
                    {
                        FullSourceFilePath = frontedTempStoreResult.FullTempStoredFilePath,
                        FileName = Path.GetFileName(frontedTempStoreResult.FullTempStoredFilePath)
                    };

                    var action = string.Empty;
                    switch (uploadControl.Type)
                    {
                        case UploadFileType.AlgorithmPackage: action = "upload"; break;
                        case UploadFileType.AlgorithmPackageUpgrade: action = "upgrade"; break;
                    }

                    var response =
                        UploadFile<Dto<ComputerUpgradeAlgorithmsDto>>(fileUpload, "computer",
                            "upgrade-algorithms", action);

                    return response.Data;
                };
            }

            uploadAlgorithmDrivers.Type = UploadFileType.AlgorithmPackage;
            uploadAlgorithmDrivers.Accept = ".zip,application/octet-stream,application/zip,application/x-zip,application/x-zip-compressed,multipart/x-zip";
            uploadAlgorithmDrivers.SupportedExtension = ".zip";
            
            upgradeAlgorithmDrivers.Type = UploadFileType.AlgorithmPackageUpgrade;
            upgradeAlgorithmDrivers.Accept = ".zip,application/octet-stream,application/zip,application/x-zip,application/x-zip-compressed,multipart/x-zip";
            upgradeAlgorithmDrivers.SupportedExtension = ".zip";
        }

        /// <summary>
        /// Builds the whole driver table as HTML and assigns it to litAlgorithmDrivers, replacing
        /// whatever an earlier call wrote.
        /// </summary>
        private void ManageAlgorithmDriversSlots(List<ComputerControllerDriverInfoDto> drivers)
        {
            var html = new StringBuilder();

            html.Append("<thead>");
            html.Append("<tr>");
            html.Append("<th></th>");
            html.Append("<th>" + Translate(DictionaryConstants.FILE_NAME) + "</th>");
            html.Append("<th>" + Translate(DictionaryConstants.PROTOCOL) + "</th>");
            html.Append("<th>" + Translate(DictionaryConstants.IN_USE) + "</th>");
            html.Append("<th></th>");
            html.Append("</tr>");
            html.Append("</thead>");
            html.Append("<tbody>");

            // counter is the 1-based row number shown to the user; it differs from SlotId, which
            // identifies the driver for deletion.
            var counter = 0;
            // OrderBy puts false before true, so drivers in use come first, and because the sort
            // is stable it keeps the server's order within each group. For [A unused, B in use], B
            // becomes row 1 and A becomes row 2.
            foreach (var algorithm in drivers.OrderBy(d => !d.IsItInUse))
            {
                counter++;

                var name = algorithm.DriverName;
                var slotId = algorithm.SlotId;
                // Tooltip text: each model on its own line, then a blank line and the driver Id; a
                // null Models list leaves only the Id part.
                var models = string.Join(" \n", algorithm.Models ?? new List<string>()) + "\n \n Id: " + algorithm.Id;
                var index = counter.ToString();
                // Entries that are not drivers get an asterisk after their number and a hover text
                // on that cell.
                var notADriverMessage = algorithm.IsItADriver ? "" : "Not a driver";
                var wrongExtension = algorithm.IsItADriver ? "" : "*";
                var wasted = algorithm.IsItInUse ? "checked" : "";

                html.Append(string.Format("<tr class=\"highlightingRow\" title=\"{0}\">", HttpUtility.HtmlEncode(models)));
                html.Append(string.Format("<td title=\"{0}\">{1}{2}</td>", notADriverMessage, index, wrongExtension));
                html.Append(string.Format("<td>{0}</td>", HttpUtility.HtmlEncode(name)));
                html.Append(string.Format("<td>{0}</td>", algorithm.NetworkProtocol));
                // The checkbox only displays IsItInUse; returning false from onclick stops the
                // user from toggling it.
                html.Append(string.Format("<td style=\"text-align:center\"><input type=\"checkbox\" {0} onclick=\"return false\"></td>", wasted));

                html.Append("<td>");
                // The Remove button reloads this page with DeleteAlgorithm set to the slot id, so
                // the deletion itself happens in the next Page_Load.
                html.Append(string.Format("<input type=\"button\" id=\"btnExecute{0}\" name=\"btnExecute{1}\" onClick=\"javascript: window.location='{2}?{3}={4}'\" value=\"{5}\"></button>", slotId, slotId, PageName, DeleteAlgorithmUrlParamKey, slotId, Translate(DictionaryConstants.REMOVE)));
                html.Append("</td>");

                html.Append("</tr>");
            }

            html.Append("</tbody>");

            litAlgorithmDrivers.Text = html.ToString();
        }

        /// <summary>
        /// Finds the driver by slot and posts it to the "delete" action; an unknown slot returns
        /// without posting or redirecting. Any exception from the post is swallowed. Either way the
        /// finally block redirects to this page without the query string, so the next load fetches
        /// a fresh list and carries no DeleteAlgorithm key.
        /// </summary>
        private void ManageDeletion(int slotToDelete, List<ComputerControllerDriverInfoDto> fileList)
        {
            var computerDriver = fileList.FirstOrDefault(x => x.SlotId == slotToDelete);
            if (computerDriver == null)
            {
                return;
            }

            try
            {
                var response = Post<ComputerControllerDriverInfoDto, ComputerUpgradeAlgorithmsDto>(computerDriver,
                    "computer", "upgrade-algorithms", "delete");

                ManageAlgorithmDriversSlots(response.Data.Result.AlgorithmsFiles);
            }
            catch (Exception)
            {
            }

            finally
            {
                SamePageRedirectWithoutQueryString();
            }
        }

        /// <summary>
        /// Expects the event payload to be a Dto&lt;ComputerUpgradeAlgorithmsDto&gt;, and any other
        /// BaseDto makes the cast throw. Shows the server's message when it sent one, otherwise the
        /// translated upload-complete text.
        /// </summary>
        private void ucUpdateFileUpload_OnUploaded(object sender, BaseDto e)
        {
            if (!(sender is UploadFileControl)) return;

            var response = (Dto<ComputerUpgradeAlgorithmsDto>)e;
            ManageAlgorithmDriversSlots(response.Result.AlgorithmsFiles);
            GeneralMessage1.Text = string.IsNullOrEmpty(response.Message)
                ? DictionaryConstants.FILE_HAS_BEEN_UPLOADED[CultureCode]
                : response.Message;
        }

        /// <summary>
        /// Removing a pending upload goes through DeleteFile, which also resets the session keys
        /// and shows the upload error message.
        /// </summary>
        private void uploadControl_OnDeleting(object sender, EventArgs e)
        {
            DeleteFile();
        }

        private void uploadControl_OnFileNameCheckFailed(object sender, BaseDto e)
        {
            if (!(sender is UploadFileControl)) return;

            GeneralMessage1.Text = e.Message;
        }

        private void uploadControl_OnNoFileSelected(object sender, EventArgs e)
        {
            GeneralMessage1.Text = Translate(DictionaryConstants.SELECT_A_FILE);
        }

        private void uploadControl_OnUnsupportedExtension(object sender, EventArgs e)
        {
            var uc = sender as UploadFileControl;
            if (uc == null) return;

            // The translated text takes the control's extension as {0}, which is ".zip" for both
            // controls set up in InitializeControls.
            GeneralMessage1.Text = string.Format(Translate(DictionaryConstants.FILE_EXTENSION_IS_NOT_VALID), uc.SupportedExtension);
        }

        #endregion
    }
}
