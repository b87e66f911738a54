namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    /// <summary>
    /// Represents a snapshot of a devices pool scan operation.
    /// </summary>
    public interface IScanProgress
    {
        /// <summary>
        /// The current scan step.
        /// </summary>
        int Steps { get; }

        /// <summary>
        /// The number of scan steps.
        /// </summary>
        int TotalSteps { get; }
    }
}
