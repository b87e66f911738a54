using System.Configuration;

namespace Dalvato.Tools.LayoutDesigner.Properties
{
    /// <summary>
    /// The designer's user settings (edited in SettingsForm): the largest design surface, whether a
    /// layout is saved before another replaces it, how many objects one aggregation may hold, and
    /// the service's dictionary folder copied at start.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("800")]
        public int DesignerMaximumSizeWidth
        {
            get { return (int)this["DesignerMaximumSizeWidth"]; }
            set { this["DesignerMaximumSizeWidth"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("480")]
        public int DesignerMaximumSizeHeight
        {
            get { return (int)this["DesignerMaximumSizeHeight"]; }
            set { this["DesignerMaximumSizeHeight"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool AutomaticLayoutSaving
        {
            get { return (bool)this["AutomaticLayoutSaving"]; }
            set { this["AutomaticLayoutSaving"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("10")]
        public int MaxObjectsToAggregate
        {
            get { return (int)this["MaxObjectsToAggregate"]; }
            set { this["MaxObjectsToAggregate"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string TelevisGoDictionaryFolder
        {
            get { return (string)this["TelevisGoDictionaryFolder"]; }
            set { this["TelevisGoDictionaryFolder"] = value; }
        }
    }
}
