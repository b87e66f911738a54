/*
 * Serves a popup for network snapshots: it uploads an XML snapshot or rules file and streams two
 * downloads from the backend API, a snapshot and an offline site. Page_Load wires the upload
 * control's result events to handlers that only write into GeneralMessage1. It also gives the
 * control an uploader delegate that forwards the temporarily stored file to the snapshot upload
 * endpoint. Each download handler copies the backend response's headers and bytes into the page
 * response and then ends it.
 */
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Constants;
using Dalvato.Go.Frontend.Web.ApiClient;
using Dalvato.Go.Presentation.Web.UC;
using RestSharp;
using System;
using System.IO;
using System.Web;
using System.Web.UI.WebControls;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public class Networks_Physical_PopupImportExportSnapshot : WebPage
    {
        #region controls
        protected global::System.Web.UI.WebControls.Label LabelWaitMessage;
        protected UC.LinkButton LinkButtonDownloadSnapshotFile;
        protected UC.LinkButton LinkButtonDownloadOfflineNetwork;
        protected UC.LinkButton ilbClose;
        protected global::System.Web.UI.WebControls.Literal LiteralJsStartupData;
        protected global::System.Web.UI.WebControls.Literal javaScriptPlaceHolder;
        protected global::System.Web.UI.WebControls.Literal jsPlaceHolder;
        protected GeneralMessage GeneralMessage1;
        protected global::System.Web.UI.WebControls.Literal literalBoxSelectTemplate;
        protected UploadFileControl uploadNaming;
        protected global::System.Web.UI.WebControls.Literal litNaming;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow tdSelectTemplate;
        protected global::System.Web.UI.WebControls.Literal litTemplate;
        protected global::System.Web.UI.WebControls.DropDownList DDLTemplates;
        protected PageTitle PageTitle1;
        #endregion

        /// <summary>
        /// Avoid to make the menu visible inside the popup.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            // Requires the master page to contain a control with this ID; a null result from
            // FindControl would throw here.
            this.Master.FindControl("MenuGeneralArea").Visible = false;
            base.OnInit(e);
        }

        #region protected void Page_Load(object sender, EventArgs e)
        protected void Page_Load(object sender, EventArgs e)
        {
            // The two plain events show a translated text, while the two BaseDto events show the
            // Message of the result the upload produced.
            this.uploadNaming.OnNoFileSelected += new EventHandler<EventArgs>(this.UploadNaming_OnNoFileSelected);
            this.uploadNaming.OnUnsupportedExtension += new EventHandler<EventArgs>(this.UploadNaming_OnUnsupportedExtension);
            this.uploadNaming.OnFileCheckedAndUploaded += new EventHandler<BaseDto>(this.UploadNaming_OnUploaded);
            this.uploadNaming.OnFileCheckAndUploadFailed += new EventHandler<BaseDto>(this.UploadNaming_OnFileCheckFailed);
            // Sends the stored path and its bare file name to
            // settings-interfaces/network-physical/snapshot/upload and returns only the response
            // Data; for example a stored path ending in \snap.xml gives FileName "snap.xml".
            this.uploadNaming.FileCheckerUploader = (frontedTempStoreResult) =>
            {
                var argument = new FileUploadDto()
                {
                    FullSourceFilePath = frontedTempStoreResult.FullTempStoredFilePath,
                    FileName = Path.GetFileName(frontedTempStoreResult.FullTempStoredFilePath),
                };

                var uploadNamingFileResult = this.UploadFile<BaseDto>(argument, "settings-interfaces", "network-physical", "snapshot", "upload");
                return uploadNamingFileResult.Data;
            };

            // With view state off, control texts do not round-trip, so SetLabels and SetImages
            // below reassign them on every request.
            this.EnableViewState = false;

            this.SetLabels();
            this.SetImages();

            // The SupportedExtension value set here is also the one inserted into the
            // invalid-extension message by UploadNaming_OnUnsupportedExtension.
            this.uploadNaming.Type = UploadFileType.NetworkNamingSnapshotOrRules;
            this.uploadNaming.SupportedExtension = ".xml";
            this.uploadNaming.Accept = ".xml";

            this.tdSelectTemplate.Visible = false;
        }
        #endregion

        #region protected override void SetImages()
        protected override void SetImages()
        {
            this.uploadNaming.ImageUrl = "/media/img/Others/Upgrade/DeviceTemplates.gif";
        }
        #endregion

        #region protected override void SetLabels()
        protected override void SetLabels()
        {
            this.LabelWaitMessage.Text = SanitizationHelper.Sanitize(this.Translate(1177));
            // Looked up directly by CultureCode in a culture-keyed dictionary rather than through
            // Translate.
            this.literalBoxSelectTemplate.Text = DictionaryConstants.NETWORK_NAMING_RULES[this.CultureCode];
            this.LinkButtonDownloadSnapshotFile.Text = this.Translate(DictionaryConstants.TAKE_SNAPSHOT);
            this.LinkButtonDownloadOfflineNetwork.Text = this.Translate(DictionaryConstants.EXPORT_OFFLINE_SITE);

            this.ilbClose.Text = this.Translate(DictionaryConstants.CLOSE);
            this.uploadNaming.Title = this.Translate(347, 10);
        }
        #endregion

        #region protected override void SetTitle()
        protected override void SetTitle()
        {
        }
        #endregion

        #region GENERAL EVENTS

        private void UploadNaming_OnNoFileSelected(object sender, EventArgs e)
        {
            this.GeneralMessage1.Text = this.Translate(30046);
        }

        private void UploadNaming_OnUnsupportedExtension(object sender, EventArgs e)
        {
            // Events whose sender is not an UploadFileControl leave the message unchanged.
            var uploadControl = sender as UploadFileControl;
            if (uploadControl == null)
            {
                return;
            }

            this.GeneralMessage1.Text = string.Format(this.Translate(DictionaryConstants.FILE_EXTENSION_IS_NOT_VALID), uploadControl.SupportedExtension);
        }

        private void UploadNaming_OnFileCheckFailed(object sender, BaseDto e)
        {
            var uploadControl = sender as UploadFileControl;
            if (uploadControl == null)
            {
                return;
            }
            this.GeneralMessage1.Text = e.Message;
        }

        private void UploadNaming_OnUploaded(object sender, BaseDto e)
        {
            var uploadControl = sender as UploadFileControl;
            if (uploadControl == null)
            {
                return;
            }

            this.GeneralMessage1.Text = e.Message;
            // An error result shows the backend message as a stop message; any other result shows
            // it as information.
            this.GeneralMessage1.Type = e.IsError ? GeneralMessageType.Stop : GeneralMessageType.Info;
        }

        protected void ilbClose_Click(object sender, EventArgs e)
        {
        }
        protected void LinkButtonDownloadSnapshotFile_Click(object sender, EventArgs e)
        {
            // Fetches the snapshot/download endpoint as a raw response with no request body, and
            // the copied headers go out with the unchanged bytes.
            var rawResponse = this.RawRequest<object>("settings-interfaces", "network-physical", false, null, "snapshot", "download");
            this.Response.CopyCustomHeader(rawResponse);
            this.Response.BinaryWrite(rawResponse.RawBytes);
            // Ending the response stops further page processing, so no page markup follows the
            // file bytes.
            this.Response.End();
        }

        protected void LinkButtonDownloadOfflineNetwork_Click(object sender, EventArgs e)
        {
            // Same streaming as the snapshot download, against the download-as-offline-site
            // endpoint.
            var rawResponse = this.RawRequest<object>("settings-interfaces", "network-physical", false, null, "download-as-offline-site");
            this.Response.CopyCustomHeader(rawResponse);
            this.Response.BinaryWrite(rawResponse.RawBytes);
            this.Response.End();
        }
        #endregion
    }
}
