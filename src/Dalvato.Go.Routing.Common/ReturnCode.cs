namespace Dalvato.Go.Routing.Common
{
    /// <summary>
    /// SMTP reply codes (RFC 5321, RFC 4954); 4xx and 5xx are negative.
    /// </summary>
    public enum ReturnCode
    {
        SystemStatus = 211,
        HelpMessage = 214,
        ServiceReady = 220,
        ServiceClosing = 221,
        AuthenticationSucceeded = 235,
        Ok = 250,
        UserNotLocalWillForward = 251,
        CannotVerifyUser = 252,
        ServerChallenge = 334,
        StartMailInput = 354,
        ServiceNotAvailable = 421,
        MailboxBusy = 450,
        LocalError = 451,
        InsufficientStorage = 452,
        CommandUnrecognized = 500,
        SyntaxError = 501,
        CommandNotImplemented = 502,
        BadCommandSequence = 503,
        AuthenticationFailed = 535,
        MailboxUnavailable = 550,
        UserNotLocal = 551,
        ExceededStorage = 552,
        MailboxNameNotAllowed = 553,
        TransactionFailed = 554,
    }
}
