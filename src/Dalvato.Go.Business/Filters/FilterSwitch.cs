namespace Dalvato.Go.Business.Filters
{
    /// <summary>
    /// Enumerates possible states of the switch filter.
    /// </summary>
    public enum FilterSwitch
    {
        /// <summary>
        /// Returns all the data regardless to the filtering condition.
        /// </summary>
        Any,
        /// <summary>
        /// Starts returning data when the filter met the condition.
        /// </summary>
        ConditionMet,
        /// <summary>
        /// Starts returning data only when the condition is missed.
        /// </summary>
        ConditionMissed,

        // The name the filters give Any: the filter does not filter.
        Disabled = Any
    }
}
