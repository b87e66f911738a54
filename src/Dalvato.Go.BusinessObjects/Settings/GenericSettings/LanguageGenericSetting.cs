using Dalvato.Go.Common.Helpers;
using System.Globalization;

namespace Dalvato.Go.BusinessObjects.Settings.GenericSettings
{
    /// <summary>
    /// A strongly-typed settings to save the configured language.
    /// <para>Provides an utility method to return the selected culture from the Value field ready to set
    /// with ServiceLibrary.SetActiveLanguage()</para>
    /// </summary>
    public sealed class LanguageGenericSetting : GenericSetting<string>
    {
        /// <summary>
        /// Access a CultureInfo instance from the selected language.
        /// </summary>
        public CultureInfo Culture => CultureInfo.CreateSpecificCulture(Value);

        /// <summary>
        /// Construct a setting that wraps the specific formatting of culture codes.
        /// </summary>
        /// <param name="key">Key of the setting.</param>
        /// <param name="defaultValue">Default culture code for the setting.</param>
        internal LanguageGenericSetting(string key, string defaultValue) :
            base(key, defaultValue, FromString.String)
        {
        }
    }
}
