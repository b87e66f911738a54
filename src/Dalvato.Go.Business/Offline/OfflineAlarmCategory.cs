/*
 * Describes one offline alarm category: its id, name, enabled and escalate flags, a numeric level,
 * two apply-to-all flags, and four string lists of device ids, alarm resource ids, action names
 * and timeframe names.
 */
namespace Dalvato.Go.Business.Offline
{
    using System.Collections.Generic;

    public class OfflineAlarmCategory
    {
        /// <summary>
        /// Starting all four lists empty lets callers add entries straight away without a null
        /// check; the public setters can still replace a list with another list or with null.
        /// </summary>
        public OfflineAlarmCategory()
        {
            this.DeviceIdList = new List<string>();
            this.AlarmResourceIdList = new List<string>();
            this.OfflineActionNameList = new List<string>();
            this.OfflineTimeframeNameList = new List<string>();
        }

        public int OfflineAlarmCategoryId { get; set; }

        public string Name { get; set; }

        public bool IsEnabled { get; set; }

        public bool Escalate { get; set; }

        public int LevelNumeric { get; set; }

        public bool AppliesToAllAlarms { get; set; }

        public bool AppliesToAllDevices { get; set; }

        public List<string> DeviceIdList { get; set; }

        public List<string> AlarmResourceIdList { get; set; }

        public List<string> OfflineActionNameList { get; set; }

        public List<string> OfflineTimeframeNameList { get; set; }
    }
}
