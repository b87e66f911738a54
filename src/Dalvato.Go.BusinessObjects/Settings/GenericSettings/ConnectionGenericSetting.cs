using Dalvato.Go.BusinessObjects.Connections;
using System;

namespace Dalvato.Go.BusinessObjects.Settings.GenericSettings
{
    /// <summary>
    /// A class to help computing the settings that must be shown in the configurator.
    /// </summary>
    public static class ConnectionSettingLibrary
    {
        /// <summary>
        /// A static variable that can be continously updated to retrive the current setting that must be displayed outside of the configurator.
        /// <para>The value is updated after showing one of the ConnectionSettingsX files or called the Validation method.</para>
        /// </summary>
        public static MediumCompatibility ComputedConnections { get; set; }
    }

    /// <summary>
    /// Inside the configurator, setting for the connections
    /// </summary>
    public sealed class ConnectionGenericSetting<T> : GenericSetting<T>
    {
        /// <summary>
        /// Create a new instance of a connection related setting.
        /// </summary>
        /// <param name="key">Key of the setting.</param>
        /// <param name="defaultValue">Default value.</param>
        /// <param name="deserializer">Method that deserializes a string and returns a value of the requested type.</param>
        /// <param name="medium">The medium that is affected by this setting.</param>
        public ConnectionGenericSetting(
            string key,
            T defaultValue,
            Converter<string, T> deserializer,
            MediumCompatibility medium)
                : base(key, defaultValue, deserializer)
        {
            // Medium selects which bits are cleared from ComputedConnections whenever the value is
            // set.
            Medium = medium;
        }

        /// <summary>
        /// Value of the setting.
        /// <para>After the setter call, it will clear the ConnectionSettingLibrary.ComputedConnections variable.</para>
        /// </summary>
        public override T Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                // Clearing this medium's bit before storing the value marks its computed
                // connections as stale; the bit is cleared even if the new value equals the old
                // one.
                ConnectionSettingLibrary.ComputedConnections &= ~Medium;

                base.Value = value;
            }
        }

        /// <summary>
        /// Which medium is changed by this setting.
        /// </summary>
        private MediumCompatibility Medium { get; set; }
    }
}
