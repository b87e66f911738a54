namespace Dalvato.Go.Common.Interfaces
{
    /// <summary>
    /// The outcome of an operation.
    /// </summary>
    public interface IResult
    {
        bool Success { get; }
    }
}
