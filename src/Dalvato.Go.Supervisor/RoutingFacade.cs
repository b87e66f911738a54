/*
 * Sends email, SMS and phone-call messages through the sending action registered for each route
 * type, and keeps a stored validation record per recipient and validation type. All ordinary sends
 * go through Send, which looks up the SendingActionType and calls its router with
 * ConnectionFactory.GetConnection as the connection source. Validation records are always fetched
 * with GetRecipientValidation, changed, and written back through
 * TheSupervisor.Instance.Persistence. SendValidationMessage stores a fresh code,
 * VerifyValidationMessage stamps ValidatedAt when the entered code matches, and the failure
 * callbacks set up by Initialize stamp LastFailureAt.
 */
namespace Dalvato.Go.Supervisor
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using Dalvato.Go.Business.Actions;
    using Dalvato.Go.Business.Connections;
    using Dalvato.Go.Business.Profiles;
    using Dalvato.Go.BusinessObjects;
    using Dalvato.Go.BusinessObjects.Connections;
    using Dalvato.Go.BusinessObjects.Recipients;
    using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
    using Dalvato.Go.Common;
    using Dalvato.Go.Common.Delegates;
    using Dalvato.Go.Common.Helpers;
    using Dalvato.Go.Common.UIData;
    using Dalvato.Go.Constants;
    using static Dalvato.Go.Constants.I18N;
    using Dalvato.Go.Routing.Common;

    public static class RoutingFacade
    {
        /// <summary>
        /// The culture-specific dictionary text gets the product name "TelevisGo" as {0} and the
        /// current plant name setting as {1}.
        /// </summary>
        public static string GetDefaultEmailText(CultureInfo culture)
        {
            return string.Format(DictionaryConstants.EmailTestMessageTextFromXNamedY[culture], "TelevisGo",
                GenericSettings.PlantName.Value);
        }

        public static string GetDefaultSmsText(CultureInfo culture)
        {
            return string.Format(DictionaryConstants.SmsTestMessageTextFromXNamedY[culture], "TelevisGo",
                GenericSettings.PlantName.Value);
        }

        public static RecipientValidation GetRecipientValidation(string recipient, RecipientValidationType type)
        {
            //normalizing
            recipient = recipient.Trim().ToLowerInvariant();

            // cercare se per quel recipient ci sono delle validazioni
            var validation = TheSupervisor.Instance.Persistence.LoadRecipientValidation(recipient, type) ??
                        new RecipientValidation(recipient, type);
            return validation;
        }

        public static void Initialize()
        {
            // Routers that are missing are skipped, so failures on them are never recorded.
            InitializationMonitor.Instance.Append(Init.InitializeRoutingFacade);

            // The as-cast yields null both when no sending action exists and when it is not a
            // SendingActionType.
            SendingActionType emailSending = BusinessActionTypes.Instance.GetSending(EnumeratedRouteType.Email) as SendingActionType;

            // The callback is assigned, not added, so it replaces any earlier one on the router.
            // Every email failure is recorded under EmailWithNoAttachment, whatever attachment was
            // used.
            if (emailSending != null)
                emailSending.Router.ActivityOnSendFailure = message => { SetLastFailed(message.Recipient, RecipientValidationType.EmailWithNoAttachment); };

            SendingActionType smsSending = BusinessActionTypes.Instance.GetSending(EnumeratedRouteType.Sms) as SendingActionType;

            if (smsSending != null)
                smsSending.Router.ActivityOnSendFailure = message => { SetLastFailed(message.Recipient, RecipientValidationType.Sms); };
        }

        /// <summary>
        /// A phone call carries an empty subject and message and no attachments.
        /// </summary>
        public static ActionResult MakePhoneCall(string number)
        {
            return Send(EnumeratedRouteType.PhoneCall, number, "", "", null);
        }


        public static ActionResult SendEmail(string emailAddress, string subject, string message)
        {
            return Send(EnumeratedRouteType.Email, emailAddress, subject, message, null);
        }

        public static ActionResult SendEmail(string emailAddress, string subject, string message, List<string> attachmentsFilePath)
        {
            return Send(EnumeratedRouteType.Email, emailAddress, subject, message, attachmentsFilePath);
        }

        public static ActionResult SendSms(string number, string message)
        {
            return Send(EnumeratedRouteType.Sms, number, "", message, null);
        }

        public static ActionResult SendTestEmail(CultureInfo culture, string emailAddress)
        {
            // The test email is sent with an empty subject.
            return SendEmail(emailAddress, "", GetDefaultEmailText(culture));
        }

        /// <summary>
        /// Unlike Send, this uses the router's SendTestWithConfig. The caller supplies the
        /// configuration setter and the connections, so ConnectionFactory is not used.
        /// </summary>
        public static ActionResult SendTestEmailWithConfiguration(
            Message message,
            Func<UIData, bool> mailRouterConfigurationSetter,
            params IConnection[] connections)
        {
            SendingActionType sendingBusinessAction = BusinessActionTypes.Instance.GetSending(EnumeratedRouteType.Email) as SendingActionType;

            if (sendingBusinessAction == null)
                return ActionResult.Error(DictionaryConstants.ROUTER_IS_MISSING);

            if (!sendingBusinessAction.Router.SendTestWithConfig(message, mailRouterConfigurationSetter, connections))
                return ActionResult.Error(DictionaryConstants.TEST_FAILED);

            return ActionResult.Success(DictionaryConstants.TEST_SUCCESSFUL);
        }

        public static ActionResult SendTestSms(CultureInfo culture, string number)
        {
            return SendSms(number, GetDefaultSmsText(culture));
        }

        public static ActionResult SendValidationMessage(string recipient, RecipientValidationType type, CultureInfo culture)
        {
            var validation = GetRecipientValidation(
                        recipient, type);
            // A new code is generated on every send, so only the most recently sent code can be
            // verified.
            validation.GenerateCode();


            var message = string.Format(DictionaryConstants.RecipientValidationValidationCodeX[culture],
                validation.RandomCode);
            // If the translated text has no placeholder for the code, a fixed English line is used
            // so the code always reaches the recipient.
            if (!message.Contains(validation.RandomCode))
                message = "Validation code: " + validation.RandomCode;

            // Email and SMS validations both start from the email test text, then two newlines and
            // the code line, e.g. "<test text>\n\n<code line>".
            var content = string.Format(DictionaryConstants.EmailTestMessageTextFromXNamedY[culture], "TelevisGo",
                GenericSettings.PlantName.Value);
            content += "\n\n";
            content += message;

            ActionResult send;

            switch (type)
            {
                case RecipientValidationType.EmailWith10MbAttachment:
                case RecipientValidationType.EmailWithNoAttachment:

                        // The attachment is 10 MiB (10 * 1024 * 1024 = 10485760 bytes), created
                        // sparse once and reused on later sends.
                        if (type == RecipientValidationType.EmailWith10MbAttachment && !File.Exists(Paths.TestEmail10MbAttachment))
                        {
                            using (FileStream fs = new FileStream(Paths.TestEmail10MbAttachment, FileMode.Create, FileAccess.Write, FileShare.None))
                            {
                                fs.SetLength(10485760); 
                            }
                        }

                    // validation.Value is used as the address rather than the caller's string, so
                    // the message goes to the trimmed, lowercased form.
                    send = SendEmail(validation.Value, 
                        "TelevisGo" + " - " + GenericSettings.PlantName.ToString(), content,
                        type == RecipientValidationType.EmailWith10MbAttachment ? new List<string> {Paths.TestEmail10MbAttachment} : null);
                    break;
                case RecipientValidationType.Sms:
                    send = SendSms(validation.Value, content);
                    break;
                default:
                    // An unsupported type throws before any send, so the newly generated code is
                    // never saved.
                    throw new ArgumentOutOfRangeException("type", type, null);
            }
            // The new code is stored only after a successful send; otherwise the previous stored
            // code stays valid.
            if (send.IsSuccessful)
            { // if the message was sent, save the validation
                TheSupervisor.Instance.Persistence.SaveRecipientValidation(validation);
            }
            return send;
        }

        /// <summary>
        /// A null or non-matching code returns false without saving anything. The comparison is
        /// against the last code that was actually saved, because failed sends do not store their
        /// code.
        /// </summary>
        public static bool VerifyValidationMessage(string userEnteredCode, string recipient, RecipientValidationType type)
        {
            var validation =
                GetRecipientValidation(
                    recipient, type);

            // it's the validation code entered by the user?
            if (!(userEnteredCode != null &&
                   StringHelper.EqualsInvariant(userEnteredCode, validation.RandomCode)))
                return false;

            // user validated the validation code
            validation.ValidatedAt = DateTime.Now; // so set a valid date and store

            // ValidatedAt is set in local time and saved on the same record. Its RandomCode stays
            // unchanged, so the same code keeps matching until a new one is sent.
            TheSupervisor.Instance.Persistence.SaveRecipientValidation(validation);

            return true;
        }

        /// <summary>
        /// A null attachmentsFilePath is passed straight to the router. Callers use null for
        /// messages without attachments.
        /// </summary>
        private static ActionResult Send(EnumeratedRouteType type, string recipient, string subject, string message, 
            List<string> attachmentsFilePath)
        {
            SendingActionType sendingBusinessAction = BusinessActionTypes.Instance.GetSending(type) as SendingActionType;

            if ( sendingBusinessAction == null)
                return ActionResult.Error(DictionaryConstants.ROUTER_IS_MISSING);

            // Every failure is reported with TEST_FAILED and every success with TEST_SUCCESSFUL,
            // also for ordinary sends.
            if (!sendingBusinessAction.Router.Send(recipient, subject, message, attachmentsFilePath, ConnectionFactory.GetConnection))
                return ActionResult.Error(DictionaryConstants.TEST_FAILED);

            return ActionResult.Success(DictionaryConstants.TEST_SUCCESSFUL);
        }

        /// <summary>
        /// This runs from the router callbacks set in Initialize. Because it goes through the same
        /// normalizing lookup, the failure lands on the record that validation uses. When no record
        /// existed, one is created by this save.
        /// </summary>
        private static void SetLastFailed(string recipient, RecipientValidationType validationType)
        {
            var validation = GetRecipientValidation(recipient, validationType);
            // LastFailureAt is stamped in local time, like ValidatedAt.
            validation.LastFailureAt = DateTime.Now;
            TheSupervisor.Instance.Persistence.SaveRecipientValidation(validation);
        }
    }
}
