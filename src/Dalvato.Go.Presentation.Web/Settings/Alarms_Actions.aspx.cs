/*
 * Drives a settings page where alarm actions (SMS, phone call, email, twin, relay and
 * device-command sends) are listed, created, edited, deleted and tested. On each request Page_Load
 * builds test panels and dropdowns, fills the grid from ActionProvider through SendingActionDto
 * and SendingActionToSerialize, and on postback reads the form into a PostedSendingAction,
 * validates it, applies it to a business action and saves or deletes it. Each action type stores
 * its settings as one string, which PostedSendingAction.Settings builds and
 * GetSendingActionDtoList splits back into fields. Save also renames the action in offline sites.
 * The static entry points let offline imports create or overwrite actions by name.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Dalvato.Go.Business;
using Dalvato.Go.Business.Actions;
using Dalvato.Go.Business.Connections;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Offline;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Trace;
using Dalvato.Go.Business.UserActivityLogging;

using UOM = Dalvato.Go.Business.UserActivityLoggingMessages;
using NamingPriority = Dalvato.Go.Business.Presentation.NamingPriority;

#endregion

namespace Dalvato.Go.Presentation.Web.Settings
{
    using User = Dalvato.Go.Business.Users.User;

    public partial class Alarms_Actions : WebPage
    {
        #region Protected Methods

        /// <summary>
        /// Runs setup, postback processing and label output in a fixed order. LoadData fills the
        /// grid once before any postback work; after ActionProcess has saved or deleted, LoadData
        /// runs again so the grid shows the changed list. Labels, JavaScript constants and startup
        /// data are written last, after all record handling.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // While lean data acquisition is running, the page and record edit commands are hidden
            // and the toolbar shows only the command that lets the user edit the page while
            // acquisition runs.
            if (TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running)
            {
                ToolBar1.PageEditCommandsVisible = false;
                ToolBar1.RecordEditCommandsVisible = false;
                ToolBar1.EditPageWhenAcquisitionRunningVisible = true;
            }

            PopupStartStop.IncludeModalPopupCss(modalPopupCSSLink, this);
            
            // The grid calls this transformer on each SendingActionDto to get the flat object it
            // sends to the client; LoadData assigns the same delegate again.
            gGridActions.Transformer = SendingActionToSerialize;
            
            // The four test panels are joined into one label in this order: phone (SMS and call),
            // email, relays, command. Each panel's element ids are what the client code looks up.
            decSendTest.Label = GenerateTestPhoneHtml() + GenerateTestMailHtml() + GenerateTestRelays() + GenerateTestCommand();
            decCommandMessage.Label = GenerateNoCommandMessage();
            decCommands1.Label = GenerateCommandSelection("decCommand1");
            decCommands2.Label = GenerateCommandSelection("decCommand2");
            genericDirectOutputEmailValidator.Label = RecipientsValidationPopup.GenerateMailValidationHtmlButton_ForCallerPage(this);
            genericDirectOutputPhoneValidator.Label = RecipientsValidationPopup.GeneratePhoneValidationHtmlButton_ForCallerPage(this);

            // Dropdowns are filled after the grid. PopulateDevicesDdl reads the offline site from
            // the session when the session is in offline network mode.
            LoadData();
            PopulateTypeDdl();
            PopulateDevicesDdl();

            // Maps each client record field to the id of the form control that edits it, for
            // example recid to wdeRecordId and typeID to decTypeID. These control ids are the same
            // names ReadPostedData reads from Request.Form, so a renamed control must be changed
            // in both places.
            GenericClientServerConnector1.RecordStruct = SanitizationHelper.Sanitize(
                "{recid:\"wdeRecordId\", name:\"decName\", isEnabled:\"decEnabled\", address1:\"decAddress1\", port1:\"decPort1\", " +
                "address2:\"decAddress2\", port2:\"decPort2\", address3:\"decAddress3\", port3:\"decPort3\",TwinSms:\"decTwinSms\", typeID:\"decTypeID\", email:\"decEmail\", phone:\"decPhone\", relay1:\"decRelay1\", relay2:\"decRelay2\" }");

            // Only a postback carries wdeUserAction and the record fields, so saving or deleting
            // is attempted only then.
            if (IsPostBack)
            {
                ActionProcess();
                LoadData();
            }

            SetLabels();
            SetJavascriptConstants();
            SetJsStartupData();
        }

        #endregion

        /// <summary>
        /// Returns 0 for the business function id the base page uses.
        /// </summary>
        protected override int BusinessFunctionId
        {
            get { return 0; }
        }

        protected override void SetImages()
        {
        }

        /// <summary>
        /// Gives every grid header, detail label and section title its text in the session culture.
        /// The grid's empty-data text is looked up by the numeric message id
        /// NoAlarmActionsMessageId.
        /// </summary>
        protected override void SetLabels()
        {
            GroupsListTitle.InnerText = Translate(DictionaryConstants.ACTIONS);
            colName.HeaderText = Translate(DictionaryConstants.NAME);
            colDescription.HeaderText = Translate(DictionaryConstants.SETTINGS);
            gGridActions.EmptyDataMessage = Translate(NoAlarmActionsMessageId);

            decEnabled.Label = Translate(DictionaryConstants.ENABLED);
            lblName.Label = Translate(DictionaryConstants.NAME);
            lblPort1.Label = Translate(DictionaryConstants.PORT);
            lblPort2.Label = Translate(DictionaryConstants.PORT);
            lblPort3.Label = Translate(DictionaryConstants.PORT);
            lblAddress1.Label = Translate(DictionaryConstants.ADDRESS);
            // The second and third address rows get the suffixes " 1" and " 2" after the
            // translated word, while the first address row has no suffix.
            lblAddress2.Label = Translate(DictionaryConstants.ADDRESS) + " 1";
            lblAddress3.Label = Translate(DictionaryConstants.ADDRESS) + " 2";
            lblTwinSms.Label = Translate(DictionaryConstants.SMS);
            lblPhone.Label = Translate(DictionaryConstants.TELEPHONE_NUMBER);
            lblType.Label = Translate(DictionaryConstants.TYPE);
            lblEmail.Label = Translate(DictionaryConstants.EMAIL_ADDRESS);
            lblCommand1.Label = Translate(DictionaryConstants.COMMAND);
            lblCommand2.Label = Translate(DictionaryConstants.COMMAND);
            lblDevice.Label = Translate(DictionaryConstants.DEVICE);

            GroupDetailsTitle.InnerText = Translate(DictionaryConstants.DETAILS);

            // RELAY_X is a format string with one placeholder, filled with the relay number 1 or
            // 2.
            decRelay1.Label = string.Format(Translate(DictionaryConstants.RELAY_X), 1);
            decRelay2.Label = string.Format(Translate(DictionaryConstants.RELAY_X), 2);

            // The two command headers are wrapped in h4 tags; one is for the command run when the
            // alarm turns active, the other for the command run when it turns inactive.
            command1Header.Label = "<h4>" + Translate(DictionaryConstants.COMMAND_ON_ACTIVATING_ALARM) + "</h4>";
            command2Header.Label = "<h4>" + Translate(DictionaryConstants.COMMAND_ON_INACTIVATING_ALARM) + "</h4>";
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.ALARMS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.ACTIONS));
        }

        /// <summary>
        /// Writes a script block that defines the TIMEOUT_MESSAGE variable from the translated
        /// router-timeout error. The text is passed through SanitizationHelper before it is placed
        /// inside the single-quoted JavaScript string.
        /// </summary>
        private void SetJavascriptConstants()
        {
            javascriptConstants.Text = "<script language=\"JavaScript\" type=\"text/JavaScript\">" +
                                                  "var TIMEOUT_MESSAGE = '" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.ERROR_ROUTER_TIMEOUT)) + "';" +
                                                  "</script>";
        }
        /// <summary>
        /// Wraps the session's offline-mode flag in an anonymous object, so the client receives one
        /// property, IsInOfflineNetworkMode, under the name startUpData.
        /// </summary>
        private void SetJsStartupData()
        {
            var isOfflineMode = new { SessionHelper.IsInOfflineNetworkMode };
            LiteralJsStartupData.SetStartUpData(isOfflineMode, "startUpData");
        }

        #region Public Static Methods

        /// <summary>
        /// Builds one DTO per action in ActionProvider.Actions, in provider order, carrying id,
        /// name, type id, enabled flag and the culture used later for Description. The settings
        /// string of each action is read according to its type and split into the DTO fields the
        /// grid and editor need. An empty provider list gives an empty result list.
        /// </summary>
        public static List<SendingActionDto> GetSendingActionDtoList(CultureInfo culture)
        {
            ReadOnlyList<AbstractBusinessAction> actionList = ActionProvider.Actions;
            List<SendingActionDto> sendingActionDtoList = new List<SendingActionDto>();

            foreach (AbstractBusinessAction sendingAction in actionList)
            {
                SendingActionDto sendingActionDto = new SendingActionDto(sendingAction.PersistenceState.Id,
                                                                         sendingAction.Name,
                                                                         sendingAction.Type.Id,
                                                                         sendingAction.IsEnabled)
                {
                    Culture = culture
                };


                // The type is resolved from the action's type id. Any type with no case here keeps
                // only the constructor fields.
                switch (BusinessActionTypes.Instance.GetById(sendingAction.Type.Id))
                {
                    case EnumeratedActionType.SmsViaModem:
                    case EnumeratedActionType.PhoneCall:
                        // SMS and phone-call actions store the phone number itself as their
                        // settings string, so it is copied as is.
                        sendingActionDto.PhoneNumber = sendingAction.SerializeSettings();
                        break;
                    case EnumeratedActionType.Email:
                        sendingActionDto.Email = sendingAction.SerializeSettings();
                        break;
                    // Twin settings are a serialized TwinAddress with three address and port pairs
                    // plus an SMS value. They are deserialized and copied field by field, the
                    // inverse of PostedSendingAction.SerializedTwin.
                    case EnumeratedActionType.Twin:
                        var address = TwinAddress.Deserialize(sendingAction.SerializeSettings());
                        sendingActionDto.Address1 = address.Address1;
                        sendingActionDto.Port1 = address.Port1;
                        sendingActionDto.Address2 = address.Address2;
                        sendingActionDto.Port2 = address.Port2;
                        sendingActionDto.Address3 = address.Address3;
                        sendingActionDto.Port3 = address.Port3;
                        sendingActionDto.TwinSms = address.Sms;
                        break;
                    // Relay actions carry no settings here, so Relay1 and Relay2 on the DTO stay
                    // false.
                    case EnumeratedActionType.Relay:
                        break;
                    case EnumeratedActionType.Command:
                        // Command settings deserialize into a coordinates, on-active id and
                        // on-inactive id triple plus two argument lists. When Deserialize returns
                        // null, all command fields stay unset.
                        AlarmCommandCoupleSettings commandCouple = AlarmCommandCoupleSettings.Deserialize(sendingAction.SerializeSettings());

                        if (commandCouple != null)
                        {
                            // Each missing part becomes an empty string instead of null, so the
                            // client always gets text in these fields.
                            sendingActionDto.DeviceCoordinates = commandCouple.Coordinates != null ? commandCouple.Coordinates.ToString() : "";
                            sendingActionDto.CommandIdOnActive = commandCouple.CommandIdOnActive != null ? commandCouple.CommandIdOnActive.ToString() : "";
                            sendingActionDto.CommandIdOnInactive = commandCouple.CommandIdOnInactive != null ? commandCouple.CommandIdOnInactive.ToString() : "";
                            sendingActionDto.ArgsOnActive = commandCouple.CommandOnActiveArguments;
                            sendingActionDto.ArgsOnInactive = commandCouple.CommandOnInactiveArguments;
                        }

                        break;
                }

                sendingActionDtoList.Add(sendingActionDto);
            }

            return sendingActionDtoList;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Handles one posted record. It reads the form, loads the existing action or creates a new
        /// one from the posted type and settings, then deletes or validates and saves according to
        /// wdeUserAction. On every failure the connector gets the record id, the user action, an
        /// error kind and the posted values, so the client can reopen the record with what the user
        /// typed. A user action other than "deleting" or "saving" does nothing.
        /// </summary>
        private void ActionProcess()
        {
            PostedSendingAction postedData = ReadPostedData();

            // A record id of -1 marks a new action, which is built from the posted type id and
            // settings string. Any other id loads the stored action.
            AbstractBusinessAction sendingAction = postedData.SendingAction.wdeRecordId != -1
                                                       ? ActionProvider.Get(postedData.SendingAction.wdeRecordId)
                                                       : ActionProvider.CreateNew(postedData.SendingAction.decTypeID, postedData.Settings);

            // The posted id is formatted with the invariant culture so it goes back to the client
            // without culture-specific formatting.
            string recordId = postedData.SendingAction.wdeRecordId.ToString(CultureInfo.InvariantCulture);

            // A null action means the record could not be loaded or created. This is reported as a
            // save error, and neither delete nor save is attempted.
            if (sendingAction == null)
            {
                GeneralMessage1.Text = Translate(DictionaryConstants.ERROR);
                GenericClientServerConnector1.RecordId = recordId;
                GenericClientServerConnector1.UserAction = "saving";
                GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnSave;
                GenericClientServerConnector1.UserActionResultSubmittedData = postedData.SendingAction;
            }
            else
            {
                // Deletion returns no connector data on success; the grid reload in Page_Load is
                // enough. A refused or failed delete is reported as a validation error under the
                // "saving" action name.
                switch (postedData.UserAction)
                {
                    case "deleting":
                        ActionResult deleteResult = Delete(sendingAction);
                        if (deleteResult.Type != ActionResultType.Success)
                        {
                            GeneralMessage1.Text = deleteResult.GetMessage(CultureInfo);
                            GenericClientServerConnector1.RecordId = recordId;
                            GenericClientServerConnector1.UserAction = "saving";
                            GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnValidate;
                            GenericClientServerConnector1.UserActionResultSubmittedData = postedData.SendingAction;
                        }
                        break;

                    case "saving":
                        ActionResult validationResult = CheckData(postedData);

                        if (validationResult.Type == ActionResultType.Success)
                        {
                            // The name is captured before the posted data overwrites it, so Save
                            // can tell whether the action was renamed and replicate the rename to
                            // offline sites.
                            string oldName = sendingAction.Name;
                            ApplyPostedDataToBusinessObject(postedData, sendingAction);

                            ActionResult result = Save(sendingAction, oldName);

                            // After a save the connector gets the id from the action's persistence
                            // state, not the posted one. For a new action posted with -1, this is
                            // the id the action has after saving.
                            GenericClientServerConnector1.RecordId = sendingAction.PersistenceState.Id.ToString();
                            if (result.Type != ActionResultType.Success)
                            {
                                GeneralMessage1.Text = result.GetMessage(CultureInfo);
                                GenericClientServerConnector1.UserAction = "saving";
                                GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnSave;
                                GenericClientServerConnector1.UserActionResultSubmittedData = postedData.SendingAction;
                            }
                        }
                        else
                        {
                            GeneralMessage1.Text = validationResult.GetMessage(CultureInfo);
                            GenericClientServerConnector1.RecordId = recordId;
                            GenericClientServerConnector1.UserAction = "saving";
                            GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnValidate;
                            GenericClientServerConnector1.UserActionResultSubmittedData = postedData.SendingAction;
                        }

                        break;
                }
            }
        }
        /// <summary>
        /// An empty name fails at once with its own message. Otherwise ActionProvider validates the
        /// settings string for the posted type in the session culture. ReadPostedData has already
        /// trimmed the name, so a name of only spaces counts as empty.
        /// </summary>
        private ActionResult CheckData(PostedSendingAction data)
        {
            return string.IsNullOrEmpty(data.SendingAction.decName)
                       ? ActionResult.Error(DictionaryConstants.IT_IS_NECESSARY_TO_SPECIFY_A_NAME)
                       : ActionProvider.Validate(data.SendingAction.decTypeID, data.Settings, SessionHelper.CultureCode);
        }


        /// <summary>
        /// Deletes only when no alarm category prevents removing the action; otherwise it returns
        /// the shared CantDeleteEntry warning without calling the provider. The user activity trace
        /// is written whenever the delete is attempted, whatever result the provider returns.
        /// </summary>
        private ActionResult Delete(AbstractBusinessAction toDelete)
        {

            ActionResult saveResult;

            if (TheSupervisor.Instance.AlarmCategories.CanRemove(toDelete))
            {
                saveResult = ActionProvider.DeleteAction(toDelete, SessionHelper.CultureCode);

                // The web user is read from the session for the activity log; when the session has
                // no WebUser object, the trace gets null.
                var user = Session["WebUser"] as User;
                var actionInfo = new AlarmsActionInfo(toDelete.Name, toDelete.IsEnabled, toDelete.SerializeSettings());
                UserAction.Instance.Trace(user, UserActivityLoggingType.Delete, UOM.AlarmsActionCreateAndModify, actionInfo);
            }
            else
                saveResult = CantDeleteEntry;
            return saveResult;
        }

        /// <summary>
        /// Builds a general-message box whose text is the no-supported-device entry, indexed by the
        /// page culture.
        /// </summary>
        private string GenerateNoCommandMessage()
        {
            var html = "<div class=\"generalmessage message\">" +
                       "<p>";
            TranslationEntry msg = DictionaryConstants.THERE_IS_NO_SUPPORTED_DEVICE;
            return html + msg[CultureInfo] + "</p></div>";
        }

        /// <summary>
        /// Each test panel follows one pattern. An outer div holds a hidden progress div
        /// (TestPanelTag) containing a waiting image and a message label; that div is closed; then
        /// the buttons follow and the outer div is closed. For example, the command panel yields
        /// ids PanelTestCommandProgress, PanelTestCommandImage, PanelTestCommandMessage and
        /// btnTestCommand.
        /// </summary>
        private string GenerateTestCommand()
        {
            string result = "<div id=\"PanelTestCommand\">" +
                            "<hr/>" +
                            string.Format(TestPanelTag, "PanelTestCommandProgress") +
                            string.Format(TestWaitingTag, "PanelTestCommandImage") +
                            string.Format(TestMessageTag, "PanelTestCommandMessage") +
                            "</div>" +
                            string.Format(TestButtonTag, "btnTestCommand", Translate(DictionaryConstants.SEND_TEST_COMMAND)) +
                            "</div>";
            return result;
        }

        /// <summary>
        /// Same panel pattern as the command test, with ids prefixed PanelTestEmail and one button,
        /// btnSendEmail.
        /// </summary>
        private string GenerateTestMailHtml()
        {
            var result = "<div id=\"PanelTestEmail\">" +
                         "<hr/>" +
                         string.Format(TestPanelTag, "PanelTestEmailProgress") + 
                         string.Format(TestWaitingTag, "PanelTestEmailImage") +
                         string.Format(TestMessageTag, "PanelTestEmailMessage") +
                         "</div>" +
                         string.Format(TestButtonTag, "btnSendEmail", Translate(DictionaryConstants.SEND_TEST_EMAIL)) +
                         "</div>";

            return result;
        }

        /// <summary>
        /// The phone panel adds a box showing the default SMS modem's field strength, formatted as
        /// a nullable percentage. It has two buttons: btnSendSms and btnCall.
        /// </summary>
        private string GenerateTestPhoneHtml()
        {
            // Both the translated label and the formatted value are passed through
            // SanitizationHelper before being concatenated into the HTML.
            var signalStrengh = SanitizationHelper.Sanitize(Translate(DictionaryConstants.SIGNAL_STRENGTH)) + ": " +
                                SanitizationHelper.Sanitize(Translation.NullablePercent(CultureInfo, ConnectionFactory.DefaultSmsModemFieldStrength));

            var result = "<div id=\"PanelTestPhone\">" +
                         "<hr/>" +
                            "<div style='padding:5px;margin:5px 0 5px 0;background-color:#ececec;border: solid 1px #000'>" +
                                "<img src='/media/img/Entities/Items/SignalStrength.gif' style='margin-right:5px' />" +
                                 signalStrengh +
                                 "<br/>" +
                            "</div>" +
                         string.Format(TestPanelTag, "PanelTestPhoneProgress") +
                         string.Format(TestWaitingTag, "PanelTestPhoneImage") +
                         string.Format(TestMessageTag, "PanelTestPhoneMessage") +
                         "</div>" +
                         string.Format(TestButtonTag, "btnSendSms", Translate(DictionaryConstants.SEND_TEST_SMS)) +
                         string.Format(TestButtonTag, "btnCall", Translate(DictionaryConstants.MAKE_TEST_PHONE_CALL)) +
                         "</div>";

            return result;
        }

        /// <summary>
        /// The relay test button text includes the configured test activation time. The duration is
        /// formatted compactly and placed into the ACTIVATE_FOR_X_TEST format string.
        /// </summary>
        private string GenerateTestRelays()
        {
            var actionDuration = Translation.TimeSpan(CultureInfo, GenericSettings.SwitchRelayActionTestDuration, TimeSpanFormat.Compact);
            var btnText = string.Format(Translate(DictionaryConstants.ACTIVATE_FOR_X_TEST), actionDuration);

            var result = "<div id=\"PanelTestRelays\">" +
                         "<hr/>" +
                         string.Format(TestPanelTag, "PanelTestRelaysProgress") +
                         string.Format(TestWaitingTag, "PanelTestRelaysImage") +
                         string.Format(TestMessageTag, "PanelTestRelaysMessage") +
                         "</div>" +
                         string.Format(TestButtonTag, "btnTestRelays", btnText) +
                         "</div>";
            return result;
        }

        /// <summary>
        /// Reads the command-type fields from the form into the posted record. The device select
        /// posts decDeviceID, and the two command selects posts decCommand1 and decCommand2, the
        /// names GenerateCommandSelection gives them.
        /// </summary>
        private void GetCommandData(PostedSendingAction postedData)
        {
            var deviceID = Request.Form.Get("decDeviceID");
            var command1 = Request.Form.Get("decCommand1");
            var command2 = Request.Form.Get("decCommand2");

            // Exactly MaximumCommandArguments (4) values are read per list, from decArgA0 to
            // decArgA3 for activation and decArgB0 to decArgB3 for deactivation. A missing or
            // empty field adds "", so both lists always end with four entries.
            for (int i = 0; i < MaximumCommandArguments; i++)
            {
                var arg = Request.Form.Get(string.Format("decArgA{0}", i));
                postedData.SendingAction.decArgsOnActive.Add(string.IsNullOrEmpty(arg) ? "" : arg);
            }
            for (int i = 0; i < MaximumCommandArguments; i++)
            {
                var arg = Request.Form.Get(string.Format("decArgB{0}", i));
                postedData.SendingAction.decArgsOnInactive.Add(string.IsNullOrEmpty(arg) ? "" : arg);
            }

            postedData.SendingAction.decCoordinates = deviceID;
            postedData.SendingAction.decCommandIdOnActive = command1;
            postedData.SendingAction.decCommandIdOnInactive = command2;
        }

        /// <summary>
        /// Rebuilds the grid list from the provider on each call, so it reflects any save or delete
        /// done earlier in the request.
        /// </summary>
        private void LoadData()
        {
            gGridActions.Transformer = SendingActionToSerialize;

            gGridActions.ObjectList = GetSendingActionDtoList(CultureInfo).Cast<object>().ToList();
        }

        /// <summary>
        /// Fills the device dropdown with coordinates as values and display names as text. In
        /// offline network mode, devices come from every interface of the session's offline site;
        /// otherwise they come from the command white list of available devices for the current
        /// site.
        /// </summary>
        private void PopulateDevicesDdl()
        {
            var coupleCommandDevices = new List<object>();

            if (SessionHelper.IsInOfflineNetworkMode)
            {
                OfflineSite offlineSite = Networks_Offline.GetCurrentOfflineSiteFromSession(SessionHelper);

                IEnumerable<OfflineDevice> devices = offlineSite.Interfaces.SelectMany(x => x.Devices);

                foreach (OfflineDevice offlineDevice in devices)
                {
                    // The offline device name falls back to the user-defined long name only when
                    // LongName is null.
                    coupleCommandDevices.Add(new GenericObject(offlineDevice.Coordinates, offlineDevice.LongName ?? offlineDevice.UserDefinedLongName));
                }
            }
            else
            {
                foreach (CompactDevice device in AlarmCommandCoupleAction.WhiteLists.AvailableDevices(TheSupervisor.Instance.CurrentSite))
                {
                    // Online device names follow NamingPriority.ShortAliasThenShortName.
                    coupleCommandDevices.Add(new GenericObject(device.Coordinates,
                                                               DeviceFormatter.Name(device, NamingPriority.ShortAliasThenShortName)));
                }
            }

            decDeviceID.AvailableList = coupleCommandDevices;
        }

        /// <summary>
        /// Fills the action type dropdown with each type's id Guid, as a string, for the value and
        /// its translated name for the text.
        /// </summary>
        private void PopulateTypeDdl()
        {
            // Undefined and Relay are left out, so a new action cannot be created as a relay from
            // this list. The remaining types are sorted by ActionTypeDropDownListOrder: Twin, SMS
            // via modem, Email, Phone call, Command.
            IEnumerable<GenericObject> firstList =
                from EnumeratedActionType t in
                    BusinessActionTypes.Instance.ExistingTypes
                where t != EnumeratedActionType.Undefined && t != EnumeratedActionType.Relay
                orderby ActionTypeDropDownListOrder[t]
                select new GenericObject(BusinessActionTypes.Instance.GetByType(t).ToString(),
                                         Translation.EnumeratedActionType(CultureInfo, t));

            decTypeID.AvailableList = firstList.Cast<object>().ToList();
        }


        /// <summary>
        /// Builds a PostedSendingAction from Request.Form. When wdeRecordId is missing or empty,
        /// only UserAction is filled and the record id stays at its default of 0. A record id that
        /// is not an integer is traced as critical and the exception is rethrown, which ends the
        /// request.
        /// </summary>
        private PostedSendingAction ReadPostedData()
        {
            var postedData = new PostedSendingAction
                {
                    UserAction = Request.Form.Get("wdeUserAction")
                };
            var recordId = Request.Form.Get("wdeRecordId");

            // Tells the type dropdown to take its value from the post.
            decTypeID.ReadFromPost = true;

            if (string.IsNullOrEmpty(recordId))
                return postedData;

            int postedRecordId;
            try
            {
                postedRecordId = int.Parse(recordId);
            }
            catch (Exception)
            {
                Tracer.Trace(TraceLevel.Critical, this, "ReadPostedData()", null, "Couldn't parse recordId (it was \"" + recordId + "\").");
                throw;
            }

            postedData.SendingAction.wdeRecordId = postedRecordId;
            postedData.SendingAction.decName = (Request.Form.Get("decName") ?? string.Empty).Trim();

            // A checkbox field counts as true when it is present with any value except "0". For
            // example, "1" or "on" gives true, while an absent field, as sent by an unchecked box,
            // gives false.
            var postedEnabled = Request.Form.Get("decEnabled");
            postedData.SendingAction.decEnabled = postedEnabled != null && postedEnabled != "0";

            var id = Request.Form.Get("decTypeID");
            // When no type id is posted, the type of the stored action with this record id is
            // used. A posted value must parse as a Guid, or the Guid constructor throws.
            postedData.SendingAction.decTypeID = string.IsNullOrEmpty(id) ? ActionProvider.Get(postedRecordId).Type.Id : new Guid(id);

            // Text fields default to empty strings, so the settings serializers never receive null
            // for them.
            postedData.SendingAction.decAddress1 = Request.Form.Get("decAddress1") ?? string.Empty;
            postedData.SendingAction.decPort1 = Request.Form.Get("decPort1") ?? string.Empty;
            postedData.SendingAction.decAddress2 = Request.Form.Get("decAddress2") ?? string.Empty;
            postedData.SendingAction.decPort2 = Request.Form.Get("decPort2") ?? string.Empty;
            postedData.SendingAction.decAddress3 = Request.Form.Get("decAddress3") ?? string.Empty;
            postedData.SendingAction.decPort3 = Request.Form.Get("decPort3") ?? string.Empty;
            postedData.SendingAction.decTwinSms = Request.Form.Get("decTwinSms") ?? string.Empty;
            postedData.SendingAction.decPhone = Request.Form.Get("decPhone") ?? string.Empty;
            postedData.SendingAction.decEmail = Request.Form.Get("decEmail") ?? string.Empty;

            var relay1 = Request.Form.Get("decRelay1");
            var relay2 = Request.Form.Get("decRelay2");

            postedData.SendingAction.decRelay1 = relay1 != null && relay1 != "0";
            postedData.SendingAction.decRelay2 = relay2 != null && relay2 != "0";

            // Command fields are read for every type. PostedSendingAction.Settings decides later
            // whether they are used.
            GetCommandData(postedData);

            return postedData;
        }


        /// <summary>
        /// Saves an action that already carries the posted values. It fails first on a duplicate
        /// name, then on an incompatible action, and otherwise saves through the provider,
        /// replicates a rename to offline sites and logs the user activity.
        /// </summary>
        private ActionResult Save(AbstractBusinessAction toSave, string oldName)
        {
            const string LogPrefix = "Alarms_Actions Save";
            ActionResult saveResult;


            // Unique names for alarm actions
            AbstractBusinessAction possibleOverlap = ActionProvider.Actions.FirstOrDefault(x => (toSave.PersistenceState.Id != x.PersistenceState.Id) && 
                                                                                                ((toSave.Name ?? string.Empty).Trim().ToUpper() == (x.Name ?? string.Empty).Trim().ToUpper()));
            // Names are compared trimmed and upper-cased, and only against actions with a
            // different id. For example, "Siren " and "SIREN" clash, while the action being edited
            // never clashes with itself. The duplicate message is looked up by the numeric id
            // DuplicateActionNameMessageId.
            if (possibleOverlap != null)
                return ActionResult.Error(culture => Translate(DuplicateActionNameMessageId));
            
            // Both arguments are the action being saved. When the provider reports it as not
            // compatible, nothing is saved and the conflicting-settings error is returned.
            if (ActionProvider.IsActionCompatible(toSave, toSave))
            {
                saveResult = ActionProvider.SaveAction(toSave, SessionHelper.CultureCode);

                #region Sincronizza naming con modalità offline
                // Renames in offline sites happen only when the old and new names differ ignoring
                // case, so a change of case alone is not replicated. Errors here are traced and
                // swallowed, so a failed offline rename never turns a successful save into a
                // failure.
                try
                {
                    string newName = toSave.Name;
                    if (!(oldName ?? string.Empty).Equals(newName ?? string.Empty, StringComparison.InvariantCultureIgnoreCase))
                    {
                        Tracer.Trace(TraceLevel.Detailed, LogPrefix + "Detected changes in alarms action name, we need to replicate those changes in offline sites.");
                        OfflineNetworksManager.Instance.ChangeActionNameInAllOfflineSites(oldName, newName);
                    }
                }
                catch (Exception ex)
                {
                    Tracer.Trace(TraceLevel.Critical, LogPrefix + ex.Message);
                }
                #endregion

                var user = Session["WebUser"] as User;
                var actionInfo = new AlarmsActionInfo(toSave.Name, toSave.IsEnabled, toSave.SerializeSettings());
                // The activity trace records the saved name, enabled flag and serialized settings.
                // It runs whether or not SaveAction reported success.
                UserAction.Instance.Trace(user, UserActivityLoggingType.Action, UOM.AlarmsActionCreateAndModify, actionInfo);
            }
            else
                saveResult = ActionResult.Error(DictionaryConstants.THERE_IS_ANOTHER_ACTION_WITH_THE_SAME_OR_CONFILICTING_SETTINGS);

            return saveResult;
        }
        #endregion

        #region Serializers of UC.GenericGrid*

        /// <summary>
        /// Turns one SendingActionDto into the flat object the grid sends to the client. Its field
        /// names match the form control ids, so the editor can map each value straight onto its
        /// control. decDescription takes the DTO's computed HTML description.
        /// </summary>
        private object SendingActionToSerialize(object o)
        {
            var dto = (SendingActionDto)o;

            var data = new SerializableSendingAction
                {
                    wdeRecordId = dto.Id,
                    decAddress1 = dto.Address1,
                    decPort1 = dto.Port1,
                    decAddress2 = dto.Address2,
                    decPort2 = dto.Port2,
                    decAddress3 = dto.Address3,
                    decPort3 = dto.Port3,
                    decTwinSms = dto.TwinSms,
                    decName = dto.Name,
                    decEnabled = dto.IsEnabled,
                    decDescription = dto.Description,
                    decTypeID = dto.TypeId,
                    decEmail = dto.Email,
                    decPhone = dto.PhoneNumber,
                    decRelay1 = dto.Relay1,
                    decRelay2 = dto.Relay2,
                    decCoordinates = dto.DeviceCoordinates,
                    decCommandIdOnActive = dto.CommandIdOnActive,
                    decCommandIdOnInactive = dto.CommandIdOnInactive,
                    decArgsOnActive = dto.ArgsOnActive,
                    decArgsOnInactive = dto.ArgsOnInactive
                };
                    
            return data;
        }
        #endregion

        /// <summary>
        /// Shared warning returned by Delete when alarm categories still link to the action.
        /// ActionProcess treats any non-success type, this warning included, as a failed delete.
        /// </summary>
        private static readonly ActionResult CantDeleteEntry = new ActionResult(ActionResultType.Warning, DictionaryConstants.RECIPIENT_CANNOT_BE_DELETED_BECAUSE_THERE_ARE_ALARM_CATEGORIES_LINKED_TO_IT);


        /// <summary>
        /// Imports an offline action by name. An existing action whose upper-cased name equals the
        /// imported one is reloaded and overwritten; otherwise a new action is created from the
        /// imported type and settings. Names are not trimmed here, unlike in Save, and neither the
        /// duplicate-name check nor the compatibility check runs on this path.
        /// </summary>
        public static void SaveFromOfflineImportOverwritingSameName(OfflineAction offlineAction, string cultureCode)
        {
            AbstractBusinessAction existingAction = ActionProvider.Actions.FirstOrDefault(x => (x.Name ?? string.Empty).ToUpper() == (offlineAction.Name ?? string.Empty).ToUpper());
            PostedSendingAction data = ReadPostedDataFromOfflineAction(offlineAction);

            AbstractBusinessAction sendingAction = null;

            if (existingAction == null)
            {
                sendingAction = ActionProvider.CreateNew(data.SendingAction.decTypeID, data.Settings);
            }
            else
            {
                sendingAction = ActionProvider.Get(existingAction.PersistenceState.Id);
            }

            // Name, enabled flag and settings are applied the same way as for a web post. The
            // settings come from PostedSendingAction.Settings, computed from the imported type.
            ApplyPostedDataToBusinessObject(data, sendingAction);

            ActionResult result = ActionProvider.SaveAction(sendingAction, cultureCode);
        }

        /// <summary>
        /// Copies the enabled flag, the name and the serialized settings onto the business action.
        /// It is the single place both the web save and the offline import use to change an action.
        /// </summary>
        private static void ApplyPostedDataToBusinessObject(PostedSendingAction postedData, AbstractBusinessAction sendingAction)
        {
            sendingAction.IsEnabled = postedData.SendingAction.decEnabled;
            sendingAction.Name = postedData.SendingAction.decName;
            // The settings string depends on the posted type id, so a type change on a loaded
            // action applies only the settings of the posted type.
            sendingAction.SetSettingsFromSerializedVersion(postedData.Settings);
        }

        /// <summary>
        /// Renders an empty select whose id and name are the given string. The name is what makes
        /// the chosen command post under decCommand1 or decCommand2.
        /// </summary>
        private static string GenerateCommandSelection(string commandDllName)
        {
            return "<select id=\"" + commandDllName + "\" name=\"" + commandDllName + "\"></select>";
        }

        /// <summary>
        /// Maps an OfflineAction onto the same PostedSendingAction shape the web form produces, so
        /// import and web save share ApplyPostedDataToBusinessObject. The action type enum is
        /// turned into its id Guid for decTypeID.
        /// </summary>
        private static PostedSendingAction ReadPostedDataFromOfflineAction(OfflineAction offlineAction)
        {
            var postedData = new PostedSendingAction() { UserAction = "xxx" };

            postedData.SendingAction.wdeRecordId = offlineAction.Id;
            postedData.SendingAction.decName = offlineAction.Name;

            postedData.SendingAction.decEnabled = offlineAction.Enabled;

            Guid typeId = BusinessActionTypes.Instance.GetByType(offlineAction.ActionType);
            postedData.SendingAction.decTypeID = typeId;

            postedData.SendingAction.decAddress1 = offlineAction.Address1;
            postedData.SendingAction.decPort1 = offlineAction.Port1;
            postedData.SendingAction.decAddress2 = offlineAction.Address2;
            postedData.SendingAction.decPort2 = offlineAction.Port2;
            postedData.SendingAction.decAddress3 = offlineAction.Address3;
            postedData.SendingAction.decPort3 = offlineAction.Port3;
            postedData.SendingAction.decTwinSms = offlineAction.TwinSms;
            postedData.SendingAction.decPhone = offlineAction.Phone;
            postedData.SendingAction.decEmail = offlineAction.Email;

            postedData.SendingAction.decRelay1 = offlineAction.Relay1;
            postedData.SendingAction.decRelay2 = offlineAction.Relay2;

            string deviceID = offlineAction.Coordinates;
            string command1 = offlineAction.CommandIdOnActive;
            string command2 = offlineAction.CommandIdOnInactive;

            // The lists are cleared, then filled from the offline action, so they hold exactly its
            // arguments, without the four-entry padding the web form gets.
            postedData.SendingAction.decArgsOnActive.Clear();
            postedData.SendingAction.decArgsOnInactive.Clear();

            postedData.SendingAction.decArgsOnActive.AddRange(offlineAction.ArgsOnActive);
            postedData.SendingAction.decArgsOnInactive.AddRange(offlineAction.ArgsOnInactive);

            postedData.SendingAction.decCoordinates = deviceID;
            postedData.SendingAction.decCommandIdOnActive = command1;
            postedData.SendingAction.decCommandIdOnInactive = command2;

            return postedData;
        }

        /// <summary>
        /// Flat record exchanged with the client grid. Each field name is the id of the form
        /// control it fills, with the prefix kept as written.
        /// </summary>
        internal class SerializableSendingAction
        {
            public int wdeRecordId;
            public string decAddress1;
            public string decAddress2;
            public string decAddress3;
            public List<string> decArgsOnActive;
            public List<string> decArgsOnInactive;
            public string decCommandIdOnActive;
            public string decCommandIdOnInactive;
            public string decCoordinates;
            public string decDescription;
            public string decEmail;
            public bool decEnabled;
            public string decName;
            public string decPhone;
            public string decPort1;
            public string decPort2;
            public string decPort3;
            public bool decRelay1;
            public bool decRelay2;
            public string decTwinSms;
            public Guid decTypeID;
        }

        /// <summary>
        /// Holds one action for display and offline transfer. Its text fields hold the settings
        /// split per type, while Description, Icon and Recipient are computed from them on each
        /// read.
        /// </summary>
        public class SendingActionDto
        {
            private List<string> _argsOnActive;
            private List<string> _argsOnInactive;
            private CultureInfo _culture;
            private Guid _typeId;

            /// <summary>
            /// TypeId goes through its setter, so Type is resolved from it here.
            /// </summary>
            public SendingActionDto(int id, string name, Guid typeId, bool isEnabled)
            {
                Id = id;
                Name = name;
                TypeId = typeId;
                IsEnabled = isEnabled;
            }

            /// <summary>
            /// Builds a DTO from an offline action. Type is assigned directly and TypeId is not set
            /// here, so TypeId keeps its default value.
            /// </summary>
            public SendingActionDto(OfflineAction action)
            {
                Id = action.Id;
                Address1 = action.Address1;
                Port1 = action.Port1;
                Address2 = action.Address2;
                Port2 = action.Port2;
                Address3 = action.Address3;
                Port3 = action.Port3;
                TwinSms = action.TwinSms;
                Name = action.Name;
                IsEnabled = action.Enabled;
                Type = action.ActionType;
                Email = action.Email;
                PhoneNumber = action.Phone;
                Relay1 = action.Relay1;
                Relay2 = action.Relay2;
                DeviceCoordinates = action.Coordinates;
                CommandIdOnActive = action.CommandIdOnActive;
                CommandIdOnInactive = action.CommandIdOnInactive;
                ArgsOnActive = action.ArgsOnActive;
                ArgsOnInactive = action.ArgsOnInactive;
            }

            /// <summary>
            /// Copies every field back into an OfflineAction, resolving ActionType from TypeId. The
            /// argument lists go through the getters, so null lists come out as empty lists.
            /// </summary>
            public OfflineAction TransformToOfflineAction()
            {
                var offlineAction = new OfflineAction
                {
                    Id = Id,
                    Address1 = Address1,
                    Port1 = Port1,
                    Address2 = Address2,
                    Port2 = Port2,
                    Address3 = Address3,
                    Port3 = Port3,
                    TwinSms = TwinSms,
                    Name = Name,
                    Enabled = IsEnabled,
                    Description = Description,
                    ActionType = BusinessActionTypes.Instance.GetById(TypeId),
                    Email = Email,
                    Phone = PhoneNumber,
                    Relay1 = Relay1,
                    Relay2 = Relay2,
                    CommandIdOnActive = CommandIdOnActive,
                    CommandIdOnInactive = CommandIdOnInactive,
                    ArgsOnActive = ArgsOnActive,
                    ArgsOnInactive = ArgsOnInactive,
                    Coordinates = DeviceCoordinates
                };
                return offlineAction;
            }

            public string Address1 { get; set; }
            public string Address2 { get; set; }
            public string Address3 { get; set; }

            /// <summary>
            /// A null list reads as a new empty list on each get, which is not stored; items added
            /// to that returned list are not kept.
            /// </summary>
            public List<string> ArgsOnActive
            {
                get { return _argsOnActive ?? new List<string>(); }
                set { _argsOnActive = value; }
            }

            public List<string> ArgsOnInactive
            {
                get { return _argsOnInactive ?? new List<string>(); }
                set { _argsOnInactive = value; }
            }

            public string CommandIdOnActive { get; set; }
            public string CommandIdOnInactive { get; set; }

            /// <summary>
            /// Falls back to the current thread culture on the first read and keeps it, unless a
            /// culture was set before.
            /// </summary>
            public CultureInfo Culture
            {
                get { return _culture ?? (_culture = CultureInfo.CurrentCulture); }
                set { _culture = value; }
            }

            /// <summary>
            /// Rebuilds the recipient string for the type and lets ActionFormatter.Short format it,
            /// with lines separated by "&lt;br/&gt;". The retries value it reports is discarded.
            /// </summary>
            public string Description
            {
                get
                {
                    int retries;
                    return ActionFormatter.Short(Recipient, Type, "<br/>", Culture, out retries);
                }
            }

            public string DeviceCoordinates { get; set; }
            public string Email { get; set; }

            /// <summary>
            /// Looks up the image file for the type. Any value other than the map's DefaultB is
            /// wrapped in an img tag under the item images folder; otherwise the value is returned
            /// unchanged.
            /// </summary>
            public string Icon
            {
                get
                {
                    var icon = ActionImages[BusinessActionTypes.Instance.GetById(TypeId)];
                    if (icon != ActionImages.DefaultB)
                        icon = "<img src='/media/img/Entities/Items/" + icon + "'></img>";
                    return icon;
                }
            }

            public int Id { get; set; }

            public bool IsEnabled { get; set; }

            public string Name { get; set; }

            public string PhoneNumber { get; set; }
            public string Port1 { get; set; }
            public string Port2 { get; set; }
            public string Port3 { get; set; }

            public bool Relay1 { get; set; }
            public bool Relay2 { get; set; }
            public string TwinSms { get; set; }

            public EnumeratedActionType Type { get; private set; }

            /// <summary>
            /// Setting the id also resolves and stores Type, so the two stay in step when the id is
            /// set through this property.
            /// </summary>
            public Guid TypeId
            {
                get { return _typeId; }
                set
                {
                    _typeId = value;
                    Type = BusinessActionTypes.Instance.GetById(TypeId);
                }
            }


            /// <summary>
            /// Image file per action type. The first constructor argument, an empty string, comes
            /// before the type and file pairs.
            /// </summary>
            private static readonly Map<EnumeratedActionType, string> ActionImages =
                new Map<EnumeratedActionType, string>(string.Empty,
                                                      EnumeratedActionType.SmsViaModem, "RecipientRouteSms.gif",
                                                      EnumeratedActionType.Email, "RecipientRouteEmail.gif",
                                                      EnumeratedActionType.Twin, "RecipientRouteTwin.gif",
                                                      EnumeratedActionType.Relay, "Relays.gif",
                                                      EnumeratedActionType.Command, "DeviceCommand.gif",
                                                      EnumeratedActionType.PhoneCall, "RecipientRoutePhone.gif");

            /// <summary>
            /// Rebuilds the settings string each type stores, the reverse of the splitting in
            /// GetSendingActionDtoList. SMS and phone call give the number, email gives the
            /// address, twin gives a serialized TwinAddress, and relay or unknown types give an
            /// empty string.
            /// </summary>
            private string Recipient
            {
                get
                {
                    switch (Type)
                    {
                        case EnumeratedActionType.SmsViaModem:
                        case EnumeratedActionType.PhoneCall:
                            return PhoneNumber;
                        case EnumeratedActionType.Email:
                            return Email;
                        case EnumeratedActionType.Twin:
                            return TwinAddress.Serialize(new TwinAddress(Address1,
                                                                         Port1,
                                                                         Address2,
                                                                         Port2,
                                                                         Address3,
                                                                         Port3,
                                                                         TwinSms));
                        case EnumeratedActionType.Relay:
                            return string.Empty;
                        // Command settings are rebuilt by parsing the coordinates and both command
                        // ids back from their strings, with the two argument lists, then
                        // serialized.
                        case EnumeratedActionType.Command:
                            var commandCouple = new AlarmCommandCoupleSettings();

                            commandCouple.Coordinates = Dalvato.Go.BusinessObjects.Ids.DeviceCoordinates.Parse(DeviceCoordinates);
                            commandCouple.CommandIdOnActive = ResourceId.Parse(CommandIdOnActive);
                            commandCouple.CommandIdOnInactive = ResourceId.Parse(CommandIdOnInactive);
                            commandCouple.CommandOnActiveArguments = ArgsOnActive;
                            commandCouple.CommandOnInactiveArguments = ArgsOnInactive;

                            return AlarmCommandCoupleSettings.Serialize(commandCouple);
                        default:
                            return string.Empty;
                    }
                }
            }
        }


        /// <summary>
        /// Carries one posted or imported record together with the requested user action. It turns
        /// the record into the single settings string of its type.
        /// </summary>
        private class PostedSendingAction
        {
            /// <summary>
            /// Readonly, so the record object is created once in the constructor. Only its fields
            /// change afterwards.
            /// </summary>
            public readonly SerializableSendingAction SendingAction;

            public string UserAction;

            public PostedSendingAction()
                : base()
            {
                // Both argument lists start empty so GetCommandData can add to them without null
                // checks.
                SendingAction = new SerializableSendingAction
                {
                    decArgsOnInactive = new List<string>(),
                    decArgsOnActive = new List<string>()
                };
            }

            /// <summary>
            /// Serializes the command fields. The coordinates are parsed from the posted string,
            /// and each command id is wrapped in a ResourceId with null as its second argument.
            /// </summary>
            public string SerializedCommand
            {
                get
                {
                    var serializedCommandArguments = new AlarmCommandCoupleSettings();
                    var coords = DeviceCoordinates.Parse(SendingAction.decCoordinates);

                    serializedCommandArguments.CommandIdOnActive = new ResourceId(SendingAction.decCommandIdOnActive, null);
                    serializedCommandArguments.CommandIdOnInactive = new ResourceId(SendingAction.decCommandIdOnInactive, null);
                    serializedCommandArguments.Coordinates = coords;
                    serializedCommandArguments.CommandOnActiveArguments = SendingAction.decArgsOnActive;
                    serializedCommandArguments.CommandOnInactiveArguments = SendingAction.decArgsOnInactive;

                    return AlarmCommandCoupleSettings.Serialize(serializedCommandArguments);
                }
            }

            /// <summary>
            /// Serializes the three address and port pairs and the SMS value as one TwinAddress
            /// string.
            /// </summary>
            public string SerializedTwin
            {
                get
                {
                    var twinAddress = new TwinAddress(SendingAction.decAddress1, SendingAction.decPort1,
                                                      SendingAction.decAddress2, SendingAction.decPort2,
                                                      SendingAction.decAddress3, SendingAction.decPort3,
                                                      SendingAction.decTwinSms);

                    return TwinAddress.Serialize(twinAddress);
                }
            }

            /// <summary>
            /// Picks the settings string by the posted type id. Phone number for SMS and phone
            /// call, email address for email, serialized twin for twin, serialized command for
            /// command.
            /// </summary>
            public string Settings
            {
                get
                {
                    switch (BusinessActionTypes.Instance.GetById(SendingAction.decTypeID))
                    {
                        case EnumeratedActionType.SmsViaModem:
                            return SendingAction.decPhone;
                        case EnumeratedActionType.Email:
                            return SendingAction.decEmail;
                        case EnumeratedActionType.Twin:
                            return SerializedTwin;
                        case EnumeratedActionType.Command:
                            return SerializedCommand;
                        case EnumeratedActionType.PhoneCall:
                            return SendingAction.decPhone;
                        // Relay and any other type have no settings string, so an empty string is
                        // stored for them.
                        default:
                            return string.Empty;
                    }
                }
            }
        }
        /// <summary>
        /// Number of argument fields read per command list in GetCommandData.
        /// </summary>
        private const int MaximumCommandArguments = 4;
        /// <summary>
        /// Format strings for the test panels. {0} is the element id, and {1} in the button is its
        /// caption.
        /// </summary>
        private const string TestButtonTag = "<input id=\"{0}\" value=\"{1}\" type=\"button\" />";
        private const string TestMessageTag = "<label id=\"{0}\"></label>";
        /// <summary>
        /// Opens a hidden div without closing it. Each Generate method closes it after the waiting
        /// image and message label.
        /// </summary>
        private const string TestPanelTag = "<div id=\"{0}\" style='margin:5px 0 5px 0;border:solid 1px black;display:none'>";
        private const string TestWaitingTag = "<img id=\"{0}\" src='/media/img/Common/Ajax/Progress.gif' alt='' />";
        /// <summary>
        /// Numeric message ids passed to Translate for the empty-grid text and the duplicate-name
        /// error.
        /// </summary>
        private const short NoAlarmActionsMessageId = 1158;
        private const short DuplicateActionNameMessageId = 1211;
        /// <summary>
        /// Sort keys for the type dropdown; a lower value is listed first. Relay has a key, but
        /// PopulateTypeDdl filters it out.
        /// </summary>
        private static readonly Map<EnumeratedActionType, int> ActionTypeDropDownListOrder =
    new Map<EnumeratedActionType, int>(
            EnumeratedActionType.Twin, 0,
            EnumeratedActionType.SmsViaModem, 1,
            EnumeratedActionType.Email, 2,
            EnumeratedActionType.PhoneCall, 3,
            EnumeratedActionType.Command, 4,
            EnumeratedActionType.Relay, 5);
    }
}
