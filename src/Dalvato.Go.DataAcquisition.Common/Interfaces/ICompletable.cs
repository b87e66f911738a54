namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    /// <summary>
    /// Because some objects can be destroyed at some point in time because they don't own the
    /// complete lifecycle of their operations, this type is to be implemented by interfaces to ease
    /// the asynchronous work
    /// </summary>
    public interface ICompletable
    {
        /// <summary>
        /// returns if the execution operation has ended
        /// </summary>
        bool IsExecutionComplete { get; }
    }
}
