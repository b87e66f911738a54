using System;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.IO;
using System.Web.UI.WebControls;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Supervisor;

namespace Dalvato.Go.Presentation.Web.Settings
{
	/// <summary>
	/// Lets the user upload a Snapshot XML file to the server
	/// </summary>
	public partial class Networks_Physical_PopupImportExportSnapshot : WebPage
	{
		/// <summary>
		/// Set only by the existing-file branch of Page_Load; stays empty on any request that does
		/// not take that branch, including a Cancel request.
		/// </summary>
		private ActionResult _lastUploadResult;

		#region webpage override

		/// <summary>
		/// The master's general menu is hidden before base initialization so the popup renders
		/// without site navigation.
		/// </summary>
		protected internal override void OnInit(System.EventArgs e)
		{
			((WorkingArea)Master).MenuVisible(false);
			base.OnInit(e);
		}

		#endregion

		#region Events

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Handlers are attached on every load because the page keeps no view state; the
			// control's events fire only for handlers wired in this request.
			uploadNaming.OnUploaded += new System.EventHandler<EventArgs<FileUpload>>(UploadNaming_OnUploaded);
			uploadNaming.OnNoFileSelected += new System.EventHandler<System.EventArgs>(UploadNaming_OnNoFileSelected);
			uploadNaming.OnUnsupportedExtension += new System.EventHandler<System.EventArgs>(UploadNaming_OnUnsupportedExtension);
			uploadNaming.OnDeleting += new EventHandler<System.EventArgs>(UploadTemplate_OnDeleting);
			uploadNaming.OnFileCheckFailed += new EventHandler<EventArgs<UpdateFileUpload.FileCheckResult>>(UploadNaming_OnFileCheckFailed);

			// View state is off, so labels, images and the script are rebuilt on every request,
			// postbacks included.
			EnableViewState = false;
			SetLabels();
			SetImages();

			// Must run after the labels are set and before the control is configured below; it
			// embeds whatever script the upload control produces at this point.
			BuildScript();

			// Settings of the UpdateFileUpload control, filetypes allowed for upload etc
			uploadNaming.Type = UpdateFileUpload.FileType.NetworkNamingSnapshotOrRules;
			// Upload settings are reassigned on every request, since view state is disabled and
			// nothing persists between postbacks.
			uploadNaming.SupportedExtension = ".xml";
			// Every upload overwrites the same fixed file name, so only the most recent upload is
			// kept in the bin folder.
			uploadNaming.ForcedFileName = "NetworkNamingSnapshotOrRules.last.xml"    ;
			uploadNaming.FilePath = Paths.BinFolder;
			// Other files in the bin folder are kept; only the fixed-name file is replaced.
			uploadNaming.EraseFolderBeforeUpload = false;

			// Only enables the template upload if there is no upgrade/templates running
			// In fact we want, as always, that the supervisor is in Alive mode and there is no other upgrade/template upload currently ongoin
			uploadNaming.Enabled = SupervisorStatusHelper.GetValueIfRunning<bool>(false, true);

			// Lascia sempre nascosta la lista dei template, potremmo un domani renderla visibile quando avremo direttamente i template in fw
			tdSelectTemplate.Visible = false;

			// A query-string flag of exactly "1" discards the pending upload; any other value, or
			// none, goes on to the apply branch.
			if (Request.QueryString["Cancel"] == "1")
			{
				// If cancel, deletes the file
				DeleteFile();
			}
			else
			{
				// Nuova funzionalità: controlla se ha trovato un file, e lo usa per creare subito la configurazione
				if (File.Exists(Request.FilePath))
				{
					// Jump step 2 and 3; use file without asking for anything
					_lastUploadResult = TheSupervisor.Instance.ApplyUserDataFromFile(Request.FilePath, (bool)GenericSettings.NetworkNamingApplyConfigurationChanges);
				}
			}
		}

		/// <summary>
		/// The generated script starts with the loader and cancel cells hidden;
		/// displayButtons('post') shows them and any other phase hides them again.
		/// </summary>
		private void BuildScript()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendLine("<script language=\"JavaScript\" type=\"text/JavaScript\">");
			stringBuilder.AppendLine("//<![CDATA[");
			stringBuilder.AppendLine("window.addEvent('domready',function() {");
			stringBuilder.AppendLine("$('fileLoader').setStyle('display', 'none');");
			stringBuilder.AppendLine("$('tdCancel').setStyle('display', 'none');");
			// Script for uploadingTemplateCompressed component
			stringBuilder.AppendLine(uploadNaming.GetScript());
			// The control's disable script is appended inside displayButtons, so it runs on every
			// phase change, not only at domready.
			stringBuilder.AppendLine("function displayButtons(phase) {");
			stringBuilder.AppendLine("if (phase == 'post') {");
			stringBuilder.AppendLine("$('fileLoader').setStyle('display', '');");
			stringBuilder.AppendLine("$('tdCancel').setStyle('display', '');}");
			stringBuilder.AppendLine("else {");
			stringBuilder.AppendLine("$('fileLoader').setStyle('display', 'none');");
			stringBuilder.AppendLine("$('tdCancel').setStyle('display', 'none');}");
			// Script for uploadingTemplateCompressed component
			stringBuilder.AppendLine(uploadNaming.GetDisableScript());
			stringBuilder.AppendLine("}");
			stringBuilder.AppendLine("function hideMenu() {");
			stringBuilder.AppendLine("document.getElements('div#menuGeneral').each(function(dmg) {");
			stringBuilder.AppendLine("dmg.setStyle('visibility', 'hidden');});");
			stringBuilder.AppendLine("document.getElements('div#mngLev4').each(function(dlf) {");
			stringBuilder.AppendLine("dlf.setStyle('visibility', 'hidden');});");
			stringBuilder.AppendLine("}");
			stringBuilder.AppendLine("});");
			stringBuilder.AppendLine("//]]>");
			stringBuilder.AppendLine("</script>");
			javaScriptPlaceHolder.Text = stringBuilder.ToString();
		}

		/// <summary>
		/// Deletes the temporary template file from the server
		/// </summary>
		private void DeleteFile()
		{
			// The finally block resets the session flags and shows the message even when a delete
			// throws.
			try
			{
				// Can delete because the user has been alerted and he has chosen file cancel
				FileSystemHelper.SafeDelete(Request.FilePath, false);

				// Deletes also the backup of the archive, if it exists:
				// it can be deleted since a new upgrade starting implies that 
				// the previous backupped archive has been restored or it finished without problems
				string backupPath = Session["LastSentFile"] as string;
				// The session value can be missing or empty, since the finally block below stores
				// an empty string; the call passes it on unchanged.
				FileSystemHelper.SafeDelete(backupPath, false);
			}
			finally
			{
				Session["MustDeleteFile"] = false;
				Session["LastSentFile"] = string.Empty;

				// This message is shown after every cancel or delete, whether or not a file was
				// actually removed.
				GeneralMessage1.Text = Translate(DictionaryConstants.ERROR_UPLOADING_FILE_1);
			}
		}

		#endregion

		#region Esegue il binding delle immagini

		protected override void SetImages()
		{
			uploadNaming.ImageUrl = "/media/img/Others/Upgrade/DeviceTemplates.gif";
		}
		#endregion

		#region Esegue il binding delle label 

		protected override void SetLabels()
		{
			LabelWaitMessage.Text = Translate(1177);
			literalBoxSelectTemplate.Text = DictionaryConstants.NETWORK_NAMING_RULES[CultureCode];

			LinkButtonDownloadSnapshotFile.Text = Translate(DictionaryConstants.TAKE_SNAPSHOT);
			LinkButtonDownloadOfflineNetwork.Text = Translate(DictionaryConstants.EXPORT_OFFLINE_SITE);

			ilbClose.Text = Translate(DictionaryConstants.CLOSE);

			litCancelUpgrade.Text = Translate(DictionaryConstants.CANCEL);
			litLoadingInProgress.Text = DictionaryConstants.SENDING_FILE_TO_SERVER_PLEASE_WAIT[CultureCode];
			uploadNaming.Title = Translate(347, 10);
		}
		#endregion

		protected override void SetTitle()
		{
			
		}

		#region Handling events

		private void UploadTemplate_OnDeleting(object sender, System.EventArgs e)
		{
			DeleteFile();
		}

		/// <summary>
		/// Failed check of file content
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UploadNaming_OnFileCheckFailed(object sender, EventArgs<UpdateFileUpload.FileCheckResult> e)
		{
			UpdateFileUpload updateFileUpload = sender as UpdateFileUpload;
			if (updateFileUpload == null)
			{
				return;
			}
			GeneralMessage1.Text = e.Value.InvalidFileMessage;
		}

		/// <summary>
		/// No file chosen to upload
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UploadNaming_OnNoFileSelected(object sender, System.EventArgs e)
		{
			GeneralMessage1.Text = Translate(30046);
		}

		/// <summary>
		/// File has an invalid extension
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UploadNaming_OnUnsupportedExtension(object sender, System.EventArgs e)
		{
			UpdateFileUpload updateFileUpload = sender as UpdateFileUpload;
			if (updateFileUpload == null)
			{
				return;
			}
			GeneralMessage1.Text = string.Format(Translate(DictionaryConstants.FILE_EXTENSION_IS_NOT_VALID), updateFileUpload.SupportedExtension);
		}

		/// <summary>
		/// File successfully uploaded 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UploadNaming_OnUploaded(object sender, EventArgs<FileUpload> e)
		{
			if (sender is UpdateFileUpload)
			{
				// Reads the result stored in Page_Load; it is null unless the existing-file branch
				// ran earlier in this request.
				GeneralMessage1.Text = _lastUploadResult.GetMessage(CultureInfo);
				// A successful apply shows as a confirmation and anything else as an error, using
				// the same message text.
				GeneralMessage1.Type = _lastUploadResult.IsSuccessful ? GeneralMessageType.Info : GeneralMessageType.Stop;
			}
		}

		#endregion

		protected void ilbClose_Click(object sender, System.EventArgs e)
		{
		}

		protected void LinkButtonDownloadSnapshotFile_Click(object sender, System.EventArgs e)
		{
			// Retrieve data from supervisor
			var compactSite = TheSupervisor.Instance.CurrentSite;
			// Serialize data sent by users as string
			var descriptor = XmlUserDataApplier.GetDescriptor(compactSite, CultureInfo);
			// The snapshot reflects the live current site at the moment of the click, described
			// using the user's culture.
			string dataSent = descriptor.Serialize();
			// Send to Client
			Response.ContentType = "text/xml";
			// The timestamp prefix sorts downloads in chronological order; the name after it is
			// fixed text and is not translated.
			Response.AddHeader("content-disposition", string.Format("attachment;filename=\"{0}_{1}\"", 
				StringHelper.LexicographicTimestampFormat(System.DateTime.Now), 
				"NetworkNamingSnapshot.xml")); // No more clause i18n as it was requested;
			// A UTF-8 byte-order mark is written before the XML so that clients detect the
			// encoding.
			var preamble = Encoding.UTF8.GetPreamble();
			Response.BinaryWrite(preamble);
			Response.Write(dataSent);
			// Ending the response stops the rest of the page from being rendered into the
			// downloaded file.
			Response.End();
		}

		protected void LinkButtonDownloadOfflineNetwork_Click(object sender, System.EventArgs e)
		{
			var currentSite = TheSupervisor.Instance.CurrentSite;
			// Non passiamo più il siteName dal nome del sito fisico, perchè causa problemi alla 
			// successiva importazione come copia locale di niente dal server, dove potrebbe finire dentro un sito già esistente
			// quindi a questo punto forziamo questo tipo di nome di sito
			var siteName = BusinessObjects.Settings.GenericSettings.GenericSettings.PlantName ?? "OfflineSite";
			siteName = Business.Offline.OfflineSiteSerializer.CleanAndTrimSiteName(siteName);

			var actions = Alarms_Actions.GetSendingActionDtoList(this.CultureInfo).Select(x => x.TransformToOfflineAction()).ToList();

			// The always-on timeframe is left out of the export, so only user-defined timeframes
			// are written.
			var timeFrames = TheSupervisor.Instance.Timeframes
				.Where(timeFrame => !(timeFrame is Business.Alarms.Timeframes.AlwaysTimeframe))
				.Select(timeFrame => new Alarms_Timeframes.TimeframeDTO(timeFrame, this.CultureInfo).TransformToOfflineTimeFrame());

			var alarmCategories = TheSupervisor.Instance.AlarmCategories.Sorted
				.Select(x => new Business.Offline.OfflineAlarmCategory()
				{
					OfflineAlarmCategoryId = 0,
					Name = x.Name,
					IsEnabled = x.IsEnabled,
					LevelNumeric = x.LevelNumeric,
					DeviceIdList = x.DeviceCoordinates.Select(coords => coords.ToString()).ToList(),
					Escalate = x.Escalate,
					OfflineTimeframeNameList = x.Timeframes.Select(tf => tf.Name).ToList(),
					AppliesToAllDevices = x.AppliesToAllDevices,
					AppliesToAllAlarms = x.AppliesToAllAlarms,
					AlarmResourceIdList = x.AlarmCoordinates.Select(alarmCoords => alarmCoords.ResourceId.ToString()).ToList(),
					OfflineActionNameList = x.Actions.Select(action => action.Name).ToList()
				})
				.ToList();

			var scheduledActions = ScheduledActions.Configuration.Actions.ToList();

			var offlineTimeFrames = timeFrames.ToList();
			var offlineSite = Business.Offline.OfflineNetworksManager.ExportPhysicalSiteAsOfflineSite(siteName, currentSite, actions, offlineTimeFrames, alarmCategories, scheduledActions);
			var siteSerializer = new Business.Offline.OfflineSiteSerializer();
			var serializedSite = siteSerializer.SerializeSingleOfflineSite(offlineSite);

			Response.ContentType = "text/xml";
			// The file name is the cleaned site name with ".xml" appended, for example
			// "OfflineSite.xml".
			Response.AddHeader("content-disposition", string.Format("attachment;filename=\"{0}\"",siteName + ".xml"));
			var preamble = Encoding.UTF8.GetPreamble();
			Response.BinaryWrite(preamble);
			Response.Write(serializedSite);
			Response.End();
		}
	}
}
