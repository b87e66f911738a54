namespace Dalvato.Go.Business.UserActivityLogging.Descriptors
{
    using System.Globalization;

    using Dalvato.Go.Constants;

    /// <summary>
    /// Base class for user activity descriptor.
    /// </summary>
    public abstract class UserActivityDescriptor
    {
        /// <summary>
        /// Gets the translation entry to use to translate this descriptor.
        /// </summary>
        public abstract TranslationEntry Entry { get; }

        /// <summary>
        /// Returns the correspond post-it based on a given culture.
        /// </summary>
        /// <param name="culture">The culture to use to translate the descriptor.</param>
        /// <returns>The translation.</returns>
        public abstract string Translate(CultureInfo culture);

        /// <summary>
        /// Returns the correspond post-it based on a given culture.
        /// </summary>
        /// <param name="cultureCode">String corresponding to the culture code to use to translate the descriptor.</param>
        /// <returns>The translation.</returns>
        public string Translate(string cultureCode)
        {
            // CreateSpecificCulture maps a neutral code such as "fr" to a specific culture, so
            // number and date formatting is always defined; an unknown code throws
            // CultureNotFoundException, and a null code throws ArgumentNullException.
            return Translate(CultureInfo.CreateSpecificCulture(cultureCode));
        }
    }
}
