using System.Collections.Generic;

namespace Dalvato.Go.Supervisor
{
    /// <summary>
    /// Which parts of a backup archive a restore applies; unzipping an archive tells which parts
    /// it holds.
    /// </summary>
    public class RestoreSettings
    {
        public bool AlarmConfiguration { get; set; }
        public bool DeviceDrivers { get; set; }
        public bool DeviceTemplates { get; set; }
        public bool GenericSettings { get; set; }
        public bool LayoutPages { get; set; }
        public bool NetworkNamingRules { get; set; }
        public bool NetworkNamingSnapshot { get; set; }
        public bool ScheduledActions { get; set; }

        public bool AtLeastOne => AlarmConfiguration || DeviceDrivers || DeviceTemplates || GenericSettings
            || LayoutPages || NetworkNamingRules || NetworkNamingSnapshot || ScheduledActions;

        /// <summary>The chosen parts by name, comma separated (e.g. "DeviceDrivers, LayoutPages").</summary>
        public string PrintAll
        {
            get
            {
                var parts = new List<string>();
                if (AlarmConfiguration) parts.Add(nameof(AlarmConfiguration));
                if (DeviceDrivers) parts.Add(nameof(DeviceDrivers));
                if (DeviceTemplates) parts.Add(nameof(DeviceTemplates));
                if (GenericSettings) parts.Add(nameof(GenericSettings));
                if (LayoutPages) parts.Add(nameof(LayoutPages));
                if (NetworkNamingRules) parts.Add(nameof(NetworkNamingRules));
                if (NetworkNamingSnapshot) parts.Add(nameof(NetworkNamingSnapshot));
                if (ScheduledActions) parts.Add(nameof(ScheduledActions));
                return string.Join(", ", parts);
            }
        }
    }
}
