/*
 * Renders and processes the alarm-actions settings page. Each request first answers "exec"
 * requests by forwarding test or command invocations to the "settings-alarms"/"actions" backend.
 * It then fetches the actions DTO and fills the grid, the type and device dropdowns, the
 * hand-built HTML test panels, the labels and the script data. On postback, ReadPostedData gathers
 * the form fields into a PostedSendingAction, and ActionProcess posts them as a save or a delete.
 * On success the grid is reloaded from the returned list; on failure the submitted values go back
 * to the client connector with an error type. SendingActionToSerialize maps each backend action
 * onto the same dec-prefixed names the form posts, so grid rows and posted data share one shape.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Linq;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Business.Actions;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.UC;
using System.Text;
using System.Web.UI.WebControls;

namespace Dalvato.Go.Presentation.Web.Settings
{

    public class Alarms_Actions : WebPage
    {

        #region Local members.


        /// <summary>
        /// Sets how many argument slots GetCommandData reads for each command. Both lists always
        /// get exactly this many entries, one per form field decArgA0..decArgA3 or
        /// decArgB0..decArgB3.
        /// </summary>
        private const int MaximumCommandArguments = 4;
        /// <summary>
        /// ASP.NET fills these protected control fields from markup controls whose IDs match the
        /// field names, so renaming a field breaks that link.
        /// </summary>
        protected UC.ToolBar ToolBar1;
        protected UC.PopupStartStop popupStartStop;
        protected UC.PopupGenericFrame popupGenericFrame;
        protected Literal modalPopupCSSLink;
        protected UC.LiteralPageJsonStartupData LiteralJsStartupData;
        protected Literal javascriptConstants;
        protected UC.GeneralMessage GeneralMessage1;
        protected HtmlGenericControl GroupsListTitle;
        protected UC.GenericGrid gGridActions;
        protected UC.GenericContainer groupContainer;
        protected UC.GenericLiteral colIcon;
        protected UC.GenericText colName;
        protected UC.GenericLiteral colDescription;
        protected UC.GenericClientServerConnector GenericClientServerConnector1;
        protected HtmlGenericControl GroupDetailsTitle;
        protected UC.GenericGrid gGridGroupDetails;
        protected UC.GenericContainer gcEnabled;
        protected UC.GenericCheckBox decEnabled;
        protected UC.GenericContainer gcType;
        protected UC.GenericText lblType;
        protected UC.GenericSelect decTypeID;
        protected UC.GenericContainer gcName;
        protected UC.GenericText lblName;
        protected UC.GenericTextBox decName;
        protected UC.GenericContainer gcTwinA1;
        protected UC.GenericText lblAddress1;
        protected UC.GenericTextBox decAddress1;
        protected UC.GenericText lblPort1;
        protected UC.GenericTextBox decPort1;
        protected UC.GenericContainer gcTwinA2;
        protected UC.GenericText lblAddress2;
        protected UC.GenericTextBox decAddress2;
        protected UC.GenericText lblPort2;
        protected UC.GenericTextBox decPort2;
        protected UC.GenericContainer gcTwinA3;
        protected UC.GenericText lblAddress3;
        protected UC.GenericTextBox decAddress3;
        protected UC.GenericText lblPort3;
        protected UC.GenericTextBox decPort3;
        protected UC.GenericContainer gcTwinSms;
        protected UC.GenericText lblTwinSms;
        protected UC.GenericTextBox decTwinSms;
        protected UC.GenericContainer gcPhone;
        protected UC.GenericText lblPhone;
        protected UC.GenericTextBox decPhone;
        protected UC.GenericDirectOutput genericDirectOutputPhoneValidator;
        protected UC.GenericContainer gcEmail;
        protected UC.GenericText lblEmail;
        protected UC.GenericTextBox decEmail;
        protected UC.GenericDirectOutput genericDirectOutputEmailValidator;
        protected UC.GenericContainer gcDevice;
        protected UC.GenericText lblDevice;
        protected UC.GenericSelect decDeviceID;
        protected UC.GenericContainer gcRelay1;
        protected UC.GenericCheckBox decRelay1;
        protected UC.GenericDirectOutput decRelay1Info;
        protected UC.GenericContainer gcRelay2;
        protected UC.GenericCheckBox decRelay2;
        protected UC.GenericDirectOutput decRelay2Info;
        protected UC.GenericGrid gCommands1;
        protected UC.GenericContainer gcCommandHeader1;
        protected UC.GenericDirectOutput command1Header;
        protected UC.GenericContainer gcCommand1;
        protected UC.GenericText lblCommand1;
        protected UC.GenericDirectOutput decCommands1;
        protected UC.GenericGrid gArgs1;
        protected UC.GenericGrid gCommands2;
        protected UC.GenericContainer gcCommandHeader2;
        protected UC.GenericDirectOutput command2Header;
        protected UC.GenericContainer gcCommand2;
        protected UC.GenericText lblCommand2;
        protected UC.GenericDirectOutput decCommands2;
        protected UC.GenericGrid gArgs2;
        protected UC.GenericGrid gCommandMessage;
        protected UC.GenericContainer gcCommandMessage;
        protected UC.GenericDirectOutput decCommandMessage;
        protected UC.GenericGrid gTest;
        protected UC.GenericContainer gcTest;
        protected UC.GenericDirectOutput decSendTest;
        protected UC.SubtabMenuSettingsAlarms SubtabMenuSettingsAlarms1;
        protected UC.PageTitle PageTitle1;

        #endregion


        #region Remote invocation.




        /// <summary>
        /// Turns a posted "exec" test request into an ActionTestInvocationDto and forwards it to
        /// the backend as an "invocation"/"test" call.
        /// </summary>
        public void HandleRix_ActionTestInvocation()
        {

            // Request["exec"] also searches the query string and cookies, while the switch reads
            // only the posted form. A value found outside the form matches no case, so nothing is
            // invoked.
            if (string.IsNullOrEmpty(Request["exec"]))
            {
                return;
            }

            ActionTestInvocationDto actionTestInvocationDto = null;

            switch (Request.Form["exec"])
            {

                case "sendSms":
                {
                    // A missing phone number becomes an empty string; the SMS message is passed
                    // through as posted and may be null.
                    actionTestInvocationDto = new ActionTestInvocationDto
                    {
                        Exec = "sendSms",
                        EmailAddressOrPhoneNumber = Request.Form["phoneNumber"] ?? string.Empty,
                        EmailOrSmsMessage = Request.Form["smsMessage"]
                    };
                    break;
                }
                case "sendEmail":
                {
                    // The e-mail test reads the same "phoneNumber" and "smsMessage" form keys,
                    // because the DTO carries either kind of recipient and message in one field
                    // each.
                    actionTestInvocationDto = new ActionTestInvocationDto
                    {
                        Exec = "sendEmail",
                        EmailAddressOrPhoneNumber = Request.Form["phoneNumber"] ?? string.Empty,
                        EmailOrSmsMessage = Request.Form["smsMessage"]
                    };
                    break;
                }
                case "sendCall":
                {
                    actionTestInvocationDto = new ActionTestInvocationDto
                    {
                        Exec = "sendCall",
                        EmailAddressOrPhoneNumber = Request.Form["phoneNumber"] ?? string.Empty
                    };
                    break;
                }
                // These tests carry only the Exec name; nothing else from the form goes into the
                // DTO.
                case "sendRelays":
                {
                    actionTestInvocationDto = new ActionTestInvocationDto
                    {
                        Exec = "sendRelays"
                    };
                    break;
                }
                case "sendCommand":
                {
                    actionTestInvocationDto = new ActionTestInvocationDto
                    {
                        Exec = "sendCommand"
                    };
                    break;
                }
                case "PstnTest":
                {
                    actionTestInvocationDto = new ActionTestInvocationDto
                    {
                        Exec = "PstnTest"
                    };
                    break;
                }
                case "GsmTest":
                {
                    actionTestInvocationDto = new ActionTestInvocationDto
                    {
                        Exec = "GsmTest"
                    };
                    break;
                }
                case "GprsTest":
                {
                    actionTestInvocationDto = new ActionTestInvocationDto
                    {
                        Exec = "GprsTest"
                    };
                    break;
                }

            }

            // Stays null when exec matched no case, and then no backend call is made.
            if (actionTestInvocationDto != null)
            {
                RemoteInvocation("settings-alarms",
                                 "actions",
                                 actionTestInvocationDto,
                                 "invocation",
                                 "test");
            }

        }

        /// <summary>
        /// Handles the "exec" requests that build command-related HTML or load an action's command
        /// data, forwarding them as "invocation"/"command" calls.
        /// </summary>
        public void HandleRix_ActionCommandInvocation()
        {

            if (string.IsNullOrEmpty(Request["exec"]))
            {
                return;
            }

            ActionCommandInvocationDto actionCommandInvocationDto = null;

            switch (Request.Form["exec"])
            {

                case "getCommandsHTML":
                {
                    string deviceID = Request.Form["deviceID"];
                    // With no device chosen, the method returns without writing anything or
                    // calling the backend.
                    if (string.IsNullOrEmpty(deviceID))
                    {
                        return;
                    }
                    actionCommandInvocationDto = new ActionCommandInvocationDto
                    {
                        Exec = "getCommandsHTML",
                        DeviceId = deviceID
                    };
                    break;
                }
                case "getArgumentsHTML":
                {
                    string commandID = Request.Form["commandID"] ?? string.Empty;
                    // Response.End ends the request by throwing ThreadAbortException, so with an
                    // empty commandID the client receives an empty body and the DTO below is never
                    // built.
                    if (string.IsNullOrEmpty(commandID))
                    {
                        Response.Write("");
                        Response.End();
                    }

                    actionCommandInvocationDto = new ActionCommandInvocationDto
                    {
                        Exec = "getArgumentsHTML",
                        CommandId = commandID
                    };
                    break;
                }
                case "loadData":
                {
                    string actionID = Request.Form["actionID"];
                    // Same early exit as getArgumentsHTML: an empty actionID ends the request with
                    // an empty body.
                    if (string.IsNullOrEmpty(actionID))
                    {
                        Response.Write("");
                        Response.End();
                    }

                    actionCommandInvocationDto = new ActionCommandInvocationDto
                    {
                        Exec = "loadData",
                        ActionId = actionID
                    };
                    break;
                }

            }

            // Null only when exec named none of the three cases.
            if (actionCommandInvocationDto != null)
            {
                RemoteInvocation("settings-alarms",
                                 "actions",
                                 actionCommandInvocationDto,
                                 "invocation",
                                 "command");
            }

        }

        #endregion

        #region WebPage Implementation.


        /// <summary>
        /// Route key this page reports through the WebPage base class.
        /// </summary>
        public override string RouteId
        {
            get
            {
                return "alarms-settings";
            }
        }

        protected override int BusinessFunctionId
        {
            get
            {
                return 0;
            }
        }

        #endregion


        #region Page_Load.


        protected void Page_Load(object sender,
                                 EventArgs e)
        {

            // Both handlers run on every request but do nothing unless an exec value is present.
            // They come before the data fetch, so an exec request is dealt with before the page is
            // built.
            HandleRix_ActionTestInvocation();
            HandleRix_ActionCommandInvocation();

            // Get DTO Object.
            var data = Get<Dto<SettingsAlarmsActionsDto>>(
                "settings-alarms",
                "actions");
            // The whole page is built from this one DTO. Its action list, type list, device list,
            // signal message and relay description are all used below.
            SettingsAlarmsActionsDto allData = data.Data.Result;

            // Put required CSS for the modal popup.
            PopupStartStop.IncludeModalPopupCss(modalPopupCSSLink);

            // Configures the GenericGrid.
            gGridActions.Transformer = SendingActionToSerialize;

            // The following sequence cannot change.
            decSendTest.Label = GenerateTestPhoneHtml(allData) + GenerateTestMailHtml() + GenerateTestRelays(allData) + GenerateTestCommand();
            // Shown in place of the command rows; its text says no supported device exists.
            decCommandMessage.Label = GenerateNoCommandMessage();
            // Empty select elements whose id and name match the keys GetCommandData reads back
            // ("decCommand1", "decCommand2").
            decCommands1.Label = GenerateCommandSelection("decCommand1");
            decCommands2.Label = GenerateCommandSelection("decCommand2");

            genericDirectOutputEmailValidator.Label = RecipientsValidationPopup.GenerateMailValidationHtmlButton_ForCallerPage(this);
            genericDirectOutputPhoneValidator.Label = RecipientsValidationPopup.GeneratePhoneValidationHtmlButton_ForCallerPage(this);

            // Loads grid and groups.
            LoadData(allData.Actions);
            PopulateTypeDdl(allData.BusinessActionTypeAndDescriptions);
            PopulateDevicesDdl(allData.DeviceCoordinateAndNames);

            // Maps the client-side record keys (recid, name, isEnabled, ...) to form field ids. It
            // is HTML-encoded because it is emitted as markup.
            GenericClientServerConnector1.RecordStruct = Context.Server.HtmlEncode(
                "{\"recid\":\"wdeRecordId\", \"name\":\"decName\", \"isEnabled\":\"decEnabled\", \"address1\":\"decAddress1\", \"port1\":\"decPort1\", \"address2\":\"decAddress2\", \"port2\":\"decPort2\", \"address3\":\"decAddress3\", \"port3\":\"decPort3\",\"TwinSms\":\"decTwinSms\"," +
                " \"typeID\":\"decTypeID\", \"email\":\"decEmail\", \"phone\":\"decPhone\", \"relay1\":\"decRelay1\", \"relay2\":\"decRelay2\" }");

            // Validation.
            if (IsPostBack)
            {
                // Runs after the initial LoadData, so a successful save or delete overwrites the
                // grid with the backend's updated list.
                ActionProcess();
            }

            // Labels, Images, and Javascript.
            SetLabels();
            SetJavascriptConstants();
            SetJsStartupData();
        }

        #endregion


        #region WebPage interface.


        protected override void SetImages()
        {
        }


        /// <summary>
        /// Fills every caption on the page with translated, sanitized text. It is called near the
        /// end of Page_Load.
        /// </summary>
        protected override void SetLabels()
        {

            GroupsListTitle.InnerText = Translate(DictionaryConstants.ACTIONS);
            colName.HeaderText = Translate(DictionaryConstants.NAME).Sanitize();
            colDescription.HeaderText = Translate(DictionaryConstants.SETTINGS).Sanitize();
            gGridActions.EmptyDataMessage = Translate((short)1158).Sanitize();

            decEnabled.Label = Translate(DictionaryConstants.ENABLED).Sanitize();
            lblName.Label = Translate(DictionaryConstants.NAME).Sanitize();

            lblPort1.Label = Translate(DictionaryConstants.PORT).Sanitize();
            lblPort2.Label = Translate(DictionaryConstants.PORT).Sanitize();
            lblPort3.Label = Translate(DictionaryConstants.PORT).Sanitize();

            lblAddress1.Label = Translate(DictionaryConstants.ADDRESS).Sanitize();
            // The first address label has no number, so the second and third are suffixed " 1" and
            // " 2". For example, a translation of "Address" gives "Address", "Address 1" and
            // "Address 2".
            lblAddress2.Label = Translate(DictionaryConstants.ADDRESS).Sanitize() + " 1";
            lblAddress3.Label = Translate(DictionaryConstants.ADDRESS).Sanitize() + " 2";
            
            lblTwinSms.Label   = Translate(DictionaryConstants.SMS).Sanitize();

            lblPhone.Label = Translate(DictionaryConstants.TELEPHONE_NUMBER).Sanitize();
            lblType.Label = Translate(DictionaryConstants.TYPE).Sanitize();
            lblEmail.Label = Translate(DictionaryConstants.EMAIL_ADDRESS).Sanitize();

            lblCommand1.Label = Translate(DictionaryConstants.COMMAND).Sanitize();
            lblCommand2.Label = Translate(DictionaryConstants.COMMAND).Sanitize();

            lblDevice.Label = Translate(DictionaryConstants.DEVICE).Sanitize();

            GroupDetailsTitle.InnerText = Translate(DictionaryConstants.DETAILS);

            // RELAY_X is a format string; inserting 1 or 2 at {0} gives the two relay checkbox
            // labels.
            decRelay1.Label = String.Format(Translate(DictionaryConstants.RELAY_X), 1).Sanitize();
            decRelay2.Label = String.Format(Translate(DictionaryConstants.RELAY_X), 2).Sanitize();

            // Each command block heading is wrapped in an h4 element. The translated text is
            // sanitized first because it becomes raw HTML.
            command1Header.Label = "<h4>" +
                                   Translate(DictionaryConstants.COMMAND_ON_ACTIVATING_ALARM).Sanitize() +
                                   "</h4>";
            command2Header.Label = "<h4>" +
                                   Translate(DictionaryConstants.COMMAND_ON_INACTIVATING_ALARM).Sanitize() +
                                   "</h4>";

        }


        /// <summary>
        /// Adds three title levels in the order Settings, Alarms, Actions.
        /// </summary>
        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.ALARMS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.ACTIONS));
        }


        #endregion


        #region Save and delete.


        /// <summary>
        /// Sends the posted record to the backend as a delete or a save, depending on the
        /// wdeUserAction form value, and applies the outcome to the grid or the client connector.
        /// </summary>
        private void ActionProcess()
        {

            // Retrieving the posted data.
            PostedSendingAction postedData = ReadPostedData();
            // Copies each posted field onto the backend DTO one by one. The type goes as the raw
            // TypeIdString rather than the Guid field of SendingAction.
            var parametersToSend = new SendingActionPostedDto
            {
                Address1 = postedData.SendingAction.decAddress1,
                Address2 = postedData.SendingAction.decAddress2,
                Address3 = postedData.SendingAction.decAddress3,
                ArgsOnActive = postedData.SendingAction.decArgsOnActive,
                ArgsOnInactive = postedData.SendingAction.decArgsOnInactive,
                CommandIdOnActive = postedData.SendingAction.decCommandIdOnActive,
                CommandIdOnInactive = postedData.SendingAction.decCommandIdOnInactive,
                Coordinates = postedData.SendingAction.decCoordinates,
                Description = postedData.SendingAction.decDescription,
                Email = postedData.SendingAction.decEmail,
                Enabled = postedData.SendingAction.decEnabled,
                Name = postedData.SendingAction.decName,
                Phone = postedData.SendingAction.decPhone,
                Port1 = postedData.SendingAction.decPort1,
                Port2 = postedData.SendingAction.decPort2,
                Port3 = postedData.SendingAction.decPort3,
                RecordId = postedData.SendingAction.wdeRecordId,
                Relay1 = postedData.SendingAction.decRelay1,
                Relay2 = postedData.SendingAction.decRelay2,
                TwinSms = postedData.SendingAction.decTwinSms,
                TypeIdString = postedData.TypeIdString,
                UserAction = postedData.UserAction
            };
            // Any user action other than "deleting" or "saving" falls through with no backend call
            // and no change to the grid.
            switch (postedData.UserAction)
            {
                case "deleting":
                    {

                        // Trying to delete the record.
                        Dto<SettingsAlarmsActionsDto> outcome = Post<SendingActionPostedDto, SettingsAlarmsActionsDto>(
                            parametersToSend,
                            "settings-alarms",
                            "actions",
                            "delete").Data;
                        // On a failed delete the connector is told "saving" with ErrorOnValidate
                        // and given the submitted data, so the client can show the record again
                        // with the message.
                        if (outcome.IsError)
                        {
                            GeneralMessage1.Text = outcome.Message;
                            GenericClientServerConnector1.RecordId = parametersToSend.RecordId.ToString();
                            GenericClientServerConnector1.UserAction = "saving";
                            GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnValidate;
                            GenericClientServerConnector1.UserActionResultSubmittedData = postedData.SendingAction;
                        }
                        else
                        {
                            LoadData(outcome.Result.Actions);
                        }
                        break;
                    }
                case "saving":
                    {

                        // Trying to update th record...
                        Dto<SettingsAlarmsActionsDto> outcome = Post<SendingActionPostedDto, SettingsAlarmsActionsDto>(
                            parametersToSend,
                            "settings-alarms",
                            "actions").Data;
                        // On success the grid is reloaded and RecordId is set again, so the client
                        // can keep the same record selected.
                        if (!outcome.IsError)
                        {
                            LoadData(outcome.Result.Actions);
                            GenericClientServerConnector1.RecordId =
                                parametersToSend.RecordId.ToString();
                        }
                        else
                        {
                            // On a failed save the message is shown and the submitted data is
                            // handed back with ErrorOnSave, so the user's input is not lost.
                            GeneralMessage1.Text = outcome.Message;
                            GenericClientServerConnector1.RecordId =
                                parametersToSend.RecordId.ToString();
                            GenericClientServerConnector1.UserAction = "saving";
                            GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnSave;
                            GenericClientServerConnector1.UserActionResultSubmittedData = postedData.SendingAction;
                        }

                        break;
                    }
            }
        }


        #endregion


        #region Set JS Startup Data.


        private void SetJsStartupData()
        {

            // The property name IsOfflne, spelled as it stands, becomes the key in the rendered
            // startup object named "startUpData".
            var startUpData = new
            {
                IsOfflne = SessionHelper.IsInOfflineNetworkMode
            };

            LiteralJsStartupData.SetStartUpData(startUpData, "startUpData");

        }


        #endregion


        #region GenericGrid.


        /// <summary>
        /// Boxes each action as object for the grid, which converts every row through
        /// SendingActionToSerialize. The typed from clause calls Cast, so a null list throws here.
        /// </summary>
        private void LoadData(List<SendingActionDto> actions)
        {
            var genericData = from SendingActionDto action in actions
                              select (object)action;

            // Set again here, not only in Page_Load, so the grid has its row converter whichever
            // caller loads data.
            gGridActions.Transformer = SendingActionToSerialize;
            gGridActions.ObjectList = genericData.ToList();
        }

        #endregion


        #region Javascript.


        /// <summary>
        /// Emits a script block declaring TIMEOUT_MESSAGE. The translated text is sanitized because
        /// it is placed inside single quotes in JavaScript.
        /// </summary>
        private void SetJavascriptConstants()
        {

            // Needed javascript constants.
            var sb = new StringBuilder();
            sb.Append("<script language=\"JavaScript\" type=\"text/JavaScript\">");
            sb.Append("var TIMEOUT_MESSAGE = '");
            sb.Append(Translate(DictionaryConstants.ERROR_ROUTER_TIMEOUT).Sanitize());
            sb.Append("';");
            sb.Append("</script>");

            javascriptConstants.Text = sb.ToString();

        }


        #endregion


        #region Encoding and decoding.


        /// <summary>
        /// Field names equal the form field ids (decName, decPort1, wdeRecordId, ...), so one shape
        /// serves both the grid rows sent to the client and the values read back from a post.
        /// </summary>
        internal class SerializableSendingAction
        {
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
            public int wdeRecordId;
        }

        /// <summary>
        /// A posted record plus the requested user action and the raw type id string. The
        /// constructor creates both argument lists empty, so GetCommandData can append to them.
        /// </summary>
        private class PostedSendingAction
        {
            public readonly SerializableSendingAction SendingAction;
            public string UserAction;

            public PostedSendingAction()
            {
                SendingAction = new SerializableSendingAction
                {
                    decArgsOnInactive = new List<string>(),
                    decArgsOnActive = new List<string>()
                };
            }

            public string TypeIdString { get; set; }
        }

        #endregion


        #region Page initialization helpers.


        /// <summary>
        /// Builds an empty select whose id and name are both the given value, so the browser posts
        /// its choice under that same key.
        /// </summary>
        private static string GenerateCommandSelection(string commandDllName)
        {
            return $"<select id=\"{commandDllName}\" name=\"{commandDllName}\"></select>";

        }

        /// <summary>
        /// Reads the device and the two command selections, then exactly MaximumCommandArguments
        /// arguments for each command. A missing or empty field becomes "". For example, if only
        /// decArgA0="5" is posted, the active list is ["5","","",""] and the inactive list is four
        /// empty strings.
        /// </summary>
        private void GetCommandData(PostedSendingAction postedData)
        {

            // The device dropdown's value is the device coordinates, as PopulateDevicesDdl builds
            // it, so it is stored as decCoordinates.
            string coordinates = Request.Form.Get("decDeviceID");
            string commandAid = Request.Form.Get("decCommand1");
            string commandBid = Request.Form.Get("decCommand2");

            for (var i = 0; i < MaximumCommandArguments; ++i)
            {
                string argAi = Request.Form.Get("decArgA" + i);
                postedData.SendingAction.decArgsOnActive.Add(string.IsNullOrEmpty(argAi) ? "" : argAi);
            }

            for (var i = 0; i < MaximumCommandArguments; ++i)
            {
                string argBi = Request.Form.Get("decArgB" + i);
                postedData.SendingAction.decArgsOnInactive.Add(string.IsNullOrEmpty(argBi) ? "" : argBi);
            }

            postedData.SendingAction.decCoordinates = coordinates;
            postedData.SendingAction.decCommandIdOnActive = commandAid;
            postedData.SendingAction.decCommandIdOnInactive = commandBid;

        }


        /// <summary>
        /// Builds the device dropdown from pairs of coordinates and device name, in the order the
        /// backend returned them.
        /// </summary>
        private void PopulateDevicesDdl(List<SettingsAlarmsActionsDeviceCoordinatesAndNameDto> deviceList)
        {
            var genericData = from SettingsAlarmsActionsDeviceCoordinatesAndNameDto device in deviceList
                              select new GenericObject(device.DeviceCoordinates, device.DeviceName);
            decDeviceID.AvailableList = genericData.Cast<object>().ToList();
        }


        /// <summary>
        /// Builds the action type dropdown from pairs of type and description, keeping the order of
        /// the list given.
        /// </summary>
        private void PopulateTypeDdl(List<SettingsAlarmsActionsBusinessActionTypeDescriptionDto> orderedActionTypes)
        {
            var genericData = from SettingsAlarmsActionsBusinessActionTypeDescriptionDto type in orderedActionTypes
                              select new GenericObject(type.Type, type.Description);
            decTypeID.AvailableList = genericData.Cast<object>().ToList();
        }


        /// <summary>
        /// Collects the posted form into a PostedSendingAction. With no wdeRecordId it returns only
        /// the user action, leaving every record field at its default and both argument lists
        /// empty.
        /// </summary>
        private PostedSendingAction ReadPostedData()
        {
            var posted = new PostedSendingAction { UserAction = Request.Form.Get("wdeUserAction") };

            // Only when deleting or saving...
            string recordID = Request.Form.Get("wdeRecordId");
            // Set before the early return, so the type dropdown reads its value from the post even
            // when no record id was sent.
            decTypeID.ReadFromPost = true;
            if (string.IsNullOrEmpty(recordID))
            {
                return posted;
            }

            // Integer.
            try
            {
                // A non-numeric or out-of-range id makes int.Parse throw; the catch rethrows, so
                // the exception leaves this method unchanged.
                posted.SendingAction.wdeRecordId = int.Parse(recordID);
            }
            catch (Exception)
            {
                throw;
            }

            // String.
            posted.SendingAction.decName = (Request.Form.Get("decName") ?? string.Empty).Trim();

            // Boolean.
            string enabled = Request.Form.Get("decEnabled");
            // Checkbox rule: an absent field or "0" means false, and any other value, such as "on"
            // or "1", means true. The relays below follow the same rule.
            posted.SendingAction.decEnabled = enabled != null && (enabled != "0");

            // Guid.
            string typeIDString = Request.Form.Get("decTypeID");
            // Kept as the unparsed string; SendingAction.decTypeID is not filled from the post.
            posted.TypeIdString = typeIDString;

            // Missing text fields become empty strings rather than null. Unlike decName, they are
            // not trimmed.
            posted.SendingAction.decAddress1 = Request.Form.Get("decAddress1") ?? string.Empty;
            posted.SendingAction.decPort1 = Request.Form.Get("decPort1") ?? string.Empty;
            posted.SendingAction.decAddress2 = Request.Form.Get("decAddress2") ?? string.Empty;
            posted.SendingAction.decPort2 = Request.Form.Get("decPort2") ?? string.Empty;
            posted.SendingAction.decAddress3 = Request.Form.Get("decAddress3") ?? string.Empty;
            posted.SendingAction.decPort3 = Request.Form.Get("decPort3") ?? string.Empty;
            posted.SendingAction.decTwinSms = Request.Form.Get("decTwinSms") ?? string.Empty;

            posted.SendingAction.decPhone = Request.Form.Get("decPhone") ?? string.Empty;
            posted.SendingAction.decEmail = Request.Form.Get("decEmail") ?? string.Empty;

            string relay1 = Request.Form.Get("decRelay1");
            string relay2 = Request.Form.Get("decRelay2");
            posted.SendingAction.decRelay1 = relay1 != null && (relay1 != "0");
            posted.SendingAction.decRelay2 = relay2 != null && (relay2 != "0");

            // Runs only when a record id was posted, so the argument lists stay empty on the
            // early-return path.
            GetCommandData(posted);

            return posted;
        }

        #endregion


        #region GenericGrid serialization.


        /// <summary>
        /// Grid transformer: casts each boxed row back to SendingActionDto and renames its
        /// properties onto the dec-prefixed fields, so client-side rows use the same keys as the
        /// form. A row of any other type fails the cast.
        /// </summary>
        private object SendingActionToSerialize(object o)
        {
            var action = (SendingActionDto)o;

            var serializableSendingAction = new SerializableSendingAction
            {
                wdeRecordId = action.Id,
                decAddress1 = action.Address1,
                decPort1 = action.Port1,
                decAddress2 = action.Address2,
                decPort2 = action.Port2,
                decAddress3 = action.Address3,
                decPort3 = action.Port3,
                decTwinSms = action.TwinSms,
                decName = action.Name,
                decEnabled = action.IsEnabled,
                decDescription = action.Description,
                decTypeID = action.TypeId,
                decEmail = action.Email,
                decPhone = action.PhoneNumber,
                decRelay1 = action.Relay1,
                decRelay2 = action.Relay2,
                decCoordinates = action.DeviceCoordinates,
                decCommandIdOnActive = action.CommandIdOnActive,
                decCommandIdOnInactive = action.CommandIdOnInactive,
                decArgsOnActive = action.ArgsOnActive,
                decArgsOnInactive = action.ArgsOnInactive
            };
            return serializableSendingAction;
        }


        #endregion


        #region HTML test pieces.


        /// <summary>
        /// Format templates: {0} is the element id and {1} the button label. The progress panel
        /// starts hidden and is left open for the caller to close.
        /// </summary>
        private const string TestButtonTag = "<input id=\"{0}\" value=\"{1}\" type=\"button\" />";
        private const string TestMessageTag = "<label id=\"{0}\"></label>";
        private const string TestPanelTag = "<div id=\"{0}\" style='margin:5px 0 5px 0;border:solid 1px black;display:none'>";
        private const string TestWaitingTag = "<img id=\"{0}\" src='/media/img/Common/Ajax/Progress.gif' alt='' />";

        /// <summary>
        /// Builds the command test block: a rule, a hidden progress panel holding a waiting image
        /// and a message label, and the test button after the panel closes.
        /// </summary>
        private string GenerateTestCommand()
        {
            var sb = new StringBuilder();

            sb.AppendFormat("<div id=\"{0}\">", "PanelTestCommand");
            sb.Append("<hr/>");

            sb.AppendFormat(TestPanelTag, "PanelTestCommandProgress");
            sb.AppendFormat(TestWaitingTag, "PanelTestCommandImage");
            sb.AppendFormat(TestMessageTag, "PanelTestCommandMessage");
            sb.Append("</div>");

            // The button label is taken by indexing the dictionary entry with the page's
            // CultureInfo rather than through Translate.
            sb.AppendFormat(TestButtonTag, "btnTestCommand", DictionaryConstants.SEND_TEST_COMMAND[CultureInfo]);
            sb.Append("</div>");

            return sb.ToString();
        }

        /// <summary>
        /// Same layout as the command block, with its own fixed ids and the e-mail test label.
        /// </summary>
        private string GenerateTestMailHtml()
        {
            var sb = new StringBuilder();

            sb.AppendFormat("<div id=\"{0}\">", "PanelTestEmail");
            sb.Append("<hr/>");

            sb.AppendFormat(TestPanelTag, "PanelTestEmailProgress");
            sb.AppendFormat(TestWaitingTag, "PanelTestEmailImage");
            sb.AppendFormat(TestMessageTag, "PanelTestEmailMessage");
            sb.Append("</div>");

            sb.AppendFormat(TestButtonTag, "btnSendEmail", DictionaryConstants.SEND_TEST_EMAIL[CultureInfo]);
            sb.Append("</div>");

            return sb.ToString();
        }

        /// <summary>
        /// Builds the phone test block: a signal strength box from the DTO, a hidden progress
        /// panel, then the SMS and call buttons outside that panel.
        /// </summary>
        private string GenerateTestPhoneHtml(SettingsAlarmsActionsDto dto)
        {
            // The backend message is sanitized because it is inserted into raw HTML below.
            string signalMessage = dto.SignalStrengthMessage.Sanitize();

            var sb = new StringBuilder();

            // Main mask: tells modules availability.
            sb.AppendFormat("<div id=\"{0}\">", "PanelTestPhone");
            sb.Append("<hr/>");

            sb.Append("<div style='padding:5px;margin:5px 0 5px 0;background-color:#ececec;border: solid 1px #000'>");
            sb.AppendFormat("<img src='/media/img/Entities/Items/SignalStrength.gif' style='margin-right:5px' />{0}<br/>",
                            signalMessage);
            sb.Append("</div>");

            // Modules only.
            sb.AppendFormat(TestPanelTag, "PanelTestPhoneProgress");
            sb.AppendFormat(TestWaitingTag, "PanelTestPhoneImage");
            sb.AppendFormat(TestMessageTag, "PanelTestPhoneMessage");
            // Closes the progress panel opened by TestPanelTag; without it the buttons would end
            // up inside the hidden panel.
            sb.Append("</div>");

            // Buttons independent from the main block.
            sb.AppendFormat(TestButtonTag, "btnSendSms", Translate(DictionaryConstants.SEND_TEST_SMS));
            sb.AppendFormat(TestButtonTag, "btnCall", Translate(DictionaryConstants.MAKE_TEST_PHONE_CALL));
            sb.Append("</div>");

            return sb.ToString();
        }


        /// <summary>
        /// Same layout as the other test blocks. The button text is the DTO's activation time span
        /// description.
        /// </summary>
        private string GenerateTestRelays(SettingsAlarmsActionsDto dto)
        {
            var sb = new StringBuilder();

            sb.AppendFormat("<div id=\"{0}\">", "PanelTestRelays");
            sb.Append("<hr/>");

            sb.AppendFormat(TestPanelTag, "PanelTestRelaysProgress");
            sb.AppendFormat(TestWaitingTag, "PanelTestRelaysImage");
            sb.AppendFormat(TestMessageTag, "PanelTestRelaysMessage");
            sb.Append("</div>");

            sb.AppendFormat(TestButtonTag, "btnTestRelays", dto.TestActivationTimeSpanDescription);
            sb.Append("</div>");

            return sb.ToString();
        }


        /// <summary>
        /// Returns a general message box whose text says no supported device is available, indexed
        /// by the page's CultureInfo.
        /// </summary>
        private string GenerateNoCommandMessage()
        {

            return "<div class=\"generalmessage message\">" + "\r\n" +
                   "   <p>" +
                   DictionaryConstants.THERE_IS_NO_SUPPORTED_DEVICE[CultureInfo] + "</p>" + "\r\n" +
                   "</div>";

        }
        #endregion

    }

}
