namespace Dalvato.Go.Common.Watchdog
{
    /// <summary>
    /// Where the watchdog of the machine is found. Until a hardware watchdog handler is set, the
    /// tokens handed out are kept by no watchdog: refreshing and discarding them does nothing else.
    /// </summary>
    public static class TheDogHouse
    {
        private static IWatchdogHandler _theDog;

        public static IWatchdogHandler TheDog
        {
            get => _theDog ?? Unwatched.Instance;
            set => _theDog = value;
        }

        private sealed class Unwatched : IWatchdogHandler
        {
            public static readonly Unwatched Instance = new Unwatched();

            public IWatchdogToken GetToken(uint durationInSeconds, string description) => new Token(description);

            private sealed class Token : IWatchdogToken
            {
                public Token(string description)
                {
                    Description = description;
                }

                public string Description { get; }

                public string Testament { get; set; }

                public void Refresh()
                {
                }

                public void Discard()
                {
                }
            }
        }
    }
}
