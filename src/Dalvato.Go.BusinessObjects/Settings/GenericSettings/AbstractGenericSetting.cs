using System.Collections.Generic;
using System.Globalization;
using Dalvato.Go.Common.Attributes;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants;

namespace Dalvato.Go.BusinessObjects.Settings.GenericSettings
{
    /// <summary>
    /// What every generic setting has regardless of its value type. GenericSettings finds the key
    /// and the text parser through their MemberLabel attributes.
    /// </summary>
    public abstract class AbstractGenericSetting
    {
        protected AbstractGenericSetting(string key)
        {
            Key = key;
            NeedsReboot = true;
            Tags = new List<string>();
        }

        [MemberLabel(GenericSettings.KeyPropertyLabel)]
        public string Key { get; private set; }

        /// <summary>
        /// Whether the setting goes into the forced settings file of a backup.
        /// </summary>
        public bool ToBackup { get; set; }

        /// <summary>
        /// Whether the setting is shown to users for editing.
        /// </summary>
        public bool IsPublic { get; set; }

        /// <summary>
        /// Whether a changed value takes effect only after a restart.
        /// </summary>
        public bool NeedsReboot { get; set; }

        public TranslationEntry TranslationEntry { get; set; }

        public List<string> Tags { get; private set; }

        public abstract object ValueAsObject { get; set; }

        /// <summary>
        /// The value in the text form the settings file and FromString use.
        /// </summary>
        public abstract string SerializedValue { get; }

        /// <summary>
        /// One message for each constraint the value breaks; empty when the value is accepted.
        /// </summary>
        public abstract List<string> Validate(object value, string cultureCode);

        /// <summary>
        /// The values a user may choose, each with its display text.
        /// </summary>
        public abstract List<Pair<string, object>> GetTranslationsForAllowedValues(IEnumTranslator translator, CultureInfo culture);
    }
}
