using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.Business.Alarms;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    /// <summary>
    /// Alarm category settings page model, shared by the list view and the edit popup.
    /// </summary>
    public class SettingsAlarmsCategoriesDto
    {
        /// <summary>
        /// List of actions selectable for an alarm category
        /// </summary>
        public List<IdNameDto<int, string>> Actions { get; set; }

        /// <summary>
        /// List of time frames selectable for an alarm category
        /// </summary>
        public List<IdNameDto<int, string>> TimeFrames { get; set; }

        /// <summary>
        /// Single Site network to select device minification in edit popup page
        /// </summary>
        public NetworkGridSiteDto Site { get; set; }

        /// <summary>
        /// Default list of alarm categories for an alarm popup to be displayed
        /// </summary>
        public List<AlarmCategoryEditDto> Categories { get; set; }

        /// <summary>
        /// It is used in the alarm category page to display a list of alarms with devices assigned to an alarm
        /// </summary>
        public List<AlarmAndDevicesWithThatAlarmDto> AlarmAndDevices { get; set; }
        /// <summary>
        /// Free-text filters applied to the alarm list and the device list.
        /// </summary>
        public string UniversalAlarmFilter { get; set; }
        public string UniversalDeviceFilter { get; set; }

        /// <summary>
        /// Is fulfilled from the Edit popup page to know which alarm category has to be updated
        /// On the Categories view list
        /// </summary>
        public int? UpdatedCategoryId { get; set; }
    }
}
