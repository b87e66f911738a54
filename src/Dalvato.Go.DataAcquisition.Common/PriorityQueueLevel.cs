namespace Dalvato.Go.DataAcquisition.Common
{
    /// <summary>
    /// InstantAction and ConfigurationAction share the value 1, so they are the same value and
    /// ToString may print either name.
    /// </summary>
    public enum PriorityQueueLevel
    {
        /// <summary>Retries for recovering from non-nominal situations</summary>
        Retry = 0,

        /// <summary>Console commands (events, parameter groups, rvd extended commands...)
        /// configurations for retrieving parameters with user interaction</summary>
        InstantAction = 1, ConfigurationAction = 1,

        /// <summary>Light background methods executed automatically all the time</summary>
        BackgroundRead = 2
    }
}
