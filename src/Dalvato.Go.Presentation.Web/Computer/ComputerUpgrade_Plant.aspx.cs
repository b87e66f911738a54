/*
 * Serves the computer upgrade page, where configuration files are uploaded into fixed folders and
 * listed with remove buttons. Page_Load wires the upload controls and the parameter map slots,
 * emits the client script, and handles a cancel or delete request carried in the query string. It
 * then rebuilds the three file listings, so they show the folders as they are after any deletion.
 * Upload events go through ucUpdateFileUpload_OnUploaded, which refreshes the matching listing and
 * raises the supervisor's restart flag when the control asks for it. Remove buttons put a list
 * index in the URL, so the listing order must match the list read back on deletion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using Dalvato.Utils.ZipManager;
using Dalvato.Go.Trace;
using Dalvato.Go.Business.ScheduledActions;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Presentation.Web.Tools.Layout;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.BusinessObjects.Xml;
using System.Text;
using Dalvato.Go.Presentation.Common;
using System.Web.UI.HtmlControls;
using Dalvato.Go.Persistence.Manager;
using Dalvato.Go.Business;
using Dalvato.Go.Business.UserActivityLogging;


namespace Dalvato.Go.Presentation.Web.Computer
{
	using User = Dalvato.Go.Business.Users.User;
	public class ComputerUpgrade_Plant : WebPage
	{
		/// <summary>
		/// Query string keys. The same constant both builds the remove-button URLs in the listings
		/// and is tested in Page_Load, so renaming one side alone breaks deletion.
		/// </summary>
		private const string DeleteLayoutUrlParamKey = "DeleteLayout";
		private const string DeleteScheduledActionsUrlParamKey = "DeleteSchedActions";
		/// <summary>
		/// Upper bound on files in the parameter map folder. It equals the five slot controls
		/// registered in Map; files beyond it are counted but get no slot.
		/// </summary>
		private const int MaxParametersMapFile = 5;
		/// <summary>
		/// Dictionary text ids passed to Translate.
		/// </summary>
		private const short PleaseSelectAFileTextId = 30046;
		private const short UpgradeTextId = 1144;
		
		/// <summary>
		/// Slot control to zero-based slot index, built lazily by the Map property.
		/// </summary>
		private Map<ParameterMapFileSlot, int> _map;
		/// <summary>
		/// Snapshot of the parameter map folder taken by ManageParametersMapFileSlots. Slot
		/// deletion indexes into this array, so it must be filled before a slot delete is handled.
		/// </summary>
		private System.IO.FileInfo[] _parametersMapFileList;
		/// <summary>
		/// Set by InitializeControls. BuildScript iterates it, so it must be built first.
		/// </summary>
		private List<UpdateFileUpload> _uploadControls;

		protected Content Content2;
		protected ToolBar ToolBar1;
		protected Content Css1;
		protected Literal modalPopupCSSLink;
		protected Content topForm;
		protected PopupStartStop popupStartStop;
		protected Content Content3;
		protected Literal javaScriptPlaceHolder;
		protected GeneralMessage GeneralMessage1;
		protected GeneralMessage GeneralMessageRestartNeeded;
		protected GeneralMessage GeneralMessageForParametersMaps;
		protected Literal litLoadingInProgress;
		protected Literal litCancelUpgrade;
		protected Literal literalBoxTitleUploadParameterPartialMap;
		protected UpdateFileUpload uploadParameterPartialMap;
		protected Literal litParameterMapFileSlotTableHeader;
		protected ParameterMapFileSlot parameterMapFileSlot_0;
		protected ParameterMapFileSlot parameterMapFileSlot_1;
		protected ParameterMapFileSlot parameterMapFileSlot_2;
		protected ParameterMapFileSlot parameterMapFileSlot_3;
		protected ParameterMapFileSlot parameterMapFileSlot_4;
		protected Literal literalBoxTitleUploadLayout;
		protected UpdateFileUpload uploadLayout;
		protected Literal litLayout;
		protected Literal literalBoxTitle;
		protected UpdateFileUpload uploadGenericSettings;
		protected UpdateFileUpload uploadScheduledActionsFile;
		protected UpdateFileUpload uploadAlarmCategories;
		protected Literal litScheduledActionsFile;
		protected Content Content5;
		protected PageTitle PageTitle1;
		protected Content Content4;
		protected SubtabMenuComputerUpgrade SubtabComputerUpgrade1;

		#region Properties

		protected override int BusinessFunctionId
		{
			get { return 6; }
		}

		/// <summary>
		/// Built on first use rather than in a field initializer, because the slot controls are
		/// only assigned once the page's control tree exists. The pairs are read as control, index,
		/// control, index.
		/// </summary>
		private Map<ParameterMapFileSlot, int> Map
		{
			get
			{
				if (_map == null)
				{
					_map = new Map<ParameterMapFileSlot, int>(new object[]
						{
							parameterMapFileSlot_0, 0,
							parameterMapFileSlot_1, 1,
							parameterMapFileSlot_2, 2,
							parameterMapFileSlot_3, 3,
							parameterMapFileSlot_4, 4,
						});
				}

				return _map;
			}
		}

		#endregion

		
		/// <summary>
		/// Emits one domready block. It hides the loader and the cancel cell, appends each upload
		/// control's own script, and defines displayButtons and hideMenu. Those two are declared
		/// inside the callback, so they are visible by name only to script in that same function
		/// scope.
		/// </summary>
		private void BuildScript()
		{
			var sbBuffer = new System.Text.StringBuilder();
			sbBuffer.AppendLine("<script language=\"JavaScript\" type=\"text/JavaScript\">");
			sbBuffer.AppendLine("//<![CDATA[");
			sbBuffer.AppendLine("window.addEvent('domready',function() {");

			sbBuffer.AppendLine("$('fileLoader').setStyle('display', 'none');");
			sbBuffer.AppendLine("$('tdCancel').setStyle('display', 'none');");

			// Control scripts are appended in _uploadControls order.
			foreach (UpdateFileUpload uploadControl in _uploadControls)
				sbBuffer.AppendLine(uploadControl.GetScript());

			sbBuffer.AppendLine("function displayButtons(phase) {");

			// For 'post' the loader and cancel cell are shown; for any other phase they are
			// hidden. The disable scripts added below run after either branch, whatever the phase.
			sbBuffer.AppendLine("if (phase == 'post') {");
			sbBuffer.AppendLine("$('fileLoader').setStyle('display', '');");
			sbBuffer.AppendLine("$('tdCancel').setStyle('display', '');}");
			sbBuffer.AppendLine("else {");
			sbBuffer.AppendLine("$('fileLoader').setStyle('display', 'none');");
			sbBuffer.AppendLine("$('tdCancel').setStyle('display', 'none');}");

			foreach (UpdateFileUpload uploadControl in _uploadControls)
				sbBuffer.AppendLine(uploadControl.GetDisableScript());

			sbBuffer.AppendLine("}");

			sbBuffer.AppendLine("function hideMenu() {");
			sbBuffer.AppendLine("document.getElements('div#menuGeneral').each(function(dmg) {");
			sbBuffer.AppendLine("dmg.setStyle('visibility', 'hidden');});");

			sbBuffer.AppendLine("document.getElements('div#mngLev4').each(function(dlf) {");
			sbBuffer.AppendLine("dlf.setStyle('visibility', 'hidden');});");
			sbBuffer.AppendLine("}");

			sbBuffer.AppendLine("});");
			sbBuffer.AppendLine("//]]>");
			sbBuffer.AppendLine("</script>");

			// Written unsanitized because the buffer is markup built entirely from literals and
			// the controls' scripts.
			javaScriptPlaceHolder.TextUnsanitized = sbBuffer.ToString();
		}

		/// <summary>
		/// Runs on a cancel request or a control's OnDeleting event. It removes the file at
		/// Request.FilePath and the path kept in Session["LastSentFile"], if any. Errors are
		/// swallowed. The finally block then resets both session entries and shows the upload error
		/// message, even when nothing was deleted.
		/// </summary>
		private void DeleteFile_UsedOnlyOnUserCancelDuringUpload()
		{
			try
			{
				FileSystemHelper.SafeDelete(Request.FilePath, false);

				var file = Session["LastSentFile"] as string;
				if (!string.IsNullOrEmpty(file))
					FileSystemHelper.SafeDelete(file, false);
			}
			catch
			{
				//Non fa nulla perchè non interessa
			}
			finally
			{
				Session["MustDeleteFile"] = false;
				Session["LastSentFile"] = string.Empty;

				GeneralMessage1.Text = Translate(DictionaryConstants.ERROR_UPLOADING_FILE_1);
			}
		}

		/// <summary>
		/// e.Value carries the slot index and the file name the slot displayed.
		/// </summary>
		private void DeleteParameterMapSlotClick(object sender, EventArgs<Pair<int, string>> e)
		{
			if(ReferenceEquals(e, null)) throw new ArgumentNullException("e");

			ManageDeletionOfParameterMapSlot(e.Value);
		}

		/// <summary>
		/// Resets all five slots. ManageParametersMapFileSlots then refills only as many as there
		/// are files, so unused slots stay empty and disabled.
		/// </summary>
		private void DisableAndClearParametersMapValues()
		{
			foreach (ParameterMapFileSlot parametersMapFileSlot in Map.AValues)
			{
				parametersMapFileSlot.ClearValue();
				parametersMapFileSlot.Enable(false);
			}
		}

		/// <summary>
		/// The first loop gives the five controls the same handlers, the same Undefined type and
		/// the same enabled state. The specific settings are applied afterwards.
		/// uploadGenericSettings keeps the Undefined type, so its upload hits no case in
		/// ucUpdateFileUpload_OnUploaded, but it still raises the restart flag.
		/// </summary>
		private void InitializeControls()
		{
			_uploadControls = new List<UpdateFileUpload>
			{
				uploadGenericSettings,			// Generic settings file
				uploadAlarmCategories,			// Alarms categories file
				uploadParameterPartialMap,		// Parameter partial map
				uploadScheduledActionsFile,		// Scheduled Actions
				uploadLayout					// Layout tree
			};

			foreach (UpdateFileUpload uploadControl in _uploadControls)
			{
				uploadControl.OnUploaded += ucUpdateFileUpload_OnUploaded;
				uploadControl.OnNoFileSelected += uploadControl_OnNoFileSelected;
				uploadControl.OnUnsupportedExtension += uploadControl_OnUnsupportedExtension;
				uploadControl.OnDeleting += uploadControl_OnDeleting;
				uploadControl.OnFileCheckFailed += uploadControl_OnFileNameCheckFailed;
				// Applied to every control first, then overwritten below for four of them.
				uploadControl.Type = UpdateFileUpload.FileType.Undefined;
				uploadControl.Enabled = SupervisorStatusHelper.GetValueIfRunning(false, true);
			}

			//Setting up of update controls
			uploadAlarmCategories.Type = UpdateFileUpload.FileType.AlarmCategories;
			uploadParameterPartialMap.Type = UpdateFileUpload.FileType.ParameterPartialMap;
			uploadScheduledActionsFile.Type = UpdateFileUpload.FileType.ScheduledActionsFileMap;
			uploadLayout.Type = UpdateFileUpload.FileType.LayoutFile;

			// Target folders: settings, alarm categories and scheduled actions go to the bin
			// folder, maps and layouts to their own folders.
			uploadGenericSettings.FilePath = Paths.BinFolder;
			uploadAlarmCategories.FilePath = Paths.BinFolder;
			uploadParameterPartialMap.FilePath = Paths.ParameterMapsFolder;
			uploadScheduledActionsFile.FilePath = Paths.BinFolder;
			uploadLayout.FilePath = Paths.LayoutFolder;

			// Only these two controls validate content before acceptance. A checker reports
			// failure through a non-null InvalidFileMessage.
			uploadScheduledActionsFile.FileChecker = ScheduledFileChecker;
			uploadLayout.FileChecker = LayoutFileChecker;
			// A second subscriber, added after the shared handler. Standard multicast events run
			// handlers in subscription order, so the layout listing is rebuilt before the layout
			// cache is reset.
			uploadLayout.OnUploaded += (uploader, args) => LayoutCollection.Instance.Reset();

			uploadParameterPartialMap.OnFullParameterMapFileSlots += uploadControl_OnFullParameterMapFileSlots;

			// Fixed names make each upload replace the previous file. Parameter maps and layouts
			// keep the uploaded name, so several of them can coexist.
			uploadAlarmCategories.ForcedFileName = "AlarmCategories.xml";
			uploadGenericSettings.ForcedFileName = "ForcedSettings.txt";
			uploadScheduledActionsFile.ForcedFileName = "ScheduledActions.xml";

			// Set accepted file extension
			uploadGenericSettings.SupportedExtension = ".txt";
			uploadAlarmCategories.SupportedExtension = ".xml";
			uploadParameterPartialMap.SupportedExtension = ".dat";
			uploadScheduledActionsFile.SupportedExtension = ".xml";
			uploadLayout.SupportedExtension = ".xml";

			// Indicate that restart is needed
			uploadGenericSettings.NeedsRestart = true;
			uploadParameterPartialMap.NeedsRestart = true;
			uploadScheduledActionsFile.NeedsRestart = true;
			// uploadAlarmCategories is not set here. Its categories are applied at upload time by
			// ReplaceAlarmCategoryFramework.
			uploadLayout.NeedsRestart = false;

			foreach (var parametersMapFileSlot in Map.AValues)
			{
				parametersMapFileSlot.OnDelete += DeleteParameterMapSlotClick;
				// Every slot gets the delete handler once per request. Enable uses the same
				// GetValueIfRunning(false, true) gate as the upload controls.
				parametersMapFileSlot.Enable(SupervisorStatusHelper.GetValueIfRunning(false, true));
			}
		}

		/// <summary>
		/// Returns a result whose InvalidFileMessage is null when Layout.LoadFromFile yields a
		/// layout. An empty path or an unloadable file produces a localized message instead.
		/// </summary>
		private UpdateFileUpload.FileCheckResult LayoutFileChecker(string layoutFilePath)
		{
			var result = new UpdateFileUpload.FileCheckResult() {FilePath = layoutFilePath};

			if (string.IsNullOrEmpty(layoutFilePath))
			{
				result.InvalidFileMessage = Translate(PleaseSelectAFileTextId);
				return result;
			}

			var layout = Layout.LoadFromFile(layoutFilePath);
			if (layout == null)
			{
				result.InvalidFileMessage = DictionaryConstants.UPLOADED_FILE_IS_NOT_A_VALID_LAYOUT_FILE[CultureCode];
				return result;
			}

			result.InvalidFileMessage = null;
			return result;
		}

		/// <summary>
		/// Deletes fileList[index], where index is read from the query string under the given key.
		/// For example, ?DeleteLayout=2 with three layout files removes the third one, and with two
		/// files the method returns and nothing changes. The value must parse as an unsigned 16-bit
		/// number, and Convert throws outside the try block otherwise.
		/// </summary>
		private void ManageDeletion(string queryString, System.IO.FileInfo[] fileList, Action<FileInfo> onFileDeleted)
		{
			var index = Convert.ToUInt16(Request.QueryString[queryString]);
			if (index >= fileList.Length) return;

			var fileToDelete = fileList[index];

			// A file removed between listing and click is skipped silently.
			if (!fileToDelete.Exists) return;

			try
			{
				//UserActivityLogging here takes place.
				UserAction.Instance.Trace(Session["WebUser"] as User, UserActivityLoggingType.OEMAction, UserActivityLoggingMessages.RemoveFile, new UploadFileInfo(queryString, fileToDelete.Name, fileToDelete.Name));

				fileToDelete.Delete();

				// Every successful removal marks a restart as needed, whatever kind of file it
				// was.
				SignalRestartNeeded();
				RefreshRestartNeededMessageAndToolbarButton();

				Tracer.Trace(TraceLevel.Debug.Scope(TraceScopes.Web), "Upgrade page. Delete file at: " + fileToDelete.FullName);

				if (onFileDeleted == null) return;

				Tracer.Trace(TraceLevel.Debug.Scope(TraceScopes.Web), "Upgrade page. Post-deletion actions of: " + fileToDelete.FullName + " detected.");

				// Failures of the follow-up callback are traced but do not undo the deletion or
				// mark the whole delete as failed.
				try
				{
					onFileDeleted(fileToDelete);
					Tracer.Trace(TraceLevel.Debug.Scope(TraceScopes.Web), "Upgrade page. Post-deletion actions of: " + fileToDelete.FullName + " succeeded.");
				}
				catch (Exception excp)
				{
					Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Web), "Upgrade page. Post-deletion actions of: " + fileToDelete.FullName + " failed with exception.", excp);
				}
			}
			catch (Exception excp)
			{
				Tracer.Trace(TraceLevel.Error, this, "Error deleting file at: " + fileToDelete.FullName, excp);
			}
			finally
			{
				Request.QueryString[queryString] = null;
			}
		}
		
		/// <summary>
		/// Deletes only when the index is inside the current snapshot and the file there still has
		/// the name the slot displayed. For example, if slot 1 showed b.dat but index 1 now holds
		/// c.dat, nothing is deleted. Either way the slots are re-rendered from the folder.
		/// </summary>
		private void ManageDeletionOfParameterMapSlot(Pair<int, string> couple)
		{
			int parameterMapSlotNumber = couple.FirstItem;
			if (parameterMapSlotNumber < _parametersMapFileList.Length)
			{
				System.IO.FileInfo fiInfo = _parametersMapFileList[parameterMapSlotNumber];

				if (fiInfo.Name == couple.SecondItem)
				{
					fiInfo.Delete();

					SignalRestartNeeded();
					RefreshRestartNeededMessageAndToolbarButton();

					//Here UserActivityLogging takes place
					UserAction.Instance.Trace(Session["WebUser"] as User, UserActivityLoggingType.OEMAction, UserActivityLoggingMessages.RemoveFile, new UploadFileInfo("ParametersMapFile", fiInfo.Name, fiInfo.Name));
				}
			}

			// Re-reads the folder, so the slots and the full-slot warning match the state after
			// the delete.
			ManageParametersMapFileSlots();
		}

		private void ManageLayoutSlot()
		{
			// The "Lay" prefix only makes the button ids unique; the delete key ties the button to
			// the layout branch of Page_Load.
			ManageSlot(Paths.LayoutFolder, litLayout, "Lay", DeleteLayoutUrlParamKey);
		}

		/// <summary>
		/// Lists the parameter map folder, creating it if absent. It disables uploads once the
		/// folder holds five or more files and fills one slot per file in directory order. With 5
		/// files fullSlots is true: the upload control is disabled, the limit message is shown, and
		/// slots 0 to 4 are filled. A sixth file is counted but has no slot.
		/// </summary>
		private void ManageParametersMapFileSlots()
		{
			FileSystemHelper.EnsureExists(Paths.ParameterMapsFolder);

			var dirInfo = new System.IO.DirectoryInfo(Paths.ParameterMapsFolder);
			_parametersMapFileList = dirInfo.GetFiles();

			var fullSlots = _parametersMapFileList.Length >= MaxParametersMapFile;

			RenderMessageParameterMapFileSlotIsFull(fullSlots);

			// Both the full-slot check and the supervisor gate must allow it for uploads to stay
			// enabled.
			uploadParameterPartialMap.Enabled = !fullSlots && SupervisorStatusHelper.GetValueIfRunning(false, true);

			DisableAndClearParametersMapValues();

			// The header row is omitted when the folder is empty, so an empty table renders
			// nothing.
			litParameterMapFileSlotTableHeader.TextUnsanitized = _parametersMapFileList == null || !_parametersMapFileList.Any()
			                                                     	? ""
			                                                     	: "<tr><th></th><th>" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.FILE_NAME))
			                                                     	  + "</th><th>" +
			                                                     	  SanitizationHelper.Sanitize(
			                                                     	  	Translate(DictionaryConstants.SIZE)) + "</th><th>" +
			                                                     	  SanitizationHelper.Sanitize(
			                                                     	  	Translate(DictionaryConstants.DATE)) + "</th><th></th></tr>";

			var count = (short)0;
			if (_parametersMapFileList == null) return;

			foreach (System.IO.FileInfo fiInfo in _parametersMapFileList)
			{
				if(Map.ContainsB(count))
				{
					var parametersMapFileSlot = Map[count];
					
					parametersMapFileSlot.Enable(SupervisorStatusHelper.GetValueIfRunning(false, true));
					parametersMapFileSlot.Slot = count;
					// The display number is one-based: slot 0 shows "1".
					parametersMapFileSlot.StoreValue((count + 1).ToString(), fiInfo);
				}
				
				count++;
			}
		}

		/// <summary>
		/// Renders the scheduled actions file as a table. The header row appears only when the list
		/// is non-empty, and the remove column appears only when the supervisor gate is true. The
		/// button for row n links back with DeleteSchedActions=n, and Page_Load resolves that
		/// against a fresh call to the same ComputerUpgrade.Singleton. The rendered order and the
		/// order read on deletion must therefore agree.
		/// </summary>
		private void ManageScheduledActionsFileSlots()
		{
			var fileList = ComputerUpgrade.Singleton(Dalvato.Go.Common.Paths.ScheduledActionsFilePath);
			var sb = new System.Text.StringBuilder();

			var supervisorRunning = SupervisorStatusHelper.GetValueIfRunning(false, true);
			if (fileList != null && fileList.Length > 0)
			{
				var cellDeleteHeader = supervisorRunning ? "<th></th>" : "";
				var fileHeader = "<tr><th></th><th>" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.FILE_NAME))
								 + "</th><th>" + 
								 SanitizationHelper.Sanitize(Translate(DictionaryConstants.SIZE))
								 + "</th><th>" +
								 SanitizationHelper.Sanitize(Translate(DictionaryConstants.DATE))
								 + "</th>" + cellDeleteHeader + "</tr>";

				sb.AppendLine(fileHeader);
			}

			var count = 0;
			// Cleared first, so a null list leaves the literal empty rather than showing the
			// previous content.
			litScheduledActionsFile.TextUnsanitized = string.Empty;
			if (fileList != null)
			{
				foreach (var fiInfo in fileList)
				{
					// The third row, for example, shows "3" but links with DeleteSchedActions=2,
					// because the link carries the zero-based index.
					var cellDelete = supervisorRunning
						? ("<td>" + string.Format("<input type=\"button\" id=\"btnSchedExecute{0}\" name=\"btnSchedExecute{1}\" ", count, count) +
						   string.Format("onClick=\"javascript: window.location='ComputerUpgrade_Plant.aspx?{0}={1}'\" ", 
						   DeleteScheduledActionsUrlParamKey, count) +
						   "value=\"" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.REMOVE)) + "\"></input></td>")
						: string.Empty;

					var row = "<tr class=\"highlightingRow\">" + string.Format("<td>{0}</td>", count + 1)
								  + "<td>" + SanitizationHelper.Sanitize(fiInfo.Name) + "</td>" +
								  string.Format("<td>{0:N0} Bytes</td>", fiInfo.Length)
								  + string.Format("<td>{0}</td>", fiInfo.LastAccessTime)
								  + cellDelete + "</tr>";

					sb.AppendLine(row);
					count++;
				}
			}

			litScheduledActionsFile.TextUnsanitized = sb.ToString();
		}

		private void ManageSlot(string targetFolderPath, Literal literal, string prefix, string deleteAction)
		{
			// LoadFileList is called with the same arguments in Page_Load's layout deletion, so
			// the indexes in the rendered buttons refer to the same list.
			ManageSlotLayout(ComputerUpgrade.LoadFileList(targetFolderPath, LoadingType.Other), literal, prefix, deleteAction);
		}

		/// <summary>
		/// Same layout as the scheduled actions table, parameterized by literal, id prefix and
		/// delete key. Only the layout listing calls it.
		/// </summary>
		private void ManageSlotLayout(FileInfo[] fileList, Literal literal, string prefix, string deleteAction)
		{
			var sb = new System.Text.StringBuilder();

			var supervisorRunning = SupervisorStatusHelper.GetValueIfRunning(false, true);
			if (fileList != null && fileList.Length > 0)
			{
				var cellDeleteHeader = supervisorRunning ? "<th></th>" : "";
				var fileHeader = "<tr><th></th><th>" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.FILE_NAME)) 
								 + "</th><th>" + 
								 SanitizationHelper.Sanitize(Translate(DictionaryConstants.SIZE))
								 + "</th><th>" + 
								 SanitizationHelper.Sanitize(Translate(DictionaryConstants.DATE))
								 + "</th>" + cellDeleteHeader + "</tr>";

				sb.AppendLine(fileHeader);
			}

			var count = 0;
			literal.TextUnsanitized = string.Empty;
			if (fileList != null)
			{
				foreach (var fiInfo in fileList)
				{
					var cellDelete = supervisorRunning
						? ("<td>" + string.Format("<input type=\"button\" id=\"btn{0}Execute{1}\" name=\"btn{2}Execute{3}\" ", prefix, count, prefix, count) +
						   string.Format("onClick=\"javascript: window.location='ComputerUpgrade_Plant.aspx?{0}={1}'\" ", deleteAction, count) +
						   "value=\"" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.REMOVE)) + "\"></input></td>")
						: string.Empty;

					var row = "<tr class=\"highlightingRow\">" + string.Format("<td>{0}</td>", count + 1)
								  + "<td>" + SanitizationHelper.Sanitize(fiInfo.Name) + "</td>" +
								  string.Format("<td>{0:N0} Bytes</td>", fiInfo.Length)
								  + string.Format("<td>{0}</td>", fiInfo.LastAccessTime)
								  + cellDelete + "</tr>";

					sb.AppendLine(row);
					count++;
				}
			}

			literal.TextUnsanitized = sb.ToString();
		}

		/// <summary>
		/// Steps run in a fixed order. Controls and script come first, because BuildScript needs
		/// _uploadControls. Cancel and delete requests come next, and the listings are rebuilt
		/// last, so the page never shows a file removed in this request. The restart message is
		/// refreshed at the end to cover deletions.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
			if (TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running)
			{
				ToolBar1.EditPageWhenAcquisitionRunningVisible = true;
			}

			PopupStartStop.IncludeModalPopupCss(modalPopupCSSLink, this);

			InitializeControls();
			BuildScript();
			
			SetLabels();
			SetImages();

			// A cancelled upload is signalled by ?Cancel=1.
			if (Request.QueryString["Cancel"] == "1")
			{
				DeleteFile_UsedOnlyOnUserCancelDuringUpload();
			}

			#region Action for ScheduledActions: deletion
			if(Request.QueryString[DeleteScheduledActionsUrlParamKey] != null)
			{
				// No follow-up callback: the scheduled actions file has nothing to clean up beside
				// it.
				ManageDeletion(DeleteScheduledActionsUrlParamKey, ComputerUpgrade.Singleton(Paths.ScheduledActionsFilePath), null);
			}
			#endregion

			#region Action for Layout: deletion
			if (Request.QueryString[DeleteLayoutUrlParamKey] != null)
			{
				// After a layout file is removed, its companion folder under the layout folder is
				// deleted too. The folder name is the file name with four characters chopped from
				// the right by StringHelper.ChopRight.
				ManageDeletion(DeleteLayoutUrlParamKey, ComputerUpgrade.LoadFileList(Paths.LayoutFolder, LoadingType.Other), info =>
					{
						var layoutInfoFolder = Path.Combine(Dalvato.Go.Common.Paths.LayoutFolder, StringHelper.ChopRight(info.Name, 4));
						FileSystemHelper.SafeDeleteFolder(layoutInfoFolder);
					}
				);
			}
			#endregion

			ManageParametersMapFileSlots();
			ManageScheduledActionsFileSlots();
			ManageLayoutSlot();

			RefreshRestartNeededMessageAndToolbarButton();
		}

		/// <summary>
		/// Reads the supervisor's restart flag, shows or clears the restart message to match it,
		/// and then reapplies the toolbar visibility so the restart button follows the same flag.
		/// </summary>
		private void RefreshRestartNeededMessageAndToolbarButton()
		{
			bool restartNeeded = TheSupervisor.RestartNeeded;
			string labelFoundRestartNeeded = Translate(DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT);

			GeneralMessageRestartNeeded.Text = TheSupervisor.RestartNeeded ? labelFoundRestartNeeded : "";

			ToolBar1.RestartServiceVisible = restartNeeded;
			ToolBar1.SetButtonVisibility();
		}

		/// <summary>
		/// A null text clears the message. The limit is formatted into the text, so the shown
		/// number always matches MaxParametersMapFile.
		/// </summary>
		private void RenderMessageParameterMapFileSlotIsFull(bool display)
		{
			var maxSlotReached = string.Format(Translate(DictionaryConstants.PARAMETER_MAP_FILES_LIMIT_REACHED_MESSAGE_X), MaxParametersMapFile);

			GeneralMessageForParametersMaps.Text = 
					display ? maxSlotReached : null;
		}

		/// <summary>
		/// Uses ScheduledActionConfiguration.ValidateFile. The error names ScheduledActions.xml,
		/// the ForcedFileName this control saves under, rather than the uploaded name.
		/// </summary>
		private UpdateFileUpload.FileCheckResult ScheduledFileChecker(string scheduledActionsFilePath)
		{
			var result = new UpdateFileUpload.FileCheckResult() { FilePath = scheduledActionsFilePath };

			if (string.IsNullOrEmpty(scheduledActionsFilePath))
			{
				result.InvalidFileMessage = Translate(PleaseSelectAFileTextId);
				return result;
			}

			var validateFile = ScheduledActionConfiguration.ValidateFile(scheduledActionsFilePath);
			if (!validateFile)
			{
				result.InvalidFileMessage = string.Format(Translate(DictionaryConstants.UPLOADED_X_IS_NOT_WELL_FORMED_OR_VIOLATES_EXPECTED_SCHEMA), "ScheduledActions.xml");
				return result;
			}

			result.InvalidFileMessage = null;
			return result;
		}

		/// <summary>
		/// Icon per upload control.
		/// </summary>
		protected override void SetImages()
		{
			uploadGenericSettings.ImageUrl = "/media/img/Others/Upgrade/Settings.gif";
			uploadAlarmCategories.ImageUrl = "/media/img/Others/Upgrade/AlarmCategories.gif";
			uploadParameterPartialMap.ImageUrl = "/media/img/Others/Upgrade/ParametersMap.gif";
			uploadScheduledActionsFile.ImageUrl = "/media/img/Others/Upgrade/ScheduledActions.gif";
			uploadLayout.ImageUrl = "/media/img/Others/Upgrade/Layout.gif";
		}

		/// <summary>
		/// Ends by hiding the full-slot warning. ManageParametersMapFileSlots, called later in
		/// Page_Load, turns it back on when the folder is full.
		/// </summary>
		protected override void SetLabels()
		{
			literalBoxTitle.TextUnsanitized = SanitizationHelper.Sanitize(Translate(DictionaryConstants.SETTINGS));
			litCancelUpgrade.TextUnsanitized = SanitizationHelper.Sanitize(Translate(DictionaryConstants.CANCEL));
			litLoadingInProgress.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.SENDING_FILE_TO_SERVER_PLEASE_WAIT[CultureCode]);

			uploadGenericSettings.Title = Translate(DictionaryConstants.GENERIC_SETTINGS);
			uploadAlarmCategories.Title = DictionaryConstants.ALARM_CATEGORIES[CultureCode];
			uploadScheduledActionsFile.Title = Translate(DictionaryConstants.SCHEDULE_ACTIONS);

			literalBoxTitleUploadParameterPartialMap.TextUnsanitized = SanitizationHelper.Sanitize(Translate(DictionaryConstants.PARAMETER_MAP));
			uploadParameterPartialMap.Title = Translate(DictionaryConstants.PARAMETER_MAP);
			
			literalBoxTitleUploadLayout.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.LAYOUT_PAGES[CultureCode]);
			uploadLayout.Title = DictionaryConstants.LAYOUT_PAGES[CultureCode];

			RenderMessageParameterMapFileSlotIsFull(false);
		}

		protected override void SetTitle()
		{
			PageTitle1.AddLevel(Translate(DictionaryConstants.COMPUTER));
			PageTitle1.AddLevel(Translate(UpgradeTextId));
		}

		/// <summary>
		/// Sets the static restart flag and then refreshes the supervisor status through
		/// RefreshSupervisorStatus. Callers refresh the message and toolbar themselves afterwards.
		/// </summary>
		private void SignalRestartNeeded()
		{
			TheSupervisor.RestartNeeded = true;
			RefreshSupervisorStatus();
		}

		/// <summary>
		/// Runs after a successful save: refreshes the affected listing or applies alarm
		/// categories, flags a restart when the control needs one, then shows the generic upload
		/// message (alarm categories keep their own result message).
		/// </summary>
		private void ucUpdateFileUpload_OnUploaded(object sender, EventArgs<FileUpload> e)
		{
			var updateFileUpload = sender as UpdateFileUpload;
			if (updateFileUpload == null) return;
			
			// Only the Tools branch uses the saved path and the zip manager.
			var filePath = e.Value.LastSavedFilePath;
			var zipManagerObj = new ZipManager();

			switch (updateFileUpload.Type)
			{
				case UpdateFileUpload.FileType.AlarmCategories:
					// Alarm categories take effect immediately. The result message set here is
					// kept, because the overwrite below skips this type.
					var result = TheSupervisor.Instance.ReplaceAlarmCategoryFramework();
					GeneralMessage1.Text = !result ? DictionaryConstants.NON_CONFORM_OR_MISSING_ALARM_CATEGORY_FILE[CultureCode] : DictionaryConstants.ALARM_CATEGORIES_SUCCESSFULLY_APPLIED[CultureCode];
					break;

				case UpdateFileUpload.FileType.ParameterPartialMap:
					ManageParametersMapFileSlots();
					break;

				case UpdateFileUpload.FileType.ScheduledActionsFileMap:
					ManageScheduledActionsFileSlots();
					break;

				case UpdateFileUpload.FileType.LayoutFile:
					ManageLayoutSlot();
					break;

				case UpdateFileUpload.FileType.Tools:
					// trying to unzip the file into a temp directory
					var tempDir = FileSystemHelper.CreateTemporaryFolder();
					// The zip is extracted to a temporary folder and copied into the tools folder.
					// The uploaded zip is removed only when extraction succeeds, while the
					// temporary folder is removed in every case.
					if (zipManagerObj.UnZipFile(filePath, tempDir))
					{
						var targetDir = new DirectoryInfo(Paths.ToolsFolder);

						if (!targetDir.Exists)
						{
							targetDir.Create();
						}
						// Target attributes are reset to Normal before the copy.
						targetDir.Attributes = FileAttributes.Normal;

						FileSystemHelper.CopyOrMoveAll(tempDir, Paths.ToolsFolder, true, true);

						FileSystemHelper.SafeDelete(filePath, false);
					}

					FileSystemHelper.SafeDeleteFolder(tempDir);
					break;
			}

			// Set by InitializeControls; true for generic settings, parameter maps and scheduled
			// actions, false for layouts.
			if (updateFileUpload.NeedsRestart)
			{
				SignalRestartNeeded();
				RefreshRestartNeededMessageAndToolbarButton();
			}

			// Overwrites any message set in the switch, except the alarm category result.
			if (updateFileUpload.Type != UpdateFileUpload.FileType.AlarmCategories)
				GeneralMessage1.Text = DictionaryConstants.FILE_HAS_BEEN_UPLOADED[CultureCode];
		}

		/// <summary>
		/// Treats a control's deleting event like a user cancel: same cleanup and the same error
		/// message.
		/// </summary>
		private void uploadControl_OnDeleting(object sender, EventArgs e)
		{
			DeleteFile_UsedOnlyOnUserCancelDuringUpload();
		}

		/// <summary>
		/// Shows the checker's message, such as the invalid layout or schema text built by
		/// LayoutFileChecker and ScheduledFileChecker.
		/// </summary>
		private void uploadControl_OnFileNameCheckFailed(object sender, EventArgs<UpdateFileUpload.FileCheckResult> e)
		{
			if (!(sender is UpdateFileUpload)) return;

			GeneralMessage1.Text = e.Value.InvalidFileMessage;
		}

		/// <summary>
		/// Raised by the parameter map control itself, separately from the folder count check in
		/// ManageParametersMapFileSlots.
		/// </summary>
		private void uploadControl_OnFullParameterMapFileSlots(object sender, EventArgs e)
		{
			//Show the max slot warning
			RenderMessageParameterMapFileSlotIsFull(true);
		}

		private void uploadControl_OnNoFileSelected(object sender, EventArgs e)
		{
			GeneralMessage1.Text = Translate(PleaseSelectAFileTextId);
		}

		/// <summary>
		/// The message names the extension the sending control accepts, such as ".dat" for
		/// parameter maps.
		/// </summary>
		private void uploadControl_OnUnsupportedExtension(object sender, EventArgs e)
		{
			var uploadControl = sender as UpdateFileUpload;
			if (uploadControl == null) return;

			GeneralMessage1.Text = string.Format(Translate(DictionaryConstants.FILE_EXTENSION_IS_NOT_VALID), uploadControl.SupportedExtension);
		}
	}
}
