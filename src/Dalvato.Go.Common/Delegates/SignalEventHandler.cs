namespace Dalvato.Go.Common.Delegates
{
    /// <summary>
    /// Handler of an event that carries no data: the event itself is the signal.
    /// </summary>
    public delegate void SignalEventHandler();
}
