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
        Closed = 2
    }
}
