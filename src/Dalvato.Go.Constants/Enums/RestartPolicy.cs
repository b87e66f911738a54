namespace Dalvato.Go.Constants.Enums
{
    /// <summary>
    /// Enumeration for any possible restart policy (data acquisition or global network commands)
    /// </summary>
    public enum RestartPolicy
    {
        /// <summary>
        /// Implicitly numbered 0 to 4. The order determines the stored values.
        /// </summary>
        None,
        /// <summary>
        /// Operation is terminated at third retry
        /// </summary>
        DoNothing,
        /// <summary>
        /// Restart service (standard but not applied every time)
        /// </summary>
        RestartService,
        /// <summary>
        /// Restart 
        /// </summary>
        RestartSql,
        /// <summary>
        /// Danger Cool!
        /// </summary>
        RebootMachine,
        // The names the sampling monitor and the settings use for the same policies.
        Error = DoNothing,
        Reset = RestartService,
        Reboot = RebootMachine,
        RestartAllowedOutsideAcquisitions = RestartService
    }
}
