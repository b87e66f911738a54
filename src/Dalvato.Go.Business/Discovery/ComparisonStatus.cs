namespace Dalvato.Go.Business.Discovery
{
    /// <summary>
    /// The status of a resource from the old and new hierarchy compare.
    /// </summary>
    public enum ComparisonStatus
    {
        /// <summary>
        /// Default value of zero before any comparison has been made.
        /// </summary>
        None = 0,
        /// <summary>
        /// The resource is contained in both hierarchy but there is at least one property changed.
        /// </summary>
        Changed = 1,
        /// <summary>
        /// The resource is contained in both hierarchy and all the properties are unchanged.
        /// </summary>
        Unchanged = 2,
        /// <summary>
        /// The resource is present only in the new hierarchy.
        /// </summary>
        New = 3,
        /// <summary>
        /// The resource is present only in the old hierarchy.
        /// </summary>
        NotDetected = 4,
        DiscoConflict
    }
}
