namespace Dalvato.Go.Common.UIData
{
    /// <summary>
    /// The outcome of validating or setting a UI data value: whether it failed, and a description
    /// (a dictionary code such as "APP90000") when it did.
    /// </summary>
    public sealed class ErrorCode
    {
        public ErrorCode(bool isError, string errorDescription = null)
        {
            IsError = isError;
            ErrorDescription = errorDescription;
        }

        public bool IsError { get; }

        public string ErrorDescription { get; }

        public override string ToString()
        {
            return IsError ? ErrorDescription : string.Empty;
        }
    }
}
