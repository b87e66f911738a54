/*
 * Handles a settings test request: the exec form value picks an action, which either sends a test
 * SMS, email or call through RoutingFacade or tries a dialup or GPRS connection, and the resulting
 * ActionResult is written back through WriteResponse. Every branch of the switch, including
 * unknown or unsupported commands, ends in exactly one WriteResponse call, while an empty exec
 * value returns before anything is written.
 */
using System;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Connections;
using Dalvato.Go.Business.Connections;
using Dalvato.Go.Constants;
using Dalvato.Go.Supervisor;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public class ActionTestInvocation : WebRemoteInvocation
    {
        #region abstract methods

        public override string Key
        {
            get { return "ActionTestInvocation"; }
        }

        #endregion

        #region handlers

        protected override void Process()
        {
            // No exec value at all means no response is written; otherwise the switch below reads
            // the value from the posted form.
            String query = Request["exec"] as String;
            if (String.IsNullOrEmpty(query)) return;

            ActionResult result;
            switch (Request.Form["exec"])
            {
                case "sendSms":
                    String phoneNumber = Request.Form["phoneNumber"] ?? String.Empty;
                    String smsMessage = Request.Form["smsMessage"] ?? RoutingFacade.GetDefaultSmsText(CultureInfo);
                    result = RoutingFacade.SendSms(phoneNumber, smsMessage);
                    break;

                case "sendEmail":
                    // The email case reads the address and text from the same phoneNumber and
                    // smsMessage fields as the SMS case; a missing text falls back to the
                    // culture's default email text, and the subject is passed empty.
                    String mailAddress = Request.Form["phoneNumber"] ?? String.Empty;
                    String mailText = Request.Form["smsMessage"] ?? RoutingFacade.GetDefaultEmailText(CultureInfo);
                    result = RoutingFacade.SendEmail(mailAddress, String.Empty, mailText);
                    break;

                case "sendCall":
                    String phoneNumberForCall = Request.Form["phoneNumber"] ?? String.Empty;
                    result = RoutingFacade.MakePhoneCall(phoneNumberForCall);
                    break;

                case "sendRelays":
                    result = ActionResult.Error(x => "@no relays (legacy from Compact");
                    break;

                case "sendCommand":
                    result = ActionResult.Error(DictionaryConstants.THERE_ARE_ERRORS);
                    break;

                case "PstnTest":
                    result = TestConnection(MediumCompatibility.DialUpPSTN);
                    break;
                case "GsmTest":
                    result = TestConnection(MediumCompatibility.DialUpGSM);
                    break;
                case "GprsTest":
                    result = TestConnection(MediumCompatibility.GPRS);
                    break;

                default:
                    result = ActionResult.Error(DictionaryConstants.THERE_ARE_ERRORS);
                    break;
            }

            WriteResponse(result);
        }

        private ActionResult TestConnection(MediumCompatibility mediaType)
        {
            IConnection connection = ConnectionFactory.GetConnection(mediaType);
            if (connection != null)
            {
                // Disconnecting first drops any open link so Connect starts fresh, and
                // disconnecting again afterwards keeps the test from leaving the line open; only
                // the Connect result decides the outcome.
                connection.Disconnect(false);
                Boolean connected = connection.Connect();
                connection.Disconnect(false);
                if (connected)
                {
                    return new ActionResult(ActionResultType.Success, DictionaryConstants.TEST_SUCCESSFUL);
                }
            }
            // A missing connection for the medium and a failed connect both give the same generic
            // error.
            return ActionResult.Error(DictionaryConstants.THERE_ARE_ERRORS);
        }

        #endregion
    }
}
