namespace Dalvato.Go.Business
{
    /// <summary>
    /// The texts the web pages log their users' activities with (UserAction.Trace's tracing message; the
    /// activity's details go with it as its arguments).
    /// </summary>
    public static class UserActivityLoggingMessages
    {
        public const string Login = "Login";

        public const string LoginAuto = "Automatic login";

        public const string AcquisitionStartStop = "Acquisition start/stop";
    }
}
