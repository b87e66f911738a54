namespace Dalvato.Go.Common.Watchdog
{
    /// <summary>
    /// A watchdog token taken from <see cref="TheDogHouse"/> either at once (armed) or at its first
    /// refresh, so an activity that has not started yet cannot fail;
    /// once discarded, the next refresh takes a new token.
    /// </summary>
    public sealed class SmartWatchdogToken
    {
        private readonly object _sync = new object();
        private readonly uint _durationInSeconds;
        private IWatchdogToken _token;

        public SmartWatchdogToken(uint durationInSeconds, string description, bool armed)
        {
            _durationInSeconds = durationInSeconds;
            Description = description;
            if (armed)
            {
                _token = TheDogHouse.TheDog.GetToken(durationInSeconds, description);
            }
        }

        public string Description { get; }

        public void Refresh()
        {
            lock (_sync)
            {
                if (_token == null)
                {
                    _token = TheDogHouse.TheDog.GetToken(_durationInSeconds, Description);
                }

                _token.Refresh();
            }
        }

        public void Discard()
        {
            lock (_sync)
            {
                _token?.Discard();
                _token = null;
            }
        }
    }
}
