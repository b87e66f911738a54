/*
 * Serves a popup that lists resource set templates and lets the user upload, download or delete
 * them through the backend API. Page_Load loads the current list into _dto, wires the upload
 * control's events and uploader delegate, and renders _dto as a startup script variable for
 * client-side code. A successful upload and a delete replace _dto with the list the backend
 * returns and re-render that script. Download streams the backend's file for the chosen IDs.
 * Delete and download take those IDs from a comma-separated post event argument that
 * parseIntListFromSingleParameterEventArgument turns into integers.
 */
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Business.ResourceSetTemplate;
using Dalvato.Go.Constants;
using Dalvato.Go.Frontend.Web.ApiClient;
using Dalvato.Go.Presentation.Web.UC;
using RestSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI.WebControls;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public class Networks_Physical_PopupImportExportTemplate : WebPage
    {
        #region private field
        /// <summary>
        /// Current template list: loaded in Page_Load, replaced after a successful upload or a
        /// delete, and read by SetJsStartupData.
        /// </summary>
        private Dto<List<ResourceSetTemplateDto>> _dto;
        /// <summary>
        /// Shared by all requests and used only to turn the template list into JSON.
        /// </summary>
        internal static readonly JavaScriptSerializer JsSerializer = new JavaScriptSerializer();
        #endregion

        #region controls
        protected global::System.Web.UI.WebControls.Label LabelWaitMessage;
        protected UC.LinkButton LinkButtonUploadTemplateFile;
        protected UC.LinkButton LinkButtonDownloadTemplateFile;
        protected UC.LinkButton LinkButtonDeleteTemplate;
        protected UC.LinkButton LinkButtonCancel;
        protected UC.LinkButton ilbClose;
        protected global::System.Web.UI.WebControls.Literal LiteralJsStartupData;
        protected global::System.Web.UI.WebControls.Literal literalBoxSelectTemplate;
        protected global::System.Web.UI.WebControls.Literal javaScriptPlaceHolder;
        protected UploadFileControl uploadTemplate;
        protected global::System.Web.UI.WebControls.Literal litNamingRules;
        protected GeneralMessage GeneralMessage1;
        protected global::System.Web.UI.WebControls.Label LabelTemplateToDownloadColumnHeader;
        protected global::System.Web.UI.WebControls.Literal TableHeaderLabelId;
        protected global::System.Web.UI.WebControls.Literal TableHeaderLabelName;
        protected PageTitle PageTitle1;
        #endregion

        /// <summary>
        /// Avoid to make the menu visible inside the popup.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            this.Master.FindControl("MenuGeneralArea").Visible = false;
            base.OnInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Must be loaded before SetJsStartupData at the end of Page_Load reads it; postback
            // click handlers, which ASP.NET runs after Page_Load, can overwrite it.
            this._dto = this.Get<Dto<List<ResourceSetTemplateDto>>>("settings-interfaces", "templates").Data;
            this.EnableViewState = false;

            this.SetLabels();
            this.SetImages();

            this.uploadTemplate.OnNoFileSelected += new EventHandler<EventArgs>(this.UploadTemplate_OnNoFileSelected);
            this.uploadTemplate.OnUnsupportedExtension += new EventHandler<EventArgs>(this.UploadTemplate_OnUnsupportedExtension);
            this.uploadTemplate.OnFileCheckAndUploadFailed += new EventHandler<BaseDto>(this.UploadTemplate_OnFileCheckAndUploadFailed);
            this.uploadTemplate.OnFileCheckedAndUploaded += new EventHandler<BaseDto>(this.UploadTemplate_OnFileCheckAndUploaded);
            this.uploadTemplate.Type = UploadFileType.ResourceSetTemplate;
            this.uploadTemplate.SupportedExtension = ".xml";
            this.uploadTemplate.Accept = ".xml";
            // Uploads typed as a template list, so a successful result carries the updated list
            // that UploadTemplate_OnFileCheckAndUploaded casts and keeps.
            this.uploadTemplate.FileCheckerUploader = (frontedTempStoreResult) =>
            {
                var uploadTemplateArgument = new FileUploadDto()
                {
                    FileName = Path.GetFileName(frontedTempStoreResult.FullTempStoredFilePath),
                    FullSourceFilePath = frontedTempStoreResult.FullTempStoredFilePath
                };

                var uploadTemplateResult = this.UploadFile<Dto<List<ResourceSetTemplateDto>>>(uploadTemplateArgument, "settings-interfaces", "templates", "upload");
                return uploadTemplateResult.Data;
            };

            // Renders the list loaded above; handlers that change _dto or the message call it
            // again so the emitted script matches the final state.
            this.SetJsStartupData();

        }

        #region GENERAL EVENTS

        private void UploadTemplate_OnUnsupportedExtension(object sender, EventArgs e)
        {

            var uploadControl = sender as UploadFileControl;
            if (uploadControl == null)
            {
                return;
            }

            this.GeneralMessage1.Text = string.Format(this.Translate(DictionaryConstants.FILE_EXTENSION_IS_NOT_VALID), uploadControl.SupportedExtension);
            SetJsStartupData();
        }

        private void UploadTemplate_OnFileCheckAndUploadFailed(object sender, BaseDto e)
        {
            var uploadControl = sender as UploadFileControl;
            if (uploadControl == null)
            {
                return;
            }

            this.GeneralMessage1.Text = e.Message;
            this.SetJsStartupData();
        }

        private void UploadTemplate_OnFileCheckAndUploaded(object sender, BaseDto e)
        {
            var uploadControl = sender as UploadFileControl;
            if (uploadControl == null)
            {
                return;
            }

            if (!e.IsError)
            {
                // The cast expects the event argument to be the template list returned by the
                // uploader set in Page_Load; adopting it makes the script below show that list.
                this._dto = (Dto<List<ResourceSetTemplateDto>>)e;
                this.GeneralMessage1.Text = this.Translate(841);
                this.GeneralMessage1.Type = GeneralMessageType.Info;
            }
            else
            {
                // Replaces the backend message with a generic failure text, unlike the
                // check-failed handler, which shows e.Message as is.
                this.GeneralMessage1.Text = this.Translate(DictionaryConstants.THE_OPERATION_HAS_FAILED);
                this.GeneralMessage1.Type = GeneralMessageType.Stop;
            }


            this.SetJsStartupData();
        }

        private void UploadTemplate_OnNoFileSelected(object sender, EventArgs e)
        {
            this.GeneralMessage1.Text = this.Translate(30046);
        }

        private void SetJsStartupData()
        {
            // Wraps the list in an anonymous object, so the script gets an object such as
            // {"Data":[...]} rather than a bare array; an empty list gives {"Data":[]}.
            var data = new { Data = this._dto.Data };
            string dataAsJsonString = JsSerializer.Serialize(data);
            string scriptTemplate = @"<script> var startUpData = {0};</script>";
            // Each call overwrites the literal, so the last call in a request decides the global
            // startUpData value the browser sees.
            this.LiteralJsStartupData.Text = string.Format(scriptTemplate, dataAsJsonString);
        }
        #endregion

        #region protected override void SetImages()
        protected override void SetImages()
        {
            this.uploadTemplate.ImageUrl = "/media/img/Others/Upgrade/DeviceTemplates.gif";
        }
        #endregion

        #region protected override void SetLabels()
        protected override void SetLabels()
        {
            this.LinkButtonDownloadTemplateFile.Text = this.Translate(DictionaryConstants.DEVICE_RESOURCES_TEMPLATE_DOWNLOAD_TEMPLATES);
            this.LinkButtonUploadTemplateFile.Text = this.Translate(DictionaryConstants.EXPORT_TEMPLATES);
            this.LinkButtonDeleteTemplate.Text = this.Translate(66);
            this.LinkButtonCancel.Text = this.Translate(DictionaryConstants.CANCEL);
            this.ilbClose.Text = this.Translate(DictionaryConstants.CLOSE);
            this.LabelWaitMessage.Text = SanitizationHelper.Sanitize(this.Translate(1177));
            // Looked up directly by CultureCode in a culture-keyed dictionary rather than through
            // Translate, then sanitized like the other texts.
            this.literalBoxSelectTemplate.Text = SanitizationHelper.Sanitize(DictionaryConstants.SELECT_A_DEVICE_TEMPLATE[this.CultureCode]);
            this.LabelTemplateToDownloadColumnHeader.Text = SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.DEVICE_RESOURCES_TEMPLATE_SELECT_TEMPLATE_TO_DOWNLOAD));
            this.uploadTemplate.Title = SanitizationHelper.Sanitize(this.Translate(347, 10));
            this.TableHeaderLabelId.Text = SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.ID));
            this.TableHeaderLabelName.Text = SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.NAME));
        }
        #endregion

        #region protected override void SetTitle()
        protected override void SetTitle()
        {
        }
        #endregion

        protected void ilbClose_Click(object sender, EventArgs e)
        {
        }

        protected void LinkButtonDeleteTemplate_Click(object sender, EventArgs e)
        {
            // A post argument without the templateIdList: key yields an empty list, which is still
            // posted to the delete endpoint.
            List<int> templatesToDelete = parseIntListFromSingleParameterEventArgument(this.Request, "templateIdList:");

            var deleteResult = this.Post<List<int>, List<ResourceSetTemplateDto>>(templatesToDelete, "settings-interfaces", "templates", "delete");

            // The backend's reply replaces the list so the re-rendered script shows the remaining
            // templates.
            this._dto = deleteResult.Data;

            this.SetJsStartupData();
        }

        protected void LinkButtonDownloadTemplateFile_Click(object sender, EventArgs e)
        {
            List<int> templatesToDownload = parseIntListFromSingleParameterEventArgument(this.Request, "templateIdList:");
            // The IDs travel as an array in InputListDto; the reply's headers and bytes are then
            // written out and the response ended so no page markup follows the file.
            var argument = new InputListDto<int>() { list = templatesToDownload.ToArray() };
            var rawResponse = this.RawRequest<InputListDto<int>>("settings-interfaces", "templates", false, argument, "download");
            this.Response.CopyCustomHeader(rawResponse);
            this.Response.BinaryWrite(rawResponse.RawBytes);
            this.Response.End();
        }

        /// <summary>
        /// Reads the value at postEventArgumentID, removes every occurrence of the key and parses
        /// the comma-separated rest. For example "templateIdList:3,,7,x" becomes "3,,7,x",
        /// splitting drops the empty entry, and "x" fails TryParse and is skipped, giving [3, 7]. A
        /// null value or one without the key gives an empty list; duplicate IDs are kept in order.
        /// </summary>
        private static List<int> parseIntListFromSingleParameterEventArgument(HttpRequest PageRequest, string keyToDetectAndRemove)
        {
            List<int> optionStuffResult = new List<int>();
            string optionsString = PageRequest[postEventArgumentID];
            if (optionsString != null && optionsString.Contains(keyToDetectAndRemove))
            {
                foreach (var optionIDAsString in optionsString.Replace(keyToDetectAndRemove, "").Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                {
                    int id = 0;
                    if (int.TryParse(optionIDAsString, out id))
                    {
                        optionStuffResult.Add(id);
                    }
                }
            }
            return optionStuffResult;
        }
    }
}
