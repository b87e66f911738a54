/*
 * Code-behind for a popup that manages offline sites. It lists them, creates one, renames,
 * deletes, exports the selected sites and imports an XML file. Page_Load fetches the site list
 * from the settings-interfaces/network-offline API, fills labels, wires the upload control's
 * events and supplies it an uploader delegate. Every path that re-renders the list goes through
 * SetJsStartupData, which writes a script block defining startUpData. On a postback, Page_Load
 * runs before the click handler, so a handler's later call replaces the list Page_Load wrote.
 * Rename, delete and export take the selected sites from the posted event argument via
 * parseIntListFromSingleParameterEventArgument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalvato.Go.Frontend.Web;
using System.Web.Script.Serialization;
using System.IO;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.BackgroundThreadDto;
using Dalvato.Go.Frontend.Web.ApiClient;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_Offline_PopupManageOfflineSites : WebPage
    {
        protected override void OnInit(EventArgs e)
        {
            // Hides the master page's general menu area for this popup, before the base
            // initialization runs.
            Master.FindControl("MenuGeneralArea").Visible = false;
            base.OnInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // View state is off, so nothing from the previous request is restored and the site
            // list is fetched again on every request.
            EnableViewState = false;
            
            var page = Get<Dto<NetworkOfflineSitesDto>>("settings-interfaces", "network-offline", "sites", null);
            var dto = page.Data;
            SetLabels();
            SetImages();

            uploadFile.OnFileCheckedAndUploaded += UploadFile_OnUploaded;
            // The lambda captures the list fetched here, so an unsupported extension can re-render
            // the list without a second request.
            uploadFile.OnUnsupportedExtension += (a,b)=>UploadFile_OnUnsupportedExtension(a,b,dto);
            uploadFile.OnFileCheckAndUploadFailed += UploadFile_OnFileCheckFailed;
            uploadFile.OnNoFileSelected += UploadFile_OnNoFileSelected;
            uploadFile.Type = UploadFileType.OfflineSite;
            uploadFile.SupportedExtension = ".xml";
            // The control calls this delegate with the temp-stored file. It wraps the stored path
            // and its bare file name in a FileUploadDto and sends it to the site-upload route. The
            // BaseDto it returns then reaches the control's success or failure events.
            uploadFile.FileCheckerUploader = (FrontendTempFileStoreResult frontedTempStoreResult) =>
                {
                    var dto2 = new FileUploadDto()
                        {
                            FullSourceFilePath = frontedTempStoreResult.FullTempStoredFilePath,
                            FileName = Path.GetFileName(frontedTempStoreResult.FullTempStoredFilePath)
                        };
                    return this.UploadFile<BaseDto>(dto2, "settings-interfaces", "network-offline", "site-upload", null).Data;
                };

            SetJsStartupData(dto.Data);
        }

        private void UploadFile_OnFileCheckFailed(object sender, BaseDto e)
        {
            // Events from anything other than an UploadFileControl are ignored, leaving the
            // message and list as Page_Load set them.
            if (!(sender is UploadFileControl)) return;
            GeneralMessage1.Text = e.Message;
            //restart the procedure
            var page = Get<Dto<NetworkOfflineSitesDto>>("settings-interfaces", "network-offline", "sites", null);
            var dto = page.Data;
            SetJsStartupData(dto.Data);

        }

        /// <summary>
        /// The extra dto parameter is the list captured in Page_Load, and SupportedExtension
        /// (".xml") fills the translated message's placeholder.
        /// </summary>
        private void UploadFile_OnUnsupportedExtension(object sender, EventArgs e, Dto<NetworkOfflineSitesDto> dto)
        {
            var uploadControl = sender as UploadFileControl;
            if (uploadControl == null) return;
            GeneralMessage1.Text = string.Format(Translate(DictionaryConstants.FILE_EXTENSION_IS_NOT_VALID), uploadControl.SupportedExtension);
            SetJsStartupData(dto.Data);
        }

        private void UploadFile_OnUploaded(object sender, BaseDto e)
        {
            if (!(sender is UploadFileControl)) return;
            // A success gives an Info message and an error a Stop message. In both cases the list
            // is fetched again so an imported site appears.
            if (!e.IsError)
            {
                GeneralMessage1.Text = Translate(DictionaryConstants.OPEARATION_SUCCEEDED);
                GeneralMessage1.Type = GeneralMessageType.Info;
            }
            else
            {
                GeneralMessage1.Text = Translate(DictionaryConstants.THE_OPERATION_HAS_FAILED);
                GeneralMessage1.Type = GeneralMessageType.Stop;
            }

            //restart the procedure
            var x = Get<Dto<NetworkOfflineSitesDto>>("settings-interfaces", "network-offline", "sites", null);
            var dto = x.Data;
            SetJsStartupData(dto.Data);
        }

        private void UploadFile_OnNoFileSelected(object sender, EventArgs e)
        {
            GeneralMessage1.Text = Translate(DictionaryConstants.NO_FILE_UPLOADED);
        }

        

        /// <summary>
        /// One serializer instance is held in a static field and shared by every request of this
        /// page.
        /// </summary>
        internal static readonly JavaScriptSerializer JsSerializer = new JavaScriptSerializer();

        private void SetJsStartupData(NetworkOfflineSitesDto dto)
        {
            
            // The anonymous property names become the JSON keys as written. For example, a site
            // with Id 3 and Name "A" gives
            // {"listOfSites":[{"siteId":3,"siteDescription":"A"}],"addSiteString":"..."}.
            var dtoForView = new
            {
                listOfSites = dto.SitesIdNameList
                                            .Select(x => new
                                                {
                                                    siteId = x.Id,
                                                    siteDescription = x.Name
                                                })
                                            .ToList(),
                addSiteString = Translate(NetworkConstants.Add_new_site)
            };
            var serializedDto = Networks_Offline_PopupManageOfflineSites.JsSerializer.Serialize(dtoForView);
            // The JSON goes in as the Format argument, not the format string, so its braces do not
            // clash with the {0} placeholder.
            var injectJs = "<script> var startUpData = {0};</script>";
            this.LiteralJsStartupData.Text = string.Format(injectJs, serializedDto);
        }

        protected override void SetImages()
        {
            uploadFile.ImageUrl = "/media/img/Others/Upgrade/DeviceTemplates.gif";
        }

        protected override void SetLabels()
        {
            // Each label text is translated, then passed through SanitizationHelper before it is
            // assigned.
            LabelWaitMessage.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.PLEASE_WAIT));
            LinkButtonDelete.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.DELETE));
            LinkButtonCancel.Text = SanitizationHelper.Sanitize(Translate(Constants.DictionaryConstants.CANCEL));
            ilbClose.Text = SanitizationHelper.Sanitize(Translate(Constants.DictionaryConstants.CLOSE));
            LinkButtonCancel.Text = SanitizationHelper.Sanitize(Translate(Constants.DictionaryConstants.CANCEL));
            literalBoxSelectTemplate.Text = SanitizationHelper.Sanitize(Translate(Constants.DictionaryConstants.SITE_IMPORT));
            LinkButtonDownloadFile.Text = SanitizationHelper.Sanitize(Translate(Constants.DictionaryConstants.Export));
            LinkButtonUploadFile.Text = SanitizationHelper.Sanitize(Translate(Constants.DictionaryConstants.SITE_IMPORT));
            LinkButtonSaveNewSite.Text = SanitizationHelper.Sanitize(Translate(Constants.DictionaryConstants.SAVE));
            LinkButtonSaveDescriptions.Text = SanitizationHelper.Sanitize(Translate(Constants.DictionaryConstants.SAVE));
            LabelTitleForTableManagement.Text = SanitizationHelper.Sanitize(Translate(Constants.DictionaryConstants.OFFLINE_SITE_AKA_OFFLINE_CONFIGURATION));
            LiteralNewOfflineSiteSectionTitle.Text = SanitizationHelper.Sanitize(Translate(Constants.DictionaryConstants.NEW));
            LiteralNewOfflineSite.Text = SanitizationHelper.Sanitize(Translate(Constants.DictionaryConstants.OFFLINE_SITE_AKA_OFFLINE_CONFIGURATION));
            this.LiteralTableHeaderOfflineSiteName.Text = SanitizationHelper.Sanitize(Translate(Constants.DictionaryConstants.OFFLINE_SITE_AKA_OFFLINE_CONFIGURATION));
        }

        protected override void SetTitle()
        {   
        }


        protected void LinkButtonDelete_Click(object sender, EventArgs e)
        {
            // An empty or missing selection returns before any API call, so the list Page_Load
            // rendered stays in place.
            var args= parseIntListFromSingleParameterEventArgument(this.Request, "siteIdAndDescriptions:");
            if (!args.Any()) return;
            var page = this.Post<List<IdNameDto<int, string>>, NetworkOfflineSitesDto>(args, "settings-interfaces", "network-offline", "sites-delete", null);
            var dto = page.Data;
            // On error the message is shown, but the returned list is still rendered.
            if (dto.IsError)
            {
                GeneralMessage1.Text = dto.Message;
            }
            SetJsStartupData(dto.Data);
        }

        protected void LinkButtonSaveNewSite_Click(object sender, EventArgs e)
        {            
            // Clears any earlier message, so a success leaves none behind once the popup closes.
            GeneralMessage1.Text = "";
            var args = TextBoxNewOfflineSiteName.Text;
            var page = this.Post<string, int>(args,"settings-interfaces", "network-offline", "site-create", null);
            var dto = page.Data;
            if (dto.IsError)
            {
                GeneralMessage1.Text = dto.Message;
                // On error the popup stays open, showing the list rendered in Page_Load.
                return;
            }
            // On success the new site's id, returned as the int payload, becomes the current
            // offline network in the session. Then a script is registered that closes the popup
            // and redirects to the offline networks page.
            SessionHelper.CurrentOfflineNetworkId = dto.Data;
            
            var redirect = "/Settings/Networks_Offline.aspx";
            Web.UC.PopupGenericFrame.RegisterClosePopupAndRedirectFromServerSideScript(ClientScript, this.GetType(), redirect);
        }

        protected void LinkButtonSaveDescriptions_Click(object sender, EventArgs e)
        {
            
            GeneralMessage1.Text = "";
            // There is no empty check here, unlike delete and export, so an empty list is posted
            // to sites-rename as is.
            var args = parseIntListFromSingleParameterEventArgument(this.Request, "siteIdAndDescriptions:");
            var page = this.Post<List<IdNameDto<int, string>>, NetworkOfflineSitesDto>(args, "settings-interfaces", "network-offline", "sites-rename", null);
            var dto = page.Data;
            if (dto.IsError)
            {
                GeneralMessage1.Text = dto.Message;
            }
            SetJsStartupData(dto.Data);
        }

        protected void ilbClose_Click(object sender, EventArgs e)
        {
        }

        protected void LinkButtonDownloadFile_Click(object sender, EventArgs e)
        {
            var args = parseIntListFromSingleParameterEventArgument(this.Request, "siteIdAndDescriptions:");
            if (!args.Any()) return;
            // Only the ids are sent for export; the descriptions parsed alongside them are
            // dropped.
            var list = args.Select(x => x.Id).ToList();            
            var dto = new InputListDto<int>() {list=list.ToArray()};
            var raw = this.RawRequest<InputListDto<int>>("settings-interfaces", "network-offline",false,dto,"site-download", null);
            // The raw response's custom headers and bytes are copied into this response. Ending it
            // stops the page, so no page markup follows the file.
            this.Response.CopyCustomHeader(raw);
            this.Response.BinaryWrite(raw.RawBytes);
            this.Response.End();
            
        }


        /// <summary>
        /// Parse __EventArgument to extract a custom format that want to be:
        /// Parameter given from frontend:
        /// __EVENTARGUMENT: "siteIdAndDescriptions:1:sitedescription1,3:sitedescription3"
        /// </summary>
        /// <param name="keyToDetectAndRemove">siteIdAndDescriptions:</param>        
        /// <param name="PageRequest"></param>
        /// <returns></returns>
        private static List<IdNameDto<int,string>> parseIntListFromSingleParameterEventArgument(System.Web.HttpRequest PageRequest, string keyToDetectAndRemove)
        {
            // A dictionary keyed by id keeps only the first pair for a repeated id.
            var dict = new Dictionary<int, string>();

            // The argument is read from the request under the key held in postEventArgumentID. A
            // missing value gives an empty list.
            string x2 = PageRequest[Networks_Offline_PopupManageOfflineSites.postEventArgumentID];
            
            if (x2 != null && x2.Contains(keyToDetectAndRemove))
            {
                // Every occurrence of the key is removed, not only a leading one. For example,
                // "siteIdAndDescriptions:1:a,3:b" becomes "1:a,3:b", then splits into "1:a" and
                // "3:b".
                var cleaned = x2.Replace(keyToDetectAndRemove, "");
                var splittedCouples = cleaned.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach (var couple in splittedCouples)
                {
                    var splittedElements = couple.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // A pair must split into exactly two parts. A name containing ':' or ',' is
                    // therefore broken apart or dropped, and "5:" yields one part because empty
                    // entries are removed.
                    if (splittedElements.Length == 2)
                    {
                        var id = 0;
                        // Pairs with a non-integer id, an id already seen or an empty name are
                        // skipped. In the example this yields (1,"a") and (3,"b").
                        if (int.TryParse(splittedElements[0], out id) && !dict.ContainsKey(id) && !string.IsNullOrEmpty(splittedElements[1]))
                        {
                            dict.Add(id, splittedElements[1]);
                        }
                    }
                }
            }
            return dict.Select(x => new IdNameDto<int, string>(x.Key, x.Value)).ToList();
            
        }
    }
}
