/*
 * Backs a popup page for managing offline sites: it lists, creates, renames, deletes and exports
 * sites as XML, and imports an uploaded XML configuration. Page_Load attaches the upload control's
 * events, sets labels and the client script, then either removes uploaded files when Cancel=1 or
 * imports a file and records the outcome in _lastUploadResult, which UploadFile_OnUploaded later
 * reads. The delete, rename and export handlers read site indices and names from the
 * __EVENTARGUMENT postback value through parseIntListFromSingleParameterEventArgument and act on
 * the shared OfflineNetworksManager instance. Delete, rename and most upload handlers finish with
 * SetJsStartupData, which re-emits the site list for the client script.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;
using System.Text;
using Dalvato.Go.Business.Actions;
using Dalvato.Go.Common;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Business.Offline;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Business.Alarms.Timeframes;
using System.Web;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_Offline_PopupManageOfflineSites : WebPage
    {
        /// <summary>
        /// Set in OnInit from the manager's Instance, so every handler below can use it because
        /// OnInit runs before Page_Load and before any postback event.
        /// </summary>
        private OfflineNetworksManager _offlineNetworkManager = null;

        #region Field(s)
        /// <summary>
        /// Outcome of the import attempted in Page_Load. UploadFile_OnUploaded reads it to choose
        /// between the info message and the stop message.
        /// </summary>
        private ActionResult _lastUploadResult;

        #endregion

        #region Page event handler(s)

        /// <summary>
        /// Occurs during the initialization phase of the page.
        /// </summary>
        /// <param name="e"></param>
        protected internal override void OnInit(EventArgs e)
        {
            _offlineNetworkManager = OfflineNetworksManager.Instance;

            ((WorkingArea)Master).MenuVisible(false);

            // The base call comes last, so the manager field and the hidden menu are already set
            // when the Init handlers run.
            base.OnInit(e);
        }

        /// <summary>
        /// Occurs when the page loads.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // With view state off, control values are not carried between requests, so labels,
            // images and script are rebuilt on every load and not only on the first request.
            EnableViewState = false;

            #region Retrieve Sent Translator File

            this.SetLabels();
            this.SetImages();

            BuildScript();

            // Event subscriptions do not survive between requests, so they are attached again on
            // every load; the handlers can only fire after this point.
            this.uploadFile.OnUploaded += UploadFile_OnUploaded;
            this.uploadFile.OnUnsupportedExtension += this.UploadFile_OnUnsupportedExtension;
            this.uploadFile.OnDeleting += UploadFile_OnDeleting;
            this.uploadFile.OnFileCheckFailed += this.UploadFile_OnFileCheckFailed;
            this.uploadFile.OnNoFileSelected += this.UploadFile_OnNoFileSelected;

            // Only .xml is accepted, and the file is stored in the bin folder under one fixed name
            // without clearing that folder first, so every upload targets the same file name.
            this.uploadFile.Type = UpdateFileUpload.FileType.OfflineSite;
            this.uploadFile.SupportedExtension = ".xml";
            this.uploadFile.FilePath = Paths.BinFolder;
            this.uploadFile.ForcedFileName = "OfflineConfiguration.xml";
            this.uploadFile.EraseFolderBeforeUpload = false;

            // Cancel=1 removes the uploaded files and skips both the import and the startup data.
            if (Request.QueryString["Cancel"] == "1")
            {
                DeleteFile();
            }
            else
            {
                // The import runs only when a file exists at the request's file path; otherwise
                // _lastUploadResult stays unassigned for this request.
                if (System.IO.File.Exists(Request.FilePath))
                {
                    try
                    {
                        var offlineActionListImported = new List<OfflineAction>();
                        var offlineTimeFrameListImported = new List<OfflineTimeFrame>();

                        // The manager parses the file and returns the actions and timeframes to
                        // save; the empty lists above are replaced by the out arguments.
                        _offlineNetworkManager.ImportFileAnGetItemsToSaveInCurrentSite(Request.FilePath, out offlineActionListImported, out offlineTimeFrameListImported);

                        foreach (var offlineActionImported in offlineActionListImported)
                        {
                            // Items are saved one at a time, so an exception partway through
                            // leaves the earlier items saved while the result is still reported as
                            // failed.
                            Alarms_Actions.SaveFromOfflineImportOverwritingSameName(offlineActionImported, this.CultureCode);
                        }

                        foreach (var offlineTimeFrameImported in offlineTimeFrameListImported)
                        {
                            Alarms_Timeframes.SaveFromOfflineImportOverwritingSameName(offlineTimeFrameImported);
                        }

                        // Success is recorded only when parsing and every save finished without
                        // throwing.
                        _lastUploadResult = new ActionResult(true);
                    }
                    catch (Exception ex)
                    {
                        // Any exception is traced and turned into a failed result instead of
                        // propagating, so the page still renders.
                        Tracer.Trace(TraceLevel.Error, "Failed to import file.", ex);
                        _lastUploadResult = new ActionResult(false);
                    }
                }

                this.SetJsStartupData();
            }

            #endregion
        }

        /// <summary>
        /// Ignores senders that are not UpdateFileUpload and shows the invalid-file message carried
        /// by the control's check result.
        /// </summary>
        private void UploadFile_OnFileCheckFailed(object sender, EventArgs<UpdateFileUpload.FileCheckResult> e)
        {
            var browseFileControl = sender as UpdateFileUpload;
            if (browseFileControl == null) return;

            this.GeneralMessage1.Text = e.Value.InvalidFileMessage;

            this.SetJsStartupData();
        }

        /// <summary>
        /// DeleteFile removes the files, resets the session markers and sets the message; the site
        /// list is then emitted again.
        /// </summary>
        private void UploadFile_OnDeleting(object sender, System.EventArgs e)
        {
            DeleteFile();

            this.SetJsStartupData();
        }

        private void UploadFile_OnUnsupportedExtension(object sender, System.EventArgs e)
        {
            var browseFileControl = sender as UpdateFileUpload;
            if (browseFileControl == null) return;

            // The translated template is filled with the control's extension, so with the settings
            // above it receives ".xml".
            this.GeneralMessage1.Text = string.Format(Translate(DictionaryConstants.FILE_EXTENSION_IS_NOT_VALID), browseFileControl.SupportedExtension);

            this.SetJsStartupData();
        }

        private void UploadFile_OnUploaded(object sender, EventArgs<System.Web.UI.WebControls.FileUpload> e)
        {
            if ((sender as UpdateFileUpload) == null) return;

            // Both the message type and its text depend on the result set during Page_Load of the
            // same request.
            this.GeneralMessage1.Type = _lastUploadResult.IsSuccessful ? GeneralMessageType.Info : GeneralMessageType.Stop;
            if(_lastUploadResult.IsSuccessful) 
                this.GeneralMessage1.Text = Translate((short)841);
            else
                this.GeneralMessage1.Text = Translate(DictionaryConstants.THE_OPERATION_HAS_FAILED);

            this.SetJsStartupData();
        }

        /// <summary>
        /// Sets only the message and does not call SetJsStartupData; on this path startUpData comes
        /// from the call in Page_Load.
        /// </summary>
        private void UploadFile_OnNoFileSelected(object sender, System.EventArgs e)
        {
            this.GeneralMessage1.Text = Translate((short)30046);

        }
        #endregion

        #region Support function(s)

        /// <summary>
        /// Writes one domready script into javaScriptPlaceHolder. On load it hides the file loader
        /// and the cancel cell, embeds the upload control's script, and defines displayButtons,
        /// which shows both elements only for phase 'post' and then runs the control's disable
        /// script, plus hideMenu, which hides the general and level-4 menus.
        /// </summary>
        private void BuildScript()
        {
            var browsingPopupScript = new System.Text.StringBuilder();
            browsingPopupScript.AppendLine("<script language=\"JavaScript\" type=\"text/JavaScript\">");
            browsingPopupScript.AppendLine("//<![CDATA[");
            browsingPopupScript.AppendLine("window.addEvent('domready',function() {");

            browsingPopupScript.AppendLine("$('fileLoader').setStyle('display', 'none');");
            browsingPopupScript.AppendLine("$('tdCancel').setStyle('display', 'none');");

            // The control's script is placed inside the same domready callback, so it runs after
            // the DOM is ready together with the lines above.
            browsingPopupScript.AppendLine(this.uploadFile.GetScript());

            browsingPopupScript.AppendLine("function displayButtons(phase) {");
            browsingPopupScript.AppendLine("if (phase == 'post') {");
            browsingPopupScript.AppendLine("$('fileLoader').setStyle('display', '');");
            browsingPopupScript.AppendLine("$('tdCancel').setStyle('display', '');}");
            browsingPopupScript.AppendLine("else {");
            browsingPopupScript.AppendLine("$('fileLoader').setStyle('display', 'none');");
            browsingPopupScript.AppendLine("$('tdCancel').setStyle('display', 'none');}");
            browsingPopupScript.AppendLine(this.uploadFile.GetDisableScript());
            browsingPopupScript.AppendLine("}");

            browsingPopupScript.AppendLine("function hideMenu() {");
            browsingPopupScript.AppendLine("document.getElements('div#menuGeneral').each(function(dmg) {");
            browsingPopupScript.AppendLine("dmg.setStyle('visibility', 'hidden');});");
            browsingPopupScript.AppendLine("document.getElements('div#mngLev4').each(function(dlf) {");
            browsingPopupScript.AppendLine("dlf.setStyle('visibility', 'hidden');});");
            browsingPopupScript.AppendLine("}");

            browsingPopupScript.AppendLine("});");
            browsingPopupScript.AppendLine("//]]>");
            browsingPopupScript.AppendLine("</script>");

            javaScriptPlaceHolder.Text = browsingPopupScript.ToString();
        }

        /// <summary>
        /// Delete the current file
        /// </summary>
        private void DeleteFile()
        {
            // Because of try/finally, the session markers and the message are reset even when a
            // delete throws; the exception still propagates to the caller.
            try
            {
                FileSystemHelper.SafeDelete(Request.FilePath, false);

                // The second file is whatever path the session holds under LastSentFile.
                var filePath = Session["LastSentFile"] as string;
                FileSystemHelper.SafeDelete(filePath, false);
            }
            finally
            {
                Session["MustDeleteFile"] = false;
                Session["LastSentFile"] = string.Empty;

                // This message is set on every call, including an intentional cancel.
                GeneralMessage1.Text = Translate(DictionaryConstants.ERROR_UPLOADING_FILE_1);
            }
        }

        /// <summary>
        /// A single static serializer is shared by every request to this page.
        /// </summary>
        internal static readonly System.Web.Script.Serialization.JavaScriptSerializer JsSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();

        /// <summary>
        /// Writes a script that defines the global startUpData. For sites 3 "North" and 5 "South"
        /// the output is var startUpData =
        /// {"offlineSiteIndexAndNameList":[{"key":3,"value":"North"},{"key":5,"value":"South"}],"newOfflineSiteMainPicturePlaceHolder":...};
        /// </summary>
        private void SetJsStartupData()
        {
            var offlineSiteList = this._offlineNetworkManager.OfflineSiteList;

            var offlineSiteIndexAndNameList = offlineSiteList.Select(x => new { key = x.OfflineSiteIndex, value = x.OfflineSiteName }).ToList();

            var startupDataValueObject = new { offlineSiteIndexAndNameList, newOfflineSiteMainPicturePlaceHolder = Translate((short)99) };
            var serializedObject = JsSerializer.Serialize(startupDataValueObject);

            var scriptFormatToUse = "<script> var startUpData = {0};</script>";

            LiteralJsStartupData.Text = string.Format(scriptFormatToUse, serializedObject);
        }
        #endregion

        protected override void SetImages()
        {
            this.uploadFile.ImageUrl = "/media/img/Others/Upgrade/DeviceTemplates.gif";
        }

        /// <summary>
        /// Set the web controls of the label.
        /// </summary>
        protected override void SetLabels()
        {
            // label
            LabelWaitMessage.Text = Translate((short)1177);
            LinkButtonDelete.Text = Translate((short)66);
            LinkButtonCancel.Text = Translate(DictionaryConstants.CANCEL);
            ilbClose.Text = Translate(DictionaryConstants.CLOSE);
            LinkButtonCancel.Text = Translate(DictionaryConstants.CANCEL);
            litCancelUpgrade.Text = Translate(DictionaryConstants.CANCEL);
            // This text indexes the constant by culture code directly instead of going through
            // Translate.
            litLoadingInProgress.Text = DictionaryConstants.SENDING_FILE_TO_SERVER_PLEASE_WAIT[CultureCode];
            this.uploadFile.Title = Translate((short)347, 10);
            literalBoxSelectTemplate.Text = Translate(DictionaryConstants.SITE_IMPORT);
            LinkButtonDownloadFile.Text = Translate(DictionaryConstants.Export);
            LinkButtonUploadFile.Text = Translate(DictionaryConstants.SITE_IMPORT);
            LinkButtonSaveNewSite.Text = Translate(DictionaryConstants.SAVE);
            LinkButtonSaveDescriptions.Text = Translate(DictionaryConstants.SAVE);
            LabelTitleForTableManagement.Text = Translate(DictionaryConstants.OFFLINE_SITE_AKA_OFFLINE_CONFIGURATION);
            LiteralNewOfflineSiteSectionTitle.Text = Translate(DictionaryConstants.NEW);
            LiteralNewOfflineSite.Text = Translate(DictionaryConstants.OFFLINE_SITE_AKA_OFFLINE_CONFIGURATION);
            LiteralTableHeaderOfflineSiteName.Text = Translate(DictionaryConstants.OFFLINE_SITE_AKA_OFFLINE_CONFIGURATION);
        }


        /// <summary>
        /// Set the page title
        /// </summary>
        protected override void SetTitle()
        {
        }

        /// <summary>
        /// Only the indices in the event argument are used and the names are ignored. An empty or
        /// missing argument returns without deleting anything or refreshing the list.
        /// </summary>
        protected void LinkButtonDelete_Click(object sender, EventArgs e)
        {
            var siteIndexAndDescriptionDictionary = parseIntListFromSingleParameterEventArgument(Request, "siteIdAndDescriptions:");

            if (!siteIndexAndDescriptionDictionary.Any()) 
                return;

            _offlineNetworkManager.DeleteOfflineSites(siteIndexAndDescriptionDictionary.Keys.ToList());

            this.SetJsStartupData();
        }

        /// <summary>
        /// Clears the message, then rejects a name that is empty after cleaning or that matches an
        /// existing site. A valid site is added, and the popup closes so the parent page can show
        /// it.
        /// </summary>
        protected void LinkButtonSaveNewSite_Click(object sender, EventArgs e)
        {
            GeneralMessage1.Text = "";

            var newSiteNameCleaned = OfflineSiteSerializer.CleanAndTrimSiteName(TextBoxNewOfflineSiteName.Text);

            if (String.IsNullOrEmpty(newSiteNameCleaned))
            {
                GeneralMessage1.Text = Translate((short)30055);
                return;
            }

            // The comparison is ordinal and case-sensitive, so "North" is refused when "North"
            // exists, but "north" is accepted.
            if (_offlineNetworkManager.OfflineSiteList.Exists(x => x.OfflineSiteName == newSiteNameCleaned))
            {
                GeneralMessage1.Text = Translate((short)1211);
                return;
            }

            // The new site's id goes into the session so the parent page opens with that site
            // selected.
            int newSiteIdCreated = _offlineNetworkManager.AddOfflineSite(newSiteNameCleaned);

            // select the newly created site in Manage Offline Site so 
            SessionHelper.CurrentOfflineNetworkId = newSiteIdCreated;

            var urlToLoadInParent = "/Settings/Networks_Offline.aspx";

            // The response registers a script that closes the popup and loads the URL in the
            // parent, so the list is not refreshed here.
            UC.PopupGenericFrame.RegisterClosePopupAndRedirectFromServerSideScript(ClientScript, GetType(), urlToLoadInParent);
        }

        protected void LinkButtonSaveDescriptions_Click(object sender, EventArgs e)
        {
            var siteIndexAndDescriptionDictionary = parseIntListFromSingleParameterEventArgument(Request, "siteIdAndDescriptions:");

            var siteIndexAndDescriptionDictionaryCleaned = new Dictionary<int, string>();
            foreach (var siteIndexAndDescription in siteIndexAndDescriptionDictionary)
            {
                var cleanedDescription = OfflineSiteSerializer.CleanAndTrimSiteName(siteIndexAndDescription.Value);
                if (!string.IsNullOrEmpty(cleanedDescription))
                {
                    siteIndexAndDescriptionDictionaryCleaned.Add(siteIndexAndDescription.Key, cleanedDescription);
                }
            }

            // Rejects an empty argument, or any entry whose description cleans to empty. For
            // example, three entries where one cleans to "" give counts 3 and 2, so nothing is
            // renamed.
            if (siteIndexAndDescriptionDictionary.Count == 0 ||
                siteIndexAndDescriptionDictionary.Count != siteIndexAndDescriptionDictionaryCleaned.Count)
            {
                GeneralMessage1.Text = Translate((short)30055);
                return;
            }

            foreach (var kvp in siteIndexAndDescriptionDictionaryCleaned)
            {
                // A name clashes only with a different site, so a site may keep its own current
                // name. The check compares against the names already stored.
                if(_offlineNetworkManager.OfflineSiteList.Exists(x => x.OfflineSiteIndex != kvp.Key && x.OfflineSiteName == kvp.Value))
                {
                    GeneralMessage1.Text = Translate((short)1211);
                    return;
                }
            }

            _offlineNetworkManager.RenameOfflineSites(siteIndexAndDescriptionDictionary);

            this.SetJsStartupData();
        }

        protected void ilbClose_Click(object sender, EventArgs e)
        {
            
        }

        protected void LinkButtonDownloadFile_Click(object sender, EventArgs e)
        {
            var siteIndexAndDescriptionDictionary = parseIntListFromSingleParameterEventArgument(Request, "siteIdAndDescriptions:");

            if (!siteIndexAndDescriptionDictionary.Any()) 
                return;

            var siteIdList = siteIndexAndDescriptionDictionary.Keys.ToList();

            // The export holds every configured sending action and every timeframe except
            // AlwaysTimeframe, whichever sites were selected.
            var offlineActionListConfigured = Alarms_Actions.GetSendingActionDtoList(this.CultureInfo)
                .Select(x => x.TransformToOfflineAction()).ToList();

            var offlineTimeFrameListConfigured = TheSupervisor.Instance.Timeframes
                .Where(timeFrame => !(timeFrame is AlwaysTimeframe))
                .Select(timeFrame => new Alarms_Timeframes.TimeframeDTO(timeFrame, this.CultureInfo).TransformToOfflineTimeFrame());

            // The lazy query is turned into a list once, before it is passed to the serializer.
            var offlineTimeFrameListConfiguredList = offlineTimeFrameListConfigured.ToList();

            var serializedMessageToExport= _offlineNetworkManager.SerializeForExport(
                siteIdList,
                offlineActionListConfigured,
                offlineTimeFrameListConfiguredList
                );

            // The default name is a timestamp followed by "_OfflineConfiguration.xml". When
            // exactly one site is exported and found, that site's own FileName replaces it.
            var fileName = DateTime.Now.LexicographicTimestampFormat() + "_OfflineConfiguration.xml";
            if (siteIndexAndDescriptionDictionary.Count == 1)
            {
                // if we are exporting only one site, modify the name
                var offlineSiteExported = _offlineNetworkManager.OfflineSiteList.FirstOrDefault(x => x.OfflineSiteIndex == siteIdList[0]);
                if (offlineSiteExported != null) fileName = offlineSiteExported.FileName;

            }

            // return the file
            Response.ContentType = "text/xml";
            // The filename is quoted so that names with spaces stay whole in the header.
            Response.AddHeader("content-disposition", $"attachment;filename=\"{fileName}\"");
            // A UTF-8 byte order mark is written before the XML text.
            Response.BinaryWrite(Encoding.UTF8.GetPreamble());
            Response.Write(serializedMessageToExport);
            // Ending the response here keeps the page's own markup out of the downloaded file.
            Response.End();
        }

        /// <summary>
        /// Parses "prefix id:name,id:name" into a dictionary. Every occurrence of the key is
        /// removed, not only a leading one. For
        /// "siteIdAndDescriptions:3:North,5:South,x:Bad,3:Dup,7:" the result is
        /// {3:"North",5:"South"}: "x" is not an int, the second 3 is skipped because the first one
        /// wins, and "7:" yields one part and is skipped. A name containing ':' or ',' splits into
        /// other parts and is dropped or cut.
        /// </summary>
        private static Dictionary<int, string> parseIntListFromSingleParameterEventArgument(HttpRequest PageRequest, string keyToDetectAndRemove)
        {
            var result = new Dictionary<int, string>();

            // When the request has no __EVENTARGUMENT, or it lacks the key, the method returns an
            // empty dictionary.
            var rawEventArgument = PageRequest["__EVENTARGUMENT"] as string;
            if (rawEventArgument != null && rawEventArgument.Contains(keyToDetectAndRemove))
            {
                var logList = rawEventArgument.Replace(keyToDetectAndRemove, "");

                var arrayDeviceIndexAndInfo = logList.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach (var deviceIndexAndInfo in arrayDeviceIndexAndInfo)
                {
                    var arrayDeviceIndexAndInfoParts = deviceIndexAndInfo.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (arrayDeviceIndexAndInfoParts.Length == 2)
                    {
                        var siteIndex = 0;
                        if (int.TryParse(arrayDeviceIndexAndInfoParts[0], out siteIndex))
                        {
                            if (!result.ContainsKey(siteIndex))
                            {
                                var description = arrayDeviceIndexAndInfoParts[1];
                                if (!string.IsNullOrEmpty(description))
                                {
                                    result.Add(siteIndex, description);
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }
    }
}
