namespace Dalvato.Go.Business.UserActivityLogging.Descriptors
{
    using System.Globalization;
    using Dalvato.Go.Constants;

    /// <summary>
    /// Represents a user accepting (or closing without accepting) the algorithm drivers' disclaimer, with the text shown
    /// and its English text.
    /// </summary>
    public sealed class AcceptDisclaimerUserActivity : UserActivityDescriptor
    {
        public AcceptDisclaimerUserActivity(bool accepted, string disclaimerText, string englishDisclaimerText)
        {
            this.Accepted = accepted;
            this.DisclaimerText = disclaimerText;
            this.EnglishDisclaimerText = englishDisclaimerText;
        }

        public bool Accepted { get; }

        public string DisclaimerText { get; }

        public string EnglishDisclaimerText { get; }

        public override TranslationEntry Entry => DictionaryConstants.HaveReadAndAcceptedTheDisclaimer;

        /// <inheritdoc/>
        public override string Translate(CultureInfo culture)
        {
            return string.Format("{0}: {1} ({2})", this.Entry[culture], this.Accepted, this.EnglishDisclaimerText);
        }
    }
}
