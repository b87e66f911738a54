/*
 * Lists the kinds of public action, with None as the zero default.
 */
namespace Dalvato.Go.Presentation.Common {
    public enum PublicActionType {
        None,
        ExecuteCommand,
        ActivateRelays,
        TelevisTwin,
        SendEmail,
        SendSms,
        MakePhoneCall
    }
}
