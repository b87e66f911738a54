namespace Dalvato.Go.Constants.Enums
{
    /// <summary>
    /// Enumeration telling any possible state of a session (login, logout and...)
    /// </summary>
    public enum SessionState
    {
        /// <summary>
        /// Explicit values 0 to 2.
        /// </summary>
        CreatedAndNotOpened = 0,
        Opened = 1,
        Closed = 2,
        /// <summary>
        /// Expired, and not closed yet.
        /// </summary>
        Closing = 3,
        InvalidState = -1,

        // Names the callers use for the states above.
        Valid = Opened,
        Ended = Closed
    }
}
