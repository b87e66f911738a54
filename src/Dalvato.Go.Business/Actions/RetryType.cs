namespace Dalvato.Go.Business.Actions
{
    /// <summary>
    /// How the wait between the retries of a business action grows.
    /// </summary>
    public enum RetryType
    {
        Linear,
        BackoffWithJitter
    }
}
