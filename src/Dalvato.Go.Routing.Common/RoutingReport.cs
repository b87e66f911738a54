namespace Dalvato.Go.Routing.Common
{
    /// <summary>
    /// The outcome of one send through a router manager. The router turns each into an error code
    /// (Router._reportMap); the SMTP steps report the step that failed.
    /// </summary>
    public enum RoutingReport
    {
        Success,
        /// <summary>The SMTP steps' name for Success (SMTPSuccess.FailureReason).</summary>
        NoError = Success,
        UnknownFailure,
        AuthenticationFailure,
        ProviderConnectionFailure,
        ServerConnectionFailure,
        HandshakingFailure,
        MessageAborted,
        MessageFailure,
        ReceiverFailure,
        SenderFailure,
        SMSCIsVoid,
        NoRouted,
        BadAddress,
        Timeout,
        ReceiveError,
        // SMTP steps
        ConnectError,
        EHLOError,
        AUTHError,
        StartTLSError,
        MailFromError,
        RcptToError,
        DataError,
        QuitError,
    }
}
