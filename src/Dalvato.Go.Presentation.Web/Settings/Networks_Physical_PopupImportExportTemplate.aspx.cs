namespace Dalvato.Go.Presentation.Web.Settings
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Text;
  using System.Web;
  using System.Web.UI.WebControls;
  using Dalvato.Go.BusinessObjects;
  using Dalvato.Go.Common;
  using Dalvato.Go.Common.DataTypes;
  using Dalvato.Go.Common.Helpers;
  using Dalvato.Go.Constants;
  using Dalvato.Go.Presentation.Web.UC;
  using Dalvato.Go.Supervisor;
  using Dalvato.Go.Trace;

  using Dalvato.Go.Business.ResourceSetTemplate;

  /// <summary>
  /// Import/Export popup for resource set templates
  /// </summary>
  public partial class Networks_Physical_PopupImportExportTemplate
      : WebPage
  {
    #region Methods

    #region Protected Methods
    #region Initialization
    /// <summary>
    /// On initialization override this method to load private data
    /// </summary>
    /// <param name="e">The arguments of this event</param>
    protected internal override void OnInit(EventArgs e)
    {
      _templateManager = ResourceSetTemplateManager.Instance;

      //// Hides the menu general, this is not needed in the popup
      ((WorkingArea)Master).MenuVisible(false);

      // The template manager is taken before base initialization so it is already available to the
      // load and event handlers.
      base.OnInit(e);
    }

    /// <summary>
    /// Handles the page load: sets up the controls and imports an uploaded file
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">event data</param>
    protected void Page_Load(object sender, EventArgs e)
    {
      // View state is turned off, so the labels, script and template list are rebuilt on every
      // request instead of being restored.
      EnableViewState = false;

      SetLabels();
      SetImages();
      BuildScript();

      // Hook the upload control events
      uploadTemplate.OnUploaded += new EventHandler<EventArgs<FileUpload>>(UploadTemplate_OnUploaded);
      // The handlers are attached on every load because nothing from earlier requests keeps them.
      uploadTemplate.OnUnsupportedExtension += new EventHandler<EventArgs>(UploadTemplate_OnUnsupportedExtension);
      uploadTemplate.OnDeleting += new EventHandler<EventArgs>(UploadTemplate_OnDeleting);
      uploadTemplate.OnFileCheckFailed += new EventHandler<EventArgs<UpdateFileUpload.FileCheckResult>>(UploadTemplate_OnFileCheckFailed);
      uploadTemplate.OnNoFileSelected += new EventHandler<EventArgs>(UploadTemplate_OnNoFileSelected);

      // Configure the upload control
      uploadTemplate.Type = UpdateFileUpload.FileType.ResourceSetTemplate;
      uploadTemplate.SupportedExtension = ".xml";
      uploadTemplate.FilePath = Paths.BinFolder;
      // Every upload is saved under this one fixed name in the bin folder, so a new upload
      // replaces the previous file.
      uploadTemplate.ForcedFileName = "ResourceSetTemplate.xml";
      uploadTemplate.EraseFolderBeforeUpload = false;

      // This runs before any import or deletion, so the handlers and the delete action call it
      // again to publish the updated list.
      SetJsStartupData();

      // A cancel request only removes the uploaded files and never imports, even if a file is
      // present.
      if (Request.QueryString["Cancel"] == "1")
      {
        DeleteFile();
      }
      else if (File.Exists(Request.FilePath))
      {
        try
        {
          // A failed import is traced and kept as a failed result rather than thrown, so the
          // OnUploaded handler can show an error message.
          _templateManager.ImportFile(Request.FilePath);
          _lastUploadResult = new ActionResult(true);
        }
        catch (Exception ex)
        {
          Tracer.Trace(TraceLevel.Error, "Failed to import resource set template.", ex);
          _lastUploadResult = new ActionResult(false);
        }
      }
    }
    #endregion

    #region Set Images, Labels and Title

    /// <summary>
    /// Sets the label of the fixed texts in the page
    /// </summary>
    protected override void SetLabels()
    {
      this.LabelWaitMessage.Text = Translate(1177);

      literalBoxSelectTemplate.TextUnsanitized = SanitizationHelper.Sanitize(Translate(DictionaryConstants.SELECT_A_DEVICE_TEMPLATE));

      LinkButtonDownloadTemplateFile.Text = Translate(DictionaryConstants.DEVICE_RESOURCES_TEMPLATE_DOWNLOAD_TEMPLATES);

      LinkButtonUploadTemplateFile.Text = Translate(DictionaryConstants.EXPORT_TEMPLATES);

      LinkButtonDeleteTemplate.Text = Translate(66);

      LinkButtonCancel.Text = Translate(DictionaryConstants.CANCEL);

      LabelTemplateToDownloadColumnHeader.Text = Translate(DictionaryConstants.DEVICE_RESOURCES_TEMPLATE_SELECT_TEMPLATE_TO_DOWNLOAD);

      ilbClose.Text = Translate(DictionaryConstants.CLOSE);

      litCancelUpgrade.TextUnsanitized = SanitizationHelper.Sanitize(Translate(DictionaryConstants.CANCEL));

      litLoadingInProgress.TextUnsanitized = SanitizationHelper.Sanitize(Translate(DictionaryConstants.SENDING_FILE_TO_SERVER_PLEASE_WAIT));

      uploadTemplate.Title = Translate(347, 10);

      TableHeaderLabelId.TextUnsanitized = SanitizationHelper.Sanitize(Translate(DictionaryConstants.ID));

      TableHeaderLabelName.TextUnsanitized = SanitizationHelper.Sanitize(Translate(DictionaryConstants.NAME));
    }


    /// <summary>
    /// Sets the title for this page
    /// </summary>
    protected override void SetTitle()
    {
    }

    /// <summary>
    /// Sets the images of the user interface
    /// </summary>
    protected override void SetImages()
    {
      uploadTemplate.ImageUrl = "/media/img/Others/Upgrade/DeviceTemplates.gif";
    }
    #endregion

    #endregion

    #region Private Methods
    #region AspControls end hook methods those are fired by aspControls
    /// <summary>
    /// This method will only be called in case of FileLoadEvent in case fileload is unsuccessful or not all checks are passed
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">event data</param>
    private void UploadTemplate_OnFileCheckFailed(object sender, EventArgs<UpdateFileUpload.FileCheckResult> e)
    {
      UpdateFileUpload fileUploadControl = sender as UpdateFileUpload;
      // The event is handled only when it comes from the upload control. Otherwise nothing is
      // shown and the list is not refreshed.
      if (fileUploadControl == null)
      {
        return;
      }

      this.GeneralMessage1.Text = e.Value.InvalidFileMessage;

      // Set startup data for page
      SetJsStartupData();
    }


    /// <summary>
    /// This method will only be called in case of FileLoadEvent when delete file is clicked.
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">event data</param>
    private void UploadTemplate_OnDeleting(object sender, EventArgs e)
    {
      // Delete uploaded file
      DeleteFile();

      // Refresh the list
      SetJsStartupData();
    }

    /// <summary>
    /// This method will only be called in case of FileLoadEvent if file selected has a not supported extension.
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">event data</param>
    private void UploadTemplate_OnUnsupportedExtension(object sender, EventArgs e)
    {
      UpdateFileUpload fileUpload = sender as UpdateFileUpload;
      if (fileUpload == null)
      {
        return;
      }

        // The control's supported extension is inserted into the translated message, for example
        // ".xml".
        this.GeneralMessage1.Text = string.Format(Translate(DictionaryConstants.FILE_EXTENSION_IS_NOT_VALID), fileUpload.SupportedExtension);

      // Refresh the list
      SetJsStartupData();
    }

    /// <summary>
    /// This method will only be called in case of FileLoadEvent in case fileload is successful and all checks pass
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">event data</param>
    private void UploadTemplate_OnUploaded(object sender, EventArgs<FileUpload> e)
    {
      if (!(sender is UpdateFileUpload))
      {
        return;
      }

      // This reads the result set during Page_Load, so it depends on the import above running
      // before the upload control raises OnUploaded.
      this.GeneralMessage1.Type = _lastUploadResult.IsSuccessful ? GeneralMessageType.Info : GeneralMessageType.Stop;

      // Set the message text
      if (_lastUploadResult.IsSuccessful)
      {
        //// File successfully uploaded.
        this.GeneralMessage1.Text = Translate(841);
      }
      else
      {
        this.GeneralMessage1.Text = Translate(DictionaryConstants.THE_OPERATION_HAS_FAILED);
      }

      // Refresh the list
      SetJsStartupData();
    }

    /// <summary>
    /// This method will only be called in case of FileLoadEvent if no file has been submitted.
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">event data</param>
    private void UploadTemplate_OnNoFileSelected(object sender, EventArgs e)
    {
        this.GeneralMessage1.Text = Translate(30046);
    }
    #endregion 

    /// <summary>
    /// Add js script required 
    /// </summary>
    private void BuildScript()
    {
      StringBuilder script = new StringBuilder();
      script.AppendLine("<script language=\"JavaScript\" type=\"text/JavaScript\">");
      script.AppendLine("//<![CDATA[");
      script.AppendLine("window.addEvent('domready',function() {");
      // The loader and cancel cells start hidden. displayButtons shows them only for the 'post'
      // phase and hides them for any other phase.
      script.AppendLine("$('fileLoader').setStyle('display', 'none');");
      script.AppendLine("$('tdCancel').setStyle('display', 'none');");

      // The upload control's script is inserted inside the domready handler, so it runs only after
      // the DOM is available.
      script.AppendLine(this.uploadTemplate.GetScript());

      // Handle buttons
      script.AppendLine("function displayButtons(phase) {");
      script.AppendLine("if (phase == 'post') {");
      script.AppendLine("$('fileLoader').setStyle('display', '');");
      script.AppendLine("$('tdCancel').setStyle('display', '');}");
      script.AppendLine("else {");
      script.AppendLine("$('fileLoader').setStyle('display', 'none');");
      script.AppendLine("$('tdCancel').setStyle('display', 'none');}");
      script.AppendLine(this.uploadTemplate.GetDisableScript());
      script.AppendLine("}");

      // Hide menu
      script.AppendLine("function hideMenu() {");
      script.AppendLine("document.getElements('div#menuGeneral').each(function(dmg) {");
      script.AppendLine("dmg.setStyle('visibility', 'hidden');});");
      script.AppendLine("document.getElements('div#mngLev4').each(function(dlf) {");
      script.AppendLine("dlf.setStyle('visibility', 'hidden');});");
      script.AppendLine("}");
      script.AppendLine("});");
      script.AppendLine("//]]>");
      script.AppendLine("</script>");

      // The script is assigned unsanitized because it is markup built here from fixed strings and
      // the upload control's scripts.
      javaScriptPlaceHolder.TextUnsanitized = script.ToString();
    }

    /// <summary>
    /// Deletes the uploaded file
    /// </summary>
    private void DeleteFile()
    {
      // The finally block resets the session state and sets the message even when a deletion
      // throws.
      try
      {
        // Delete the file
        FileSystemHelper.SafeDelete(Request.FilePath, false);        

        string previousUploadedFile = Session["LastSentFile"] as string;
        // This removes the file recorded in session from an earlier send, in addition to the
        // current request path.
        FileSystemHelper.SafeDelete(previousUploadedFile, false);
      }
      finally
      {
        Session["MustDeleteFile"] = false;
        Session["LastSentFile"] = string.Empty;

        // The error message is set on every call, including when deletion is triggered by a cancel
        // or by the upload control's delete event.
        this.GeneralMessage1.Text = Translate(DictionaryConstants.ERROR_UPLOADING_FILE_1);
      }
    }

    #region JSON Data Serializers
    /// <summary>
    /// <para>Initialize javascript array variable that contains startup data. </para>
    /// <para>The javascript variable name is </para>
    /// <para>[startUpData]</para>
    /// </summary>
    private void SetJsStartupData()
    {
      List<ResourceSetTemplate> templates = _templateManager.TemplateList;
      StartupDataContainer<List<ResourceSetTemplate>> startupData = new StartupDataContainer<List<ResourceSetTemplate>>(templates);

      string json = JsSerializer.Serialize(startupData);
      // The serialized list is placed into a global variable named startUpData for the client
      // script to read.
      this.LiteralJsStartupData.TextUnsanitized = "<script>var startUpData = " + json + ";</script>";
    }
    #endregion 
    #endregion
    #region Old or Protected Methods

    /// <summary>
    /// On Button Close Click.
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">event data</param>
    protected void ilbClose_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Handles the delete template.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void LinkButtonDeleteTemplate_Click(object sender, System.EventArgs e)
    {
      string eventName = "Networks_Physical_PopupImportExportTemplate DeleteTemplate_Click ";
      Tracer.Trace(TraceLevel.Information, eventName);
      #region parse event arguments
      // arguments are on the uniquest __EVENTARGUMENT or hiddenfield
      List<int> templateIdListForDeletion = parseIntListFromSingleParameterEventArgument(this.Request, "templateIdList:");
      #endregion

      //// delete operation
      foreach (int templateId in templateIdListForDeletion)
      {
        Tracer.Trace(TraceLevel.Information, eventName + " user is deleting template: " + templateId);
        // Templates are removed one at a time with no rollback, so an exception part way through
        // leaves the earlier deletions in place.
        ResourceSetTemplateManager.Instance.RemoveAndDeleteTemplate(templateId);
        Tracer.Trace(TraceLevel.Information, eventName + " Deletion completed of template: " + templateId);
      }
      // The list is republished after the deletions so the client table no longer shows the
      // removed templates.
      SetJsStartupData();
    }

    /// <summary>
    /// Handles the download template.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void LinkButtonDownloadTemplateFile_Click(object sender, System.EventArgs e)
    {
      #region parse event arguments
      // arguments are on the uniquest __EVENTARGUMENT or hiddenfield
      List<int> templateIdList = parseIntListFromSingleParameterEventArgument(this.Request, "templateIdList:");
      #endregion

      string serializedXmlTemplateList = _templateManager.SerializeForExport(templateIdList);

      // Several selected templates are exported together under a timestamped name, so successive
      // downloads sort in time order.
      string outputfilename = StringHelper.LexicographicTimestampFormat(DateTime.Now) + "_ResourceSetTemplate.xml";
      //// if only 1 is selected use that name!
      if (templateIdList.Count == 1)
      {
        // Only a single selection takes the stored template's own file name; if that index is no
        // longer in the list, the timestamped name is kept.
        var template = _templateManager.TemplateList.FirstOrDefault(x => x.TemplateIndex == templateIdList[0]);
        if (template != null)
          outputfilename = template.FileName;
      }

      Response.ContentType = "text/xml";
      Response.AddHeader("content-disposition", string.Format("attachment;filename=\"{0}\"", outputfilename));
      // The UTF-8 byte order mark is written before the XML text so that readers detect the
      // encoding; BinaryWrite is used because Write would encode the preamble as text.
      Response.BinaryWrite(Encoding.UTF8.GetPreamble());
      Response.Write(serializedXmlTemplateList);
      // Ending the response stops the rest of the page from rendering, so only the XML is sent to
      // the browser as the file.
      Response.End();
    }

    private static List<int> parseIntListFromSingleParameterEventArgument(HttpRequest PageRequest, string keyToDetectAndRemove)
    {
      List<int> returnValue = new List<int>();

      string eventArgument = PageRequest["__EVENTARGUMENT"] as string;
      if (eventArgument != null && eventArgument.Contains(keyToDetectAndRemove))
      {
        // Every occurrence of the key is removed, not only a leading prefix. For example
        // "templateIdList:3,,7,x" becomes "3,,7,x", which yields 3 and 7.
        string parameter = eventArgument.Replace(keyToDetectAndRemove, "");
        // Empty entries from doubled or trailing commas are dropped, and entries that do not parse
        // as integers are skipped silently.
        string[] parameterList = parameter.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        foreach (string parameterItem in parameterList)
        {
          int parameterValue = 0;
          if (Int32.TryParse(parameterItem, out parameterValue))
          {
            returnValue.Add(parameterValue);
          }
        }
      }

      // The list is empty when there is no event argument or it lacks the key, so the callers then
      // delete nothing or export an empty selection.
      return returnValue;
    }

    #endregion
    #endregion
    #region Fields

    /// <summary>
    /// JS Serializer
    /// </summary>
    internal static readonly System.Web.Script.Serialization.JavaScriptSerializer JsSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
    private ResourceSetTemplateManager _templateManager = null;

    /// <summary>
    /// Result of the last template import
    /// </summary>
    private ActionResult _lastUploadResult;
    #endregion
  }
}
