namespace Dalvato.Go.Common.Watchdog
{
    /// <summary>
    /// One activity watched by the watchdog: it must be refreshed within its duration until it is
    /// discarded.
    /// </summary>
    public interface IWatchdogToken
    {
        string Description { get; }

        /// <summary>What the activity was doing last, told when the token fails.</summary>
        string Testament { get; set; }

        void Refresh();

        void Discard();
    }

    /// <summary>Hands out watchdog tokens.</summary>
    public interface IWatchdogHandler
    {
        IWatchdogToken GetToken(uint durationInSeconds, string description);
    }
}
