namespace Dalvato.Go.Business.UserActivityLogging.Descriptors
{
    using System.Globalization;

    using Dalvato.Go.Constants;

    /// <summary>
    /// Represents a user signing in to the web pages, in the language chosen at the login.
    /// </summary>
    public sealed class WebLoginUserActivity : UserActivityDescriptor
    {
        public WebLoginUserActivity(CultureInfo loginCulture)
        {
            this.LoginCulture = loginCulture;
        }

        /// <summary>
        /// Gets the culture chosen at the login.
        /// </summary>
        public CultureInfo LoginCulture { get; }

        public override TranslationEntry Entry => DictionaryConstants.LOGIN;

        /// <inheritdoc/>
        public override string Translate(CultureInfo culture)
        {
            return string.Format("{0} ({1})", this.Entry[culture], this.LoginCulture.Name);
        }
    }
}
