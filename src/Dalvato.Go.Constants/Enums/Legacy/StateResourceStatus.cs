namespace Dalvato.Go.Constants.Enums.Legacy
{
    /// <summary>
    /// Enumeration specifying possible state of state resources
    /// </summary>
    public enum StateResourceStatus
    {
        /// <summary>
        /// None is -1, so the default 0 means Off.
        /// </summary>
        None = -1,
        /// <summary>
        /// State
        /// </summary>
        Off = 0,
        /// <summary>
        /// State
        /// </summary>
        On = 1,
        /// <summary>
        /// For NOT APPLICABLE state resource
        /// </summary>
        NotApplicable = 2
    }
}
