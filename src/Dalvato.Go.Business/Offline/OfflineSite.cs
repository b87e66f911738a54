/*
 * Groups everything an offline site contains: its interfaces, alarm categories, actions, time
 * frames and scheduled actions, plus an index, a name and a file name.
 */
using System.Collections.Generic;

namespace Dalvato.Go.Business.Offline {
    public class OfflineSite {
        /// <summary>
        /// All five lists start empty, so items can be added straight after construction. The
        /// setters are public, so callers can still assign any other list in their place.
        /// </summary>
        public OfflineSite() {
            Interfaces = new List<OfflineInterface>();
            AlarmCategories = new List<OfflineAlarmCategory>();
            Actions = new List<OfflineAction>();
            TimeFrames = new List<OfflineTimeFrame>();
            ScheduledActions = new List<OfflineScheduledAction>();
        }
        public int    OfflineSiteIndex { get; set; }      
        public string FileName         { get; set; }
        public string OfflineSiteName  { get; set; }
        public List<OfflineInterface>       Interfaces       { get; set; }
        public List<OfflineAlarmCategory>   AlarmCategories  { get; set; }
        public List<OfflineScheduledAction> ScheduledActions { get; set; }
        public List<OfflineAction>          Actions          { get; set; }
        public List<OfflineTimeFrame>       TimeFrames       { get; set; }

   }
}
